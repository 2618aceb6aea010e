/*
 * A single exhibition booth in the scene that registers with BoothManager, follows exhibition
 * progress and opens a progress window on click. On Start it builds fragment sprites, subscribes
 * RefreshStatus to exhibition changes and applies per-exhibition offset and scale. RefreshStatus
 * compares the booth id with the current exhibition id (earlier, current or later) and sets the
 * lock tag, lights and sprite to match, then tops up fragments. CoinManager drops coins at the
 * random points that GetWatchPos supplies.
 */
using DG.Tweening;
using PathologicalGames;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Booth : MonoBehaviour, IPointerClickHandler,IDragHandler,IPointerDownHandler
{
    public int id = 0;
    public int roomId;
    public GameObject boothType;
    [SerializeField]
    private Transform exhibitionRoot;
    /// <summary>
    /// Areas around the booth: x and y are an offset on the ground plane, and width and height are
    /// the spread either side. GetWatchPos needs at least one.
    /// </summary>
    public Rect[] rects;

    [SerializeField]
    private Renderer[] renderers;

    [SerializeField]
    private GameObject pointLight;
    [SerializeField]
    private SpriteRenderer exhibitionSpriteRenderer;
    [SerializeField]
    private Sprite spriteOpen;
    [SerializeField]
    private Sprite spriteClose;
    [SerializeField]
    private GameObject gob_backlight;
    [SerializeField]
    private GameObject gob_unlock;
    private GameObject _gob_unlock;
    /// <summary>
    /// Fragment objects already created; CreateFragment only adds beyond this count and never
    /// removes any.
    /// </summary>
    private List<GameObject> gobs = new List<GameObject>();

    private bool dragging;

    private void Start()
    {
        BoothManager.Instance.AddBooth(this);
        RefreshSortingOrder();
        CreateFragment();
        MainGame.Instance.OnExhibitionInfoChanged += RefreshStatus;
        RefreshStatus(MainGame.Instance.ExhibitionInfo);

        ExhibitionData exhibitionData = DataManagerBase<ExhibitionDataManager, ExhibitionVO>.Instance.GetExhibitionData(id);
        // Offset and scale from exhibition data are added on top of the root's existing position
        // and scale.
        exhibitionRoot.localPosition += new Vector3(exhibitionData.offsetX, exhibitionData.offsetY, 0);
        exhibitionRoot.localScale *= exhibitionData.scale;
    }

    private void CreateFragment()
    {
        int num = 10;

        if (id == MainGame.Instance.ExhibitionInfo.exhibitionId)
        {
            // Fragments shown scale with collected items: 3 items out of 8 fragment ids gives
            // 10*3/8 = 3.75, truncated to 3. Any item at all guarantees at least one.
            num = (int)(10f * MainGame.Instance.ExhibitionInfo.items.Count / MainGame.Instance.ExhibitionInfo.ExhibitionData.fragmentId.Length);
            if (MainGame.Instance.ExhibitionInfo.items.Count > 0 && num == 0)
            {
                num = 1;
            }
        }
        else if (id > MainGame.Instance.ExhibitionInfo.exhibitionId)
        {
            // Later booths get no fragments, while earlier ones keep the full ten.
            return;
        }

        ExhibitionData exhibitionData = DataManagerBase<ExhibitionDataManager, ExhibitionVO>.Instance.GetExhibitionData(id);

        for (int i = 0; i < num; i++)
        {
            if (i + 1 > gobs.Count)
            {
                string num2 = (i + 1).ToString();
                if (num2.Length < 2)
                {
                    num2 = "0" + num2;
                }

                SpriteRenderer spriteRenderer = new GameObject().AddComponent<SpriteRenderer>();
                spriteRenderer.transform.SetParent(exhibitionRoot);
                spriteRenderer.transform.localPosition = Vector3.zero;
                spriteRenderer.transform.localScale = Vector3.one;
                spriteRenderer.transform.localEulerAngles = Vector3.zero;
                spriteRenderer.sprite = Resources.Load<Sprite>("Exhibition/" + exhibitionData.mapName + "/" + num2);
                // One above the booth renderers' order for the same index: a booth at z = -2.5
                // gets 4251 + i, so nearer booths (more negative z) draw over farther ones.
                spriteRenderer.sortingOrder = 4001 + (int)(-transform.position.z * 100) + i;
                gobs.Add(spriteRenderer.gameObject);
            }
        }
    }

    private void Update()
    {
    }

    private void RefreshStatus(ExhibitionInfo exhibitionInfo)
    {
        if (exhibitionInfo.exhibitionId >= id)
        {
            // The current booth, still locked: the tag is rebuilt so its lock icon and price text
            // are refreshed.
            if (exhibitionInfo.exhibitionId == id && !exhibitionInfo.unlock)
            {
                if (_gob_unlock != null)
                {
                    GameObject.Destroy(_gob_unlock);
                    _gob_unlock = null;
                }
                AddUnlockTag();
                pointLight.SetActive(false);
                gob_backlight.SetActive(false);

                exhibitionSpriteRenderer.sprite = spriteClose;
            }
            else
            {
                // Earlier booths and the unlocked current one are shown open.
                if (_gob_unlock != null)
                {
                    GameObject.Destroy(_gob_unlock);
                }
                pointLight.SetActive(true);
                gob_backlight.SetActive(true);

                exhibitionSpriteRenderer.sprite = spriteOpen;
            }
        }
        else
        {
            AddUnlockTag();
            pointLight.SetActive(false);
            gob_backlight.SetActive(false);

            exhibitionSpriteRenderer.sprite = spriteClose;
        }
        // Runs after every change so the fragment count follows the item count.
        CreateFragment();
    }

    private void AddUnlockTag()
    {
        // At most one tag exists, and none is made while PlayerGuide is 0.
        if (_gob_unlock == null&& MainGame.Instance.PlayerGuide != 0)
        {
            _gob_unlock = GameObject.Instantiate(gob_unlock, transform);
            _gob_unlock.transform.localPosition = Vector3.zero;
            if (MainGame.Instance.ExhibitionInfo.exhibitionId == id)
            {
                _gob_unlock.GetComponent<UnlockBoothTag>().gob_lock.SetActive(true);
            }
            else
            {
                _gob_unlock.GetComponent<UnlockBoothTag>().gob_lock.SetActive(false);
            }

            UnityEngine.UI.Text text = _gob_unlock.GetComponentInChildren<UnityEngine.UI.Text>();
            ExhibitionData exhibitionData = DataManagerBase<ExhibitionDataManager, ExhibitionVO>.Instance.GetExhibitionData(id);
            text.text = exhibitionData.gatherTogetherProceeds.ToString();
        }
    }

    public Vector3 GetWatchPos()
    {
        int num = Random.Range(0, rects.Length);
        Rect r = rects[num];
        // Example: rect (1, 2, 0.5, 0.5) with the booth at the origin gives x between 0.5 and 1.5
        // and z between 1.5 and 2.5.
        Vector3 v = this.transform.position + new Vector3(r.x, 0, r.y);
        v.x += Random.Range(-rects[num].width, rects[num].width);
        v.z += Random.Range(-rects[num].height, rects[num].height);
        return v;
    }

    private void RefreshSortingOrder()
    {
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].sortingOrder = 4000 + (int)(-transform.position.z * 100) + i;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A click arriving after OnDrag is swallowed here and clears the flag.
        if (dragging)
        {
            dragging = false;
            return;
        }

        // Booths past the current exhibition do not open the progress window.
        if (id > MainGame.Instance.ExhibitionInfo.exhibitionId)
        {
            return;
        }
        UIWindowManager.Instance.OpenBoothProgressUI(this);
    }

    public void OnDrag(PointerEventData eventData)
    {
        dragging = true;
    }

    // A drag that was released elsewhere sent no click to clear the flag, so each press starts clean.
    public void OnPointerDown(PointerEventData eventData)
    {
        dragging = false;
    }
}
