/*
 * Scrolls the MeshRenderer's main texture vertically each physics step, adding speed to the offset
 * and logging the time.
 */
using UnityEngine;

public class TestRaoImage : MonoBehaviour
{
	private MeshRenderer image;

	private float offest;

	public float speed = 1f;

	private void Start()
	{
		image = GetComponent<MeshRenderer>();
	}

	private void FixedUpdate()
	{
		offest += speed;
		Debug.Log(Time.time);
		image.material.SetTextureOffset("_MainTex", new Vector2(0f, offest));
	}
}
