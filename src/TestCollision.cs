using UnityEngine;

/// <summary>
/// Logs a fixed marker per 2D collision phase; Stay logs on every physics step while touching.
/// </summary>
public class TestCollision : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log("ssssssssssssssssss");
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        Debug.Log("dddddddddddddd");
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        Debug.Log("fffffffffffffff");
    }
}
