/*
 * Play starts the "play" animator trigger, and Complete later runs the callback that Play stored.
 */
using System;
using UnityEngine;

public class GuideAni : MonoBehaviour
{
    [SerializeField]
    private Animator ani;
    private Action callback;
    public void Play(Action callback)
    {
        this.callback = callback;
        ani.SetTrigger("play");
    }

    public void Complete()
    {
        callback();
    }

}
