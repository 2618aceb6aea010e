using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AddRotation : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Spins once over 5 s; FastBeyond360 makes 360 a full turn instead of no turn.
        transform.DORotate(new Vector3(0, 0, 360), 5, RotateMode.FastBeyond360);
        Image image = GetComponent<Image>();
        // The image starts transparent and fades in over 2 s.
        image.color = new Color(255, 255, 255, 0);
        image.DOFade(1, 2);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
