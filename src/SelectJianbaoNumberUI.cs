/*
 * Number picker panel: Open sets the title for index 0 to 3 and shows the panel. A button click
 * passes the button's index and sprite to onSelect, then hides the panel.
 */
using Protobuf;
using System;
using UnityEngine;
using UnityEngine.UI;

public class SelectJianbaoNumberUI : MonoBehaviour
{
    [SerializeField]
    private Button closeBtn;
    [SerializeField]
    private Button[] btns;
    [SerializeField]
    private Text tittle;
    public Action<int, Sprite> onSelect; 

    private void Start()
    {
        closeBtn.AddListener(Close, "Audio/tongyongdianji");
        for (int i = 0; i < btns.Length; i++)
        {
            // index is a per-iteration copy; capturing i directly would give every listener
            // btns.Length at click time.
            int index = i;
            btns[i].AddListener(() =>
                {
                    OnBtnClick(index, btns[index].image);
                }, "Audio/tongyongdianji");
        }
    }

    /// <summary>
    /// Returns the sprite of the button at index, which must be within btns.
    /// </summary>
    public Sprite GetSprite(int index)
    {
        return btns[index].image.sprite;
    }

    private void Update()
    {

    }

    public void Open(int index)
    {
        // Indexes 0 to 3 map to language ids 1797 down to 1794; any other index leaves the
        // previous title in place.
        switch (index)
        {
            case 3:
                tittle.text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(1794);
                break;
            case 2:
                tittle.text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(1795);
                break;
            case 1:
                tittle.text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(1796);
                break;
            case 0:
                tittle.text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(1797);
                break;
        }
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    private void OnBtnClick(int index, Image image)
    {
        onSelect?.Invoke(index, image.sprite);
        Close();
    }
}
