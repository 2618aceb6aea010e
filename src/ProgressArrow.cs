/*
 * Each frame slides the arrow along x to track the fill: a fill of 0.75 on a 400-wide rect gives
 * an x of 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressArrow : MonoBehaviour
{

    [SerializeField]
    private Image progress;
    [SerializeField]
    private RectTransform rTrans;

    void Start()
    {
        
    }

    void Update()
    {
        this.transform.localPosition = new Vector3((progress.fillAmount - 0.5f) * rTrans.rect.width, 0 ,0);
    }
}
