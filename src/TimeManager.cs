/*
 * Keeps a server-aligned clock, drives a list of Timer objects each frame, and offers static
 * helpers for Unix time conversion and formatting. The clock stores the last synced Unix time and
 * the realtimeSinceStartup at that moment. Start seeds it from the device clock, and SyncTime
 * later replaces it with server milliseconds. Timers register through AddTimer and are advanced
 * from Update with the frame delta.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    private static TimeManager _instance;
    private List<Timer> m_TimerList = new List<Timer>();

    public static TimeManager Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// A newer instance destroys the old instance's GameObject, takes its place and survives scene
    /// loads.
    /// </summary>
    void Awake()
    {
        if (_instance != null)
        {
            Destroy(_instance.gameObject);
            _instance = null;
        }

        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    static int m_ServerTimeZone = 8;
    private double m_LastSyncUnixTime = 0;              // 上次校对时间
    private double m_LastSyncProcessTime = 0;           // 上次校对时的本地时间
    private float lastTime;

    public double CurTime
    {
        get
        {
            // Uses unscaled real time, so changes to timeScale do not affect it. Example: a sync
            // of 10,500 ms gives 10.5 s. Then 2.25 s later, CurTime is 12.75, CurUnixTime is 12
            // and CurMillisecond is 12750.
            return m_LastSyncUnixTime + (Time.realtimeSinceStartup - m_LastSyncProcessTime);
        }
    }

    /// <summary>
    /// 获取当前服务器Unix时间戳
    /// </summary>
    public long CurUnixTime
    {
        get
        {
            return (long)CurTime;
        }
    }

    public System.DateTime CurDateTime
    {
        get 
        { 
            return ConvertUnix2DateTime(CurUnixTime);
        }
    }

    /// <summary>
    /// 获取当前服务器Unix时间戳（毫秒）
    /// </summary>
    public long CurMillisecond
    {
        get
        {
            return (long)(CurTime * 1000);
        }
    }

    void Start()
    {
        m_ServerTimeZone = 8;

        lastTime = Time.realtimeSinceStartup;
        m_LastSyncProcessTime = Time.realtimeSinceStartup;
        m_LastSyncUnixTime = GetUnixTimestampOfSystem();
    }

    // Update is called once per frame
    public void Update()
    {
        UpdateTimers();
    }

    // clear 
    public void Clear()
    {
        // Each Stop calls RemoveTimer, which shrinks the list, so the loop runs from the end.
        for (int i = m_TimerList.Count - 1; i >= 0; i--)
        {
            m_TimerList[i].Stop();
        }
        m_TimerList.Clear();
    }

    public void SyncTime(long millisecond)
    {
        OnSyncTime(millisecond, 8);
    }

    /// <summary>
    /// 客户端与服务端同步时间
    /// </summary>
    /// <param name="millisecond">毫秒数</param>
    private void OnSyncTime(long millisecond, int timeZone)
    {
        // Dividing by 1000.0 keeps the milliseconds as a fraction of a second.
        m_LastSyncUnixTime = millisecond / 1000.0;
        m_ServerTimeZone = timeZone;
        m_LastSyncProcessTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// 更新计时器
    /// </summary>
    private void UpdateTimers()
    {
        // Walking backward lets a timer stop itself in its callback without the next one being skipped.
        for (int i = m_TimerList.Count - 1; i >= 0; i--)
        {
            m_TimerList[i].Update(Time.deltaTime);
        }
    }

    /// <summary>
    /// 添加计时器
    /// </summary>
    public void AddTimer(Timer timer)
    {
        // Duplicate adds are ignored, so a timer is advanced at most once per frame.
        if (!m_TimerList.Contains(timer))
        {
            m_TimerList.Add(timer);
        }
    }

    /// <summary>
    /// 注销-移除定时器
    /// </summary>
    public void RemoveTimer(Timer timer)
    {
        if (m_TimerList.Contains(timer))
        {
            m_TimerList.Remove(timer);
        }
    }

    /// <summary>
    /// 获取Unix时间戳
    /// </summary>
    /// <returns></returns>
    public static long GetUnixTimestampOfSystem()
    {
        DateTime ts = DateTime.Now;
        DateTime dt = ts.ToUniversalTime();
        // 621355968000000000 is the tick count of the Unix epoch, and 10,000,000 ticks make one
        // second.
        long rs = (dt.Ticks - 621355968000000000) / 10000000;
        return rs;
    }

    // 获取sec's 分.秒 的字符串
    public static string ConvertToMinuString(double second)
    {
        // Hours are computed only so they can be removed. For 3725 s: hour is 1, min is 2, s is 5,
        // and the output is "02:05".
        int hour = (int)Math.Floor(second / 60 / 60);
        int min = (int)Math.Floor((second - hour * 60 * 60) / 60);
        int s = Convert.ToInt32(second - hour * 60 * 60 - min * 60);
        return string.Format("{0:D2}:{1:D2}", min, s);
    }

    /// <summary>
    /// unix时间戳转本地时间
    /// </summary>
    public static DateTime ConvertUnix2DateTime(long time)
    {
        DateTime startTime = new DateTime(1970, 1, 1);

        // The stored time-zone hours are added before conversion. With the default offset of 8, a
        // time of 0 yields 08:00 on the epoch day, with Kind Unspecified.
        long tempTime = (time + m_ServerTimeZone * 60 * 60) * 10000000 + startTime.Ticks;

        DateTime date = new DateTime(tempTime);

        return date;
    }

    public static DateTime ConvertUnix2ZeroDateTime(long time)
    {
        DateTime startTime = new DateTime(1970, 1, 1);
        // Same conversion as above, without any offset.
        long tempTime = time * 10000000 + startTime.Ticks;
        DateTime date = new DateTime(tempTime);
        return date;
    }

    /// <summary>
    /// 本地时间转UNIX时间戳
    /// </summary>
    public static long ConvertDateTime2Unix(DateTime time)
    {
        DateTime startTime = new DateTime(1970, 1, 1);
        // ToUniversalTime treats an Unspecified or Local value as local time before the epoch is
        // subtracted.
        long t = (time.ToUniversalTime().Ticks- startTime.Ticks) / 10000000;
        return t;
    }

    public static long GetUnixTimestamp()
    {
        DateTime startTime = new DateTime(1970, 1, 1);
        // Dividing ticks by 10,000 gives milliseconds, not the seconds the other helpers return.
        return (DateTime.UtcNow.Ticks - startTime.Ticks) / 10000; //取得毫秒级时间戳
    }

    public string GetTime(long time)
    {
        long hour = 0;
        long minute = 0;
        long second = 0;
        long day = 0;
        long sec = 0;
        long s = 0;
        // Despite the names, s counts years, sec counts days and day counts hours. The breakdown
        // only runs when time is at least one year. Otherwise every part stays 0 and the result is
        // "8:0:0".
        s = time / 60 / 60 / 24 / 365;
        if (s > 0)
        {
            second = time - s * 60 * 60 * 24 * 365;
            if (second > 0)
            {
                sec = second / 60 / 60 / 24;
                if (sec > 0)
                {
                    second = second - sec * 60 * 60 * 24;
                    if (second > 0)
                    {
                        day = second / 60 / 60;
                        if (day > 0)
                        {
                            second = second - day * 60 * 60;
                            if (second > 0)
                            {
                                minute = second / 60;
                                if (minute > 0)
                                {
                                    second = second - minute * 60;
                                }
                            }
                        }
                        else
                        {
                            minute = second / 60;
                            if (minute > 0)
                            {
                                second = second - minute * 60;
                            }
                        }
                    }
                }
            }
        }
        // The hour part is shifted by 8 and wrapped at 24. Example: 31,629,784 s is 1 year, 1 day,
        // 2 h, 3 min and 4 s, and returns "10:3:4" with no zero padding.
        day += 8;
        if (day >= 24)
        {
            day = day - 24;
        }
        return day + ":" + minute + ":" + second;
    }
}
