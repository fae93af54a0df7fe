using UnityEngine;

/// <summary>
/// The saved record of one level, kept under PlayerPrefs keys that start with "LEVEL_" and the
/// level id.
/// </summary>
public class UserDataLevel {
	public bool isUnlocked;
	public bool isComplete;
	public float time;
	public int starCount;
	public bool perfection;

	LevelData _level;
	string _key;

	public UserDataLevel(LevelData level) {
		_level = level;
		_key = "LEVEL_" + level.id + "_";
		isUnlocked = PlayerPrefs.GetInt(_key + "UNLOCKED", 0) == 1;
		isComplete = PlayerPrefs.GetInt(_key + "COMPLETE", 0) == 1;
		time = PlayerPrefs.GetFloat(_key + "TIME", 0f);
		starCount = PlayerPrefs.GetInt(_key + "STARS", 0);
		perfection = PlayerPrefs.GetInt(_key + "PERFECTION", 0) == 1;
	}

	/// <summary>
	/// Keeps the best (lowest) time and the most stars; stars gained are added to the saved
	/// StarCount total.
	/// </summary>
	public void SetScore(float time, bool perfection) {
		if (!isComplete || time < this.time) {
			this.time = time;
		}
		isComplete = true;
		int stars = time <= _level.goldTime ? 3 : (time <= _level.silverTime ? 2 : 1);
		if (stars > starCount) {
			UserData.Instance.SetIntOption(UserData.StarCount, UserData.Instance.GetIntOption(UserData.StarCount) + stars - starCount);
			starCount = stars;
		}
		this.perfection = this.perfection || perfection;
		Save();
	}

	public void Clear() {
		isUnlocked = isComplete = perfection = false;
		time = 0f;
		starCount = 0;
		Save();
	}

	public void Save() {
		PlayerPrefs.SetInt(_key + "UNLOCKED", isUnlocked ? 1 : 0);
		PlayerPrefs.SetInt(_key + "COMPLETE", isComplete ? 1 : 0);
		PlayerPrefs.SetFloat(_key + "TIME", time);
		PlayerPrefs.SetInt(_key + "STARS", starCount);
		PlayerPrefs.SetInt(_key + "PERFECTION", perfection ? 1 : 0);
	}
}
