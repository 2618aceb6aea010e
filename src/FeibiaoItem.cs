/*
 * On Start, shows the language string for tittleId in the Text on the same object and keeps the
 * string for desId in des.
 */
using UnityEngine;
using UnityEngine.UI;

public class FeibiaoItem : MonoBehaviour
{
    [SerializeField]
    private int tittleId;
    [SerializeField]
    private int desId;

    private Text text;

    public string des;
    void Start()
    {
        text = GetComponent<Text>();
        text.text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(tittleId);
        des= DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(desId);
    }

    void Update()
    {

    }
}
