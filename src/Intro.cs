/*
 * Counts the launch, applies first-run defaults and a display quality, then runs a two-stage intro
 * before loading MainMenu. Start first stores the incremented play count and language, then plays
 * the first movie. Update polls input and _movieTexture each frame. At the first stage's end or
 * skip it calls SwitchMovie, and at the second's it calls OnMovieComplete, which sets
 * _loadingLevel so Update stops acting. Outside the editor a coroutine applies the stored window
 * resolution.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Startup scene: counts the launch, applies first-run defaults, sets quality, then plays the first
/// logo movie and the jalvano movie before loading MainMenu.
/// </summary>
public class Intro : MonoBehaviour
{
	private static char[] _spaceDelim = { ' ' };
	
	bool _movieComplete = false;
	bool _isComplete = false;
	
	public UVSprite _jalvanoLogo;
	public SimpleSprite movie;
	public SimpleSprite jalvanoMovie;
	private MovieTexture _movieTexture;
	bool _loadingLevel = false;
	
	public SimpleSprite talbeVelSprite;
	int _updateCount = -2;
	bool _firstMovie = true;
	public float talbeVelDuration = 2f;
	/// <summary>
	/// The count is read, incremented and written back before it is tested, so a stored 0 becomes 1
	/// and takes the first-run branch below.
	/// </summary>
	void Start()
	{
		if(!Application.isEditor)
		{			
			StartCoroutine("DoResolutionSetting");
		}

		// Hide publisher sprites
		talbeVelSprite.Hide(true);
		
		// Read global variables from disk
	    GlobalSettings.Instance.playCount = UserData.Instance.GetIntOption(UserData.PlayCount);
		GlobalSettings.Instance.playCount++;
		
		LevelManifestManager.Instance.LoadLevelData();
		
		// Write back to disk
	    UserData.Instance.SetIntOption(UserData.PlayCount, GlobalSettings.Instance.playCount);
		GlobalSettings.Instance.starCount = UserData.Instance.GetIntOption(UserData.StarCount);
		
		// An empty stored language is filled from the system language before LangUtil.Initialize
		// runs.
		if(UserData.Instance.GetStringOption("LANGUAGE") == string.Empty)
			UserData.Instance.SetStringOption("LANGUAGE", LangUtil.GetLanguageFromSystemLanguage(Application.systemLanguage));
		
		LangUtil.Initialize();
		
		Debug.Log("Checking play count");
		// First-run defaults only; DetectGraphics runs just here, so a later quality choice is not
		// overwritten on later launches.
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

		// Only a stored 2 selects Beautiful; any other value, including the 1 DetectGraphics may
		// store, selects Simple.
		if(UserData.Instance.GetIntOption("DISPLAY_QUALITY") == 2)
			QualitySettings.currentLevel = QualityLevel.Beautiful;
		else
			QualitySettings.currentLevel = QualityLevel.Simple;
		
		_jalvanoLogo.gameObject.SetActiveRecursively(false);
		
		Material mat = jalvanoMovie.gameObject.renderer.material;
		_movieTexture = (MovieTexture)mat.mainTexture;
		// The jalvano movie is paused and hidden so only the first movie plays; SwitchMovie starts
		// it later.
		_movieTexture.Pause();
		
		jalvanoMovie.gameObject.SetActiveRecursively(false);
		movie.gameObject.SetActiveRecursively(true);
		
		movie.SetUVs(new Rect(0f,0f,1f,1f));
		mat = movie.gameObject.renderer.material;
		// From here _movieTexture follows the movie being shown, and Update polls its isPlaying to
		// detect the end.
		_movieTexture = (MovieTexture)mat.mainTexture;
		_movieTexture.Play();
		
	}
	
	void Update()
	{
		if (_loadingLevel)
		{
			return;
		}

		// A skip during the first movie moves to the second, and during the second ends the intro;
		// returning skips this frame's end-of-playback check.
		if(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Return) || Input.GetMouseButtonDown(0))
		{
			if (_firstMovie)
				SwitchMovie();
			else
				OnMovieComplete();
			return;
		}
		
		if(_movieTexture == null)
			return;

		// A stopped first movie switches to the second; a stopped second movie ends the intro.
		if(!_movieTexture.isPlaying)
		{
			if (_firstMovie)
				SwitchMovie();
			else{
				OnMovieComplete();
				return;
			}
		}
	}
	
	private void SwitchMovie ()
	{
		// Cleared first so every later skip or stop goes to OnMovieComplete instead of switching
		// again.
		_firstMovie = false;
		
		_movieTexture.Stop();
		
		movie.gameObject.SetActiveRecursively(false);
		jalvanoMovie.gameObject.SetActiveRecursively(true);
		
		jalvanoMovie.SetUVs(new Rect(0f,0f,1f,1f));
		Material mat = jalvanoMovie.gameObject.renderer.material;
		_movieTexture = (MovieTexture)mat.mainTexture;
		_movieTexture.Play();
	}
	
	void OnMovieComplete() {
		if (_loadingLevel)
		{
			return;
		}
		
		movie.gameObject.SetActiveRecursively(false);
		jalvanoMovie.gameObject.SetActiveRecursively(false);
		
		// Make sure we don't enter this again...
		_loadingLevel = true;
		Application.LoadLevelAsync("MainMenu");
	}
	
	/// <summary>
	/// Starts at 2 and drops to 1 when the shader level is below 20 or the device name contains
	/// "Intel" or "intel"; for example, shader level 30 on an Intel device still stores 1.
	/// </summary>
	private void DetectGraphics()
	{
		int quality = 2;
		
		if(SystemInfo.graphicsShaderLevel < 20)
			quality = 1;
		
		string device = SystemInfo.graphicsDeviceName;
		if(device.Contains("Intel") || device.Contains("intel"))
			quality = 1;
		
		UserData.Instance.SetIntOption("DISPLAY_QUALITY", quality);
	}
	
	public void OnApplicationPause(bool isPaused)
	{
		if(isPaused)
			return;
		
		if(!_movieComplete)
		{
			Debug.Log("First movie complete");
			_movieComplete = true;
		}
		else
		{
			Debug.Log("Second movie complete");
			_isComplete = true;
		}
	}
	
	IEnumerator DoResolutionSetting()
	{
		// Waits two frames before reading the stored resolution.
		yield return null;
		yield return null;
		
		// Missing keys fall back to 1024x768 windowed, and SetResolution is called only when
		// width, height or fullscreen differ from the current screen.
		bool fullscreen = (PlayerPrefs.GetInt("JALVANO_MELMELIN_FULLSCREEN", 0) == 1);
		int w = PlayerPrefs.GetInt("JALVANO_MELMELIN_WIDTH", 1024);
		int h = PlayerPrefs.GetInt("JALVANO_MELMELIN_HEIGHT", 768);
		
		Debug.Log("Setting resolution to " + w + "x" + h + ((fullscreen) ? " fullscreen" : " windowed"));
		if(w != Screen.width || h != Screen.height || fullscreen != Screen.fullScreen)
		{
			Screen.SetResolution(w, h, fullscreen);
		}
	}
}
