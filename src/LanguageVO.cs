/*
 * Asset of localized text rows, each with an integer iD, a txt note and one string field for each
 * of fourteen language codes.
 */
using System;
using UnityEngine;

[Serializable]
public class LanguageVO : ScriptableObject
{
    public LanguageData[] language;
}

[Serializable]
public class LanguageData
{
    public int iD;
    public string txt;
    public string zhHans;
    public string en;
    public string zhHant;
    public string ja;
    public string ko;
    public string th;
    public string de;
    public string fr;
    public string br;
    public string ru;
    public string es;
    public string it;
    public string tr;
    public string ind;
}
