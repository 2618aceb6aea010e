/*
 * Invitation view that requests invitation info on each Open and caches the reply, which the
 * result button hands to the result panel along with this view.
 */
using Protobuf;
using UnityEngine;
using UnityEngine.UI;

public class FenxiangUI : UIBaseView
{
    [SerializeField]
    private Button btnShare;
    [SerializeField]
    private Button btnResult;
    [SerializeField]
    private Text btnInviteText;
    [SerializeField]
    private ResultPanel resultPanel;
    private int testIndex = 0;
    ResInvitationInfo inviteInfo;
    protected override void Start()
    {
        base.Start();
        btnShare.AddListener(OnShareBtnClick,"Audio/tongyongdianji");
        btnResult.AddListener(OnResultBtnClick, "Audio/tongyongdianji");
     
    }
    public override void Open()
    {
        base.Open();
        testIndex++;
        Mathf.Clamp(testIndex, 1, 4);
        // inviteInfo keeps the previous reply until this answer arrives, so a quick result click
        // can pass old data or null.
        MainGame.Instance.RequestInvitationInfo(RequestInfoSuccess);
    }
    void RequestInfoSuccess(ResInvitationInfo info)
    {
        inviteInfo = info;
    }
    float time;
    /// <summary>
    /// time holds the earliest Time.time at which the next share is accepted: a click at 10 s
    /// blocks further clicks until 12 s.
    /// </summary>
    public void OnShareBtnClick()
    {
        if (Time.time < time) return;
        time = Time.time + 2;
        TalkingDataGameAnalyticsSDK.ShareMark();
        string share = string.Format("http://203.0.113.10:8090/share/event/digger/invite/{0}", MainGame.Instance.UUID);
        DebugUtil.LogError("邀請链接："+ share);
        SDKManager.Instance.ShareUrl();
    }
    private void OnResultBtnClick()
    {
        resultPanel.gameObject.SetActive(true);
        resultPanel.Init(this, inviteInfo);
    }

    public void CloseAll()
    {
        Close();
    }
}
