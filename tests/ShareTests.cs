/*
 * Shares a won level's score on Facebook and Twitter through the stubbed combos, whose static
 * error fields the tests set to force each failure. Play's constructor clears those fields and
 * logs both services out before every test.
 */
using UnityEngine;
using Xunit;

public class ShareTests : Play {
	/// <summary>
	/// Reaches the portal at once, then waits for the menu to count up.
	/// </summary>
	const string Won = ToLevel + "tap 100 400;enter b portal;wait 6;";

	static int Shares { get { return PlayerPrefs.GetInt("SocialMediaShares"); } }

	/// <summary>Taps a share button and waits for the answer, returning the alert's text.</summary>
	string Share (string button) {
		More("tap " + button + ";wait 1");
		string text = Alert;
		// Tapping the alert dismisses it. The next share needs it gone.
		More("tap theGUI;wait 0.5");
		Assert.Null(Alert);
		return text;
	}

	[Fact]
	public void BothSharesPostTheScoreAndTheMenuLogsBothOut () {
		Run(Won + "tap fb;wait 0.47");
		Assert.Equal("contacting Facebook...", Alert);
		// While the alert is up, tapping quit leaves the level loaded.
		More("wait 0.5;tap quit;wait 1");
		Assert.Equal("Post Successful", Alert);
		Assert.Equal("Continue", Get<TextMesh>("guiTC").text);
		Assert.Equal("Act 1 1", Application.loadedLevelName);
		Assert.Contains("publish_actions", FacebookCombo.getSessionPermissions());
		More("tap theGUI;wait 0.5");
		Assert.Equal("Post Successful", Share("tw"));
		string score = Get<TextMesh>("score").text;
		Assert.Contains("post Facebook: I just got " + score + "pts on ", Out);
		Assert.Contains("post Twitter: I just got " + score + "pts on ", Out);
		// Each successful post adds one to the saved share count.
		Assert.Equal(2, Shares);
		More("tap quit;wait 2;tap logoutCol;wait 1");
		Assert.False(FacebookCombo.isSessionValid() || TwitterCombo.isLoggedIn());
	}

	[Fact]
	public void FailuresAreToldAndTheShareCanBeTriedAgain () {
		FacebookCombo.loginError = TwitterCombo.loginError = "offline";
		Run(Won);
		Assert.Equal("Login Failed", Share("fb"));
		Assert.Equal("Login Failed", Share("tw"));
		FacebookCombo.loginError = TwitterCombo.loginError = null;
		FacebookCombo.reauthorizationError = "declined";
		Assert.Equal("Login Failed", Share("fb"));
		FacebookCombo.reauthorizationError = null;
		Facebook.postError = TwitterCombo.postError = "refused";
		Assert.Equal("Post Failed", Share("fb"));
		Assert.Equal("Post Failed", Share("tw"));
		Facebook.postError = null;
		Assert.Equal("Post Successful", Share("fb"));
		// Only the final successful post is counted, so failed attempts add nothing.
		Assert.Equal(1, Shares);
	}

	[Fact]
	public void AShareAfterALogoutPostsWithTheGrantedPermission () {
		// Shares, logs out from the main menu, wins the level again and shares a second time,
		// which must log in anew.
		Run(Won + "tap fb;wait 1;tap theGUI;wait 0.5;tap quit;wait 2;tap logoutCol;wait 1;load Act 1 1;wait 2;tap 100 400;enter b portal;wait 6");
		Assert.Equal("Post Successful", Share("fb"));
		Assert.Equal(2, Shares);
	}
}
