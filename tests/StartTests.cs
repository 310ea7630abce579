/*
 * Covers the start-up scenes and the main menu: the splash sequence, command errors, saved
 * settings, menu buttons, the rating prompt and the end screen. Prefs survive between Run calls
 * within one test, which the restart checks depend on.
 */
using UnityEngine;
using Xunit;

public class StartTests : Play {
	[Fact]
	public void SplashLeadsThroughHeadphonesToTheMenuWithMusicOn () {
		Run(ToMenu + "show");
		Assert.Contains("load Splash\nload Headphones\nload MainMenu\n", Out);
		Assert.Contains("musicText: On", Out);
		Assert.True(Host.Find("bgm").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("TimesOpened"));
		// Fresh prefs start with three skips.
		Assert.Equal(3, PlayerPrefs.GetInt("Skips"));
	}

	[Fact]
	public void UnknownNamesAndCommandsSayOneLineAndTheRunGoesOn () {
		// Bad names, commands and scenes are printed but do not count as errors, so More's
		// empty-errors check still passes and the game stays on Splash.
		Run("tap nothing;jump;load Nowhere;wait 0.5;show");
		Assert.Contains("no active object named nothing", Out);
		Assert.Contains("unknown command: jump", Out);
		Assert.Contains("no scene named Nowhere", Out);
		Assert.Contains("scene Splash", Out);
	}

	[Fact]
	public void SplashKeepsSavedSkipsAndSizesTheCameraForTheScreen () {
		// A preset of zero skips is kept rather than reset to three.
		Run("wait 0.1", ("Skips", 0));
		Assert.Equal(55.99911f, Camera.main.orthographicSize);
		Assert.Equal(0, PlayerPrefs.GetInt("Skips"));
	}

	[Fact]
	public void OnlyTheBeginButtonWobblesAndLeavesTheTransitionScreen () {
		// A tap away from the begin button leaves the transition screen in place.
		Run("wait 4;tap 10 10;wait 2");
		Assert.DoesNotContain("load MainMenu", Out);
		More("tap beginCollider;wait 0.2");
		Assert.NotEqual(1f, Host.Find("beginPanel").transform.localScale.x, 2);
		More("wait 2");
		Assert.Contains("load MainMenu", Out);
	}

	[Fact]
	public void PlayGoesToTheTutorialUntilItIsDoneThenToLevelSelect () {
		Run(ToMenu + "tap play;wait 2");
		Assert.EndsWith("load Tutorial\n", Out);
		Run(ToMenu + "tap play;wait 2", ("Tut", 1));
		Assert.EndsWith("load LevSelect\n", Out);
	}

	[Fact]
	public void TheMusicSwitchIsKeptOverARestartAndEachTapPushesTheBodies () {
		Run(ToMenu + "tap gameMusic;wait 1;show");
		Assert.Contains("musicText: off", Out);
		// Turning music off saves 2 under GameMusic. The same tap also sets body1 moving.
		Assert.Equal(2, PlayerPrefs.GetInt("GameMusic"));
		Assert.False(Host.Find("bgm").audio.isPlaying);
		Assert.True(Host.Find("body1").rigidbody.velocity.magnitude > 0f);
		Assert.Null(Host.Find("logout"));
		Run(ToMenu + "show");
		// After a restart the label reads "Off", capitalised, where the tap gave "off".
		Assert.Contains("musicText: Off", Out);
		Assert.False(Host.Find("bgm").audio.isPlaying);
		// The second Run raises the open count to 2, because prefs carried over.
		Assert.Equal(2, PlayerPrefs.GetInt("TimesOpened"));
		More("tap gameMusic;wait 1;tap moreGames;tap getSoundtrackCol;tap quitCol;wait 2");
		Assert.True(Host.Find("bgm").audio.isPlaying);
		Assert.Contains("open url market:", Out);
		Assert.Contains("open url http:", Out);
		Assert.EndsWith("quit\n", Out);
	}

	[Fact]
	public void TheRatingIsAskedFromTheSeventhStartOn () {
		// The preset 5 becomes 6 on this start with no prompt. The second Run makes it 7, and the
		// prompt appears.
		Run(ToMenu, ("TimesOpened", 5));
		Assert.DoesNotContain("rate prompt", Out);
		Run(ToMenu);
		Assert.Contains("rate prompt", Out);
	}

	[Fact]
	public void TheEndScreenOpensOnceWhenTheCreatureMeetsItsPartner () {
		Run(ToMenu + "load EndScreen;wait 1");
		// The collider is added here so the hit against endScreen is a contact the script can see.
		Host.Find("endScreen").AddComponent<BoxCollider>();
		More("hit lurk endScreen;wait 2");
		Assert.False(Host.Find("hearts").GetComponent<ParticleSystem>().isPlaying);
		More("hit lurk partner;wait 1");
		Assert.True(Host.Find("hearts").GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(0f, Host.Find("panel").transform.localScale.x, 2);
		More("wait 1;hit lurk partner;wait 2");
		Assert.Equal(1f, Host.Find("panel").transform.localScale.x, 2);
		// A split length of 2 means the prompt was printed exactly once, even though the partner
		// was hit twice.
		Assert.Equal(2, Out.Split("rate prompt").Length);
	}
}
