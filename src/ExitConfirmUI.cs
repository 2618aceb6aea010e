/*
 * A confirm dialog: Open stores the callback, sets the text from a language id and shows the
 * panel. Each button passes true or false to that callback and then hides the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ExitConfirmUI : MonoBehaviour
{
    [SerializeField] private Button btn_confirm;
    [SerializeField] private Button btn_cancel;
    [SerializeField] private Text des;

    /// <summary>
    /// Set by Open, which has to run before either button is clicked.
    /// </summary>
    private Action<bool> callback;

    private void Start()
    {
        btn_confirm.AddListener(OnConfirmBtnClick);
        btn_cancel.AddListener(OnCancelBtnClick);
    }

    public void Open(int desId, Action<bool> callback)
    {
        this.callback = callback;
        des.text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(desId);
        gameObject.SetActive(true);
    }

    private void OnConfirmBtnClick()
    {
        callback(true);
        gameObject.SetActive(false);
    }

    private void OnCancelBtnClick()
    {
        callback(false);
        gameObject.SetActive(false);
    }

}
