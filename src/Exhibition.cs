/*
 * Unity component holding scene objects assigned in the Inspector.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Exhibition : MonoBehaviour
{
    /// <summary>
    /// SerializeField lets the Inspector fill this private array.
    /// </summary>
    [SerializeField] private GameObject[] gobs;
}
