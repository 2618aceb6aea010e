/*
 * Falling drop: Init starts a rise to y 90 over 0.3 s, then a 0.7 s scale-up from 0.5 to 1 and a 1
 * s fall to y -818, after which moveEnd fires. The collision callback fires only through
 * OnCollision, and Pause, Play and Delete act on whichever tweens exist.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class GameDrop : MonoBehaviour
{
    public int type { get; private set; }

    public RectTransform rectTrans;

    const float moveUp_y = 90;
    const float move_y = -818;
    const float time = 1f;
    public AnimationCurve upCurve;
    public AnimationCurve doCurve;
    private Tweener twUp;
    private Tweener twScale;
    private Tweener twMove;

    private Action<GameDrop> moveEnd;
    private Action<GameDrop> collision;

    public void Init(float x, int tid, Action<GameDrop> act = null, Action<GameDrop> act1 = null)
    {
        type = tid;
        moveEnd = act;
        collision = act1;
        rectTrans.anchoredPosition = new Vector2(x, 0);
        rectTrans.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        // twScale and twMove are created only when the rise completes, so before then they are
        // null and the null checks in Pause, Play and Delete skip them.
        twUp = rectTrans.DOAnchorPosY(moveUp_y, 0.3f).SetEase(upCurve).OnComplete(() =>
        {
            twScale = rectTrans.DOScale(Vector3.one, 0.7f);
            twMove = rectTrans.DOAnchorPosY(move_y, time).SetEase(doCurve).OnComplete(() =>
            {
                if (moveEnd != null)
                {
                    moveEnd.Invoke(this);
                }
            });
        });

    }

    public void OnCollision()
    {
        if (collision != null)
        {
            collision.Invoke(this);
        }
    }
    public void Delete()
    {
        // Killing the tweens first keeps their completion callbacks from running on a destroyed
        // object, so moveEnd does not fire after Delete.
        if (twUp != null)
        {
            twUp.Kill();
        }
        if (twScale != null)
        {
            twScale.Kill();
        }
        if (twMove != null)
        {
            twMove.Kill();
        }
        Destroy(gameObject);
    }

    public void Pause()
    {
        if (twUp != null)
        {
            twUp.Pause();
        }
        if (twScale != null)
        {
            twScale.Pause();
        }
        if (twMove != null)
        {
            twMove.Pause();
        }
    }
    public void Play()
    {
        if (twUp != null)
        {
            twUp.Play();
        }
        if (twScale != null)
        {
            twScale.Play();
        }
        if (twMove != null)
        {
            twMove.Play();
        }
    }

}
