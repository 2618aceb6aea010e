/*
 * Offers two ways out. The inherited close button runs the overridden Close, which hides the
 * window and invokes cancel; the exit button hides it and invokes only confirmExit.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ExitUI : UIBaseView
{
    [SerializeField]
    private Button btn_exit;

    Action cancel;
    Action confirmExit;

    protected override void Start()
    {
        base.Start();

        btn_exit.AddListener(ConfirmExit, "Audio/tongyongdianji");
    }

    public void Open(Action cancel, Action confirmExit)
    {
        this.cancel = cancel;
        this.confirmExit = confirmExit;

        Open();
    }

    private void ConfirmExit()
    {
        // base.Close is called so that the override's cancel callback does not also fire on
        // confirm.
        base.Close();
        confirmExit?.Invoke();
    }

    protected override void Close()
    {
        base.Close();

        cancel?.Invoke();
    }
}
