/*
 * Plays the first level through Play's text commands and checks the Control component found on the
 * main camera. Each test starts a fresh 640 by 960 game with Run, then goes on with More, which
 * fails on any command error.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Play {
	/// <summary>
	/// Looked up on every use, so it always reads the camera of the scene loaded at that moment.
	/// </summary>
	static Control Level { get { return Camera.main.GetComponent<Control>(); } }

	[Fact]
	public void ALeftTapTurnsTheCageAndThePortalWinsTheLevel () {
		Run(ToLevel + "tap 100 400;wait 2;enter b portal;wait 6;show");
		Assert.Equal(45f, Level.cage.transform.eulerAngles.z, 0);
		Assert.Null(Host.Find("b"));
		Assert.True(Level.won);
		// The printed score is the time left times 1000 times 1.2, padded to five digits.
		Assert.Contains("score: " + (Level.timeLeft * 1000f * 1.2f).ToString("00000"), Out);
	}

	[Fact]
	public void TheRingWrapsAtBothEndsAndTheMiddlePixelCountsAsRight () {
		// Run makes the screen 640 wide, so x 320 is the first pixel of the right half: from 0 a
		// right tap gives 315, a tap at 319 turns back to 0, and a tap at 0 gives 45.
		Run(ToLevel + "tap 320 400");
		Assert.Equal(315f, Level.newAngle);
		More("tap 319 400");
		Assert.Equal(0f, Level.newAngle);
		More("tap 0 400");
		Assert.Equal(45f, Level.newAngle);
	}

	[Fact]
	public void TheCountdownReachingZeroKillsTheCreatureAndOpensTheLoseMenu () {
		Run(ToLevel + "tap 100 400;wait 14");
		// At 14 seconds the indicator's parent has been scaled away from 1, but the lose menu is
		// not open yet.
		Assert.True(Level.scoreIndicator.transform.parent.localScale.x != 1f);
		Assert.Null(Host.Find("skipPanel"));
		More("wait 2;show");
		Assert.Contains("scoreIndicator: 00.0", Out);
		Assert.Null(Host.Find("b"));
		Assert.NotNull(Host.Find("skipPanel"));
	}

	[Fact]
	public void UnpauseResumesOnlyTheSourcesPauseStopped () {
		Run(ToLevel + "tap 100 400;tap p;wait 1");
		AudioSource creak = Level.cage.audio, portal = Host.Find("portal").audio, music = Host.Find("bgm").audio;
		Assert.Equal(0f, Time.timeScale);
		Assert.False(creak.isPlaying || music.isPlaying);
		Assert.True(creak.GetComponent<AudioPaused>().paused);
		More("tap p");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(creak.isPlaying && music.isPlaying);
		Assert.False(portal.isPlaying);
		More("wait 1");
		Assert.Equal(1f, music.volume, 1);
	}

	[Fact]
	public void ASawDeathDuringAReloadOpensNoLoseMenu () {
		Run(ToLevel + "tap 100 400;hit b bl;tap r;wait 3");
		// Splitting on the load line and subtracting one counts its prints: one from ToLevel and
		// one from the reload.
		Assert.Equal(2, Out.Split("load Act 1 1").Length - 1);
		Assert.Null(Host.Find("skipPanel"));
		// After the reload, a saw death does open the lose menu.
		More("tap 100 400;hit b bl;wait 2");
		Assert.NotNull(Host.Find("skipPanel"));
	}

	[Fact]
	public void ContactsBreakWoodLaunchSuckAndSendTheCageDownAndUp () {
		Run(ToLevel + "tap 100 400;stay b c;wait 1.5");
		Assert.Null(Host.Find("c"));
		Assert.NotNull(Host.Find("woodParts"));
		More("enter b spring");
		Transform ball = Host.Find("b").transform;
		Assert.Equal(Host.Find("point").transform.position.y, ball.position.y, 3);
		Assert.True(Level.ball.velocity.magnitude > 9f);
		Assert.Equal(Level.ball.velocity.y, Get<Rigidbody>("eyes").velocity.y);
		More("enter b suck");
		Assert.True(Host.Find("suck").GetComponent<ParticleSystem>().isPlaying);
		More("leave b suck;enter b e2;wait 0.5");
		Assert.False(Host.Find("suck").GetComponent<ParticleSystem>().isPlaying);
		Assert.True(Level.cage.transform.position.y < 1.5f);
		Assert.Null(ball.parent);
		More("wait 3");
		Assert.Equal(1.76f, Level.cage.transform.position.y, 1);
	}
}
