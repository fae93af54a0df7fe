// Stand-in for the EZ GUI package's controls: they keep their state and, when the host calls Click, change it and invoke methodToInvoke.
using UnityEngine;
using System.Linq;

public class AutoSpriteControlBase : SpriteRoot
{
	public bool controlIsEnabled = true;
	public object Data;
	public string methodToInvoke = string.Empty;
	public MonoBehaviour scriptWithMethodToInvoke;

	SpriteText _spriteText;
	string text = string.Empty;
	EZTransitionList[] transitions = new EZTransitionList[4];

	protected AutoSpriteControlBase ()
	{
		for (int i = 0; i < transitions.Length; i++)
			transitions[i] = new EZTransitionList(this);
	}

	public SpriteText spriteText
	{
		get {
			if (_spriteText == null)
				_spriteText = GetComponentsInChildren<SpriteText>(true).FirstOrDefault();
			return _spriteText;
		}
		set { _spriteText = value; }
	}

	public string Text
	{
		get { return spriteText != null ? spriteText.Text : text; }
		set {
			text = value;
			if (spriteText != null)
				spriteText.Text = value;
		}
	}

	public EZTransitionList GetTransitions (int index)
	{
		return transitions[index];
	}

	public override void Hide (bool tf)
	{
		base.Hide(tf);
		if (spriteText != null)
			spriteText.Hide(tf);
	}

	public void Click ()
	{
		if (!controlIsEnabled || !enabled || !gameObject.active || (UIManager.current != null && UIManager.current.blockInput))
			return;
		OnClick();
		if (scriptWithMethodToInvoke != null)
			scriptWithMethodToInvoke.SendMessage(methodToInvoke);
	}

	protected virtual void OnClick ()
	{
	}
}

public class UIButton : AutoSpriteControlBase
{
}

public class UIStateToggleBtn : AutoSpriteControlBase
{
	public int defaultState;
	public int stateCount = 2;

	public int StateNum { get; private set; }

	public void SetState (int s)
	{
		StateNum = s;
	}

	public void SetToggleState (int s)
	{
		StateNum = s;
	}

	protected override void OnClick ()
	{
		StateNum = (StateNum + 1) % stateCount;
	}
}

public class UIRadioBtn : AutoSpriteControlBase
{
	public bool defaultValue;
	bool value;
	GameObject group;

	public bool Value
	{
		get { return value; }
		set {
			this.value = value;
			if (!value)
				return;
			foreach (UIRadioBtn other in transform.root.GetComponentsInChildren<UIRadioBtn>(true))
				if (other != this && other.Group == Group)
					other.value = false;
		}
	}

	GameObject Group
	{
		get { return group != null ? group : (transform.parent != null ? transform.parent.gameObject : null); }
	}

	public void SetGroup (GameObject groupObject)
	{
		group = groupObject;
	}

	protected override void OnClick ()
	{
		Value = true;
	}
}
