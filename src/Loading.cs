/*
 * Keeps one persistent loading object across scene loads; any later copy destroys itself in Awake.
 * The static methods show, hide or relabel that object and do nothing while none exists.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
	public SpriteText label;

	private static Loading _inst = null;

	void Awake ()
	{
		if (_inst != null && _inst != this) {
			Destroy (gameObject);
			return;
		}
		_inst = this;
		DontDestroyOnLoad (gameObject);
	}

	public static void ActivateInstance ()
	{
		if (_inst != null) {
			_inst.gameObject.SetActiveRecursively (true);
		}
	}

	public static void DeactivateInstance ()
	{
		if (_inst != null) {
			_inst.gameObject.SetActiveRecursively (false);
		}
	}

	public static void SetLabelInstance (string text)
	{
		if (_inst != null) {
			CommonFunctions.LocalizeText (_inst.label, text);
		}
	}
}
