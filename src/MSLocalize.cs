/*
 * Keeps a UILabel's text in step with a localized string, in the editor as well. Each Update
 * compares key, sheet and paramArray with the values last applied and reloads on any change. The
 * looked-up string is formatted with paramArray when one is set. When the label is the label of
 * its parent UIInput, the string becomes that input's default text instead.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
[ExecuteInEditMode]
public class MSLocalize : MSBehaviour
{
	public string key;
	public string sheet;
	public object[] paramArray;

	private UILabel _label;

	private string _key;
	private string _sheet;
	private object[] _paramArray;

	public string value
	{
		set
		{
			if (!string.IsNullOrEmpty(value))
			{
				UIInput input = NGUITools.FindInParents<UIInput>(_label.gameObject);
				
				if (input != null && input.label == _label)
				{
					input.defaultText = value;
				}
				else
				{
					_label.text = value;
				}
			}
		}
	}

	private void ChangedLanguage()
	{
		DoLocalize();
	}

	private void GetLabel()
	{
		if (_label == null)
		{
			_label = GetComponent<UILabel>();
		}
	}

	private void DoLocalize()
	{
		GetLabel();

		if (!string.IsNullOrEmpty(key))
		{
			value = GetLocalizedString(key);
		}
	}

	private string GetLocalizedString(string key)
	{
		string content = string.IsNullOrEmpty(sheet) ? Language.Get(key) : Language.Get(key, sheet);
		
		if (paramArray != null)
		{
			content = string.Format(content, paramArray);
		}

		return content;
	}

	protected override void Update()
	{
		// paramArray is compared by reference, so assigning a new array re-localizes, but changing
		// elements of the same array does not.
		if (!string.Equals(_key, key) || !string.Equals(_sheet, sheet) || _paramArray != paramArray)
		{
			DoLocalize();
			
			_key = key;
			_sheet = sheet;
			_paramArray = paramArray;
		}
	}
}
