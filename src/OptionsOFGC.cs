using UnityEngine;

public class OptionsOFGC : MonoBehaviour
{
	public SpriteText titleText;
	public SpriteText descText;

	public void UpdateLanguage ()
	{
		titleText.SetFont (LanguageReferences.currFont, LanguageReferences.currMaterial);
		descText.SetFont (LanguageReferences.currFont, LanguageReferences.currMaterial);
	}
}
