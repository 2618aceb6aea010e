/*
 * A popup that reports the player's choice through a callback: the button closes it and passes
 * true, while any other close passes false.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdAddDigNum : UIBaseView
{
    [SerializeField]
    private Button btn_addDigNum;

    private System.Action<bool> callback;

    protected override void Start()
    {
        base.Start();
        btn_addDigNum.AddListener(OnBtnAddDigNumClick, "Audio/tongyongdianji");
    }

    public void Open(System.Action<bool> callback)
    {
        base.Open();
        this.callback = callback;
    }

    private void OnBtnAddDigNumClick()
    {
        // Calls the base Close rather than the override, so the false callback does not also fire.
        base.Close();
        if (callback != null)
        {
            callback.Invoke(true);
        }
    }

    protected override void Close()
    {
        base.Close();
        if (callback != null)
        {
            callback.Invoke(false);
        }
    }
}
