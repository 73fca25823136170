/*
 * Manages a stack of shown UI panels whose last entry is the current one. Escape hides the current
 * panel through its OnBack while more than _uiBackThreshold panels are open. Otherwise it calls
 * QuitScene, which subclasses override.
 */
using UnityEngine;
using System.Collections.Generic;

public class MSUIController : MSBehaviour
{
	public GameObject uiParent;

	protected int _uiBackThreshold;
	protected List<MSUIBehaviour> _currentUIList = new List<MSUIBehaviour>();

	protected MSUIBehaviour _currentUI
	{
		get
		{
			if (_currentUIList.Count > 0)
			{
				return _currentUIList[_currentUIList.Count - 1];
			}
			
			return null;
		}
	}

	protected override void Update()
	{
		if (ShouldBack())
		{
			if (_currentUIList.Count > _uiBackThreshold)
			{
				_currentUI.OnBack();
			}
			else
			{
				QuitScene();
			}
		}
	}

	protected virtual bool ShouldBack()
	{
		return Input.GetKeyUp(KeyCode.Escape);
	}

	protected virtual void QuitScene()
	{
		Application.Quit();
	}

	protected void ResortAllUI()
	{
		for (int i = 0; i < _currentUIList.Count; i++)
		{
			_currentUIList[i].depth = i;
		}
	}

	protected void ShowUI(MSUIBehaviour ui)
	{
		ShowUI(ui, uiParent);
	}

	protected void ShowUI(MSUIBehaviour ui, GameObject parent)
	{
		_currentUIList.Add(ui);
		// A new panel gets a depth equal to the stack size, one above the rest. ResortAllUI
		// renumbers from zero after a hide, so with A and B shown at 1 and 2, hiding B leaves A at
		// 0.
		ui.depth = _currentUIList.Count;
		ui.transform.parent = parent.transform;
		ui.transform.localPosition = Vector3.zero;
		ui.transform.rotation = Quaternion.identity;
	}

	public void HideCurrentUI()
	{
		if (_currentUIList.Count > 0)
		{
			HideUI(_currentUI);
		}
	}

	public void HideUI(MSUIBehaviour ui)
	{
		if (ui != null)
		{
			_currentUIList.Remove(ui);
			Destroy(ui.gameObject);
			ResortAllUI();
		}
	}
}
