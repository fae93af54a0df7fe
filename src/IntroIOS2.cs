/*
 * Plays movieFile fullscreen, then, on the first resume afterwards, waits half a second and loads
 * IntroSocialMedia, clearing _playingMovie so the load starts once.
 */
using UnityEngine;
using System.Collections;

public class IntroIOS2 : MonoBehaviour
{
	
	bool _playingMovie = false;
	public string movieFile;
	
	void Start()
	{
		Handheld.PlayFullScreenMovie(movieFile);
		_playingMovie = true;
	}
	
	public void OnApplicationPause(bool isPaused)
	{
		
		if(!isPaused && _playingMovie)
		{
			_playingMovie = false;
			StartCoroutine("DoLoadNextScene");
		}
	}
	
	IEnumerator DoLoadNextScene()
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("IntroSocialMedia");
	}
}
