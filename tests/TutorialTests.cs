/*
 * Plays the tutorial's pages, reading each page's cage angle from the Tutorial component on the
 * main camera.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : Play {
	const string ToTutorial = ToMenu + "tap play;wait 2;";

	static Tutorial Tutorial { get { return Camera.main.GetComponent<Tutorial>(); } }

	/// <summary>
	/// Gives the z rotation in degrees of the cage on the given page.
	/// </summary>
	static float Angle (int page) { return Tutorial.cages[page].eulerAngles.z; }

	[Fact]
	public void PagesTurnByTapsAdvanceByPortalAndDeathAndFinishIntoLevelSelect () {
		Run(ToTutorial + "tap 100 400;wait 2");
		Assert.Equal(45f, Angle(0), 0);
		// A tap half a second after the portal is ignored, so the page and cage stay as they were.
		More("enter b portal;tap 500 400;wait 0.5");
		Assert.False(Tutorial.p1);
		Assert.Equal(45f, Angle(0), 0);
		More("wait 1;tap 500 400;wait 2");
		Assert.Null(Host.Find("page1"));
		Assert.True(Tutorial.p1);
		Assert.Equal(315f, Angle(1), 0);
		// A death on the second page ends the tutorial, saves Tut as 1 and opens level select.
		More("hit b bl;wait 3");
		Assert.EndsWith("load LevSelect\n", Out);
		Assert.Equal(1, PlayerPrefs.GetInt("Tut"));
	}

	[Fact]
	public void ADeathAdvancesOnceTheShrinkEndsAndItsSplatFadesAway () {
		Run(ToTutorial + "hit b bl;wait 0.3");
		// The splat is taken under either of its two names.
		GameObject splat = Host.Find("largeSplat1") ?? Host.Find("largeSplat2");
		Assert.True(splat.GetComponent<FadeSplats>().tutorial);
		Assert.NotNull(Host.Find("page1"));
		More("wait 1.5");
		// By 1.8 seconds the splat is inactive, its fader removed, and the next page shown.
		Assert.False(splat.activeSelf);
		Assert.Null(splat.GetComponent<FadeSplats>());
		Assert.NotNull(Host.Find("page2"));
		Assert.Null(Host.Find("page1"));
	}
}
