/*
 * Kills a non-invincible Runner on contact and destroys itself. An invincible runner passes
 * through.
 */
using UnityEngine;

public class Shanzei : ObjectBase
{
	private void OnTriggerEnter2D(Collider2D collision)
	{
		Runner component = collision.GetComponent<Runner>();
		if (!(component == null) && !component.Invi)
		{
			component.IsDead = true;
			Object.Destroy(base.gameObject);
		}
	}
}
