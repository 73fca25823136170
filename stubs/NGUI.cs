// Stand-in for NGUI, the UI plug-in: the widgets' state only, since nothing is drawn here.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIToggle : MonoBehaviour
{
	public bool value;
}

public class UIPanel : MonoBehaviour
{
	public int depth;
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public string defaultText;
}

public class BetterList<T> : List<T>
{
	public int size
	{
		get { return Count; }
	}
}

/// <summary>
/// Lays its active children out in one column, child i at y = -cellHeight * i.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public float cellHeight;

	public BetterList<Transform> GetChildList()
	{
		BetterList<Transform> list = new BetterList<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			if (transform.GetChild(i).gameObject.activeSelf)
			{
				list.Add(transform.GetChild(i));
			}
		}
		return list;
	}

	public Transform GetChild(int index)
	{
		return GetChildList()[index];
	}

	/// <summary>
	/// Lays the other children out again; t stays a child of the grid.
	/// </summary>
	public bool RemoveChild(Transform t)
	{
		BetterList<Transform> list = GetChildList();
		bool removed = list.Remove(t);
		LayOut(list);
		return removed;
	}

	public void Reposition()
	{
		LayOut(GetChildList());
	}

	private void LayOut(List<Transform> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			list[i].localPosition = new Vector3(0f, -cellHeight * i, 0f);
		}
	}
}

public static class NGUITools
{
	public static float soundVolume = 1f;

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T found = t.GetComponent<T>();
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	public static int RandomRange(int min, int max)
	{
		return Random.Range(min, max + 1);
	}
}
