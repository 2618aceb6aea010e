/*
 * Serializable item record with numeric name, type, description and icon fields, plus coefficient,
 * price and star.
 */
using System;

[Serializable]
public class ItemData {
    public int id;
    public string txt;
    public int name;
    public int type;
    public int desc;
    public int icon;
    public float coefficient;
    public int price;
    public int star;
}
