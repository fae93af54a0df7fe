/*
 * Maps language keys to radio buttons by position, pairing keys[i] with buttons[i].
 * AssignKeysToBtns must run before any lookup. GetActiveLanguage returns the key of the first set
 * button in dictionary order, or an empty string if none is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class OptionsLangauge : MonoBehaviour
{
	public UIRadioBtn[] buttons;
	public string[] keys;

	private Dictionary<string, UIRadioBtn> _buttons = new Dictionary<string, UIRadioBtn> ();

	public void AssignKeysToBtns ()
	{
		for (int i = 0; i < keys.Length; i++) {
			_buttons [keys [i]] = buttons [i];
		}
	}

	public UIRadioBtn GetButtonFromKey (string key)
	{
		UIRadioBtn button;
		_buttons.TryGetValue (key, out button);
		return button;
	}

	public string GetActiveLanguage ()
	{
		foreach (KeyValuePair<string, UIRadioBtn> pair in _buttons) {
			if (pair.Value.Value) {
				return pair.Key;
			}
		}
		return string.Empty;
	}
}
