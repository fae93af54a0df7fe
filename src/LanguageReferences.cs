using UnityEngine;

/// <summary>
/// Picks the font and material that match the current language and gives them to EZ GUI as its
/// defaults.
/// </summary>
public class LanguageReferences : MonoBehaviour {

	//Texture Objects (pointer)
	public Texture2D defaultTexture; //EN,ES,PT,FR,IT,DE
	public Texture2D jaTexture;		//Japanese
	public Texture2D koTexture;
	public Texture2D zhTexture;
	public Texture2D ruTexture;
	//Material object (we can attach the variables in inspector)
	
	public Material defaultMaterial; //EN,ES,PT,FR,IT,DE
	public Material jaMaterial;		//Japanese
	public Material koMaterial;
	public Material zhMaterial;
	public Material ruMaterial;
	
	public TextAsset defaultFont;
	public TextAsset jaFont;
	public TextAsset koFont;
	public TextAsset zhFont;
	public TextAsset ruFont;
	
	public static Material currMaterial;
	public static TextAsset currFont;
	
	public void Start(){
		//Call the function in which we can initially call the language in which you want to run the game.
		LangUtil.Initialize();
		UpdateFonts();
	}

	public void UpdateFonts() {
		// Languages not listed here use the default font and material.
		if(LangUtil.currentLang == "ja") {
			currMaterial = jaMaterial;
			currFont = jaFont;
		} else if(LangUtil.currentLang == "ko") {
			currMaterial = koMaterial;
			currFont = koFont;
		} else if(LangUtil.currentLang == "zh") {
			currMaterial = zhMaterial;
			currFont = zhFont;
		} else if(LangUtil.currentLang == "ru") {
			currMaterial = ruMaterial;
			currFont = ruFont;
		} else {
			currMaterial = defaultMaterial;
			currFont = defaultFont;
		}
		// UIManager must already exist when this runs.
		UIManager.instance.defaultFont = currFont;
		UIManager.instance.defaultFontMaterial = currMaterial;
	}
}
