/*
 * Asset holding an array of mission rows, each an id, text and four integer fields.
 */
using System;
using UnityEngine;

[Serializable]
public class MissionVO : ScriptableObject
{
    public MissionData[] mission;
}


[Serializable]
public class MissionData
{
   public int id;
   public string txt;
   public int missionText;
   public int functionVariableClient;
   public int functionVariableServer;
   public int reward;
}
