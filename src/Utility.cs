using System;
using UnityEngine;

public class Utility
{
   ///// <summary>
    ///// 获取时间
    ///// </summary>
    ///// <param name="time"></param>
    ///// <param name="isZero">是否补0</param>
    ///// <returns></returns>
    public static string GetTimeStr(long time, bool isZero = true)
    {
        string str = "";
        int Day = 0;
        int Hour = 0;
        int Min = 0;
        int Sec = 0;
        string dayStr = "天";
        string hourStr = "小时";
        string minStr = "分钟";
        string secStr = "秒";

        Day = (int)(time / 60 / 60 / 24);

        if (Day > 0)
        {
            Sec = (int)(time - Day * 60 * 60 * 24);
            if (Sec > 0)
            {
                Hour = Sec / 60 / 60;
                if (Hour > 0)
                {
                    Sec = Sec - Hour * 60 * 60;
                    if (Sec > 0)
                    {
                        Min = Sec / 60;
                        if (Min > 0)
                        {
                            Sec = Sec - Min * 60;
                        }
                    }
                }
                else
                {
                    Min = Sec / 60;
                    if (Min > 0)
                    {
                        Sec = Sec - Min * 60;
                    }
                }
            }
        }
        else
        {
            Hour = (int)(time / 60 / 60);
            if (Hour > 0)
            {
                Sec = (int)(time - Hour * 60 * 60);
                if (Sec > 0)
                {
                    Min = Sec / 60;
                    if (Min > 0)
                    {
                        Sec = Sec - Min * 60;
                    }
                }
            }
            else
            {
                Min = (int)(time / 60);
                if (Min > 0)
                {
                    Sec = (int)time - Min * 60;
                }
                else
                {
                    Sec = (int)time;
                }
            }
        }

        if (Day > 0)
        {
            if (Hour > 0)
            {
                str = Day.ToString() + dayStr + Hour.ToString() + hourStr;
            }
            else
            {
                str = Day.ToString() + dayStr;
            }
        }
        else
        {
            if (Hour > 0)
            {
                if (Min > 0)
                {
                    str = Hour.ToString() + hourStr + Min.ToString() + minStr;
                }
                else
                {
                    str = Hour.ToString() + hourStr;
                }
            }
            else
            {
                if (Min > 0)
                {
                    if (isZero == true)
                    {
                        str = Min + minStr + Sec.ToString() + secStr;
                    }
                    else
                    {
                        if (Sec == 0)
                        {
                            str = Min + minStr;
                        }
                        else
                        {
                            str = Min + minStr + Sec.ToString() + secStr;
                        }
                    }
                }
                else
                {
                    str = Sec.ToString() + secStr;
                }
            }
        }

        return str;
    }


    /// <summary>
    /// 销毁该对象的所有子对象(不包括父对象属性)
    /// </summary>
    /// <param name="parent"></param>
    public static void DestoryAllChild(Transform parent)
    {
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            Transform child = parent.GetChild(i);
            if (child != null)
            {
#if UNITY_EDITOR
                GameObject.DestroyImmediate(child.gameObject);
#else
                GameObject.DestroyImmediate(child.gameObject);
#endif
            }
        }
    }
    public static string[] GetStrValue(string param)
    {
        string[] str = param.Split(';');
        int cengshu = str.Length - 1;
        if (cengshu > 0)
        {
            string[] str2 = str[0].Split(',');
            return str2;
        }
        else
        {
            return null;
        }
    }

    public static int[] GetIntValue(string param)
    {
        string[] str = param.Split(';');
        int cengshu = str.Length - 1;
        int index = 0;
        if (cengshu > 0)
        {
            string[] str2 = str[0].Split(',');
            int[] objs = new int[str2.Length * cengshu];
            for (int i = 0; i < cengshu; i++)
            {
                str2 = str[i].Split(',');
                for (int j = 0; j < str2.Length; j++)
                {
                    objs[index++] = int.Parse(str2[j]);
                }
            }

            return objs;
        }
        else
        {
            return null;
        }
    }

    public static int[][] GetInt2Value(string param)
    {
        string[] str = param.Split(';');
        int cengshu = str.Length - 1;
        if (cengshu > 0)
        {
            int[][] obj = new int[cengshu][];
            for (int i = 0; i < cengshu; i++)
            {
                string[] str2 = str[i].Split(',');
                int len = str2.Length;
                obj[i] = new int[len];
                if (len > 0)
                {
                    for (int j = 0; j < len; j++)
                    {
                        obj[i][j] = int.Parse(str2[j]);
                    }
                }
            }

            return obj;
        }
        else
        {
            return null;
        }
    }

}
