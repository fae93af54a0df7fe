/*
 * Tracks one level run. The time counters advance each frame until the level is paused, failed or
 * won. Whichever of OnFailure or OnSuccess comes first takes effect, and later calls do nothing.
 * On success the star count comes from the current level's gold and silver times, the score is
 * saved, and the crate and the audio manager are told.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
	public enum FailureType
	{
		TIME,
		TERRAIN,
		CRASH,
		TNT
	}
	
	public static LevelManager Instance;
	
	public bool paused;
	public bool failed;
	public bool success;
	public bool perfection = true;
	public FailureType failureType;
	
	public Bounds levelBounds;
	public float levelTime;
	public float weightlessTime;
	public int starCount;
	
	void Awake ()
	{
		Instance = this;
	}
	
	void Update ()
	{
		if(paused || failed || success)
		{
			return;
		}
		
		levelTime += Time.deltaTime;
		weightlessTime += Time.deltaTime;
	}
	
	public void OnFailure(FailureType type)
	{
		OnFailure(type, false);
	}
	
	public void OnFailure(FailureType type, bool crateDestroyed)
	{
		if(failed || success)
		{
			return;
		}
		
		failed = true;
		failureType = type;
		AudioManager.Instance.PlayFailure();
	}
	
	public void OnSuccess()
	{
		if(failed || success)
		{
			return;
		}
		
		success = true;
		
		LevelData level = GlobalSettings.Instance.GetCurrentLevel();
		// Worked example: with goldTime 30 and silverTime 45, a 40 s run gets 2 stars and a 50 s
		// run gets 1.
		starCount = levelTime <= level.goldTime ? 3 : levelTime <= level.silverTime ? 2 : 1;
		level.userDataLevel.SetScore(levelTime, perfection);
		
		GameObject.Find("/Crate").GetComponent<Crate>().OnSuccess(starCount);
		AudioManager.Instance.PlaySuccess();
	}
	
	public void ResetWeightlessTimer()
	{
		weightlessTime = 0.0f;
	}
	
	public Bounds GetLevelBounds()
	{
		return levelBounds;
	}
}
