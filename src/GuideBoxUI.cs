/*
 * Guide prompt panel: only when PlayerGuide is 0 at Start does it subscribe to guide-number
 * changes, and each change shows the panel while the value is still 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideBoxUI : MonoBehaviour
{
    [SerializeField]
    private Button btnCollect;
    [SerializeField]
    private GameObject gob_panel;

    [SerializeField]
    private GuideAni ani;
    private void Start()
    {
        if (MainGame.Instance.PlayerGuide == 0)
        {
            btnCollect.AddListener(OnCollectBtnClick,"Audio/UI_lingjiang");

            MainGame.Instance.PlayerGuideNumChanged += GuideNumChanged;

            // Called once directly so the panel matches the current value without waiting for the
            // first change event.
            GuideNumChanged();
        }
    }

    void Update()
    {
        
    }

    private void OnCollectBtnClick()
    {

    }


    private void GuideComplete()
    {
        ani.Play(OnAniComplete);
        btnCollect.interactable = false;
    }
    private void OnAniComplete()
    {
        gameObject.SetActive(false);
        MainGame.Instance.PlayerGuideNumChanged -= GuideNumChanged;
    }
    private void GuideNumChanged()
    {
        if (MainGame.Instance.PlayerGuide == 0)//若新手NPC引导的值是0  那么显示NPC
        {
            gob_panel.SetActive(true);
        }
    }

}
