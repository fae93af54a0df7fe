/*
 * Builds an Intro scene by hand: an AudioManager with two AudioSource children and its clips, and
 * an Intro component given two sprites and two movie sprites. It then steps the host one frame at
 * a time until any level is requested or Time.frameCount reaches 5000. After each frame it polls
 * each movie's texture and prints a line whenever that movie's playing state changes. At the end
 * it prints the requests, the current language with its first phrase, the quality, the screen mode
 * and a fixed set of saved options read through UserData.
 */
using System;
using UnityEngine;

// The host's part of the PC start: builds the Intro scene, runs frames until the game asks for MainMenu, then prints what was saved.
public static class Program
{
	public static readonly string[] BuildLevels = { "Intro", "MainMenu", "Options", "CampaignSelect", "Instructions", "Achievements", "Game" };

	public static AudioManager BuildAudioManager()
	{
		GameObject audio = new GameObject("AudioManager");
		// Both AudioSource children exist before the AudioManager component is added, and its clip
		// arrays are filled only after that.
		Child(audio, "EffectsPlayer").AddComponent<AudioSource>();
		Child(audio, "MusicPlayer").AddComponent<AudioSource>();
		AudioManager manager = audio.AddComponent<AudioManager>();
		manager.soundEffects = new AudioClip[] { Clip("Explosion", 2f), Clip("Success", 3f), Clip("Failure", 3f) };
		manager.musicFiles = new AudioClip[] { Clip("Menu", 120f), Clip("Campaign1", 150f), Clip("Campaign2", 150f) };
		return manager;
	}

	public static Intro BuildIntroScene()
	{
		// The returned manager is dropped here; it lives on as a component of its AudioManager
		// GameObject.
		BuildAudioManager();
		GameObject introObject = new GameObject("Intro");
		Intro intro = introObject.AddComponent<Intro>();
		intro._jalvanoLogo = Child(introObject, "JalvanoLogo").AddComponent<UVSprite>();
		intro.talbeVelSprite = Child(introObject, "TalbeVel").AddComponent<SimpleSprite>();
		intro.movie = Movie(introObject, "LogoMovie", 3f);
		intro.jalvanoMovie = Movie(introObject, "PublisherMovie", 4f);
		Application.loadedLevelName = "Intro";
		return intro;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static AudioClip Clip(string name, float length)
	{
		return new AudioClip { name = name, length = length };
	}

	static SimpleSprite Movie(GameObject parent, string name, float duration)
	{
		GameObject go = Child(parent, name);
		// The movie texture goes on the child's Renderer material, which is where Main reads it
		// back and casts it to MovieTexture.
		go.AddComponent<Renderer>().material.mainTexture = new MovieTexture { name = name, duration = duration };
		return go.AddComponent<SimpleSprite>();
	}

	public static void Main()
	{
		Host.Reset();
		Host.levels = BuildLevels;
		Intro intro = BuildIntroScene();
		MovieTexture[] movies = { (MovieTexture)intro.movie.renderer.material.mainTexture, (MovieTexture)intro.jalvanoMovie.renderer.material.mainTexture };
		// Both flags start false, so a movie prints "plays" when it first starts and "ends" when
		// it stops; a movie that never starts prints nothing.
		bool[] playing = new bool[2];
		while (Host.levelRequests.Count == 0 && Time.frameCount < 5000) {
			Host.Step();
			for (int i = 0; i < movies.Length; i++) {
				if (movies[i].isPlaying == playing[i]) continue;
				playing[i] = movies[i].isPlaying;
				Console.WriteLine("[t=" + Time.time.ToString("0.00") + "s] " + movies[i].name + (playing[i] ? " plays" : " ends"));
			}
		}
		Console.WriteLine("Requested scene: " + string.Join(", ", Host.levelRequests));
		Console.WriteLine("Language: " + LangUtil.currentLang + " (\"" + LangUtil.phrases[0] + "\")");
		Console.WriteLine("Quality: " + QualitySettings.currentLevel);
		Console.WriteLine("Screen: " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " fullscreen" : " windowed"));
		Console.WriteLine("Saved options:");
		Console.WriteLine("  " + UserData.PlayCount + " = " + UserData.Instance.GetIntOption(UserData.PlayCount));
		Console.WriteLine("  LANGUAGE = " + UserData.Instance.GetStringOption("LANGUAGE"));
		Console.WriteLine("  DISPLAY_QUALITY = " + UserData.Instance.GetIntOption("DISPLAY_QUALITY"));
		foreach (string option in new string[] { "OPTION_SOUNDFX", "OPTION_MUSIC", "OPTION_GHOSTBLOCK", "OPTION_INVERTED", "OPTION_DAMPENING", "OPTION_NOVICEHANDLING", "HUD_ON_TOP" })
			Console.WriteLine("  " + option + " = " + UserData.Instance.GetBoolOption(option));
	}
}
