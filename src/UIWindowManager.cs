/*
 * A scene-wide UI hub. It holds the gray material that windows use for disabled buttons, a list of
 * objects hidden or shown together, and a count of open windows that UIBaseView adjusts through
 * ChangOpenNum; IsOpenUI reports whether that count is above zero. It also tests touches against
 * UI colliders and forwards booth requests to BoothProgressUI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIWindowManager : SingleTonBase<UIWindowManager>
{
    [SerializeField]
    GameObject[] gob_bus;           //隐藏用

    public Material gray;

    [SerializeField]
    BoothProgressUI boothProgressUI;

    [SerializeField]
    public MuseumMainUI mainUI;     //主界面

    [SerializeField]
    UIBaseView strengthUI;          //体力界面

    public UIBaseView GetStrengthUI => strengthUI;
    Camera canvasUI;   //用于辨别
    int openNum;

    private void Start()
    {
        // The first camera on this object or its children serves both the touch ray and the screen
        // conversion.
        canvasUI = gameObject.GetComponentInChildren<Camera>();

        openNum = 0;
    }

    public void HideUI()
    {
        for (int i = 0; i < gob_bus.Length; i++)
        {
            //隐藏全部ui
            gob_bus[i].SetActive(false);
        }
    }

    public void ShowUI()
    {
        for (int i = 0; i < gob_bus.Length; i++)
        {
            gob_bus[i].SetActive(true);
        }
    }

    private void Update()
    {
        
    }    

    /// <summary>
    /// 触发的位置是否为ui
    /// </summary>
    public bool IsTouchUI()
    {
        // Only the press frame counts: a mouse-down, or a touch in its Began phase.
        if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
        {
            RaycastHit hit;
            // Physics.Raycast hits only 3D colliders, so UI without one is not detected.
            if (Physics.Raycast(canvasUI.ScreenPointToRay(Input.mousePosition), out hit))
            {
                if(hit.collider.gameObject.layer == 5)      //ui层
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 世界坐标转换为屏幕坐标
    /// </summary>
    public Vector3 GetWorldToScreenPoint(Vector3 v3)
    {
        // Before Start finds a camera, the point is returned unchanged.
        if (canvasUI == null)
            return v3;
        return canvasUI.WorldToScreenPoint(v3);
    }


    /// <summary>
    /// 显示展台进度界面
    /// </summary>
    public void OpenBoothProgressUI(Booth booth)
    {
        boothProgressUI.OpenBoothUI(booth);
    }

    /// <summary>
    /// 显示给予的搜集道具
    /// </summary>
    public void OpenBoothProgressUI(List<ItemData> items)
    {
        boothProgressUI.Open(items);
    }

    public void ChangOpenNum(int num)
    {
        // For example, opening two windows and closing one leaves openNum at 1, so IsOpenUI stays
        // true.
        this.openNum += num;
    }

    public void ClearOpenNum()
    {
        this.openNum = 0;
    }

    /// <summary>
    /// 是否有窗口打开
    /// </summary>
    public bool IsOpenUI()
    {
        return openNum > 0;
    }
}
