/*
 * Covers the phone intro path and the social-media prompt. Scenes are built on request through
 * Host.sceneBuilder, and each prompt handler is checked for the platform it stores, the approval
 * it records and the MainMenu request it makes.
 */
using UnityEngine;
using Xunit;

public class IntroTests : GameTest
{
	/// <summary>
	/// Builds an IntroSocialMedia by hand with a GUI camera, two prompts that each hold their own
	/// title and description texts, a status text and six buttons counting cancel. Each button is
	/// routed through MainMenuTests.Ctl to a handler on the component; the two enable-OpenFeint
	/// buttons share one handler, and so do the two ignore buttons.
	/// </summary>
	static IntroSocialMedia Social()
	{
		IntroSocialMedia s = Make<IntroSocialMedia>("IntroSocialMedia");
		GameObject g = s.gameObject;
		GameObject cam = Make("GUICamera");
		cam.AddComponent<Camera>();
		s.guiCamera = cam.AddComponent<GUICamera>();
		s.prompt = Make("Prompt", g);
		s.prompt2 = Make("Prompt2", g);
		s.txtStatus = Make<SpriteText>("Status", g);
		s.ofTitleText = Make<SpriteText>("Title", s.prompt);
		s.ofDescText = Make<SpriteText>("Desc", s.prompt);
		s.ofgcTitleText = Make<SpriteText>("Title", s.prompt2);
		s.ofgcDescText = Make<SpriteText>("Desc", s.prompt2);
		UIButton B(string n, string h) => MainMenuTests.Ctl<UIButton>(n, g, h, s);
		s.cancel = B("Cancel", "OnCancel").gameObject;
		s.ofEnableFeint = B("EnableFeint", "OnEnableFeint");
		s.ofIgnore = B("Ignore", "OnIgnoreFeint");
		s.ofgcEnableFeint = B("GcEnableFeint", "OnEnableFeint");
		s.ofgcEnableGamecenter = B("GcEnableGameCenter", "OnEnableGameCenter");
		s.ofgcIgnore = B("GcIgnore", "OnIgnoreFeint");
		return s;
	}

	[Fact]
	public void PhoneStartPlaysBothMoviesThenStartsSocialMediaAndLoadsMainMenu()
	{
		IntroSocialMedia s = null;
		// The host calls this with each requested scene name, so the scenes after IntroIOS1 exist
		// only once the game asks for them; s is captured so the later asserts can reach the
		// social-media screen.
		Host.sceneBuilder = n => {
			if (n == "IntroIOS2") Make<IntroIOS2>(n).movieFile = "b.m4v";
			if (n == "IntroSocialMedia") s = Social();
		};
		Application.systemLanguage = SystemLanguage.French;
		Program.BuildAudioManager();
		Make<IntroIOS1>("IntroIOS1").movieFile = "a.m4v";
		Host.Step();
		AssertFirstLaunchSetUp("fr");
		// At 2.4 s no level has been requested yet; by 5.9 s in total both movies have played and
		// all three scenes were asked for in order.
		Host.RunSeconds(2.4f);
		Assert.Empty(Host.levelRequests);
		Host.RunSeconds(3.5f);
		Assert.Equal(new[] { "Playing movie a.m4v", "Playing movie b.m4v" }, Host.log.FindAll(l => l.StartsWith("Playing")));
		Assert.Equal(new[] { "IntroIOS2", "IntroSocialMedia", "MainMenu" }, Host.levelRequests);
		Assert.Equal(LangUtil.phrases[75], s.ofEnableFeint.Text);
		Assert.Equal(LangUtil.phrases[8] + "...", s.txtStatus.Text);
		Assert.Equal(SocialMedia.PlatformType.NONE, SocialMedia.Instance.capabilities.platformType);
	}

	[Fact]
	public void PromptHandlersStoreThePlatformRecordApprovalAndLoadMainMenu()
	{
		LangUtil.Initialize();
		IntroSocialMedia s = Social();
		Host.Step();
		void Check(SocialMedia.PlatformType p, bool approved)
		{
			Assert.Equal((int)p, UserData.Instance.GetIntOption("SOCIAL_MEDIA_PLATFORM"));
			Assert.Equal(approved, SocialMedia.Instance.IsUserApproved());
		}
		s.ofEnableFeint.Click();
		Check(SocialMedia.PlatformType.FEINT, true);
		s.ofIgnore.Click();
		Check(SocialMedia.PlatformType.NONE, false);
		s.ofgcEnableGamecenter.Click();
		Check(SocialMedia.PlatformType.GAME_CENTER, true);
		Assert.Equal(SocialMedia.PlatformType.GAME_CENTER, SocialMedia.Instance.capabilities.platformType);
		// Cancel is sent as a message rather than a click. It stores NONE but leaves the approval
		// from the Game Center click in place, which is why approved is still true here.
		s.SendMessage("OnCancel");
		Check(SocialMedia.PlatformType.NONE, true);
		// One MainMenu request per action: four clicks and the cancel message.
		Assert.Equal(new[] { "MainMenu", "MainMenu", "MainMenu", "MainMenu", "MainMenu" }, Host.levelRequests);
	}
}
