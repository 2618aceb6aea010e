/*
 * Shows invitation results. Init keeps the parent FenxiangUI, the invitee list and the undrawn
 * bonus, shows the bonus and rebuilds the scroll list. The scroll view then calls NormalCallBack
 * for each row to fill a FriendItem. The withdraw button requests the whole bonus and is grayed
 * out once the request succeeds.
 */
using UnityEngine;
using UnityEngine.UI;
using Protobuf;
using Google.Protobuf.Collections;

public class ResultPanel : MonoBehaviour
{
    [SerializeField]
    private Button closeBtn;
    [SerializeField]
    private ScrollViewportExtend scrollE;
    [SerializeField]
    private Button getMoneyBtn;
    [SerializeField]
    private Text txtCanGetMoneyNum;
    RepeatedField<InviteeInfo> infoList = new RepeatedField<InviteeInfo>();

    private int undrawnBonus;
    private FenxiangUI parentUIBase;

    // Start is called before the first frame update
    void Awake()
    {
        scrollE.onInitialzeItem = NormalCallBack;
    }

    private void Start()
    {
        closeBtn.AddListener(CloseBtnClick, "Audio/tongyongdianji");
        getMoneyBtn.AddListener(GetMoneyBtnClick, "Audio/tongyongdianji");
    }

    void CloseBtnClick()
    {
        gameObject.SetActive(false);
        parentUIBase.CloseAll();
    }
    void GetMoneyBtnClick()
    {
        MainGame.Instance.RequestInvitationWithdraw(undrawnBonus, WithdrawCallBack);
    }

    private void WithdrawCallBack(bool success)
    {
        if (success)
        {
            getMoneyBtn.interactable = false;
            getMoneyBtn.image.material = SingleTonBase<UIWindowManager>.Instance.gray;

            // On failure nothing changes, so the button stays active for another try.
            txtCanGetMoneyNum.text = "￥0";
        }
    }

    public void Init(FenxiangUI uIBase, ResInvitationInfo info)
    {
        parentUIBase = uIBase;
        infoList = info.Invitees;
        undrawnBonus = info.UndrawnBonus;

        // undrawnBonus is held in hundredths of the shown amount: 250 displays as ￥2.5.
        txtCanGetMoneyNum.text = "￥" + (undrawnBonus * 0.01f);

        if (undrawnBonus > 0)
        {
            getMoneyBtn.interactable = true;
            getMoneyBtn.image.material = null;
        }
        else
        {
            getMoneyBtn.interactable = false;
            getMoneyBtn.image.material = SingleTonBase<UIWindowManager>.Instance.gray;
        }

        // Old rows are destroyed first, so rows from an earlier Init do not remain beside the new
        // ones.
        Utility.DestoryAllChild(scrollE.content);

        scrollE.Init(infoList.Count);
    }


    void NormalCallBack(GameObject go, int index)
    {
        go.SetActive(true);
        go.GetComponent<FriendItem>().Init(infoList[index]);
    }
}
