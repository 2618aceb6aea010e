/*
 * Dialog that begins a dig task. Open sets it up for a Farmer or Robber task, and either button
 * closes it and starts the task through MainGame.TaskBegain. The first button starts it at once
 * with DigType.Normal; the second starts it with DigType.Ad only after a reward ad completes.
 * Description lines come from config entries 29 and 30, turned into language strings once on the
 * first Open, and one is picked at random each time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WabaoUI : UIBaseView
{
    [SerializeField]
    private Button putongWabao;
    [SerializeField]
    private Button baotuWabao;

    [SerializeField]
    private GameObject gob_famer;
    [SerializeField]
    private GameObject gob_famer_des;
    [SerializeField]
    private GameObject gob_robber;
    [SerializeField]
    private GameObject gob_robber_des;

    [SerializeField]
    private Text des;
    [SerializeField]
    private Text putongBtnText;
    [SerializeField]
    private Text adBtnText;

    private List<string> farmerDeses;
    private List<string> robberDeses;

    /// <summary>
    /// Task from the most recent Open, read by both buttons and by the ad callback.
    /// </summary>
    private DigTaskEntity role;

    protected override void Start()
    {
        base.Start();

        putongWabao.AddListener(PutongWabao, "Audio/UI_kaishiwabao");

        // The second button is shown only if MainGame.IsOpenBtn is true at Start; its listener is
        // added either way.
        baotuWabao.gameObject.SetActive(MainGame.Instance.IsOpenBtn);
		baotuWabao.AddListener(BaotuWabao, "Audio/UI_kaishiwabao");
    }

    void InitDes()
    {

        // Config 29 is a ';' list of language ids for Farmer descriptions. Pieces that fail
        // TryParse, such as an empty trailing one, are skipped.
        string[] farmerStr = DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(29).configure.Split(';');
        farmerDeses = new List<string>();
        for (int i = 0; i < farmerStr.Length; i++)
        {
            int id;
            if (int.TryParse(farmerStr[i],out id))
            {
                farmerDeses.Add(DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(id));
            }
        }


        // Same for Robber descriptions, from config 30.
        string[] robberStr = DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(30).configure.Split(';');
        robberDeses = new List<string>();
        for (int i = 0; i < robberStr.Length; i++)
        {
            int id;
            if (int.TryParse(robberStr[i], out id))
            {
                robberDeses.Add(DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(id));
            }
        }



    }


    void PutongWabao()
    {
        // The dialog closes before the task starts, then one analytics mark is sent per task type.
        Close();
        MainGame.Instance.TaskBegain(role.taskNo,DigTaskEntity.DigType.Normal);

        if(role.taskType == DigTaskEntity.TaskType.Farmer){
            TalkingDataGameAnalyticsSDK.TreasureMark();
        }else{
            TalkingDataGameAnalyticsSDK.IndianaMark();
        }
    }

    void BaotuWabao()
    {
        Close();
        if(role.taskType == DigTaskEntity.TaskType.Farmer){
            // Both task types request the same MAPTREASURE reward ad; the task starts only in
            // OnAdPlayCompelete.
            UnionPlatformSDK.Instance.LoadRewardAd(UnionAdType.MAPTREASURE, OnAdPlayCompelete, 1, true);
        }else{
            UnionPlatformSDK.Instance.LoadRewardAd(UnionAdType.MAPTREASURE, OnAdPlayCompelete, 1, true);
        }
    }

    private void OnAdPlayCompelete(UnionAdType type, int ad)
    {
        // Ignores both arguments and reads role when the callback fires, so an Open for another
        // task before then changes which task begins.
        MainGame.Instance.TaskBegain(role.taskNo, DigTaskEntity.DigType.Ad);
    }


    public void Open(DigTaskEntity role)
    {
        base.Open();
        this.role = role;

        // Farmer and Robber visuals toggle as opposites; a type that is neither hides both.
        gob_famer.SetActive(role.taskType == DigTaskEntity.TaskType.Farmer);
        gob_robber.SetActive(role.taskType == DigTaskEntity.TaskType.Robber);

        gob_famer_des.SetActive(role.taskType == DigTaskEntity.TaskType.Farmer);
        gob_robber_des.SetActive(role.taskType == DigTaskEntity.TaskType.Robber);

        putongBtnText.text = role.taskType== DigTaskEntity.TaskType.Farmer? DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(1516): DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(1607);
        adBtnText.text = role.taskType == DigTaskEntity.TaskType.Farmer ? DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(1517) : DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(1608);

        // Description lists are built once, on the first Open.
        if(farmerDeses == null || robberDeses == null)
        {
            InitDes();

        }

        var texts = role.taskType == DigTaskEntity.TaskType.Farmer ? farmerDeses : robberDeses;
        // The int overload excludes the upper bound, so any index from 0 to Count-1 can be picked;
        // an empty list throws.
        des.text = texts[UnityEngine.Random.Range(0, texts.Count)];
    }

    private void Close()
    {
        // Only deactivates this object; role and texts stay as they were.
        this.gameObject.SetActive(false);
    }


    // Update is called once per frame
    void Update()
    {

    }
}
