/*
 * Parses the level manifest XML into a list of campaigns and keeps them in one lazily created
 * instance. Each campaign holds levels with ids, files, medal times and an analytics label.
 * LoadLevelData runs once, marks campaigns that have levels as active and applies localized names
 * through UpdateLanguage, which LangUtil also calls after a language change. Lookups by index,
 * name or level id read the loaded list, and CalculateCampaignProgress combines each level's saved
 * results into its campaign's stored totals.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class LevelManifestManager {
	private static LevelManifestManager _inst;
	public static LevelManifestManager Instance {
		get {
			if (_inst == null) {
				_inst = new LevelManifestManager();
			}
			return _inst;
		}
	}
	
	bool _loaded = false;
	/// <summary>
	/// Null until LoadLevelData parses a campaign; NumCampaigns and both GetCampaign overloads
	/// throw before then.
	/// </summary>
	List<CampaignData> _campaigns;
	/// <summary>
	/// Holds the last campaign marked isBonus, if there is one.
	/// </summary>
	public CampaignData bonusCampaign;
	

	public CampaignData GetCampaign(int index) {
		return _campaigns[index];
	}
	
	/// <summary>
	/// Returns null when no name matches. UpdateLanguage replaces names with localized ones, so a
	/// lookup must use the name in the current language.
	/// </summary>
	public CampaignData GetCampaign(string name) {
		CampaignData cd = null;
		foreach (CampaignData campData in _campaigns) {
			if (campData.campaignName == name) {
				cd = campData;
				break;
			}
		}
		return cd;
	}
	
	public int NumCampaigns() {
		return _campaigns.Count;
	}
	
	void VisitCampaign(XmlNode node) {
		if (_campaigns == null) {
			_campaigns = new List<CampaignData>();
		}
		
		CampaignData campData= new CampaignData();
		// The count before adding equals this campaign's position in the list.
		campData.campaignIndex = _campaigns.Count;
		
		if (((XmlElement)node).HasAttribute("name")) {
			campData.campaignName = ((XmlElement)node).GetAttribute("name");
		} else {
			campData.campaignName = "Campaign " + _campaigns.Count;
		}
		
		// Only the exact string true sets the flag.
		if (((XmlElement)node).HasAttribute("isBonus") && ((XmlElement)node).GetAttribute("isBonus") == "true") {
			campData.isBonus = true;
			bonusCampaign = campData;
		}
		for (int i =0; i < node.ChildNodes.Count; ++i) {
			XmlNode currNode = node.ChildNodes[i];
			if (currNode.NodeType == XmlNodeType.Element) {
				VisitLevel(campData, (XmlElement)currNode);	
			}
		}
		
		_campaigns.Add(campData);
	}
	
	public LevelData GetLevelById(string id) {
		for (int i= 0; i < _campaigns.Count; ++i) {
			for (int j = 0; j < _campaigns[i].levels.Count; ++j) {
				if (_campaigns[i].levels[j].id == id) { return _campaigns[i].levels[j]; }
			}
		}
		
		return null;
	}
	
	void VisitLevel(CampaignData campaign, XmlElement node) {
		if (campaign.levels == null) {
			campaign.levels = new List<LevelData>();
		}
		
		LevelData levelData = new LevelData();
		
		levelData.levelIndex = campaign.levels.Count;
		levelData.campaignIndex = campaign.campaignIndex;
		
		string analyticName = "Undefined";
		if (node.HasAttribute("id")) {
			levelData.id = node.GetAttribute("id");
		}
		if (node.HasAttribute("file")) {
			levelData.fileName = node.GetAttribute("file");
		}
		if (node.HasAttribute("goldTime")) {
			// The invariant culture makes the decimal point parse the same under every locale.
			levelData.goldTime = System.Convert.ToSingle(node.GetAttribute("goldTime"), System.Globalization.CultureInfo.InvariantCulture);
		}
		if (node.HasAttribute("silverTime")) {
			levelData.silverTime = System.Convert.ToSingle(node.GetAttribute("silverTime"), System.Globalization.CultureInfo.InvariantCulture);
		}
		if (node.HasAttribute("title")) {
			analyticName = node.GetAttribute("title");
		}
		
		// The level index is zero-based and padded to two digits: campaign 0, level 3 with title
		// Intro gives 1.03 Intro, and level 12 gives 1.12.
		if (levelData.levelIndex < 10) {
			levelData.analyticId = (levelData.campaignIndex+1) + ".0" + levelData.levelIndex + " " + analyticName;
		} else {
			levelData.analyticId = (levelData.campaignIndex+1) + "." + levelData.levelIndex + " " + analyticName;
		}
		
		levelData.levelName = string.Empty;
		// Each level gets its own saved-progress object, built from this data.
		levelData.userDataLevel = new UserDataLevel(levelData);
		campaign.levels.Add(levelData);
	}
	public void LoadLevelData() {
		LoadLevelData(false);
	}
	public void LoadLevelData(bool forceReload){
		// Returns at once after the first completed load.
		if (_loaded) { return; }
		// Resources.Load returns null when the asset is missing, and manifest.text then throws.
		TextAsset manifest = (TextAsset) Resources.Load("Levels/Levels.manifest", typeof(TextAsset));
		
		XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(manifest.text);
		
		XmlElement xmlRoot = xmlDoc.DocumentElement;
		for (int i =0; i < xmlRoot.ChildNodes.Count; ++i) {
			XmlNode currNode = xmlRoot.ChildNodes[i];
			if (currNode.NodeType == XmlNodeType.Element) {
				VisitCampaign(currNode);
			}
		}
		
		//determine which campaigns are active
		for (int i =0; i < _campaigns.Count; ++i) {
			// A campaign with no level elements stays inactive.
			if (_campaigns[i].levels.Count > 0) {
				_campaigns[i].isActive = true;
			}
		}
		_loaded = true;
		UpdateLanguage();
	}
	
	public void UpdateLanguage() {
		// Before the first load there is nothing to rename.
		if (!_loaded) return;
		for (int i=0; i < _campaigns.Count;++i) {
			// Campaign names are matched by position; a campaign without an entry keeps its
			// manifest name.
			if (LangUtil.campaignNames != null && LangUtil.campaignNames.Count > i) {
				_campaigns[i].campaignName = LangUtil.campaignNames[i];
			}
			
			for (int j=0; j < _campaigns[i].levels.Count; ++j) {
				LevelData currLevel = _campaigns[i].levels[j];
				// A level with no translated name gets this placeholder text.
				string language = "No Language Data";
				if (LangUtil.levelNames != null) {
					if (LangUtil.levelNames.ContainsKey(currLevel.id)) {
						language = LangUtil.levelNames[currLevel.id];
					}
				}
				currLevel.levelName = language;
			}
		}
	}
	
	/// <summary>
	/// Recomputes campaign progress from the saved data of each level. Each out flag reports
	/// whether the matching stored field changed. Total time is updated only when every level is
	/// complete and it drops; total stars and perfections only when they rise.
	/// </summary>
	public void CalculateCampaignProgress(CampaignData cd, out bool allLevelsCompleteChanged, out bool allPerfectionsChanged, out bool allThreeStarChanged, out bool totalStarsChanged, out bool totalPerfectionsChanged, out bool totalTimeChanged) {
		allLevelsCompleteChanged = false;
		allPerfectionsChanged = false;
		allThreeStarChanged = false;
		totalStarsChanged = false;
		totalPerfectionsChanged = false;
		totalTimeChanged = false;
		
		bool levelsAllComplete = true;
		bool levelsAllThree = true;
		bool levelsAllPerfect = true;
		int starCount = 0;
		int perfCount = 0;
		float sum = 0;
		foreach (LevelData level in cd.levels) {
			if (level.userDataLevel.isComplete) {
				// Only completed levels add time, stars and perfections.
				sum += level.userDataLevel.time;
				
				starCount += level.userDataLevel.starCount;
				if (level.userDataLevel.starCount != 3) {
					levelsAllThree = false;
				}
				
				if (!level.userDataLevel.perfection) {
					levelsAllPerfect = false;
				} else {
					perfCount++;	
				}
			} else {
				// One incomplete level clears all three all-levels flags.
				levelsAllComplete = false;
				levelsAllPerfect = false;
				levelsAllThree = false;
			}
		}
		
		// Each flag is rewritten in both directions, so it can become false again, and the out
		// value reports any change.
		if (cd.allLevelsComplete != levelsAllComplete) {
			cd.allLevelsComplete = levelsAllComplete;
			allLevelsCompleteChanged = true;
		}
		if (cd.allThreeStar != levelsAllThree) {
			cd.allThreeStar = levelsAllThree;
			allThreeStarChanged = true;
		}
		if (cd.allPerfections != levelsAllPerfect) {
			cd.allPerfections = levelsAllPerfect;
			allPerfectionsChanged = true;
		}
		// totalTime starts at 9999 and only ever goes down, once every level is finished.
		if (levelsAllComplete && cd.totalTime > sum) {
			cd.totalTime = sum;
			totalTimeChanged = true;
		}
		// Stars and perfections keep the best count ever seen: a stored 20 and a new count of 18
		// leaves 20.
		if (cd.totalStars < starCount) {
			cd.totalStars = starCount;
			totalStarsChanged = true;
		}
		if (cd.totalPerfections < perfCount) {
			cd.totalPerfections = perfCount;
			totalPerfectionsChanged = true;
		}
	}
}

/// <summary>
/// Manifest data for one level, plus its saved progress in userDataLevel.
/// </summary>
public class LevelData {
	public string levelName = string.Empty;
	public string id = string.Empty;
	public string fileName = string.Empty;
	public float goldTime;
	public float silverTime;
	public string analyticId = string.Empty;
	public int levelIndex;
	public int campaignIndex;
	
	public UserDataLevel userDataLevel;
}

public class CampaignData {
	public int campaignIndex;
	public bool isBonus;
	public bool isActive;
	
	public string campaignName = string.Empty;
	public List<LevelData> levels = new List<LevelData>(); 
	public float totalTime = 9999f;
	public float percentComplete;
	public bool allLevelsComplete;
	public bool allPerfections;
	public bool allThreeStar;
	public int totalStars;
	public int totalPerfections;
}
