/*
 * Drives one role slot's panel. It fetches that slot's dig task from MainGame by the serialized
 * index, then sets name, icon, status texts and buttons for the Ready, FREEZIING, Working or Done
 * state. InitRoleUI is the single redraw path; it runs at Start and again whenever MainGame
 * reports a status change for this slot. In FREEZIING and Working, a Timer drives UpdateFixedTime
 * to show the remaining time, and Working also runs a coroutine that cycles language texts. The
 * start button opens WabaoUI if vitality suffices, and the reward button passes the task to
 * lingjiangUI.Open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RoleUI : MonoBehaviour
{

    [SerializeField]
    private GameObject clickGuideGob;
    [SerializeField]
    private Text roleName;

 
    [SerializeField]
    private Text stateText;
    [SerializeField]
    private Text stateText2;
    [SerializeField]
    private Button begainBtn;
    [SerializeField]
    private Text begainBtnText;
    [SerializeField]
    private Button getRewardBtn;
    [SerializeField]
    private Image roleIcon;
    [SerializeField]
    private Image roleIcon2;
    [SerializeField]
    private Text leftTimeText;
    [SerializeField]

    private WabaoUI waobaoUI;
    [SerializeField]
    private LingjiangUI lingjiangUI;

    /// <summary>
    /// Slot number passed to MainGame.GetRole and matched against status-change events; each panel
    /// instance needs its own value.
    /// </summary>
    [SerializeField]
    private int index;

    /// <summary>
    /// Current task for this slot, re-fetched on every InitRoleUI rather than kept across status
    /// changes.
    /// </summary>
    private DigTaskEntity role;
    
    /// <summary>
    /// Deadline in whole seconds (finishTimeStamp divided by 1000), compared against TimeManager's
    /// current Unix time.
    /// </summary>
    private long coutDownTime = 0;

    private Timer coutDown;

    /// <summary>
    /// Handle of the ShowWorkingText coroutine. It is null when none is running, which prevents
    /// starting a second one.
    /// </summary>
    private Coroutine showText;

    /// <summary>
    /// Static, so it is shared by every panel; it holds the task number of the last role whose
    /// start button passed the vitality check.
    /// </summary>
    public static int currentRoleIndex;

    // Use this for initialization
    void Start()
    {
        begainBtn.AddListener(OnConfirmBtnClick,"Audio/UI_tongyong");
        getRewardBtn.AddListener(OnGetRewardBtnClick,"Audio/UI_tongyong");

        MainGame.Instance.OnWorkerStatusChange += OnWorkerChange;
        // The guide listener is added only while PlayerGuide is not 2. OnDestroy removes it
        // regardless, which does nothing if it was never added.
        if(MainGame.Instance.PlayerGuide != 2)
        {
            MainGame.Instance.PlayerGuideNumChanged += OnGuideNumChanged;
        }

        InitRoleUI();
    }

    void OnDestroy()
    {
        MainGame.Instance.OnWorkerStatusChange -= OnWorkerChange;
        MainGame.Instance.PlayerGuideNumChanged -= OnGuideNumChanged;
    }

    private void UpdateFixedTime(Timer timer)
    {
        // Remaining seconds. For example, finishTimeStamp 5,000,000 ms gives coutDownTime 5000,
        // and at CurUnixTime 4940 the gap is 60.
        long timeGap = coutDownTime - TimeManager.Instance.CurUnixTime;
        // At or past the deadline the gap is clamped to 0 and the timer stopped, so this branch
        // acts once per timer.
        if (timeGap <= 0)
        {
            timeGap = 0;
            coutDown.Stop();
            if (role.DigStatus == DigTaskEntity.Status.Working)
            {
                // A finished Working task is reported to MainGame by slot index; this method does
                // not redraw the panel itself.
                MainGame.Instance.TaskTimesUp(index);
            }
            else if (role.DigStatus == DigTaskEntity.Status.FREEZIING)
            {
                // An ended cooldown re-enables and ungrays the start button, the same as the
                // already-expired path in InitRoleUI.
                begainBtn.interactable = true;
                begainBtn.image.material = null;
                leftTimeText.gameObject.SetActive(false);
            }
        }
        var timeStr = Utility.GetTimeStr(timeGap, true);

        // The label is refreshed even at 0. Text 1829 prefixes the time while Working, and 1830 in
        // any other state.
        if (role.DigStatus == DigTaskEntity.Status.Working)
        {
            leftTimeText.text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(1829) + timeStr;
        }
        else
        {
            leftTimeText.text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(1830) + timeStr;
        }


    }

    void OnWorkerChange(int index)
    {
        // The parameter shadows the field, hence this.index; events for other slots are ignored.
        if (index == this.index)
        {
            DebugUtil.Log("gaibian:..." + index, null);
            InitRoleUI();
        }
    }

    void InitRoleUI()
    {
        role = MainGame.Instance.GetRole(index);
        // The time label starts visible only for Working; the FREEZIING branch below can turn it
        // back on.
        leftTimeText.gameObject.SetActive( role.DigStatus == DigTaskEntity.Status.Working);
        // Stops the previous countdown before a new one may be created, so an old timer cannot
        // keep writing into the label.
        if (coutDown != null)
        {
            coutDown.Stop();
        }

        // Any type other than Farmer gets the second set of texts, but the icons below cover only
        // Farmer and Robber, so another type shows no icon.
        if (role.taskType == DigTaskEntity.TaskType.Farmer)
        {
            begainBtnText.text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(1508);
            roleName.text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(1622);
        }
        else
        {
            begainBtnText.text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(1509);
            roleName.text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(1623);
        }
        roleIcon.gameObject.SetActive(role.taskType == DigTaskEntity.TaskType.Farmer);
        roleIcon2.gameObject.SetActive(role.taskType == DigTaskEntity.TaskType.Robber);

        switch (role.DigStatus)
        {
            case DigTaskEntity.Status.FREEZIING:
                coutDownTime = role.finishTimeStamp / 1000;
                // A cooldown already over needs no timer: the button is usable at once and shows
                // the same text 1513 as Ready.
                if (coutDownTime - TimeManager.Instance.CurUnixTime <= 0)
                {
                    begainBtn.interactable = true;
                    begainBtn.image.material = null;
                    leftTimeText.gameObject.SetActive(false);

                    stateText2.gameObject.SetActive(true);
                    stateText2.text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(1513);
                }
                else
                {
                    // Still cooling down, so the button is disabled and grayed until
                    // UpdateFixedTime unlocks it at zero.
                    begainBtn.interactable = false;
                    begainBtn.image.material = UIWindowManager.Instance.gray;


                    coutDown = new Timer(1f);
                    coutDown.Elapsed += new ElapsedEventHandler(UpdateFixedTime);
                    // Called once directly, so the label is filled right away rather than on the
                    // first Elapsed event.
                    UpdateFixedTime(coutDown);

                    leftTimeText.gameObject.SetActive(true);

                    stateText2.gameObject.SetActive(true);
                    stateText2.text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(1831);
                }
                stateText.gameObject.SetActive(false);

                break;
            case DigTaskEntity.Status.Ready:
                stateText.gameObject.SetActive(false);
                stateText2.gameObject.SetActive(true);
                stateText2.text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(1513);

                break;
            case DigTaskEntity.Status.Working:

                coutDownTime = role.finishTimeStamp / 1000;

                coutDown = new Timer(1f);
                coutDown.Elapsed += new ElapsedEventHandler(UpdateFixedTime);
                UpdateFixedTime(coutDown);

                stateText2.gameObject.SetActive(false);
                stateText.gameObject.SetActive(true);

                // InitRoleUI can run repeatedly while Working, so the coroutine starts only if
                // none is running.
                if (showText == null)
                {
                    showText = StartCoroutine(ShowWorkingText());
                }


                break;
            case DigTaskEntity.Status.Done:
                stateText.gameObject.SetActive(false);
                stateText2.gameObject.SetActive(true);
                stateText2.text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(1750);

                // Done is the only state that stops the coroutine; elsewhere it keeps running and
                // just waits frame by frame.
                if (showText != null)
                {
                    StopCoroutine(showText);
                    showText = null;
                }
                break;
        }

        // Start button for Ready and FREEZIING, reward button for Working and Done, so exactly one
        // shows in each of those states.
        begainBtn.gameObject.SetActive(role.DigStatus == DigTaskEntity.Status.Ready||role.DigStatus==DigTaskEntity.Status.FREEZIING);
        getRewardBtn.gameObject.SetActive(role.DigStatus == DigTaskEntity.Status.Done || role.DigStatus == DigTaskEntity.Status.Working);

        if (role.DigStatus == DigTaskEntity.Status.Working)
        {
            getRewardBtn.interactable = false;
            getRewardBtn.image.material = UIWindowManager.Instance.gray;
        }
        else
        {
            getRewardBtn.interactable = true;
            getRewardBtn.image.material = null;
        }

        // Refreshes the guide marker, which depends on the status just loaded.
        OnGuideNumChanged();
    }

   
    private void OnGuideNumChanged()
    {
        if(clickGuideGob != null)
        {
            // Shown only when the role is Ready and PlayerGuide equals 1; without a guide object
            // nothing happens.
            clickGuideGob.SetActive(role.DigStatus == DigTaskEntity.Status.Ready && MainGame.Instance.PlayerGuide == 1);
        }
    }
    IEnumerator ShowWorkingText()
    {
        // Configs 31 (Farmer) and 32 (others) hold groups separated by ';', each a ',' list of
        // language ids; for example, "101,102;103" is two groups.
        string[] wabao = DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(31).configure.Split(';');
        string[] duobao = DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(32).configure.Split(';');
       
        while (true)
        {
            // Outside Working the loop idles one frame at a time instead of ending, so it resumes
            // when the status returns to Working.
            if (role.DigStatus==DigTaskEntity.Status.Working)
            {
                var texts = role.taskType == DigTaskEntity.TaskType.Farmer ? wabao : duobao;
                string text = texts[Random.Range(0, texts.Length-1)];
                string[] ids = text.Split(',');

                for (int i = 0; i < ids.Length; i++)
                {
                    // int.Parse throws on a non-numeric id, which ends the coroutine.
                    int id = int.Parse(ids[i]);

                    stateText.text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(id);

                    // Each text stays 5 seconds, and a started group plays to its end even if the
                    // status changes meanwhile.
                    yield return new WaitForSeconds(5);
                }
            }
            else
            {
                yield return null;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnConfirmBtnClick()
    {
        // The vitality threshold comes from config 5 for Farmer and config 6 otherwise; below it,
        // the strength window opens instead of WabaoUI.
        if(MainGame.Instance.Vitality < int.Parse(DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(role.taskType== DigTaskEntity.TaskType.Farmer?5:6).configure)){
            UIWindowManager.Instance.GetStrengthUI.Open();
        }else{
            // Stores the task number, not the slot index, in the shared static before opening
            // WabaoUI.
            currentRoleIndex = role.taskNo;
            waobaoUI.Open(role); 
        }
    }
    private void OnGetRewardBtnClick()
    {
        lingjiangUI.Open(role);
    }
}
