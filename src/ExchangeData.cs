/*
 * Serializable record holding an id, text, stage type, index and two money amounts.
 */
using System;

[Serializable]
public class ExchangeData {
    public int id;
    public string txt;
    public int typeStage;
    public int index;
    public int needMoney;
    public int getMoney;
}
