using UnityEngine;

public enum GameLoginType
{
    Selection,  //选择类型
    Guest,      //游客
    Wechat,     //微信登录
    /// <summary>
    /// Fixed at 1000, apart from the implicit values 0 to 2 above.
    /// </summary>
    Develop = 1000,     //开发中
}
