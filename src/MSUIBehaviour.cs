/*
 * Base for stacked UI panels: its depth maps to the UIPanel found in Reset, and back or close asks
 * the GameController singleton's uiController to hide it.
 */
using UnityEngine;

public class MSUIBehaviour : MSBehaviour
{
	public UIPanel panel;

	public int depth
	{
		get
		{
			return panel.depth;
		}
		set
		{
			panel.depth = value;
		}
	}

	protected override void Reset()
	{
		base.Reset();

		panel = GetComponent<UIPanel>();
	}

	public virtual void OnBack()
	{
		MSSingleton<GameController>.instance.uiController.HideUI(this);
	}

	public virtual void OnClose()
	{
		MSSingleton<GameController>.instance.uiController.HideUI(this);
	}
}
