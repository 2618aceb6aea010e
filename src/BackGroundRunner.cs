/*
 * Scrolls a RawImage texture vertically each frame by the run's move distance, divided by the
 * image height to get UV units.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackGroundRunner : MonoBehaviour
{
	private RawImage image;

	[SerializeField]
	private PaokuMainGame paokuMainGame;

	private void Start()
	{
		image = GetComponent<RawImage>();
	}

	private void LateUpdate()
	{
		image.uvRect = new Rect(0f, image.uvRect.y + paokuMainGame.MoveDistance / image.rectTransform.rect.height, 1f, 1f);
	}
}
