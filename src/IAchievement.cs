/// <summary>
/// Read-only view of an achievement, plus a way to set its progress.
/// </summary>
public interface IAchievement {
	string id { get; }
	string name { get; }
	string description { get; }
	int goal { get; }
	int progress { get; }
	void SetProgression(int progress);
}
