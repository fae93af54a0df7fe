/*
 * Holds build flags and one lazily created instance that carries the selected campaign and level,
 * play counters and feature switches. When no campaign or level has been selected, the current one
 * falls back to campaign 0 and its first level, and the manifest is loaded when needed.
 * GetNextLevel steps from the current level to the one after it.
 */
using System;
using UnityEngine;

public class GlobalSettings {
	public enum SKU {
		IPHONE,
		IPHONE_LITE,
		IPAD,
		IPAD_LITE,
		ANDROID,
		ANDROID_LITE,
		BROWSER_LITE,
		PC,
		PC_LITE,
		MAC,
		MAC_LITE,
		DEV
	}
	
	public const bool LITE_VERSION = false;
	public const bool DEV_VERSION = false;
	public const bool HD_VERSION = false;
	public const bool AMAZON_VERSION = false;
	
	public int versionNumber = 301;
	public SKU buildSKU = SKU.ANDROID;

	private static GlobalSettings _inst;
	public static GlobalSettings Instance {
		get {
			if (_inst == null) {
				_inst = new GlobalSettings();
			}
			return _inst;
		}
	}
	public CampaignData campaign = null;
	public LevelData level = null;
	public int playCount = 0;
	public int starCount = 0;
	public bool requestAds = false;
	public bool restrictLevels = false;
	public bool restrictBonusLevels = false;
	public bool useSocialMedia = true;
	public bool mainMenuLoaded;
	/// <summary>
	/// Sets buildSKU to PC, which replaces the ANDROID value from the field initializer.
	/// </summary>
	public GlobalSettings() {
		requestAds = false;
		restrictLevels = false;
		useSocialMedia = true;
		buildSKU = SKU.PC;
	}
	
	public CampaignData GetCurrentCampaign() {
		if (campaign == null) {
			LevelManifestManager.Instance.LoadLevelData();
			campaign = LevelManifestManager.Instance.GetCampaign(0);
		}
		return campaign;
	}
	
	public LevelData GetCurrentLevel() {
		if (level == null) {
			LevelManifestManager.Instance.LoadLevelData();
			level = LevelManifestManager.Instance.GetCampaign(0).levels[0];
		}
		return level;
	}
	
	public LevelData GetNextLevel() {
		LevelData currLevelData = GetCurrentLevel();
		CampaignData currCampaignData = LevelManifestManager.Instance.GetCampaign(currLevelData.campaignIndex);
		
		LevelData result = null;
		// Reads the field level directly; GetCurrentLevel has just filled it in if it was null.
		if (currCampaignData.levels.Count <= (level.levelIndex+1)) {
			// At the end of a campaign, the next campaign's first level is returned only if that
			// campaign exists and is active; after the last campaign, result stays null.
			if (currLevelData.campaignIndex <LevelManifestManager.Instance.NumCampaigns()-1) {
				CampaignData nextCampaignData = LevelManifestManager.Instance.GetCampaign(currLevelData.campaignIndex+1);
				if (nextCampaignData.isActive) {
					result = LevelManifestManager.Instance.GetCampaign(currLevelData.campaignIndex+1).levels[0];
				} else {
					result = null;
				}
			}
			
		} else {
			result = currCampaignData.levels[currLevelData.levelIndex+1];
			// Inside a campaign, the next level is returned only if it is already unlocked; every
			// other branch returns null.
			if (result.userDataLevel.isUnlocked) {
				return result;
				
			}
			if (restrictLevels) {
				if (currCampaignData.campaignIndex < LevelManifestManager.Instance.NumCampaigns()-1) {
					result = null;
				} else {
					result = null;
				}
			} else {
				result = null;
			}
		}
		return result;
	}
	
	public bool IsEditor() {
		// Any scene other than Game counts as the editor.
		if (Application.loadedLevelName == "Game") {
			return false;
		} 
		return true;
	}
}
