using UnityEngine;

/// <summary>
/// Base of the managers kept across scenes. Instance is the live instance, found in the scene
/// when its Awake has not run yet; the first instance is kept across scene loads and a later copy
/// loaded with a scene removes itself.
/// </summary>
public class PersistentHumbleSingleton<T> : MonoBehaviour where T : Component
{
	protected static T _instance;

	public static T Instance
	{
		get
		{
			if (!_instance)
			{
				_instance = FindObjectOfType<T>();
			}
			return _instance;
		}
	}

	void Awake()
	{
		if (_instance && _instance != this)
		{
			DestroyImmediate(this.gameObject);
		}
		else
		{
			_instance = this as T;
			DontDestroyOnLoad(this.gameObject);
		}
	}
}
