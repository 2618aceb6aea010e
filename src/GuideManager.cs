/*
 * Tutorial overlay singleton. For a fresh player (exhibition 1 with no items), Start runs the
 * new-player camera move, then fades the title in, sets GuideStart and shows the UI. Guide marks a
 * target with a hand and, when forced, lifts the target above the mask; StopGuide undoes this.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GuideManager : SingleTonBase<GuideManager>
{
    /// <summary>
    /// 父节点
    /// </summary>
    private Transform parent;
    private Transform current;
    /// <summary>
    /// 箭头预制体
    /// </summary>
    [SerializeField]
    private GameObject gob_hand;
    [SerializeField]
    private GameObject gob_hand2;
    private bool force;
    /// <summary>
    /// 引导层
    /// </summary>
    [SerializeField]
    private Transform mask;
    /// <summary>
    /// 标题
    /// </summary>
    [SerializeField]
    private Image tittle;
    [SerializeField]
    private AnimationCurve curve;
    private bool guideStart;
    public bool GuideStart { get => guideStart; set => guideStart = value; }

    private void Start()
    {
        GuideStart = false;
        if (MainGame.Instance.ExhibitionInfo.exhibitionId == 1 && MainGame.Instance.ExhibitionInfo.items.Count == 0)
        {
            MapTouchController.Instance.NewPlayerCameraMove(CameraMoveEnd);

            mask.gameObject.SetActive(true);
            tittle.gameObject.SetActive(true);
            // The title starts fully transparent so the four-second fade in CameraMoveEnd takes
            // its alpha from 0 to 1.
            tittle.color = new Color(1, 1, 1, 0);
        }
        else
        {
            mask.gameObject.SetActive(false);
        }
    }

    void CameraMoveEnd()
    {
        tittle.DOFade(1, 4).SetEase(curve).OnComplete(() => {
            GuideStart = true;
            tittle.gameObject.SetActive(false);
            UIWindowManager.Instance.ShowUI();
        });
    }

    public void Guide(Transform trans, bool force = true, int handType = 0)
    {
        this.force = force;
        if (force)
        {
            mask.gameObject.SetActive(true);
            current = trans;
            parent = trans.parent;
        
            // Reparenting under the mask draws the target above the blocking layer, and the
            // original parent is remembered so StopGuide can put it back.
            trans.SetParent(mask);
        }
        else
        {
            mask.gameObject.SetActive(false);
        }

        if (handType == 0)
        {
            gob_hand.SetActive(true);
            gob_hand.transform.position = trans.position;
        }
        else
        {
            gob_hand2.SetActive(true);
            gob_hand2.transform.position = trans.position;
        }

    }
    /// <summary>
    /// Only the most recent forced target and parent are remembered, so each forced Guide needs a
    /// StopGuide before the next one.
    /// </summary>
    public void StopGuide()
    {
        if (force && current != null)
        {
            current.SetParent(parent);
        }
        gob_hand.SetActive(false);
        gob_hand2.SetActive(false);
        mask.gameObject.SetActive(false);
    }

}
