/*
 * Gives every derived component one enter and exit lifecycle. Awake runs Reset, and the first
 * Start or any later OnEnable runs Setup, RegisterEvents and OnEnter once. OnDisable undoes this
 * with UnregisterEvents and OnExit, and _isEntered keeps entry and exit paired. Pause events reach
 * OnPause and OnResume only while entered.
 */
using UnityEngine;

public class MSBehaviour : MonoBehaviour
{
	protected bool _isStarted;
	protected bool _isEntered;

	protected virtual void Awake()
	{
		Reset();
	}

	protected virtual void OnEnable()
	{
		DoEnter();
	}

	protected virtual void Start()
	{
		// OnEnable runs before Start, so the first entry happens here, and later re-enables enter
		// through OnEnable.
		_isStarted = true;
		DoEnter();
	}

	protected virtual void Update()
	{

	}

	protected virtual void OnDisable()
	{
		DoExit();
	}

	protected virtual void OnDestroy()
	{

	}

	protected void OnApplicationPause(bool paused)
	{
		if (_isStarted && _isEntered)
		{
			if (paused)
			{
				OnPause();
			}
			else
			{
				OnResume();
			}
		}
	}

	protected virtual void OnApplicationQuit()
	{

	}

	protected void DoEnter()
	{
		if (_isStarted && !_isEntered)
		{
			_isEntered = true;
			Setup();
			RegisterEvents();
			OnEnter();
		}
	}

	protected void DoExit()
	{
		if (_isStarted && _isEntered)
		{
			// Pending Invoke calls and coroutines stop before OnExit, so nothing started while
			// entered keeps running after exit.
			CancelInvoke();
			StopAllCoroutines();
			UnregisterEvents();
			OnExit();
			_isEntered = false;
		}
	}

	protected virtual void Reset()
	{ 

	}

	protected virtual void Setup()
	{

	}

	protected virtual void RegisterEvents()
	{

	}

	protected virtual void UnregisterEvents()
	{

	}

	protected virtual void OnEnter()
	{

	}

	protected virtual void OnExit()
	{

	}

	protected virtual void OnPause()
	{

	}

	protected virtual void OnResume()
	{

	}
}
