/*
 * Runs the same launch bookkeeping as the desktop intro: it counts plays, loads level data, sets
 * the language, applies first-run defaults and sets quality. It then plays movieFile through
 * Handheld's fullscreen player and marks _playingMovie. The scene leaves only from
 * OnApplicationPause, which on a resume starts DoLoadNextScene to load IntroIOS2 after half a
 * second.
 */
using UnityEngine;
using System.Collections;

public class IntroIOS1 : MonoBehaviour
{
	private static char[] _spaceDelim = { ' ' };
	
	bool _playingMovie = false;
	public string movieFile;
	
	void Start()
	{
		// Read global variables from disk
	    GlobalSettings.Instance.playCount = UserData.Instance.GetIntOption(UserData.PlayCount);
		GlobalSettings.Instance.playCount++;
		
		LevelManifestManager.Instance.LoadLevelData();
		
		// Write back to disk
	    UserData.Instance.SetIntOption(UserData.PlayCount, GlobalSettings.Instance.playCount);
		GlobalSettings.Instance.starCount = UserData.Instance.GetIntOption(UserData.StarCount);
		
		if(UserData.Instance.GetStringOption("LANGUAGE") == string.Empty)
			UserData.Instance.SetStringOption("LANGUAGE", LangUtil.GetLanguageFromSystemLanguage(Application.systemLanguage));
		
		LangUtil.Initialize();
		
		Debug.Log("Checking play count");
		// These first-run defaults match the desktop intro's, except that DetectGraphics here has
		// no hardware check.
		if(GlobalSettings.Instance.playCount == 1)
		{
			AudioManager.Instance.sfxEnabled = true;
			AudioManager.Instance.musicEnabled = true;
			// Options for new players
			UserData.Instance.SetBoolOption("OPTION_GHOSTBLOCK", false); // Ghost outlines disabled
			UserData.Instance.SetBoolOption("OPTION_INVERTED", false); // Camera not inverted
			UserData.Instance.SetBoolOption("OPTION_DAMPENING", true);
			UserData.Instance.SetBoolOption("OPTION_NOVICEHANDLING", true);
			UserData.Instance.SetBoolOption("HUD_ON_TOP", true);
			
			DetectGraphics();
		}

		// Because DetectGraphics stores 2, a first run always gets Beautiful.
		if(UserData.Instance.GetIntOption("DISPLAY_QUALITY") == 2)
			QualitySettings.currentLevel = QualityLevel.Beautiful;
		else
			QualitySettings.currentLevel = QualityLevel.Simple;
		
		Handheld.PlayFullScreenMovie(movieFile);
		_playingMovie = true;
	}
	
	public void OnApplicationPause(bool isPaused)
	{
		
		// Advances only on a resume while _playingMovie is set.
		if(!isPaused && _playingMovie)
		{
			// Cleared before the coroutine starts, so a second resume cannot start a second load.
			_playingMovie = false;
			StartCoroutine("DoLoadNextScene");
		}
	}
	
	IEnumerator DoLoadNextScene()
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("IntroIOS2");
	}
	
	/// <summary>
	/// Always stores 2, regardless of the device.
	/// </summary>
	private void DetectGraphics()
	{
		int quality = 2;
		
		UserData.Instance.SetIntOption("DISPLAY_QUALITY", quality);
	}
}
