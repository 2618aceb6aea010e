/*
 * Replaces a Text's authored content with a localized string when that content is an integer id.
 * Code can set a new id later through SetLanguageId.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class MultilingualText : MonoBehaviour
{
    Text text;
    int id;

    /// <summary>
    /// 处理场景文字
    /// </summary>
    private void Awake()
    {
        text = gameObject.GetComponent<Text>();
        // Non-numeric text is left as authored and id stays 0, which LanguageChange then skips.
        if(int.TryParse(text.text, out id))
        {
            // Only id 1551 is shown with an "@" prefix, here and in LanguageChange.
            if (id == 1551)
            {
                text.text = "@" + DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(id);
                return;
            }
            text.text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(id);
        }
    }

    /// <summary>
    /// 语言更换
    /// </summary>
    private void LanguageChange()
    {
        if(id > 0)
        {
            if (id == 1551)
            {
                text.text = "@" + DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(id);
                return;
            }
            text.text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(id);
        }
    }

    public void SetLanguageId(int m_Id)
    {
        id = m_Id;
        LanguageChange();
    }

    private void OnDestroy()
    {

    }
}
