/*
 * Tests for shared game services: text and time formatting, easing curves, animation presets,
 * event dispatch, menu lists, localisation, the level manifest, campaign progress, bonus unlocks
 * and global settings. Progress and unlock tests score levels through userDataLevel.SetScore and
 * read the results back through UserData, LevelManifestManager and BonusLevels. Localised text
 * appears only after LangUtil.Initialize, which pushes phrase tables into levels, campaigns and
 * achievements. Changing currentLang after that re-pushes the tables.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SharedTests : GameTest
{
	/// <summary>
	/// Forwards Update and OnGUI to a ButtonList, so the list receives input and draws inside the
	/// host's frames.
	/// </summary>
	class ListHost : MonoBehaviour
	{
		public ButtonList list = new ButtonList();
		void Update() { list.Update(); }
		void OnGUI() { list.Draw(); }
	}

	/// <summary>
	/// Reloads the manifest before each lookup, so the returned list is the live levels of that
	/// campaign.
	/// </summary>
	static List<LevelData> Levels(int campaign)
	{
		LevelManifestManager.Instance.LoadLevelData();
		return LevelManifestManager.Instance.GetCampaign(campaign).levels;
	}

	/// <summary>
	/// The key is held for one frame and released in the next, so the next Tap registers as a fresh
	/// press.
	/// </summary>
	static void Tap(KeyCode key)
	{
		Host.PressKey(key);
		Host.Step();
		Host.ReleaseKey(key);
		Host.Step();
	}

	static NotificationBar MakeBar()
	{
		NotificationBar bar = Make<NotificationBar>("NotificationBar");
		bar.titleText = Make<SpriteText>("Title", bar.gameObject);
		bar.bodyText = Make<SpriteText>("Body", bar.gameObject);
		return bar;
	}

	static bool Unlocked(int bonus)
	{
		return UserData.Instance.IsBonusLevelUnlocked(BonusLevels.BonusLevelIds[bonus]);
	}

	[Fact]
	public void CommonFunctionsFormatLocalizeAndCountAchievements()
	{
		LangUtil.Initialize();
		// Formats tested here: time, a level label from zero-based campaign and level indexes, and
		// a truncated percentage, so 0.999 gives "99%" and not "100%".
		Assert.Equal("2:05:37", CommonFunctions.GenerateTimeString("125370"));
		Assert.Equal("Level 1.5", CommonFunctions.GenerateLevelIndexString(0, 4));
		Assert.Equal("99%", CommonFunctions.GeneratePercentCompleteString(0.999f));
		Assert.Equal("50% Complete", CommonFunctions.GeneratePercentCompletePhrases(0.5f));
		Assert.InRange(CommonFunctions.GetUnixTimestamp() - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -2, 0);
		LanguageReferences.currFont = new TextAsset("font");
		SpriteText text = Make<SpriteText>("Text");
		text.enabled = false;
		CommonFunctions.LocalizeText(text, Phrases.BONUS_01_DESC);
		Assert.Equal("A gift for playing.", text.Text);
		Assert.Same(LanguageReferences.currFont, text.font);
		// LocalizeText sets the text and the current language font but leaves the component's
		// enabled state alone.
		Assert.False(text.enabled);
		CommonFunctions.SetAchievementProgress("20", 1);
		Assert.Equal(1, AchievementManager.Instance.GetAchievement("20").progress);
		GameObject panel = Make("Panel");
		Make<UIButton>("Button", panel);
		Make<SpriteText>("Hidden", panel).gameObject.active = false;
		EZTransition trans = new EZTransition("Show");
		CommonFunctions.AssignSubObjectsToTransition(ref trans, panel);
		Assert.Equal(2, trans.subSubjects.Count);
	}

	[Fact]
	public void TimeStringsZeroNegativePaddingAndUnpaddedMinutes()
	{
		Assert.Equal("00:00:00", CommonFunctions.GenerateTimeString(0f));
		Assert.Equal("00:00:00", CommonFunctions.GenerateTimeString(-3f));
		Assert.Equal("1:00:06", CommonFunctions.GenerateTimeString(60.0625f));
		Assert.Equal("10:00:00", CommonFunctions.GenerateTimeString(600f));
	}

	[Fact]
	public void EasingCurvesStartEndAndMidpoints()
	{
		// Each curve is called as (start, change, duration, time) with start 1, change 10 and
		// duration 2. At t = 1, QuadraticIn gives 10*(1/2)^2 + 1 = 3.5 and CubicOut gives 10*((0.5
		// - 1)^3 + 1) + 1 = 9.75. Back curves with overshoot 0 must match the cubic ones.
		var curves = new (Func<float, float, float, float, float> f, float mid)[] {
			(Easing.QuadraticIn, 3.5f), (Easing.QuadraticOut, 8.5f), (Easing.QuadraticInOut, 6f),
			(Easing.CubicIn, 2.25f), (Easing.CubicOut, 9.75f), (Easing.CubicInOut, 6f),
			((b, c, d, t) => Easing.BackIn(b, c, d, t, 0), 2.25f), ((b, c, d, t) => Easing.BackOut(b, c, d, t, 0), 9.75f)
		};
		foreach (var e in curves) {
			Assert.Equal(1f, e.f(1, 10, 2, 0), 4);
			Assert.Equal(e.mid, e.f(1, 10, 2, 1), 4);
			Assert.Equal(11f, e.f(1, 10, 2, 2), 4);
		}
		Assert.Equal(6f, Easing.ExponentialInOut(1, 10, 2, 1), 4);
		// ExponentialIn does not start exactly at 1. At t = 0 it gives 1 + 10*2^-10.
		// ExponentialOut likewise stops short of 11 by the same 10/1024.
		Assert.Equal(1 + 10 / 1024f, Easing.ExponentialIn(1, 10, 2, 0), 4);
		Assert.Equal(1 + 10 * (1 - 1 / 1024f), Easing.ExponentialOut(1, 10, 2, 2), 4);
		// The Vector3 overload eases each component on its own: x = 1 + 10*0.25 = 3.5, and y stays
		// 1 because its change is 0.
		Assert.Equal(new Vector3(3.5f, 1, 0), Easing.QuadraticIn(new Vector3(1, 1, 0), new Vector3(10, 0, 0), 2, 1));
		// With the usual overshoot of 1.70158, BackIn dips below the start before rising.
		Assert.True(Easing.BackIn(0, 10, 2, 0.5f, 1.70158f) < 0);
	}

	[Fact]
	public void AnimationPresetsAreSharedWithTheirSettings()
	{
		AnimParams p = EZAnimationTools.fadeTextToWhite;
		// Presets are static fields, so reading one twice returns the same shared object.
		Assert.Same(p, EZAnimationTools.fadeTextToWhite);
		Assert.True(p.mode == EZAnimation.ANIM_MODE.FromTo && p.color == Color.clear && p.color2 == Color.white && p.duration == 0.5f);
		Assert.True(EZAnimationTools.fadeTextToClear.mode == EZAnimation.ANIM_MODE.To && EZAnimationTools.fadeSpriteToClear.color == Color.clear);
		Assert.Equal(1f, EZAnimationTools.fadeSpriteToWhite.duration);
		Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), EZAnimationTools.punchScaleButtonSelect.vec);
		Assert.Equal(new Vector3(0.75f, 0.75f, 0.75f), EZAnimationTools.scaleOutQuarter.vec);
		Assert.True(EZAnimationTools.scaleInQuarter.vec == EZAnimationTools.scaleOutQuarter.vec && EZAnimationTools.scaleInQuarter.vec2 == Vector3.one);
		Assert.Equal(EZAnimation.EASING_TYPE.ExponentialOut, EZAnimationTools.scaleInQuarter.easing);
	}

	[Fact]
	public void EventDispatcherCallsListenersInOrderAndIgnoresUnknownEvents()
	{
		EventDispatcher d = Make<EventDispatcher>("Dispatcher");
		List<string> calls = new List<string>();
		EventCallback a = (t, s) => calls.Add("a:" + t + (s == d));
		d.AddEventListener("go", a);
		d.AddEventListener("go", (t, s) => calls.Add("b"));
		d.AddEventListener("go", a);
		d.DispatchEvent("unknown");
		d.DispatchEvent("go");
		// The unknown event calls nothing. Listeners run in the order added, a listener added
		// twice runs twice, and each receives the event name and the dispatcher as sender.
		Assert.Equal(new[] { "a:goTrue", "b", "a:goTrue" }, calls);
	}

	ListHost MakeList(List<string> entered)
	{
		ListHost host = Make<ListHost>("Menu");
		for (int i = 0; i < 3; i++)
			host.list.AddItem(new GUIItem { name = "item" + i, rect = new Rect(10, 10 + 40 * i, 100, 30), onClickCallback = (item, e) => entered.Add(item.name) });
		Host.Step();
		return host;
	}

	[Fact]
	public void ButtonListArrowsHoverAndReturn()
	{
		List<string> entered = new List<string>();
		ListHost host = MakeList(entered);
		Assert.Equal("item0", GUI.GetNameOfFocusedControl());
		Tap(KeyCode.DownArrow);
		Assert.Equal("item1", GUI.GetNameOfFocusedControl());
		// GUI y is Screen.height minus the mouse y, so this point lies at GUI y 95, inside item2's
		// band from 90 to 120. Hovering over it selects index 2.
		Input.mousePosition = new Vector3(50, Screen.height - 95, 0);
		Host.Step();
		Assert.Equal(2, host.list.selectedIndex);
		Tap(KeyCode.Return);
		Assert.Equal(new[] { "item2" }, entered);
	}

	[Fact]
	public void ButtonListWrapsBothWays()
	{
		ListHost host = MakeList(new List<string>());
		// Up from the first item wraps to the last, and Down from the last wraps back to the
		// first.
		Tap(KeyCode.UpArrow);
		Assert.Equal(2, host.list.selectedIndex);
		Tap(KeyCode.DownArrow);
		Assert.Equal(0, host.list.selectedIndex);
	}

	[Fact]
	public void LangUtilPicksSystemLanguageAndPushesTables()
	{
		// With no saved language, Initialize picks one from the system language and saves it to
		// LANGUAGE.
		Application.systemLanguage = SystemLanguage.French;
		List<LevelData> levels = Levels(0);
		LangUtil.Initialize();
		Assert.Equal("fr", UserData.Instance.GetStringOption("LANGUAGE"));
		Assert.Equal("Jouer", LangUtil.phrases[0]);
		Assert.Equal("Premier vol", levels[0].levelName);
		Assert.Equal("Îles tropicales", LevelManifestManager.Instance.GetCampaign(0).campaignName);
		Assert.Equal("Crash-test", AchievementManager.Instance.GetAchievement("20").name);
		Assert.Equal("Cassez une caisse.", AchievementManager.Instance.GetAchievement("20").description);
		// Setting currentLang re-pushes the tables to the level, campaign and achievement objects
		// already loaded.
		LangUtil.currentLang = "en";
		Assert.Equal("Palm Hop", levels[1].levelName);
		LangUtil.currentLang = "de";
		Assert.Equal(new[] { "Spielen", "Erster Flug", "Tropische Inseln", "Crashtest" }, new[] { LangUtil.phrases[0], levels[0].levelName, LevelManifestManager.Instance.GetCampaign(0).campaignName, AchievementManager.Instance.GetAchievement("20").name });
		Assert.Equal("ru", LangUtil.GetLanguageFromSystemLanguage(SystemLanguage.Russian));
	}

	[Fact]
	public void LanguageReferencesGivesTheLanguageFontToTheGUI()
	{
		UserData.Instance.SetStringOption("LANGUAGE", "ja");
		UIManager ui = Make<UIManager>("UIManager");
		LanguageReferences refs = Make<LanguageReferences>("LanguageReferences");
		refs.defaultFont = new TextAsset("default");
		refs.defaultMaterial = new Material();
		refs.jaFont = new TextAsset("ja");
		refs.jaMaterial = new Material();
		Host.Step();
		Assert.True(ui.defaultFont == refs.jaFont && ui.defaultFontMaterial == refs.jaMaterial);
		// Switching to a language with no font of its own falls back to the default font and
		// material.
		LangUtil.currentLang = "fr";
		Assert.True(ui.defaultFont == refs.defaultFont && LanguageReferences.currMaterial == refs.defaultMaterial);
	}

	[Fact]
	public void LevelManifestCampaignsLevelsLookupsAndNames()
	{
		LevelManifestManager lmm = LevelManifestManager.Instance;
		lmm.LoadLevelData();
		CampaignData coast = lmm.GetCampaign("Coast");
		Assert.True(coast.campaignIndex == 1 && coast.isActive && !coast.isBonus);
		Assert.Same(lmm.GetCampaign(2), lmm.bonusCampaign);
		Assert.Null(lmm.GetCampaign("Nowhere"));
		LevelData ld = lmm.GetLevelById("202");
		Assert.Same(coast.levels[1], ld);
		Assert.True(ld.levelIndex == 1 && ld.campaignIndex == 1 && ld.goldTime == 35 && ld.silverTime == 50 && ld.fileName == "Level2_2");
		Assert.Equal("2.01 Cliffside", ld.analyticId);
		// Before LangUtil.Initialize, names hold the placeholder text.
		Assert.Equal("No Language Data", ld.levelName);
		LangUtil.Initialize();
		Assert.Equal("Cliffside", ld.levelName);
		Assert.Equal("Stormy Coast", coast.campaignName);
	}

	[Fact]
	public void CampaignProgressTotalsOnlyImproveAndScoresKeepTheBest()
	{
		List<LevelData> lv = Levels(0);
		CampaignData cd = LevelManifestManager.Instance.GetCampaign(0);
		bool complete, perfect, three, stars, perfs, time;
		// Scores of 18, 30 and 50 s earn 3, 2 and 1 stars, so the total is 98 s and 6 stars. The
		// first progress call only sets a baseline for the flags that follow.
		lv[0].userDataLevel.SetScore(18, true);
		LevelManifestManager.Instance.CalculateCampaignProgress(cd, out complete, out perfect, out three, out stars, out perfs, out time);
		lv[1].userDataLevel.SetScore(30, false);
		lv[2].userDataLevel.SetScore(50, true);
		Assert.Equal(3 + 2 + 1, UserData.Instance.GetIntOption(UserData.StarCount));
		LevelManifestManager.Instance.CalculateCampaignProgress(cd, out complete, out perfect, out three, out stars, out perfs, out time);
		// The out flags report what this call newly reached. Here all levels became complete and
		// the star and time totals changed.
		Assert.True(complete && stars && time && !three && !perfect);
		Assert.True(cd.allLevelsComplete && cd.totalStars == 6 && cd.totalTime == 98);
		// The best result of each kind is kept. Level 1 keeps 20 s and its 3 stars despite the
		// slower 40, and level 2 keeps its earlier perfection after a run without it. The total
		// time becomes 18 + 20 + 25 = 63 s.
		lv[1].userDataLevel.SetScore(20, false);
		lv[1].userDataLevel.SetScore(40, true);
		lv[2].userDataLevel.SetScore(25, false);
		Assert.True(lv[1].userDataLevel.time == 20 && lv[1].userDataLevel.starCount == 3 && lv[2].userDataLevel.perfection);
		Assert.Equal(9, UserData.Instance.GetIntOption(UserData.StarCount));
		LevelManifestManager.Instance.CalculateCampaignProgress(cd, out complete, out perfect, out three, out stars, out perfs, out time);
		Assert.True(three && perfect && time && !complete && cd.totalStars == 9 && cd.totalTime == 63);
		// After level 2 is cleared, the campaign loses its all-complete, all-three-star and
		// all-perfect state, but the star total stays at 9.
		lv[2].userDataLevel.Clear();
		LevelManifestManager.Instance.CalculateCampaignProgress(cd, out complete, out perfect, out three, out stars, out perfs, out time);
		Assert.True(complete && three && perfect && !stars);
		Assert.True(!cd.allLevelsComplete && !cd.allThreeStar && !cd.allPerfections && cd.totalStars == 9);
	}

	[Fact]
	public void BonusUnlockIsSavedOnceWithOneNotification()
	{
		LangUtil.Initialize();
		NotificationBar bar = MakeBar();
		BonusLevels.UnlockBonus1();
		// The first unlock goes through the normal path. The repeated calls, including one after
		// bonusLevels is replaced, must not unlock or notify again.
		BonusLevels.bonusLevels = new BonusLevelMetaData[5];
		BonusLevels.UnlockBonus1();
		BonusLevels.UnlockBonusLevel(new BonusLevelMetaData { id = BonusLevels.BonusLevelIds[0] });
		Assert.True(Unlocked(0));
		Host.Step();
		Assert.Equal("Bonus Level Unlocked!", bar.titleText.Text);
		Assert.Equal("A gift for playing.", bar.bodyText.Text);
		// The notification shows the bonus title and description and hides again within 3.1 s.
		Host.RunSeconds(3.1f);
		Assert.True(bar.titleText.IsHidden());
	}

	[Fact]
	public void BonusLevelsFiveRules()
	{
		BonusLevels.UnlockBonus2();
		Assert.True(Unlocked(1));
		foreach (Achievement a in AchievementManager.Instance.achievements)
			if (a.id != "20") CommonFunctions.SetAchievementProgress(a.id, a.goal);
		Assert.False(Unlocked(2));
		CommonFunctions.SetAchievementProgress("20", 1);
		Assert.True(Unlocked(2));
		// Bonus 4 unlocks from a time of 600 upward; 599.9 is not enough.
		BonusLevels.UnlockBonus4(599.9f);
		Assert.False(Unlocked(3));
		BonusLevels.UnlockBonus4(600f);
		Assert.True(Unlocked(3));
		List<LevelData> all = new List<LevelData>(Levels(0));
		all.AddRange(Levels(1));
		foreach (LevelData ld in all)
			if (ld.id != "203") ld.userDataLevel.SetScore(100, false);
		BonusLevels.UnlockBonus5();
		Assert.False(Unlocked(4));
		// Campaign 0 holds three levels, so all[5] is the third level of campaign 1. Scoring it
		// completes the set and unlocks bonus 5.
		all[5].userDataLevel.SetScore(100, false);
		BonusLevels.UnlockBonus5();
		Assert.True(Unlocked(4));
	}

	[Fact]
	public void GlobalSettingsFallBacksNextLevelAndEditorCheck()
	{
		GlobalSettings gs = GlobalSettings.Instance;
		// Without a saved choice, settings fall back to campaign 0 and its first level, "101".
		Assert.Equal(0, gs.GetCurrentCampaign().campaignIndex);
		LevelData first = gs.GetCurrentLevel();
		Assert.Equal("101", first.id);
		UserData.Instance.CalculateUnlockedLevels();
		// The next level stays null until the first level is scored and the unlocked levels are
		// recalculated; either step alone is not enough.
		Assert.Null(gs.GetNextLevel());
		first.userDataLevel.SetScore(10, true);
		Assert.Null(gs.GetNextLevel());
		UserData.Instance.CalculateUnlockedLevels();
		Assert.Equal("102", gs.GetNextLevel().id);
		Assert.True(gs.IsEditor());
		// IsEditor is true only until a level is loaded through the host.
		Host.LoadLevel("Game");
		Assert.False(gs.IsEditor());
	}

	[Fact]
	public void GetNextLevelAtCampaignEnd()
	{
		GlobalSettings gs = GlobalSettings.Instance;
		gs.level = Levels(0)[2];
		// The last level of campaign 0 leads to campaign 1, the last of campaign 1 leads to the
		// first bonus level, and the last level of the bonus campaign (index 2) has no next level.
		Assert.Equal("201", gs.GetNextLevel().id);
		gs.level = Levels(1)[2];
		Assert.Equal(BonusLevels.BonusLevelIds[0], gs.GetNextLevel().id);
		gs.level = Levels(2)[4];
		Assert.Null(gs.GetNextLevel());
	}
}
