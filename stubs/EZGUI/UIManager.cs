// Stand-in for the EZ GUI package's UIManager and panels: input blocking, default font, and one panel shown at a time.
using UnityEngine;
using System.Collections.Generic;

public class UIManager : MonoBehaviour
{
	internal static UIManager current;

	public bool blockInput;
	public TextAsset defaultFont;
	public Material defaultFontMaterial;
	// Set by the host when the pointer is over a control.
	public bool pointerHitUI;

	public static UIManager instance
	{
		get {
			if (current == null)
				current = new GameObject("UIManager").AddComponent<UIManager>();
			return current;
		}
	}

	void Awake ()
	{
		current = this;
	}

	public bool DidPointerHitUI (int pointer)
	{
		return pointerHitUI;
	}
}

public class UIPanel : MonoBehaviour
{
}

public class UIPanelManager : MonoBehaviour
{
	List<UIPanel> panels;
	int index;

	List<UIPanel> Panels
	{
		get {
			if (panels == null) {
				panels = new List<UIPanel>();
				for (int i = 0; i < transform.childCount; i++) {
					UIPanel panel = transform.GetChild(i).GetComponent<UIPanel>();
					if (panel != null)
						panels.Add(panel);
				}
			}
			return panels;
		}
	}

	public UIPanel CurrentPanel
	{
		get { return index < Panels.Count ? Panels[index] : null; }
	}

	public void RemoveChild (GameObject child)
	{
		Panels.Remove(child.GetComponent<UIPanel>());
		child.SetActiveRecursively(false);
	}

	public bool MoveForward ()
	{
		return Move(1);
	}

	public bool MoveBack ()
	{
		return Move(-1);
	}

	bool Move (int step)
	{
		if (index + step < 0 || index + step >= Panels.Count)
			return false;
		index += step;
		Show();
		return true;
	}

	void Show ()
	{
		for (int i = 0; i < Panels.Count; i++)
			Panels[i].gameObject.SetActiveRecursively(i == index);
	}
}
