/*
 * Keeps one audio manager alive across scene loads, plays music and three fixed sound effects
 * through two child AudioSources, and saves the on/off toggles to user options. Awake keeps the
 * first instance and destroys later copies. Start reads the saved flags and finds the
 * EffectsPlayer and MusicPlayer children by absolute path, so the object must sit at the scene
 * root named AudioManager. Toggling either flag saves it and re-mutes every AudioSource in the
 * scene.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public AudioClip[] soundEffects;
	public AudioClip[] musicFiles;
	private AudioSource _sfxSource;
	private AudioSource _musicSource;
	private static AudioManager _inst = null;
	
	private bool _sfxEnabled = true;
	private bool _musicEnabled = true;
	
	public bool sfxEnabled
	{
		get {
			return _sfxEnabled;
		}
		set {
			// Setting the same value again does nothing: no save and no scene scan.
			if( _sfxEnabled != value )
			{
				_sfxEnabled = value;
				UserData.Instance.SetBoolOption( "OPTION_SOUNDFX", value );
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
				UserData.Instance.SetBoolOption( "OPTION_MUSIC", value );
				UpdateSoundSettings();
			}
		}
	}
	
	public static AudioManager Instance {
		get {
			return _inst;
		}
	}
	
	void Start () {
		_sfxEnabled = UserData.Instance.GetBoolOption( "OPTION_SOUNDFX" );
		_musicEnabled = UserData.Instance.GetBoolOption( "OPTION_MUSIC" );
		_sfxSource = GameObject.Find( "/AudioManager/EffectsPlayer" ).GetComponent<AudioSource>();
		_musicSource = GameObject.Find( "/AudioManager/MusicPlayer" ).GetComponent<AudioSource>();
		UpdateSoundSettings();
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
	
	//0 explosion, 1 success, 2 fail
	//play one of the sound effects
	
	public void PlaySong(int index)
	{
		// Index 7 is redirected to song 1 before any lookup.
		if(index == 7) index = 1;
		// Returns early if the requested clip is already playing, so repeated calls don't restart
		// it; an index past the end fails both checks and is ignored.
		if(musicFiles.Length > index && _musicSource.isPlaying && _musicSource.clip == musicFiles[index]) return;
		if(musicFiles.Length > index) {
			_musicSource.clip = musicFiles[index];
			_musicSource.mute = !_musicEnabled;
			_musicSource.Play();
		}	
	}
	
	public void PlayExplosion()
	{
		_sfxSource.clip = soundEffects[0];
		_sfxSource.mute = !_sfxEnabled;
		_sfxSource.PlayOneShot(_sfxSource.clip);
	}
	
	public void PlaySuccess()
	{
		_sfxSource.clip = soundEffects[1];
		_sfxSource.mute = !_sfxEnabled;
		_sfxSource.PlayOneShot(_sfxSource.clip);
	}
	
	public void PlayFailure()
	{
		_sfxSource.clip = soundEffects[2];
		_sfxSource.mute = !_sfxEnabled;
		_sfxSource.PlayOneShot(_sfxSource.clip);
	}
		
	private void UpdateSoundSettings()
	{
		// Clips over 60 seconds are treated as music and shorter ones as effects; sources with no
		// clip are only logged and keep their mute state.
		AudioSource[] sources = (AudioSource[]) FindObjectsOfType(typeof(AudioSource));
		
		for(int i = 0;i < sources.Length;i++) {
			
			if(sources[i].clip == null) Debug.Log("clip is " + sources[i].name);
			else if( sources[i].clip.length > 60f ) {
				sources[i].mute = !_musicEnabled;
			} else {
				sources[i].mute = !_sfxEnabled;
			}
		}
	}
}
