/*
 * Holds one shared instance per MonoBehaviour type T. Instance creates a GameObject named after T
 * when none is registered, and Awake registers the first component and destroys the GameObjects of
 * later duplicates.
 */
using UnityEngine;

public abstract class SingleTonBase<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T _instance;

	public static T Instance
	{
		get
		{
			// Unity's overloaded null check also treats a destroyed instance as missing.
			if ((Object)_instance == (Object)null)
			{
				GameObject gameObject = new GameObject(typeof(T).Name);
				_instance = gameObject.AddComponent<T>();
			}
			return _instance;
		}
	}

	protected virtual void Awake()
	{
		if ((Object)_instance != (Object)null && (Object)_instance != this)
		{
			Object.DestroyImmediate(base.gameObject);
		}
		else
		{
			_instance = this as T;
			base.gameObject.name = typeof(T).Name;
		}
	}

	protected virtual void OnDestroy()
	{
		// Only the registered instance clears the reference; a duplicate leaves it to the original.
		if ((Object)_instance == this)
		{
			_instance = null;
		}
	}
}
