using UnityEngine;

/// <summary>
/// Progress is saved through UserData under "ACHIEVEMENT_" and the id; it is earned once progress
/// reaches the goal.
/// </summary>
public class Achievement : IAchievement {
	public string id { get; private set; }
	public string name { get; set; }
	public string description { get; set; }
	public int goal { get; private set; }

	public int progress {
		get { return UserData.Instance.GetIntOption("ACHIEVEMENT_" + id); }
	}

	public Achievement(string id, int goal) {
		this.id = id;
		this.goal = goal;
		name = string.Empty;
		description = string.Empty;
	}

	public void SetProgression(int progress) {
		UserData.Instance.SetIntOption("ACHIEVEMENT_" + id, progress);
	}
}
