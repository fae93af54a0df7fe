/*
 * A lazily created singleton holding ten fixed achievements. On construction it copies localized
 * names from LangUtil and counts how many have progress at or above their goal. Progress lives in
 * UserData, so earnedCount is only as current as the last RecalculateUserPoints call.
 */
using UnityEngine;

public class AchievementManager {
	private static AchievementManager _inst;
	public static AchievementManager Instance {
		get {
			if (_inst == null) {
				_inst = new AchievementManager();
			}
			return _inst;
		}
	}

	/// <summary>
	/// Every achievement with its goal; "20" is the crate crash.
	/// </summary>
	public Achievement[] achievements = new Achievement[] {
		new Achievement("11", 1),
		new Achievement("12", 1),
		new Achievement("13", 1),
		new Achievement("14", 1),
		new Achievement("15", 1),
		new Achievement("16", 18),
		new Achievement("17", 10),
		new Achievement("18", 1),
		new Achievement("19", 1),
		new Achievement("20", 1)
	};
	public int earnedCount;

	public AchievementManager() {
		UpdateLanguage();
		RecalculateUserPoints();
	}

	/// <summary>
	/// Returns null for an id that is not in the list.
	/// </summary>
	public IAchievement GetAchievement(string id) {
		foreach (Achievement a in achievements) {
			if (a.id == id) return a;
		}
		return null;
	}

	public void RecalculateUserPoints() {
		earnedCount = 0;
		foreach (Achievement a in achievements) {
			if (a.progress >= a.goal) earnedCount++;
		}
	}

	public void UpdateLanguage() {
		// With no LangUtil table this returns without change; ids missing from the table keep
		// their current name and description.
		if (LangUtil.achievementNames == null) return;
		foreach (Achievement a in achievements) {
			if (LangUtil.achievementNames.ContainsKey(a.id)) {
				a.name = LangUtil.achievementNames[a.id][0];
				a.description = LangUtil.achievementNames[a.id][1];
			}
		}
	}
}
