/*
 * Loads localized text for the current language code from XML resources into static tables:
 * numbered phrases, campaign names in file order, level names by id and achievement string pairs
 * by id. Setting currentLang to a new value reloads everything through LoadPhrases. LoadPhrases
 * refreshes fonts when a LanguageReferences object is in the scene, rebuilds each table and pushes
 * the names into the level and achievement managers. Initialize does nothing once a language is
 * set; otherwise it uses the saved language, or derives one from the system language and saves it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class LangUtil
{
	
	private static string _currentLang = string.Empty;
	public static string currentLang {
		get { return _currentLang; }
		// Assigning the current code does nothing. The nested LoadPhrases call sets currentLang
		// again, which does nothing because the value already matches, so the calls do not
		// recurse.
		set {
			if(value != _currentLang)
			{
				_currentLang = value;
				LoadPhrases(_currentLang);
			}
		}
	}
	
	public static string[] phrases;
	public static List<string> campaignNames;
	public static Dictionary<string,string> levelNames;
	public static Dictionary<string, string[]> achievementNames;
	
	public static string GetLanguageFromSystemLanguage(SystemLanguage lang) {
		switch (lang) {
			case SystemLanguage.French:
				return "fr";
			case SystemLanguage.Italian:
				return "it";
			case SystemLanguage.German:
				return "de";
			case SystemLanguage.Spanish:
				return "es";
			case SystemLanguage.Portuguese:
				return "pt";
			case SystemLanguage.Japanese:
				return "ja";
			case SystemLanguage.Korean:
				return "ko";
			case SystemLanguage.Chinese:
				return "zh";
			case SystemLanguage.Russian:
				return "ru";
		}
		// Any system language not listed above falls back to en.
		return "en";
	}
	
	public static void Initialize() {
		if (currentLang == string.Empty) {
			string lang = UserData.Instance.GetStringOption("LANGUAGE");
			if (lang == string.Empty) {
				lang = GetLanguageFromSystemLanguage(Application.systemLanguage);
				UserData.Instance.SetStringOption("LANGUAGE",lang);
			}
			
			currentLang = lang;
		}
	}
	public static void LoadPhrases( string lang )
	{
		// When called directly with a code other than the current one, this assignment goes
		// through the setter, which runs a nested LoadPhrases first; the rest of this body then
		// runs as well.
		currentLang = lang;
		
		GameObject lr = GameObject.Find("LanguageReferences");
		if (lr) {
			LanguageReferences refs = lr.GetComponent<LanguageReferences>();
			refs.UpdateFonts();
		}
		
		//parse data file
		GenerateCommon();
		GenerateCampaigns();
		GenerateLevels();
		GenerateAchievements();
		LevelManifestManager.Instance.UpdateLanguage();
		AchievementManager.Instance.UpdateLanguage();
		 
	}

	public static void GenerateCommon() {
		// There are 103 slots, and each starts as a numbered default text, so a missing
		// translation shows its index.
		phrases = new String[103];
		for (int i=0;i<103;i++) phrases[i] = "Default phrase: " + i;
		
		TextAsset manifest = (TextAsset) Resources.Load("Data/Language", typeof(TextAsset));
		if (manifest!=null) {
			XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(manifest.text);
			
			XmlElement xmlRoot = xmlDoc.DocumentElement;
			for (int i = 0; i < xmlRoot.ChildNodes.Count; i ++) {
				XmlNode childNode = xmlRoot.ChildNodes[i];
				if (childNode.NodeType == XmlNodeType.Element) {
					// The child position i, which also counts comment nodes, becomes the phrase
					// index, so the element order in the XML defines each entry of phrases.
					VisitPhrase(childNode, i);
				}
			}
		}
	}
	public static void VisitPhrase(XmlNode node, int index) {
		for (int i =0; i < node.ChildNodes.Count; ++i) {
			XmlNode currNode = node.ChildNodes[i];
			if (currNode.Name == _currentLang) {
				// Positions of 103 or higher are ignored, and only the first child named after the
				// language is used.
				if (index < phrases.Length) {
					phrases[index] = currNode.InnerText;
				}
				break;
			}
		}
	}
	
	public static void GenerateCampaigns() {
		campaignNames = new List<string>();
		
		TextAsset manifest = (TextAsset) Resources.Load("Data/LanguageCampaigns", typeof(TextAsset));
		if (manifest!=null) {
			XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(manifest.text);
			
			XmlElement xmlRoot = xmlDoc.DocumentElement;
			for (int i = 0; i < xmlRoot.ChildNodes.Count; i ++) {
				XmlNode childNode = xmlRoot.ChildNodes[i];
				if (childNode.NodeType == XmlNodeType.Element) {
					VisitCampaign(childNode);
				}
			}
		}
	}
	public static void VisitCampaign(XmlNode node) {
		for (int i =0; i < node.ChildNodes.Count; ++i) {
			XmlNode currNode = node.ChildNodes[i];
			if (currNode.Name == _currentLang) {
				// Names are appended in file order, and LevelManifestManager.UpdateLanguage
				// matches them to campaigns by position.
				campaignNames.Add(currNode.InnerText);
			}
		}
	}
	
	public static void GenerateLevels() {
		levelNames = new Dictionary<string, string>();
		
		TextAsset manifest = (TextAsset) Resources.Load("Data/LanguageLevels", typeof(TextAsset));
		if (manifest!=null) {
			XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(manifest.text);
			
			XmlElement xmlRoot = xmlDoc.DocumentElement;
			for (int i = 0; i < xmlRoot.ChildNodes.Count; i ++) {
				XmlNode childNode = xmlRoot.ChildNodes[i];
				if (childNode.NodeType == XmlNodeType.Element) {
					VisitLevel(childNode);
				}
			}
		}
	}
	
	/// <summary>
	/// Callers pass only element nodes, which the cast below requires.
	/// </summary>
	public static void VisitLevel(XmlNode node) {
		string id = "TESTING";
		if (((XmlElement)node).HasAttribute("id")) {
			id = ((XmlElement)node).GetAttribute("id");
		} else {
			return;
		}
		
		for (int i =0; i < node.ChildNodes.Count; ++i) {
			XmlNode currNode = node.ChildNodes[i];
			if (currNode.Name == _currentLang) {
				// Dictionary.Add throws if an id repeats, or if one element has two children named
				// after the language.
				levelNames.Add(id,currNode.InnerText);
			}
		}
		
	}
	
	static void GenerateAchievements()
	{
		achievementNames = new Dictionary<string, string[]>();
		
		TextAsset manifest = (TextAsset) Resources.Load("Data/LanguageAchievements", typeof(TextAsset));
		if (manifest!=null) {
			XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(manifest.text);
			
			XmlElement xmlRoot = xmlDoc.DocumentElement;
			for (int i = 0; i < xmlRoot.ChildNodes.Count; i ++) {
				XmlNode childNode = xmlRoot.ChildNodes[i];
				if (childNode.NodeType == XmlNodeType.Element) {
					VisitAchievement(childNode);
				}
			}
		}
	}
	
	public static void VisitAchievement(XmlNode node) {
		
		string id = "TESTING";
		if (((XmlElement)node).HasAttribute("id")) {
			id = ((XmlElement)node).GetAttribute("id");
		} else {
			Debug.Log("No id");
			return;
		}
		
		for (int i =0; i < node.ChildNodes.Count; ++i) {
			XmlNode currNode = node.ChildNodes[i];
			if (currNode.Name == _currentLang) {
				// Each matching language child must have at least two child nodes, which are read
				// as the pair; a repeated id throws.
				achievementNames.Add(id, new string[2] {
					currNode.ChildNodes[0].InnerText,
					currNode.ChildNodes[1].InnerText
				});
			}
		}
	}
}
