/*
 * A base window. Open activates the object and adds one to the UIWindowManager open count, Close
 * deactivates it and subtracts one, and Start wires an optional close button to Close.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBaseView : MonoBehaviour
{
    [SerializeField]
    protected Button closeBtn;
    
    // Start is called before the first frame update
    protected virtual void Start()
    {
        // Subclasses that override Start must call base.Start, or this wiring is skipped.
        if (closeBtn)
            closeBtn.AddListener(Close, "Audio/tongyongdianji");
    }

    void Update()
    {

    }

    protected virtual void Close()
    {
        gameObject.SetActive(false);

        SingleTonBase<UIWindowManager>.Instance.ChangOpenNum(-1);
    }

    public virtual void Open()
    {
        gameObject.SetActive(true);

        SingleTonBase<UIWindowManager>.Instance.ChangOpenNum(1);
    }
}
