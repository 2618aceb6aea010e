using UnityEngine;

/// <summary>
/// This holds the open and closed sprites for a booth shown in UI.
/// </summary>
public class BoothForUI : MonoBehaviour
{
    [SerializeField]
    public Sprite openSprite;
    [SerializeField]
    public Sprite closeSprite;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
