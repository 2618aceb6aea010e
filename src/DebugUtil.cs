/*
 * Static logging entry points used across the program: a message with an optional tag, or a format
 * string with arguments.
 */
using UnityEngine;

/// <summary>
/// 输出类
/// </summary>
/// 
public class DebugUtil
{
    public static void Log(object message,string tag = null)
    {
    }

    public static void LogError(object message, string tag = null)
    {
    }

    public static void LogErrorFormat(string format, params object[] args)
    {
    }

}
