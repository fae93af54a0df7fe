/*
 * Keeps one object alive across scene loads and reapplies music and effect mute flags to every
 * AudioSource in the scene when either flag changes or a level loads. Awake destroys later copies.
 * Clips longer than 60 seconds count as music and shorter ones as effects; both flags start true
 * and are not saved.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour 
{
	public AudioClip Song01;
	private static MusicManager _inst = null;
	
	private bool _sfxEnabled = true;
	private bool _musicEnabled = true;
	
	public bool sfxEnabled
	{
		get {
			return _sfxEnabled;
		}
		set {
			if( _sfxEnabled != value )
			{
				_sfxEnabled = value;
				UpdateSoundSettings();
			}
		}
	}
	
	public bool musicEnabled
	{
		get {
			return _musicEnabled;
		}
		set {
			if( _musicEnabled != value )
			{
				_musicEnabled = value;
				UpdateSoundSettings();
			}
		}
	}
	
	public static MusicManager Instance {
		get {
			return _inst;
		}
	}
		
	void OnLevelWasLoaded()
	{
		UpdateSoundSettings();
	}
	
	void Awake()
	{
		if( _inst != null && _inst != this ) {
			Destroy( gameObject );
			return;
		}
		
		_inst = this;
		DontDestroyOnLoad( gameObject );
	}
	
	private void PlaySong()
	{
		// Plays Song01 on a loop through this object's own AudioSource.
		audio.clip = Song01;
		audio.loop = true;
		audio.Play();
	}
	
	private void UpdateSoundSettings()
	{
		AudioSource[] sources = (AudioSource[]) FindObjectsOfType(typeof(AudioSource));
		
		for(int i = 0;i < sources.Length;i++) {
			if( sources[i].clip.length > 60f ) {
				sources[i].mute = !_musicEnabled;
			} else {
				sources[i].mute = !_sfxEnabled;
			}
		}
	}
}
