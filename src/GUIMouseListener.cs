/*
 * On mouse enter, starts the EZTransition stored in the sibling control's Data, with this object
 * as its subject.
 */
using UnityEngine;

public class GUIMouseListener : MonoBehaviour
{
	void OnMouseEnter ()
	{
		EZTransition selectTrans = GetComponent<AutoSpriteControlBase> ().Data as EZTransition;
		if (selectTrans != null) {
			selectTrans.MainSubject = gameObject;
			selectTrans.Start ();
		}
	}
}
