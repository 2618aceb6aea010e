/*
 * A frame-driven timer that either repeats or fires once. Each constructor registers it with
 * TimeManager.Instance, which must already exist. TimeManager.Update then feeds it the frame delta
 * until Stop removes it. Elapsed receives the timer itself, so handlers read Args and TimerId from
 * it.
 */
using UnityEngine;

public class Timer
{
    private float m_ElapseTime;
    private int m_StartFrame;
    private static long m_CurId = 0;
    public float Interval { get; set; }
    public bool AutoReset { get; set; }
    // 是否可用
    private bool m_Enabled = true;
    public bool Enabled
    {
        get { return m_Enabled; }
        set { m_Enabled = value; }
    }
    // 计时器事件
    public ElapsedEventHandler Elapsed;
    public object[] Args { get; protected set; }
    // 计时器Id
    public long TimerId { get; protected set; }

    public Timer(float interval)
    {
        Interval = interval;
        // Ids come from a static counter shared by all timers and start at 1.
        TimerId = ++m_CurId;
        AutoReset = true;
        m_Enabled = true;
        m_StartFrame = Time.frameCount;
        TimeManager.Instance.AddTimer(this);
    }
    public Timer(float interval, object arg)
    {
        Interval = interval;
        Args = new object[1];
        Args[0] = arg;
        TimerId = ++m_CurId;
        AutoReset = true;
        m_StartFrame = Time.frameCount;
        TimeManager.Instance.AddTimer(this);
    }

    public Timer(float interval, object arg0, object arg1)
    {
        Interval = interval;
        Args = new object[2];
        Args[0] = arg0;
        Args[1] = arg1;
        TimerId = ++m_CurId;
        AutoReset = true;
        m_StartFrame = Time.frameCount;
        TimeManager.Instance.AddTimer(this);
    }

    public Timer(float interval, object arg0, object arg1, object arg2)
    {
        Interval = interval;
        Args = new object[3];
        Args[0] = arg0;
        Args[1] = arg1;
        Args[2] = arg2;
        TimerId = ++m_CurId;
        AutoReset = true;
        m_StartFrame = Time.frameCount;
        TimeManager.Instance.AddTimer(this);
    }
    public void Update(float dt)
    {
        if (!m_Enabled)
            return;
        m_ElapseTime += dt;
        // The start-frame check keeps a timer from firing in the frame it was created. It fires at
        // most once per frame: with Interval 1 and 2.5 s accumulated, one call fires and 0.5 s
        // remains.
        if (m_ElapseTime >= Interval && m_StartFrame != Time.frameCount)
        {
            // 间隔为0时，每帧计时一次
            if (Interval == 0)
                m_ElapseTime = 0;
            else
            {
                // 剩余时间m_ElapseTime % Interval
                m_ElapseTime %= Interval;
            }
            // A one-shot timer is disabled, not removed, and stays in TimeManager's list until
            // Stop.
            if (!AutoReset)
                m_Enabled = false;
            if (Elapsed != null)
                Elapsed(this);
        }
    }
    public void Stop()
    {
        if (TimeManager.Instance != null)
        {
            TimeManager.Instance.RemoveTimer(this);
        }
    }
}
