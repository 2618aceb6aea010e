/*
 * Hides its own GameObject four seconds after Start, measured in scaled game time.
 */
using System.Collections;
using UnityEngine;

public class LogoClose : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(CloseLogo());
    }

    void Update()
    {
    }

    private IEnumerator CloseLogo()
    {
        yield return new WaitForSeconds(4);
        gameObject.SetActive(false);
    }
}
