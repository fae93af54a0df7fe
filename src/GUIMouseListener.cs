using UnityEngine;

public class GUIMouseListener : MonoBehaviour
{
	void OnMouseEnter ()
	{
		if (UIManager.instance.blockInput) {
			return;
		}
		EZTransition selectTrans = GetComponent<AutoSpriteControlBase> ().Data as EZTransition;
		if (selectTrans != null) {
			selectTrans.MainSubject = gameObject;
			selectTrans.Start ();
		}
	}
}
