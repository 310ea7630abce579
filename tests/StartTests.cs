using UnityEngine;
using Xunit;

public class StartTests : Play {
	[Fact]
	public void SplashLeadsThroughHeadphonesToTheMenuWithMusicOn () {
		Run(ToMenu + "show");
		Assert.Contains("load Splash\nload Headphones\nload MainMenu\n", Out.Replace("\r", ""));
		Assert.Contains("musicText: On", Out);
		Assert.True(Host.Find("bgm").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("TimesOpened"));
		Assert.Equal(3, PlayerPrefs.GetInt("Skips"));
	}

	[Fact]
	public void UnknownNamesAndCommandsSayOneLineAndTheRunGoesOn () {
		Run("tap nothing;jump;load Nowhere;wait 0.5;show");
		Assert.Contains("no active object named nothing", Out);
		Assert.Contains("unknown command: jump", Out);
		Assert.Contains("no scene named Nowhere", Out);
		Assert.Contains("scene Splash", Out);
	}
}
