/*
 * A lazily created singleton over PlayerPrefs. Bools are stored as ints, where only 1 reads as
 * true, and missing keys read as false, 0 or empty. Bonus unlocks are flags under BONUS_ followed
 * by the id. CalculateUnlockedLevels and ClearLevelData load the level manifest, walk every level
 * of every campaign and save each level's record. ClearAchievements zeroes every achievement and
 * then recounts.
 */
using UnityEngine;

public class UserData {
	public const string PlayCount = "PLAY_COUNT";
	public const string StarCount = "STAR_COUNT";

	private static UserData _inst;
	public static UserData Instance {
		get {
			if (_inst == null) {
				_inst = new UserData();
			}
			return _inst;
		}
	}

	public bool GetBoolOption(string key) {
		return PlayerPrefs.GetInt(key, 0) == 1;
	}

	public void SetBoolOption(string key, bool value) {
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public int GetIntOption(string key) {
		return PlayerPrefs.GetInt(key, 0);
	}

	public void SetIntOption(string key, int value) {
		PlayerPrefs.SetInt(key, value);
	}

	public string GetStringOption(string key) {
		return PlayerPrefs.GetString(key, string.Empty);
	}

	public void SetStringOption(string key, string value) {
		PlayerPrefs.SetString(key, value);
	}

	public bool IsBonusLevelUnlocked(string id) {
		return GetBoolOption("BONUS_" + id);
	}

	public bool UnlockBonusLevel(string id) {
		if (IsBonusLevelUnlocked(id)) return false;
		SetBoolOption("BONUS_" + id, true);
		return true;
	}

	/// <summary>
	/// In manifest order, a level outside the bonus campaign is unlocked when the level before it
	/// (across campaigns) is complete; the very first level always is. Bonus levels follow their
	/// bonus unlock.
	/// </summary>
	public void CalculateUnlockedLevels() {
		LevelManifestManager lmm = LevelManifestManager.Instance;
		lmm.LoadLevelData();
		LevelData prev = null;
		for (int i = 0; i < lmm.NumCampaigns(); ++i) {
			CampaignData cd = lmm.GetCampaign(i);
			foreach (LevelData ld in cd.levels) {
				if (cd.isBonus) {
					ld.userDataLevel.isUnlocked = IsBonusLevelUnlocked(ld.id);
				} else {
					// prev carries across campaigns and skips bonus ones. With campaign A (a1,
					// a2), bonus campaign B and campaign C (c1), c1 unlocks once a2 is complete.
					ld.userDataLevel.isUnlocked = prev == null || prev.userDataLevel.isComplete;
					prev = ld;
				}
				ld.userDataLevel.Save();
			}
		}
	}

	public void ClearLevelData() {
		LevelManifestManager lmm = LevelManifestManager.Instance;
		lmm.LoadLevelData();
		for (int i = 0; i < lmm.NumCampaigns(); ++i) {
			foreach (LevelData ld in lmm.GetCampaign(i).levels) {
				ld.userDataLevel.Clear();
			}
		}
		PlayerPrefs.DeleteKey(StarCount);
		// Because every level is cleared first, this leaves only the first non-bonus level
		// unlocked, plus any bonus levels whose BONUS_ flags remain.
		CalculateUnlockedLevels();
	}

	public void ClearAchievements() {
		foreach (Achievement a in AchievementManager.Instance.achievements) {
			a.SetProgression(0);
		}
		AchievementManager.Instance.RecalculateUserPoints();
	}
}
