/*
 * Exercises the options screen. Open builds the level data, audio, loading screen, notification
 * bar and a blocking UI manager, then an Options component with eight panels (Game, Audio,
 * Display, Display2, Language, OpenFeint, OFGC and Developer) and their controls, each routed to a
 * handler name on it. It then runs two frames and, by default, 1.1 s more so the opening fade is
 * over. Tests either store options first and check what the screen shows, or click controls and
 * press keys and check saved options, screen settings, panel order and scene requests.
 */
using UnityEngine;
using Xunit;

public class OptionsTests : GameTest
{
	Options o;
	UIButton unlock;
	Loading loading;
	AudioSource music, back, fwd;

	/// <summary>
	/// Routes a control's click to the given method on the Options being built, so o must be set
	/// before any call.
	/// </summary>
	T C<T>(string name, GameObject parent, string method) where T : AutoSpriteControlBase
	{
		T c = Make<T>(name, parent);
		c.scriptWithMethodToInvoke = o;
		c.methodToInvoke = method;
		return c;
	}

	/// <summary>
	/// Also adds a Text child so the button's label can be localised and read back.
	/// </summary>
	UIButton B(string name, GameObject parent, string method)
	{
		UIButton b = C<UIButton>(name, parent, method);
		Make<SpriteText>("Text", b.gameObject);
		return b;
	}

	/// <summary>
	/// A checkbox group whose toggle sits one level down and is found again through Toggle.
	/// </summary>
	GameObject Box(string name, GameObject parent, string method)
	{
		GameObject box = Make(name, parent);
		C<UIStateToggleBtn>("Toggle", box, method);
		return box;
	}

	static UIStateToggleBtn Toggle(GameObject box)
	{
		return box.GetComponentInChildren<UIStateToggleBtn>();
	}

	static SpriteText T(string name, GameObject parent)
	{
		return Make<SpriteText>(name, parent);
	}

	void Open(bool wait = true)
	{
		LevelManifestManager.Instance.LoadLevelData();
		AudioManager m = Program.BuildAudioManager();
		music = m.transform.Find("MusicPlayer").audio;
		music.clip = m.musicFiles[0];
		GameObject srcs = Make("AudioSources");
		back = Make<AudioSource>("MoveBack", srcs);
		fwd = Make<AudioSource>("MoveForwardFast", srcs);
		back.clip = fwd.clip = new AudioClip();
		NotificationBar bar = Make<NotificationBar>("NotificationBar");
		bar.titleText = T("Title", bar.gameObject);
		bar.bodyText = T("Body", bar.gameObject);
		loading = Make<Loading>("Loading");
		loading.label = T("Label", loading.gameObject);
		Make<UIManager>("UIManager").blockInput = true;

		GameObject go = Make("Options");
		o = go.AddComponent<Options>();
		o.uiMan = UIManager.instance;
		o.background = Make<SimpleSprite>("Background", go);
		o.title = Make("Title", go);
		o.TitleLabel = T("TitleLabel", o.title);
		o.Titles = new[] { "", "", "", "", "Social", "" };
		GameObject cam = Make<Camera>("GUICamera", go).gameObject;
		o.guiCamera = o.guiCam = cam.AddComponent<GUICamera>();
		cam.AddComponent<AspectRatio>();
		o.panelManagerParent = Make("Panels", go);
		o.panelManager = Make<UIPanelManager>("PanelManager", o.panelManagerParent);
		GameObject pm = o.panelManager.gameObject;
		GameObject game = Make<UIPanel>("Game", pm).gameObject, audio = Make<UIPanel>("Audio", pm).gameObject;
		GameObject disp = Make<UIPanel>("Display", pm).gameObject, disp2 = Make<UIPanel>("Display2", pm).gameObject;
		GameObject lang = Make<UIPanel>("Language", pm).gameObject;
		o.panelOpenFeint = Make<UIPanel>("OpenFeint", pm);
		o.panelOFGC = Make<UIPanel>("OFGC", pm);
		o.panelDeveloper = Make<UIPanel>("Developer", pm);
		o.optionsCount = 7;
		o.optionsOpenFeint = Make<OptionsOpenFeint>("OptionsOpenFeint", o.panelOpenFeint.gameObject);
		o.optionsOpenFeint.titleText = T("Title", o.optionsOpenFeint.gameObject);
		o.optionsOpenFeint.descText = T("Desc", o.optionsOpenFeint.gameObject);
		o.optionsOFGC = Make<OptionsOFGC>("OptionsOFGC", o.panelOFGC.gameObject);
		o.optionsOFGC.titleText = T("Title", o.optionsOFGC.gameObject);
		o.optionsOFGC.descText = T("Desc", o.optionsOFGC.gameObject);

		o.arrowLeft = B("ArrowLeft", go, "OnLeftArrowClick");
		o.arrowLeft.transform.localPosition = new Vector3(-800, 0, 0);
		o.arrowRight = B("ArrowRight", go, "OnRightArrowClick");
		o.arrowRight.transform.localPosition = new Vector3(800, 0, 0);
		o.backButton = B("BackButton", go, "OnMenuBtnClick");
		o.clearDataButton = B("ClearData", game, "OnClearDataBtnClick");
		unlock = B("UnlockLevels", game, "OnUnlockLevelsBtnClick");
		o.thrustersBox = Box("Thrusters", game, "OnInvertThrustersChecked");
		o.thrustersTitleText = T("ThrustersTitle", game);
		o.thrustersDescText = T("ThrustersDesc", game);
		o.musicBox = Box("Music", audio, "OnEnableMusicChecked");
		o.soundFxBox = Box("SoundFx", audio, "OnEnableSoundEffectsChecked");
		o.musicTitleText = T("MusicTitle", audio);
		o.sfxTitleText = T("SfxTitle", audio);
		o.displayGroupController = Make("Quality", disp);
		o.btnDisplayLQ = C<UIRadioBtn>("LQ", o.displayGroupController, "OnLowQualityBtnClick");
		o.btnDisplayHQ = C<UIRadioBtn>("HQ", o.displayGroupController, "OnHighQualityBtnClick");
		o.displayLQText = T("LQText", disp);
		o.displayHQText = T("HQText", disp);
		o.displayHUDTitleText = T("HUDTitle", disp);
		o.displayHUDDescText = T("HUDDesc", disp);
		o.displayHUDBtn = C<UIStateToggleBtn>("HUD", disp, "OnPositionHUDBtnClick");
		// The windowed toggle has no method of its own; the aspect test shows that Apply uses its
		// state.
		o.windowedBtn = Make<UIStateToggleBtn>("Windowed", disp2);
		o.windowedBtnLabel = T("WindowedLabel", disp2);
		o.applyBtn = B("Apply", disp2, "OnDisplayApplyClick");
		o.aspectBtn = B("Aspect", disp2, "OnAspectBtnClick");
		o.resolutionBtn = B("Resolution", disp2, "OnResolutionBtnClick");
		o.langController = Make<OptionsLangauge>("Languages", lang);
		o.langController.keys = new[] { "en", "fr" };
		o.langController.buttons = new[] { C<UIRadioBtn>("En", o.langController.gameObject, "OnLanguageBtnClick"), C<UIRadioBtn>("Fr", o.langController.gameObject, "OnLanguageBtnClick") };
		// Two frames let the screen start, then 1.1 s covers the opening fade; passing false stops
		// before the fade, so input is still blocked.
		Host.Run(2);
		if (wait) Host.RunSeconds(1.1f);
	}

	static void Set(string key, bool value)
	{
		UserData.Instance.SetBoolOption(key, value);
	}

	/// <summary>
	/// Stored French, quality 1, inverted, music and HUD-on-top plus fullscreen all show before the
	/// fade. Labels are in French, toggles are at state 0 for the options stored as true and 1 for
	/// the unset sound effects, the windowed toggle is at 1, the low-quality and French buttons are
	/// selected, and the default 1024x768 screen reads as 4:3. Input stays blocked until the fade
	/// ends; then the title sits at (0, 475, 90) and the panels are at full scale.
	/// </summary>
	[Fact]
	public void OpeningLocalisesShowsStoredOptionsAndUnblocksAfterFade()
	{
		UserData.Instance.SetStringOption("LANGUAGE", "fr");
		UserData.Instance.SetIntOption("DISPLAY_QUALITY", 1);
		Set("OPTION_INVERTED", true);
		Set("OPTION_MUSIC", true);
		Set("HUD_ON_TOP", true);
		Screen.fullScreen = true;
		Open(false);
		Assert.True(UIManager.instance.blockInput);
		Assert.Equal("Jeu", o.TitleLabel.Text);
		Assert.Equal("Retour", o.backButton.Text);
		Assert.Equal("Fenêtré", o.windowedBtnLabel.Text);
		Assert.Equal(new[] { 0, 0, 1, 0, 1 }, new[] { Toggle(o.thrustersBox).StateNum, Toggle(o.musicBox).StateNum, Toggle(o.soundFxBox).StateNum, o.displayHUDBtn.StateNum, o.windowedBtn.StateNum });
		Assert.True(o.btnDisplayLQ.Value && !o.btnDisplayHQ.Value && o.langController.buttons[1].Value);
		Assert.Equal("Normal (4:3)", o.aspectBtn.Text);
		Assert.Equal("1024x768", o.resolutionBtn.Text);
		Host.RunSeconds(1.1f);
		Assert.False(UIManager.instance.blockInput);
		Assert.Equal(new Vector3(0, 475, 90), o.title.transform.localPosition);
		Assert.Equal(Vector3.one, o.panelManagerParent.transform.localScale);
	}

	/// <summary>
	/// Left on the first panel stays on Game and disables the left arrow. From Audio, four right
	/// presses step to Display, Display2 and Language, and the fourth stays there with the forward
	/// sound playing and the right arrow disabled, so Language is the last panel the arrows reach.
	/// The title label reads Display on Audio, Social on Language and Language on Display2.
	/// </summary>
	[Fact]
	public void ArrowsMoveBetweenPanelsClampAtTheEndsAndRetitle()
	{
		Open();
		Host.PressKey(KeyCode.LeftArrow);
		Host.Step();
		Assert.Equal("Game", o.panelManager.CurrentPanel.name);
		Assert.False(o.arrowLeft.controlIsEnabled);
		o.arrowRight.Click();
		Assert.Equal("Audio", o.panelManager.CurrentPanel.name);
		Assert.Equal("Display", o.TitleLabel.Text);
		Assert.True(o.arrowLeft.controlIsEnabled);
		for (int i = 0; i < 4; i++) {
			Host.PressKey(KeyCode.RightArrow);
			Host.Step();
		}
		Assert.True(fwd.isPlaying);
		Assert.Equal("Language", o.panelManager.CurrentPanel.name);
		Assert.Equal("Social", o.TitleLabel.Text);
		Assert.False(o.arrowRight.controlIsEnabled);
		o.arrowLeft.Click();
		Assert.Equal("Display2", o.panelManager.CurrentPanel.name);
		Assert.Equal("Language", o.TitleLabel.Text);
		Assert.True(o.arrowRight.controlIsEnabled);
	}

	/// <summary>
	/// Starting from music on and quality 2, each click flips its option: inverted, sound effects
	/// and HUD-on-top turn on, music turns off and mutes the player, and the low-quality button
	/// stores 1 and sets QualityLevel.Simple.
	/// </summary>
	[Fact]
	public void ThrustersMusicSoundQualityAndHudButtonsSaveAndApply()
	{
		Set("OPTION_MUSIC", true);
		UserData.Instance.SetIntOption("DISPLAY_QUALITY", 2);
		Open();
		Toggle(o.thrustersBox).Click();
		Toggle(o.musicBox).Click();
		Toggle(o.soundFxBox).Click();
		o.btnDisplayLQ.Click();
		o.displayHUDBtn.Click();
		UserData u = UserData.Instance;
		Assert.True(u.GetBoolOption("OPTION_INVERTED") && !u.GetBoolOption("OPTION_MUSIC") && u.GetBoolOption("OPTION_SOUNDFX") && u.GetBoolOption("HUD_ON_TOP"));
		Assert.True(!AudioManager.Instance.musicEnabled && AudioManager.Instance.sfxEnabled && music.mute);
		Assert.Equal(1, u.GetIntOption("DISPLAY_QUALITY"));
		Assert.Equal(QualityLevel.Simple, QualitySettings.currentLevel);
		Assert.True(o.btnDisplayLQ.Value && !o.btnDisplayHQ.Value);
	}

	/// <summary>
	/// The list holds the 4:3 sizes 800x600 and 1024x768 and the 16:10 sizes 1680x1050 and
	/// 1920x1200. One aspect click therefore lands on 16:10, passing any aspect that has no size,
	/// and selects its first size. Resolution clicks go from 1680x1050 to 1920x1200 and then wrap
	/// back. The windowed toggle, starting from windowed, turns fullscreen on, and Apply sets the
	/// screen and saves all three values to PlayerPrefs.
	/// </summary>
	[Fact]
	public void AspectSkipsEmptyListsResolutionWrapsApplySetsAndSaves()
	{
		Screen.resolutions = new[] { Screen.Size(800, 600), Screen.Size(1024, 768), Screen.Size(1680, 1050), Screen.Size(1920, 1200) };
		Open();
		o.aspectBtn.Click();
		Assert.Equal("Widescreen (16:10)", o.aspectBtn.Text);
		Assert.Equal("1680x1050", o.resolutionBtn.Text);
		o.resolutionBtn.Click();
		Assert.Equal("1920x1200", o.resolutionBtn.Text);
		o.resolutionBtn.Click();
		Assert.Equal("1680x1050", o.resolutionBtn.Text);
		o.windowedBtn.Click();
		o.applyBtn.Click();
		Host.Step();
		Assert.True(Screen.width == 1680 && Screen.height == 1050 && Screen.fullScreen);
		Assert.Equal(new[] { 1, 1680, 1050 }, new[] { PlayerPrefs.GetInt("JALVANO_MELMELIN_FULLSCREEN"), PlayerPrefs.GetInt("JALVANO_MELMELIN_WIDTH"), PlayerPrefs.GetInt("JALVANO_MELMELIN_HEIGHT") });
	}

	/// <summary>
	/// 1000x700 has a ratio of about 1.43, neither 4:3 nor 16:10, so the click keeps 4:3 and
	/// 1024x768.
	/// </summary>
	[Fact]
	public void AspectClickWithOneUsableAspectKeepsIt()
	{
		Screen.resolutions = new[] { Screen.Size(800, 600), Screen.Size(1024, 768), Screen.Size(1000, 700) };
		Open();
		o.aspectBtn.Click();
		Assert.Equal("Normal (4:3)", o.aspectBtn.Text);
		Assert.Equal("1024x768", o.resolutionBtn.Text);
	}

	/// <summary>
	/// A play count of 1 marks a launch after the first. In the default list the resolution click
	/// moves from 1024x768 to the next 4:3 size, 1600x1200, and HQ is chosen. The test then resets
	/// screen and quality as if restarting, and five intro frames reapply 1600x1200 windowed and
	/// QualityLevel.Beautiful.
	/// </summary>
	[Fact]
	public void NextIntroAppliesTheSizeAndQualityChosenInOptions()
	{
		UserData.Instance.SetIntOption(UserData.PlayCount, 1);
		UserData.Instance.SetIntOption("DISPLAY_QUALITY", 1);
		Open();
		o.resolutionBtn.Click();
		o.applyBtn.Click();
		o.btnDisplayHQ.Click();
		Host.Step();
		Screen.width = 1024;
		Screen.height = 768;
		QualitySettings.currentLevel = QualityLevel.Simple;
		Host.LoadLevel("Intro");
		Program.BuildIntroScene();
		Host.Run(5);
		Assert.True(Screen.width == 1600 && Screen.height == 1200 && !Screen.fullScreen);
		Assert.Equal(QualityLevel.Beautiful, QualitySettings.currentLevel);
	}

	/// <summary>
	/// The French button saves fr at once and relabels the title, back button, music title and
	/// Apply in French.
	/// </summary>
	[Fact]
	public void LanguageButtonSavesItAndRelocalisesLabels()
	{
		UserData.Instance.SetStringOption("LANGUAGE", "en");
		Open();
		Assert.Equal("Back", o.backButton.Text);
		o.langController.buttons[1].Click();
		Assert.Equal("fr", UserData.Instance.GetStringOption("LANGUAGE"));
		Assert.Equal("Jeu", o.TitleLabel.Text);
		Assert.Equal("Retour", o.backButton.Text);
		Assert.Equal("Musique", o.musicTitleText.Text);
		Assert.Equal("Appliquer", o.applyBtn.Text);
	}

	/// <summary>
	/// Scoring level 101 and one achievement gives data to clear. Afterwards 101 is unlocked but
	/// empty, 102 is locked again, and the star count and achievements are back to 0.
	/// </summary>
	[Fact]
	public void ClearDataForgetsRecordsStarsAndAchievements()
	{
		Open();
		LevelManifestManager m = LevelManifestManager.Instance;
		m.GetLevelById("101").userDataLevel.SetScore(15, true);
		UserData.Instance.CalculateUnlockedLevels();
		AchievementManager.Instance.achievements[0].SetProgression(1);
		AchievementManager.Instance.RecalculateUserPoints();
		o.clearDataButton.Click();
		UserDataLevel first = new UserDataLevel(m.GetLevelById("101"));
		Assert.True(first.isUnlocked && !first.isComplete && !first.perfection && first.starCount == 0 && first.time == 0);
		Assert.False(new UserDataLevel(m.GetLevelById("102")).isUnlocked);
		Assert.Equal(0, UserData.Instance.GetIntOption(UserData.StarCount));
		Assert.Equal(0, AchievementManager.Instance.achievements[0].progress);
		Assert.Equal(0, AchievementManager.Instance.earnedCount);
	}

	/// <summary>
	/// Level 201, scored 20, keeps its time and its 3 stars; 203, unscored, gets time 60 and 2
	/// stars, and the stars total 14. Every level ends complete, but a bonus level is unlocked only
	/// if it already was, here 837556.
	/// </summary>
	[Fact]
	public void UnlockLevelsScoresSixtyAndUnlocksAllButLockedBonuses()
	{
		Open();
		LevelManifestManager m = LevelManifestManager.Instance;
		m.GetLevelById("201").userDataLevel.SetScore(20, false);
		UserData.Instance.UnlockBonusLevel("837556");
		unlock.Click();
		UserDataLevel kept = new UserDataLevel(m.GetLevelById("201")), edge = new UserDataLevel(m.GetLevelById("203"));
		Assert.True(kept.time == 20 && kept.starCount == 3 && edge.time == 60 && edge.starCount == 2);
		Assert.Equal(14, UserData.Instance.GetIntOption(UserData.StarCount));
		for (int c = 0; c < m.NumCampaigns(); c++)
			foreach (LevelData ld in m.GetCampaign(c).levels) {
				UserDataLevel r = new UserDataLevel(ld);
				Assert.True(r.isComplete);
				Assert.Equal(!m.GetCampaign(c).isBonus || ld.id == "837556", r.isUnlocked);
			}
	}

	/// <summary>
	/// Escape plays the back sound and blocks input at once. The back button clicked afterwards
	/// adds no second request, so MainMenu is asked for only once, after 1.1 s, with the English
	/// loading label shown.
	/// </summary>
	[Fact]
	public void EscapeLeavesForMainMenuOnceWithLoadingLabel()
	{
		Open();
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Assert.True(back.isPlaying && UIManager.instance.blockInput);
		o.backButton.Click();
		Host.RunSeconds(1.1f);
		Assert.Equal(new[] { "MainMenu" }, Host.levelRequests);
		Assert.True(loading.gameObject.active);
		Assert.Equal("Loading...", loading.label.Text);
	}
}
