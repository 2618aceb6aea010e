/*
 * Terms gate: once the "wenben" PlayerPrefs flag is 1, the agreement panel stays hidden.
 * Confirming sets the flag, cancelling quits the application, and two buttons open the scrolling
 * texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuwuxiyiShow : MonoBehaviour
{
    public GameObject gob_fuwuwenben;
    public Button btn_confirm;
    public Button btn_cancle;
    public Button btn_fuwuxieyi;
    public Button btn_yinsizhengce;

    public TextScrollUI gob_fuwuxieyi;
    public TextScrollUI gob_yinsizhengce;

    void Start()
    {
        // Any stored value other than 1, including the default 0 on first launch, keeps the panel
        // shown.
        int fuwu = PlayerPrefs.GetInt("wenben",0);
        if (fuwu==1)
        {
            gob_fuwuwenben.SetActive(false);
        }else
        {
            gob_fuwuwenben.SetActive(true);
        }
        btn_confirm.onClick.AddListener(OnBtnConfirmClick);
        btn_cancle.onClick.AddListener(OnBtnCancleClick);

        btn_fuwuxieyi.onClick.AddListener(Onfuwuxieyi);

        btn_yinsizhengce.onClick.AddListener(Onyinsizhengce);
    }

    void Update()
    {
        
    }

    private void OnBtnConfirmClick()
    {
        PlayerPrefs.SetInt("wenben", 1);
        gob_fuwuwenben.SetActive(false);
    }

    private void OnBtnCancleClick()
    {

        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

    void Onyinsizhengce()
    {
        gob_yinsizhengce.Open();
    }

    void Onfuwuxieyi()
    {
        gob_fuwuxieyi.Open();
    }
}
