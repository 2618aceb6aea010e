/*
 * Extension helpers for Unity UI. Button and Toggle listener setup also plays a click sound
 * through AudioController. The text helpers turn ordinary spaces into no-break spaces before the
 * text is shown or returned.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text.RegularExpressions;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 文本工具类
/// </summary>
public static class UnityCompentsExt
{
    static Regex reg = new Regex(@"size=(.+)");

    /// <summary>
    /// 为button添加监听事件
    /// </summary>
    /// <param name="btn"></param>
    /// <param name="call"></param>
    public static void AddListener(this Button btn, UnityAction call, string audioName = "Audio/tongyongdianji")
    {
        // The callback runs before the sound, so a callback that throws stops the sound from
        // playing.
        UnityAction action = () =>
        {
            call?.Invoke();
            SingleTonBase<AudioController>.Instance.SoundPlay(audioName, 1f);
        };
        // Clearing first means repeated calls replace the earlier runtime listener instead of
        // stacking handlers that would each fire and play the sound.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(action);
    }


    /// <summary>
    /// 为toggle 添加监听
    /// </summary>
    /// <param name="toggle"></param>
    /// <param name="call"></param>
    public static void AddListener(this Toggle toggle, UnityAction<bool> call, string audioName = "Audio/tongyongdianji")
    {
        UnityAction<bool> action = (bool isOn) =>
        {
            call?.Invoke(isOn);
            // The sound plays only when the toggle turns on, while the callback runs on both on
            // and off.
            if(isOn)
            SingleTonBase<AudioController>.Instance.SoundPlay(audioName, 1f);
        };

        if (toggle)
        {
            toggle.onValueChanged.RemoveAllListeners();
            toggle.onValueChanged.AddListener(action);
        }
        else
            Debug.LogError("toggle  组件为null");

    }

    /// <summary>
    /// 设置文本值
    /// </summary>
    /// <param name="text"></param>
    /// <param name="value"></param>
    public static void SetValue(this Text text, string value)
    {
        if (text)
        {
            // A null value logs an error and leaves the current text unchanged.
            if (value == null)
            {
                Debug.LogError("value  为null");
                return;
            }

            // No-break spaces stop Unity's Text from wrapping lines at those spaces.
            if (value.Contains(" "))
            {
                value = value.Replace(" ", "\u00A0");
            }


            if (value.Contains("<size="))
            {
                value = Regex.Replace(value, "<size=(.+)", "<size=16");
            }
            text.text = value;
        }
    }

    public static string GetValue(this InputField input)
    {
        // A missing field yields null; otherwise the field's text is returned as typed.
        if (!input)
        {
            return null;
        }
        string value = input.text;
        Regex.Replace(value, @"size=(.+)", "size=16", RegexOptions.IgnoreCase);
        if (!string.IsNullOrEmpty(value))
        {
            if (value.Contains(" "))
            {
                var str = value.Replace(" ", ("\u00A0"));
            }

            if (value.Contains("<size="))
            {
                Regex.Replace(value, @"size=(.+)", "size=16", RegexOptions.IgnoreCase);
            }
        }
        return value;
    }

    /// <summary>
    /// Returns an empty string for null or empty input; otherwise each space becomes a no-break
    /// space, so "a b" comes back with a no-break space between a and b.
    /// </summary>
    public static string GetValue(string value)
    {
        string content = "";
        if (!string.IsNullOrEmpty(value))
        {
            if (value.Contains(" "))
            {
                content = value.Replace(" ", "\u00A0");
            }
            else
            {
                content = value;
            }
        }
        return content;
    }





}
