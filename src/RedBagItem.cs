/*
 * Styles one reward stage. A Count above 1 selects sprite 0, tag 0, red money text and a #C98653
 * outline; otherwise it selects sprite 1, tag 1, green text and a black outline. Both labels come
 * from config lists 19 and 20 at the item's index.
 */
using UnityEngine;
using UnityEngine.UI;
using Protobuf;

public class RedBagItem : MonoBehaviour
{
    public Image imgBg;
    public Sprite[] sprBg;
    public GameObject[] goTags;
    public Text txtFCanGetNum, txtMCanGetNum;

    private Outline fCanGetNumOutLines;
    private Color fCanGetColor;

    // Start is called before the first frame update
    void Start()
    {
        // Init also calls GetOutLine, since FriendItem can call Init before Start has run; the
        // null check limits the lookup to one time.
        GetOutLine();
    }

    void GetOutLine()
    {
        if (fCanGetNumOutLines == null)
        {
            fCanGetNumOutLines = txtFCanGetNum.GetComponent<Outline>();
            ColorUtility.TryParseHtmlString("#C98653", out fCanGetColor);
        }
    }



    internal void Init(int index, ItemInfo itemInfo)
    {
        GetOutLine();
        if (itemInfo.Count - 1 > 0)
        {
            imgBg.sprite = sprBg[0];
            goTags[0].SetActive(true);
            txtMCanGetNum.color = Color.red;
            fCanGetNumOutLines.effectColor = fCanGetColor;
        }
        else
        {
            imgBg.sprite = sprBg[1];
            goTags[1].SetActive(true);
            txtMCanGetNum.color = Color.green;
            fCanGetNumOutLines.effectColor = Color.black;
        }

        // index must lie within the list parsed from each config value.
        string fGetNum = Utility.GetStrValue(DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(19).configure)[index];
        txtFCanGetNum.text = fGetNum;

        string mGetMoney = Utility.GetStrValue(DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(20).configure)[index];
        txtMCanGetNum.text = "+" + mGetMoney;
    }
}
