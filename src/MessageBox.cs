/*
 * A two-button dialog. Initialize localizes the label, wires each button to call OnPrompt0 or
 * OnPrompt1 by name, and hides the box. Activate shows it, and a button press hides it and raises
 * OnMessageBoxClosedEvt with that button's index.
 */
using UnityEngine;

public class MessageBox : MonoBehaviour
{
	public delegate void MessageBoxClosed (int index);
	public event MessageBoxClosed OnMessageBoxClosedEvt;

	public string[] prompts = new string[2];
	public string label = string.Empty;
	public bool isActive = false;
	public SpriteText labelText;
	public UIButton[] buttons = new UIButton[2];

	public void Initialize ()
	{
		CommonFunctions.LocalizeText (labelText, label);
		// prompts needs at least as many entries as buttons.
		for (int i = 0; i < buttons.Length; i++) {
			buttons [i].Text = prompts [i];
			buttons [i].methodToInvoke = "OnPrompt" + i;
			buttons [i].scriptWithMethodToInvoke = this;
		}
		Hide ();
	}

	public void Activate ()
	{
		isActive = true;
		gameObject.SetActiveRecursively (true);
	}

	void Hide ()
	{
		isActive = false;
		gameObject.SetActiveRecursively (false);
	}

	void OnPrompt0 ()
	{
		Close (0);
	}

	void OnPrompt1 ()
	{
		Close (1);
	}

	void Close (int index)
	{
		Hide ();
		if (OnMessageBoxClosedEvt != null) {
			OnMessageBoxClosedEvt (index);
		}
	}
}
