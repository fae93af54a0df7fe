/*
 * Tracks five bonus levels by index 0 to 4, pairing each index with an id from BonusLevelIds and a
 * phrase from BonusLevelDesc. Each UnlockBonusN method goes through NeedsCheck, which fills in the
 * shared metadata and consults UserData, before testing its own condition and calling
 * UnlockBonusLevel. All three arrays are read by the same index, so their lengths and order must
 * match.
 */
using UnityEngine;

public class BonusLevels {

	public static string[] BonusLevelIds = new string[] {
		"837546",
		"837556",
		"837586",
		"837576",
		"837646"
	};

	public static Phrases[] BonusLevelDesc = new Phrases[] {
		Phrases.BONUS_01_DESC,
		Phrases.BONUS_02_DESC,
		Phrases.BONUS_03_DESC,
		Phrases.BONUS_04_DESC,
		Phrases.BONUS_05_DESC
	};

	/// <summary>
	/// Entries stay null until NeedsCheck first runs for their index.
	/// </summary>
	public static BonusLevelMetaData[] bonusLevels = new BonusLevelMetaData[5];


	/// <summary>
	/// Returns false once the level is known to be unlocked, and caches that in isUnlocked so later
	/// calls skip the UserData lookup; an id outside 0 to 4 throws on the array access.
	/// </summary>
	public static bool NeedsCheck(int id) {
		if (bonusLevels[id] == null) {
			bonusLevels[id] = new BonusLevelMetaData();
		}
		
		BonusLevelMetaData bl = bonusLevels[id];
		
		if (bl.isUnlocked) {
			return false;
		}
		
		if (!bl.isInitialized) {
			bl.isInitialized = true;
			bl.id = BonusLevelIds[id];
			bl.phrase = BonusLevelDesc[id];
		}

		if (UserData.Instance.IsBonusLevelUnlocked(bl.id)) {
			bl.isUnlocked = true;
			return false;
		}

		return true;
	}
	/// <summary>
	/// The notification appears only when UserData.UnlockBonusLevel returns true, but the cached
	/// flag is set either way.
	/// </summary>
	public static void UnlockBonusLevel(BonusLevelMetaData bl) {
		if (UserData.Instance.UnlockBonusLevel(bl.id)) {
			if (NotificationBar.Instance != null) {
				NotificationBar.Instance.AddNotification(NotificationType.BONUS_UNLOCKED, LangUtil.phrases[97], LangUtil.phrases[(int)bl.phrase]);
			}
		}
		bl.isUnlocked = true;
	}

	public static void UnlockBonus1() {
		int bonusId = 0;
		if (!NeedsCheck(bonusId)) return;
		UnlockBonusLevel(bonusLevels[bonusId]);
	}
	
	public static void UnlockBonus2() {
		int bonusId = 1;
		if (!NeedsCheck(bonusId)) return;
		UnlockBonusLevel(bonusLevels[bonusId]);
	}

	public static void UnlockBonus3() {
		int bonusId = 2;
		if (AchievementManager.Instance == null) return;
		if (!NeedsCheck(bonusId)) return;

		int goal = 10;
		// Recalculates first so that earnedCount includes the newest achievements; the level
		// unlocks at 10 or more.
		AchievementManager.Instance.RecalculateUserPoints();
		if (AchievementManager.Instance.earnedCount >= goal)
		{
			UnlockBonusLevel(bonusLevels[bonusId]);
		}
	}
	
	public static void UnlockBonus4(float time) {
		int bonusId = 3;
		if (!NeedsCheck(bonusId)) return;
		// 10 * 60 = 600, so any time below 600 leaves the level locked.
		float goal = 10f*60f;
		if (time < goal) return;
		UnlockBonusLevel(bonusLevels[bonusId]);
	}
	
	public static void UnlockBonus5() {
		int bonusId = 4;
		if (!NeedsCheck(bonusId)) return;
		
		UserData.Instance.CalculateUnlockedLevels();
		
		// Unlocks only if every level in each active non-bonus campaign is unlocked and has at
		// least one star; the first level that fails this ends the check.
		for (int i = 0, len = LevelManifestManager.Instance.NumCampaigns(); i < len; ++i) {
			CampaignData cd = LevelManifestManager.Instance.GetCampaign(i);
			if (!(cd.isActive && !cd.isBonus)) continue;
			for (int j = 0; j < cd.levels.Count; ++j) {
				if (cd.levels[j].userDataLevel.isUnlocked == false ||
					cd.levels[j].userDataLevel.starCount == 0)
				{
					return;
				}
			}
		}
		UnlockBonusLevel(bonusLevels[bonusId]);
	}
}

public class BonusLevelMetaData {
	public bool isUnlocked = false;
	public bool isInitialized = false;
	public string id = string.Empty;
	public Phrases phrase = Phrases.BONUS_01_DESC;
	public LevelData ld;
}
