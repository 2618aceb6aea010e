/*
 * Asset holding the exhibition rows as an array of ExhibitionData.
 */
using System;
using UnityEngine;

[Serializable]
public class ExhibitionVO : ScriptableObject
{
    public ExhibitionData[] exhibition;
}
