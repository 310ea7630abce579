/*
 * Checks the win and lose menus of the first level: score count-up, stars, saved scores, skips and
 * the way on to the next scene. PlayerPrefs live in one file per test, so values set in one Run
 * are still there in the next.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	/// <summary>
	/// Sixteen seconds without reaching the portal lets the countdown run out.
	/// </summary>
	const string Lose = "tap 100 400;wait 16;";

	/// <summary>
	/// Gives -1 when no high score has been saved for the level.
	/// </summary>
	static float Score (string level) { return PlayerPrefs.GetFloat(level + "highScore", -1f); }

	static int Stars () {
		int n = 0;
		foreach (string star in new[] { "star1", "star2", "star3" }) {
			// A star counts as shown only when its alpha is fully 1.
			if (Get<tk2dSprite>(star).color.a >= 1f) n++;
		}
		return n;
	}

	/// <summary>Frees the creature, waits, reaches the portal and lets the menu count up.</summary>
	static string Win (float wait) { return "tap 100 400;wait " + wait + ";enter b portal;wait 6;"; }

	[Fact]
	public void AWinCountsTheScoreShowsThreeStarsAndNextLoadsTheFollowingLevel () {
		Run(ToLevel + Win(0) + "show");
		float score = Camera.main.GetComponent<Control>().timeLeft * 1000f * 1.2f;
		Assert.Contains("score: " + score.ToString("00000"), Out);
		Assert.Equal(3, Stars());
		Assert.Equal(score, Score("Act 1 1"));
		More("tap next;wait 2");
		Assert.EndsWith("load Act 1 2\n", Out);
	}

	[Fact]
	public void StarsFollowTheThresholdsAndABestMustBeatBothSavedScores () {
		// Winning after 4 seconds scores below the preset 16000, so it gets two stars and no high
		// score is saved. Later wins at 0, 7.5 and 11 seconds give three, one and no stars.
		Run(ToLevel + Win(4), ("Act 1 1oldScore", 16000));
		Assert.Equal(2, Stars());
		Assert.Equal(-1f, Score("Act 1 1"));
		More("tap retry;wait 3;" + Win(0));
		Assert.Equal(3, Stars());
		float best = Score("Act 1 1");
		Assert.True(best > 16000);
		More("tap retry;wait 3;" + Win(7.5f));
		Assert.Equal(1, Stars());
		More("tap retry;wait 3;" + Win(11));
		Assert.Equal(0, Stars());
		Assert.Equal(best, Score("Act 1 1"));
	}

	[Fact]
	public void ALossRetriedAndLostAgainSpendsASkipToGoOn () {
		Run(ToLevel + Lose + "show");
		Assert.Contains("skipText: (3 left)", Out);
		WinLoseMenu menu = Get<WinLoseMenu>("loseMenu");
		More("tap retry;wait 3;" + Lose + "show");
		// Losing twice reuses the same menu object.
		Assert.Same(menu, Get<WinLoseMenu>("loseMenu"));
		Assert.Equal(1f, Host.Find("skipPanel").transform.localScale.x, 1);
		More("tap skipPanel;wait 2");
		Assert.Equal(2, PlayerPrefs.GetInt("Skips"));
		// Skipping spends one of the three skips and records 7000 as the level's score.
		Assert.Equal(7000f, Score("Act 1 1"));
		Assert.EndsWith("load Act 1 2\n", Out);
	}

	[Fact]
	public void WithNoSkipsTheSkipGoesToTheStoreAndABeatenLevelGoesOnFree () {
		Run(ToLevel + Lose + "tap skipPanel;wait 2", ("Skips", 0));
		Assert.EndsWith("load Store\n", Out);
		Assert.Equal(-1f, Score("Act 1 1"));
		// This Run still has Skips at 0 from the first. With an old score saved, the skip shows
		// NEXT and goes on without spending a skip.
		Run(ToLevel + Lose + "show;tap skipPanel;wait 2", ("Act 1 1oldScore", 5000));
		Assert.Contains("skipNextText: NEXT", Out);
		Assert.EndsWith("load Act 1 2\n", Out);
		Assert.Equal(0, PlayerPrefs.GetInt("Skips"));
		Run(ToLevel + Lose + "tap storePanel;wait 2");
		Assert.EndsWith("load Store\n", Out);
	}

	[Fact]
	public void TheLastLevelLeadsToTheEndScreenOnlyWithAllThreeActsDone () {
		const string LastLevel = ToMenu + "load Act 1 2;wait 2;";
		Run(LastLevel + Win(0) + "tap next;wait 2", ("Act 1 20highScore", 7000), ("Act 3 20oldScore", 9000));
		Assert.EndsWith("load LevSelect\n", Out);
		// The first Run's presets are still saved, so adding the Act 2 entry completes all three
		// acts and leads to the end screen.
		Run(LastLevel + Win(0) + "tap next;wait 2", ("Act 2 20oldScore", 7000));
		Assert.EndsWith("load EndScreen\n", Out);
	}
}
