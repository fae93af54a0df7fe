/*
 * Static helpers that format times, level labels and percentages, add a UI object's child widgets
 * to a transition, read the current Unix time and apply the current localized font and text to a
 * SpriteText. Setting achievement progress also re-runs the achievement-count bonus check.
 */
using UnityEngine;
using System;

public class CommonFunctions  {
	public static string GenerateTimeString(float timeInSeconds) {
		if (timeInSeconds <= 0) return "00:00:00";
		
		int minutes = (int)Mathf.Floor(timeInSeconds/60);
		int seconds = (int)Mathf.Floor(timeInSeconds %60);
		// The last field is hundredths: 75.456 gives minutes 1, seconds 15 and hundredths 45, so
		// the result is 1:15:45. Minutes are not zero-padded.
		int milli = (int)(timeInSeconds*100)%100;

		string timeString = string.Empty;
		timeString += minutes;
		timeString+=":";
		if (seconds < 10) timeString+="0";
		timeString+=seconds;
		timeString+=":";
		if (milli < 10) timeString+="0";
		timeString+=milli;
		
		return timeString;
	}
	public static string GenerateTimeString(string timeInMS) {
		// The string is parsed as milliseconds using the current culture's number format, then
		// divided by 1000.
		return GenerateTimeString(Convert.ToSingle(timeInMS) / 1000f);
	}
	
	public static string GenerateLevelIndexString(int campaignIndex, int levelIndex) {
		// Indices are zero-based, so campaign 0, level 4 shows as phrase 9 followed by 1.5.
		return LangUtil.phrases[9] + " "	+ (campaignIndex+1) + "." + (levelIndex+1);
	}
	
	public static string GeneratePercentCompleteString(float percComplete) {
		return Mathf.Floor(percComplete*100) + "%";
	}
	
	public static string GeneratePercentCompletePhrases(float percComplete) {
		string msg = LangUtil.phrases[3];
		string perc = GeneratePercentCompleteString(percComplete);
		// Every letter x in the phrase is replaced, so 0.456 inserts 45%.
		return msg.Replace("x",perc);
	}
	
	public static void AssignSubObjectsToTransition(ref EZTransition trans, GameObject obj) {
		Component[] sps = obj.GetComponentsInChildren<SpriteText>(true);
		for (int i=0; i < sps.Length; ++i) {
			trans.AddSubSubject(sps[i].gameObject);
		}
		
		sps = obj.GetComponentsInChildren<SimpleSprite>(true);
		for (int i=0; i < sps.Length; ++i) {
			trans.AddSubSubject(sps[i].gameObject);
		}
		sps = obj.GetComponentsInChildren<UIButton>(true);
		for (int i=0; i < sps.Length; ++i) {
			trans.AddSubSubject(sps[i].gameObject);
		}
		sps = obj.GetComponentsInChildren<UIRadioBtn>(true);
		for (int i=0; i < sps.Length; ++i) {
			trans.AddSubSubject(sps[i].gameObject);
		}
		sps = obj.GetComponentsInChildren<UIStateToggleBtn>(true);
		for (int i=0; i < sps.Length; ++i) {
			trans.AddSubSubject(sps[i].gameObject);
		}
	}
	
	public static int GetUnixTimestamp() {
		return (int) (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
	}
	
	public static void LocalizeText(SpriteText text, string phrase) {
		// A disabled SpriteText is enabled for the font and text update and then disabled again,
		// so its enabled state is unchanged afterward.
		bool wasDeactivated = false;
		if (!text.enabled) {
			text.enabled = true;
			wasDeactivated = true;
		}
		text.SetFont(LanguageReferences.currFont, LanguageReferences.currMaterial);
		text.Text = phrase;
		if (wasDeactivated) {
			text.enabled = false;	
		}
	}
	
	public static void LocalizeText(SpriteText text, Phrases phrase) {
		LocalizeText(text, LangUtil.phrases[(int)phrase]);
	}

	public static void SetAchievementProgress(string name, int progress) {
		IAchievement achievement = AchievementManager.Instance.GetAchievement(name);
		if (achievement != null) {
			achievement.SetProgression(progress);
		}
		BonusLevels.UnlockBonus3();
	}
}
