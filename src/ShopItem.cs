/*
 * Fills one shop cell from an ItemData: price, localized name, icon, a type marker and a row of
 * stars.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
    [SerializeField]
    private Text itemName;
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Text price;

    [SerializeField]
    private GameObject[] stars;

    [SerializeField]
    private GameObject gob_zhenpin;
    [SerializeField]
    private GameObject gob_yanpin;
    [SerializeField]
    private GameObject gob_zawu;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitData(ItemData data)
    {
        price.text = data.price.ToString();
        itemName.text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(data.name);
        var model = DataManagerBase<ModelDataManager, ModelVO>.Instance.GetModelData(data.icon);


        // Types 4, 3 and 2 each show one marker, and any other type shows none.
        gob_zhenpin.SetActive(data.type == 4);
        gob_yanpin.SetActive(data.type == 3);
        gob_zawu.SetActive(data.type == 2);


        // Without a model entry the sprite is not assigned, so the previous one stays.
        if (model != null)
        {
            icon.sprite = Resources.Load<Sprite>(model.model);
        }


        // Lights the first data.star objects; for example, star 3 with five objects turns on
        // indices 0 to 2.
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(data.star > i);
        }


    }
}
