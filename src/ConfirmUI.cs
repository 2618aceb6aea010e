/*
 * Modal confirm dialog: Open(text) fills the description and shows the view, and the confirm
 * button fires every OnConfirm subscriber before closing it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ConfirmUI : UIBaseView
{
    [SerializeField]
    private Button btnConfirm;
    [SerializeField]
    private Text des;

    public Action OnConfirm;

    protected override void Start()
    {
        base.Start();
        btnConfirm.AddListener(OnConfirmBtnClick, "Audio/tongyongdianji");
    }

    private void OnConfirmBtnClick()
    {
        OnConfirm?.Invoke();
        Close();
    }


    public void Open(string text)
    {
        des.text = text;
        Open();
    }
}
