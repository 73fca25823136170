/*
 * Keeps one persistent instance per type T. The getter finds or creates it, and Awake adopts the
 * first instance and destroys later copies. Entry runs once from Awake, because OnEnable and Start
 * do nothing here.
 */
using UnityEngine;

public class MSSingleton<T> : MSBehaviour where T : MSBehaviour
{
	private static bool _isDestroying = false;

	private static T _instance;

	public static T instance
	{
		get
		{
			if (!_isDestroying && _instance == null)
			{
				_instance = FindObjectOfType(typeof(T)) as T;

				if (_instance == null)
				{
					// Adding the component through this constructor runs Awake, which also stores
					// the new component as the instance.
					_instance = new GameObject("Singleton of " + typeof(T).ToString(), typeof(T)).GetComponent<T>();
				}
			}

			return _instance;
		}
	}
	
	protected override void Awake()
	{
		if (_instance == null)
		{
			_instance = this as T;
		}
		else if (_instance != this)
		{
			// A copy in a reloaded scene goes, and the kept instance stays the only one.
			Destroy(gameObject);

			return;
		}

		DontDestroyOnLoad(gameObject);

		Reset();
		
		_isStarted = true;

		DoEnter();
	}

	protected override void OnEnable()
	{
		// Do nothing
	}
	
	protected override void Start()
	{
		// Do nothing
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();

		_isDestroying = true;
	}

	protected override void OnApplicationQuit()
	{
		base.OnApplicationQuit();

        _instance = null;
	}
}
