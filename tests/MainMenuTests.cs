/*
 * Drives the main menu through the host loop. Open assembles the menu and the objects it looks up
 * by name, then lets time run, and each test clicks buttons or presses keys and checks level
 * requests, saved options, sounds and positions. The audio manager, loading label, notification
 * bar and analytics object are made only on the first Open in a test, so later calls reuse them
 * and the music, loading and bar fields keep pointing at those first objects, while each call adds
 * a new camera, menu and click source.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	AudioSource music, click;
	SpriteText loading;
	NotificationBar bar;

	/// <summary>
	/// Builds a control with a Text child and routes its click to the named method on the given
	/// script. Element list 2 of transition 0 and element list 0 of transition 3 each get a
	/// one-second translate, so the waits of about 1.1 s used throughout outlast these animations.
	/// </summary>
	internal static T Ctl<T>(string n, GameObject p, string m, MonoBehaviour t) where T : AutoSpriteControlBase
	{
		T c = Make<T>(n, p);
		Make<SpriteText>("Text", c.gameObject);
		c.methodToInvoke = m;
		c.scriptWithMethodToInvoke = t;
		c.GetTransitions(0).list[2].AddElement(EZAnimation.ANIM_TYPE.Translate).duration = 1f;
		c.GetTransitions(3).list[0].AddElement(EZAnimation.ANIM_TYPE.Translate).duration = 1f;
		return c;
	}

	/// <summary>
	/// The default of 1.1 s lets the opening animation finish; a short value such as 0.02 leaves
	/// the menu mid-opening with input still blocked.
	/// </summary>
	MainMenu Open(float seconds = 1.1f)
	{
		// Checking the singleton keeps a second Open in the same test from making a second audio
		// manager, loading screen or bar.
		if (!AudioManager.Instance) {
			music = Program.BuildAudioManager().transform.Find("MusicPlayer").audio;
			Loading l = Make<Loading>("Loading");
			l.label = loading = Make<SpriteText>("Label", l.gameObject);
			bar = Make<NotificationBar>("NotificationBar");
			bar.titleText = Make<SpriteText>("Title", bar.gameObject);
			bar.bodyText = Make<SpriteText>("Body", bar.gameObject);
			Make<Google>("Google");
		}
		click = Make<AudioSource>("StateChange", Make("AudioSources"));
		click.clip = new AudioClip();
		GameObject cam = Make("GUICamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<AspectRatio>();
		MainMenu m = Make<MainMenu>("MainMenu");
		GameObject g = m.gameObject;
		m.uiMan = Make<UIManager>("UIManager");
		// Input starts blocked; the opening test checks that it is released only once the
		// animations end.
		m.uiMan.blockInput = true;
		m.guiCamera = cam.AddComponent<GUICamera>();
		m.titleButton = Make<UVSprite>("Title", g);
		UIButton B(string n, string h) => Ctl<UIButton>(n, g, h, m);
		UIStateToggleBtn T(string n, string h) => Ctl<UIStateToggleBtn>(n, g, h, m);
		m.playButton = B("Play", "OnPlayButtonClicked");
		m.instructionsButton = B("Instructions", "OnInstructionsBtnClick");
		m.optionsButton = B("Options", "OnOptionsBtnClick");
		m.trophyButton = B("Trophy", "OnAchievementBtnClick");
		m.facebookButton = B("Facebook", "OnFacebookBtnClick");
		m.socialButton = B("Social", "OnSocialBtnClick");
		m.talbeVelButton = B("TalbeVel", "OnTalbeVelBtnClick");
		m.giftButton = B("Gift", "OnGiftBtnClick");
		m.exitButton = B("Exit", "OnExitBtnClick");
		m.musicButton = T("Music", "OnMusicBtnClick");
		m.sfxButton = T("Sfx", "OnSfxBtnClick");
		m.fullscreenButton = T("Fullscreen", "OnFullscreenBtnClick");
		MessageBox Box(string n)
		{
			MessageBox b = Make<MessageBox>(n, g);
			b.labelText = Make<SpriteText>("Label", b.gameObject);
			// Each message box gets two prompt buttons with no method or target of their own; the
			// play test clicks them and sees the menu react.
			for (int i = 0; i < 2; i++)
				b.buttons[i] = Ctl<UIButton>("Prompt" + i, b.gameObject, null, null);
			return b;
		}
		m.mBox = Box("MBox");
		m.mBoxInstruct = Box("MBoxInstruct");
		Host.RunSeconds(seconds);
		return m;
	}

	/// <summary>
	/// With music stored as on, 0.02 s in the labels are localised, the first music track plays,
	/// the music toggle shows state 0 and the unset sound effects state 1, and the analytics events
	/// are logged. After a play click, input is still blocked at 0.9 s and released by 1.6 s, with
	/// the title settled at y 350.
	/// </summary>
	[Fact]
	public void OpeningLocalisesAnimatesInBlocksInputUntilDoneAndShowsSettings()
	{
		UserData.Instance.SetBoolOption("OPTION_MUSIC", true);
		MainMenu m = Open(0.02f);
		Assert.Equal(LangUtil.phrases[0], m.playButton.Text);
		Assert.True(music.isPlaying && music.clip == AudioManager.Instance.musicFiles[0]);
		Assert.Equal(new[] { 0, 1 }, new[] { m.musicButton.StateNum, m.sfxButton.StateNum });
		Assert.False(m.socialButton.gameObject.active);
		foreach (string e in new[] { "/GUI Main FirstLoad ", "/Users Quality Standalone ", "/Users Hardware Standalone " })
			Assert.Contains(Host.log, l => l.StartsWith("Analytics: " + e));
		m.playButton.Click();
		Host.RunSeconds(0.9f);
		Assert.True(m.uiMan.blockInput && !m.mBoxInstruct.isActive);
		Host.RunSeconds(0.7f);
		Assert.False(m.uiMan.blockInput);
		Assert.Equal(new Vector3(0f, 350f, 0f), m.titleButton.transform.position);
	}

	/// <summary>
	/// Return acts like the play button. The first play opens the instruction prompt; button 0
	/// leads to CampaignSelect after the one-second exit animation, with the loading label showing
	/// phrase 7. The next play goes straight to CampaignSelect because the instructions now count
	/// as seen. Resetting HAS_SEEN_INSTRUCTIONS to 0 brings the prompt back, and button 1 leads to
	/// Instructions.
	/// </summary>
	[Fact]
	public void PlayAsksAboutInstructionsOnceThenExitTransitionsShowLoadingAndLoadTheScene()
	{
		MainMenu m = Open();
		Host.PressKey(KeyCode.Return);
		Host.Step();
		Assert.True(m.mBoxInstruct.isActive);
		m.mBoxInstruct.buttons[0].Click();
		Assert.True(m.uiMan.blockInput);
		Host.RunSeconds(0.9f);
		Assert.Empty(Host.levelRequests);
		Host.RunSeconds(0.2f);
		Assert.True(loading.gameObject.active);
		Assert.Equal(LangUtil.phrases[7], loading.Text);
		Open().playButton.Click();
		Host.RunSeconds(1.1f);
		UserData.Instance.SetIntOption("HAS_SEEN_INSTRUCTIONS", 0);
		m = Open();
		m.playButton.Click();
		m.mBoxInstruct.buttons[1].Click();
		Host.RunSeconds(1.1f);
		Assert.Equal(new[] { "CampaignSelect", "CampaignSelect", "Instructions" }, Host.levelRequests);
	}

	/// <summary>
	/// The Menu key ends in Options just as the options button does, so Options appears twice among
	/// the four requests.
	/// </summary>
	[Fact]
	public void AchievementsOptionsAndInstructionsButtonsAndMenuKeyLoadTheirScenes()
	{
		Open().trophyButton.Click();
		Host.RunSeconds(1.1f);
		Open().optionsButton.Click();
		Host.RunSeconds(1.1f);
		Open();
		Host.PressKey(KeyCode.Menu);
		Host.RunSeconds(1.12f);
		Open().instructionsButton.Click();
		Host.RunSeconds(1.1f);
		Assert.Equal(new[] { "Achievements", "Options", "Options", "Instructions" }, Host.levelRequests);
	}

	/// <summary>
	/// The stored 1 must become 0 at once on Escape, while the quit waits until the one-second exit
	/// animation has run; no level is requested.
	/// </summary>
	[Fact]
	public void EscapeStoresWindowedModeRunsExitTransitionsAndQuits()
	{
		PlayerPrefs.SetInt("Screenmanager Is Fullscreen mode", 1);
		Open();
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Assert.True(click.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("Screenmanager Is Fullscreen mode", 1));
		Assert.False(Application.isQuitting);
		Host.RunSeconds(1.1f);
		Assert.True(Application.isQuitting);
		Assert.Empty(Host.levelRequests);
	}

	/// <summary>
	/// Neither option is stored on at the start, so the first music click leaves music on and
	/// unmuted while the click source stays muted; the sfx and music clicks then swap both.
	/// </summary>
	[Fact]
	public void MusicAndSoundButtonsSwitchSaveAndMuteTheSources()
	{
		MainMenu m = Open();
		m.musicButton.Click();
		Assert.True(UserData.Instance.GetBoolOption("OPTION_MUSIC") && !music.mute && click.mute);
		m.sfxButton.Click();
		m.musicButton.Click();
		Assert.True(UserData.Instance.GetBoolOption("OPTION_SOUNDFX") && !UserData.Instance.GetBoolOption("OPTION_MUSIC"));
		Assert.True(music.mute && !click.mute);
	}

	/// <summary>
	/// Starts fullscreen at 1680x1050. The first click switches to 1024x768 windowed and the second
	/// back to the starting size. Each check comes after a Host.Step because SetResolution only
	/// queues the change.
	/// </summary>
	[Fact]
	public void FullscreenButtonSwitchesToWindowed1024x768AndBackToTheStartSize()
	{
		Screen.fullScreen = true;
		Screen.currentResolution = Screen.Size(Screen.width = 1680, Screen.height = 1050);
		MainMenu m = Open();
		m.OnFullscreenBtnClick();
		Host.Step();
		Assert.Equal(new object[] { 1024, 768, false, 1 }, new object[] { Screen.width, Screen.height, Screen.fullScreen, m.fullscreenButton.StateNum });
		m.OnFullscreenBtnClick();
		Host.Step();
		Assert.Equal(new object[] { 1680, 1050, true, 0 }, new object[] { Screen.width, Screen.height, Screen.fullScreen, m.fullscreenButton.StateNum });
	}

	/// <summary>
	/// The URL and the unlock happen within the click; the notice needs one more step before the
	/// bar shows its title and visible body.
	/// </summary>
	[Fact]
	public void FacebookButtonOpensThePageAndUnlocksBonus2WithItsNotice()
	{
		Open().facebookButton.Click();
		Assert.Equal(new[] { "http://www.facebook.com/examplestudio" }, Application.openedURLs);
		Assert.True(UserData.Instance.IsBonusLevelUnlocked(BonusLevels.BonusLevelIds[1]));
		Host.Step();
		Assert.Equal(LangUtil.phrases[97], bar.titleText.Text);
		Assert.Equal(LangUtil.phrases[(int)Phrases.BONUS_02_DESC], bar.bodyText.Text);
		Assert.False(bar.bodyText.IsHidden());
	}

	/// <summary>
	/// The gift button's Data holds the select transition that the click started, with the button
	/// itself as its subject.
	/// </summary>
	[Fact]
	public void PublisherButtonOpensItsPageAndGiftButtonStartsTheSelectAnimation()
	{
		MainMenu m = Open();
		m.talbeVelButton.Click();
		Assert.Equal(new[] { "http://www.publisher.example/blocks_pc/" }, Application.openedURLs);
		m.giftButton.Click();
		EZTransition select = (EZTransition)m.giftButton.Data;
		Assert.True(select.IsRunning() && select.MainSubject == m.giftButton.gameObject);
	}

	/// <summary>
	/// The logout report arrives between 0.4 and 0.6 s after the click, which is about half a
	/// second.
	/// </summary>
	[Fact]
	public void SocialButtonOpensTheDashboardAndHalfASecondLaterReportsTheLogin()
	{
		GlobalSettings.Instance.buildSKU = GlobalSettings.SKU.ANDROID;
		Open().socialButton.Click();
		Assert.Contains("SocialPlatform: no dashboard for NONE", Host.log);
		Host.RunSeconds(0.4f);
		Assert.DoesNotContain("SocialPlatform: user logged out", Host.log);
		Host.RunSeconds(0.2f);
		Assert.Contains("SocialPlatform: user logged out", Host.log);
	}

	/// <summary>
	/// Return pressed during the 0.02 s opening, while input is blocked, never opens the prompt,
	/// and Escape pressed while the instruction prompt is open does not quit. After the screen
	/// grows to 1920x1080, the corner buttons move one frame late to 85 units in from the camera's
	/// top corners, with music at the left and Facebook mirrored on the right.
	/// </summary>
	[Fact]
	public void ResolutionChangeRepositionsTopButtonsAFrameLaterAndInputWaitsWhileBlockedOrBoxOpen()
	{
		MainMenu m = Open(0.02f);
		Host.PressKey(KeyCode.Return);
		Host.RunSeconds(1.1f);
		Assert.False(m.mBoxInstruct.isActive);
		m.playButton.Click();
		Host.PressKey(KeyCode.Escape);
		Host.RunSeconds(1.1f);
		Assert.False(Application.isQuitting);
		Screen.width = 1920;
		Screen.height = 1080;
		Host.Step();
		Vector3 top = new Vector3(-m.guiCamera.CamWidth / 2f + 85f, m.guiCamera.CamHeight / 2f - 85f, 100f);
		Assert.NotEqual(top, m.musicButton.transform.position);
		Host.Step();
		Assert.Equal(top, m.musicButton.transform.position);
		Assert.Equal(new Vector3(-top.x, top.y, 100f), m.facebookButton.transform.position);
	}
}
