/*
 * Extension methods parse strings to int or long, and Rmoney shortens an amount for display: under
 * 100000 it stays whole, up to 999999 it becomes thousands with K, and above that millions with M,
 * each cut to two decimals.
 */
using UnityEngine;

public static class StringUtil
{
    public static int ToInt(this string str)
    {
        // TryParse leaves i at 0 on null or non-numeric input, so "abc" gives 0.
        int i = 0;
        int.TryParse(str, out i);
        return i;
    }
    public static long ToLong(this string str)
    {
        long i = 0;
        long.TryParse(str, out i);
        return i;
    }


    #region 金钱转换
    static string mMoney = "";
    static double mMoneyValue = 0d;

    public static string Rmoney(long fmoney, int ftype = 1)
    {
        mMoney = "";
        if (fmoney < 100000)
        {
            mMoneyValue = fmoney;
            mMoney = mMoneyValue.ToString();
        }
        else if (fmoney >= 1000000)	// 100万M
        {
            mMoneyValue = fmoney / 1000000.0d;
            mMoney = mMoneyValue.ToString();
            // A dot appears when the quotient has a fraction; for example, 1999999 gives 1.999999,
            // which is cut rather than rounded to "1.99M".
            if (mMoney.IndexOf(".") >= 0)
            {
                var iPointStr = mMoneyValue.ToString().Split(new char[] { '.' });
                if (iPointStr[1].Length < 2) iPointStr[1] = iPointStr[1] + "0";//小数位补0
                mMoney = iPointStr[0] + "." + iPointStr[1].Substring(0, 2) + "M";
            }
            else
                mMoney = string.Format("{0:F}", ((long)(mMoneyValue * 100d) / 100.0d)) + "M";
        }
        else// 10万k
        {
            mMoneyValue = fmoney / 1000.0d;
            mMoney = mMoneyValue.ToString();
            if (mMoney.IndexOf(".") >= 0)
            {
                var iPointStr = mMoney.Split(new char[] { '.' });
                if (iPointStr[1].Length < 2) iPointStr[1] = iPointStr[1] + "0";//小数位补0
                mMoney = iPointStr[0] + "." + iPointStr[1].Substring(0, 2) + "K";
            }
            else
                mMoney = string.Format("{0:F}", ((long)(mMoneyValue * 100d) / 100.0d)) + "K";
        }
        // Whole quotients come out as, for example, "150.00K"; this strips ".00" to give "150K",
        // while "1.50M" keeps its zero.
        return mMoney.Replace(".00", "");
    }
    #endregion

}
