/*
 * Checks a first launch of the intro scene in French: one step sets up the language, phrases and
 * three campaigns and starts the logo movie, Space switches to the publisher movie, and when that
 * ends MainMenu is requested just once and the 1024x768 windowed size is logged.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void IntroFirstLaunchSetsUpAndPlaysBothMoviesThenLoadsMainMenuOnce()
	{
		Application.systemLanguage = SystemLanguage.French;
		Intro intro = Program.BuildIntroScene();
		MovieTexture logo = (MovieTexture)intro.movie.renderer.material.mainTexture;
		MovieTexture publisher = (MovieTexture)intro.jalvanoMovie.renderer.material.mainTexture;
		Host.Step();
		AssertFirstLaunchSetUp("fr");
		Assert.Equal("Jouer", LangUtil.phrases[0]);
		Assert.Equal(3, LevelManifestManager.Instance.NumCampaigns());
		Assert.True(logo.isPlaying && !publisher.isPlaying);
		Host.PressKey(KeyCode.Space);
		Host.Step();
		Assert.True(publisher.isPlaying && !logo.isPlaying);
		Host.RunSeconds(publisher.duration + 0.1f);
		Assert.Equal(new[] { "MainMenu" }, Host.levelRequests);
		Assert.Contains("Setting resolution to 1024x768 windowed", Host.log);
	}
}
