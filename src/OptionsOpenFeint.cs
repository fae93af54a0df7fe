/*
 * Reapplies the current language's font and material to a title text and a description text.
 */
using UnityEngine;

public class OptionsOpenFeint : MonoBehaviour
{
	public SpriteText titleText;
	public SpriteText descText;

	public void UpdateLanguage ()
	{
		titleText.SetFont (LanguageReferences.currFont, LanguageReferences.currMaterial);
		descText.SetFont (LanguageReferences.currFont, LanguageReferences.currMaterial);
	}
}
