/*
 * Popup that fills its title and content from the Chinese text of a VersionInfo description, shows
 * itself, and opens the version's download URL when the upgrade button is pressed. InitData must
 * run before any click, because the click reads the stored versionInfo.
 */
using UnityEngine;
using UnityEngine.UI;


public class VersionInfoUI : MonoBehaviour
{
    VersionInfo versionInfo;
    [SerializeField] Text tittle;
    [SerializeField] Text content;
    [SerializeField] Button btnGotoUpgrade;
    // Start is called before the first frame update
    void Start()
    {
        btnGotoUpgrade.AddListener(OnUpgradeBtnClick);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void InitData(VersionInfo versionInfo)
    {
        this.versionInfo = versionInfo;
        tittle.text=versionInfo.GetDes().languages.CN.title;
        content.text = versionInfo.GetDes().languages.CN.content;
        gameObject.SetActive(true);
    }
    void OnUpgradeBtnClick()
    {
        Application.OpenURL(versionInfo.DownLoadUrl);
    }
}
