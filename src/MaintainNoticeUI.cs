/*
 * Shows a maintenance notice parsed from JSON. When the window is closed, it disposes MainGame and
 * loads the Start scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MaintainNoticeUI : UIBaseView
{
    [SerializeField]
    private Text des;
    [SerializeField]
    private Text tittle;

    public void Open(string des)
    {
        // The window opens before parsing, so it stays visible even if the JSON fails to parse.
        Open();

        // Expected shape: {"languages":{"CN":{"title":"...","content":"..."}}}; only the CN entry
        // is displayed.
        MaintainNotice m = JsonUtility.FromJson<MaintainNotice>(des);

        tittle.text = m.languages.CN.title;
        this.des.text = m.languages.CN.content;
    }

    protected override void Close()
    {
        base.Close();

        MainGame.Instance.Dispose();
        SceneManager.LoadScene("Start");
    }
}

[Serializable]
public class MaintainNotice
{
    public MaintainNoticeDetail languages;
}

[Serializable]
public class MaintainNoticeDetail
{
    public MaintainNoticeLanguage EN;
    public MaintainNoticeLanguage CN;
}

[Serializable]
public class MaintainNoticeLanguage
{
    public string title;
    public string content;
}
