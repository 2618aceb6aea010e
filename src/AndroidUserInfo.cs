/*
 * Plain data holder: six public string fields describing a user, with no behavior.
 */
using UnityEngine;
using UnityEngine.Scripting;

public class AndroidUserInfo {

    public string uid;
    public string token;
    public string avatar;
    public string name;
    public string type;
    public string thirdType;

}
