/*
 * Plays the game from its start screen through typed commands and checks the running game. It
 * covers the help and pause windows stopping time, moving between lanes by swipe, pieces spawning
 * and scrolling, what touching each piece does, the background scroll, the sound toggle and the
 * more-games button. Readings come from the printed screen and from Dconf's fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// A run, from the example's own scene.
public class RunTests
{
	[Fact]
	public void OpensOnTheHomeScreen ()
	{
		using Play play = new Play ();
		Assert.StartsWith ("state Home, window -, popup -", play.Screen);
		Assert.Contains ("buttons: ButtonStateGame,", play.Screen);
	}

	[Fact]
	public void FirstRunWaitsBehindHelpThenCountsUpAndSpeedsUp ()
	{
		using Play play = new Play ();
		play.Do ("press ButtonStateGame");
		// The first run opens the help window and holds time at scale 0 until it is closed.
		Assert.Contains ("state Game, window Help", play.Screen);
		Assert.Equal (0, Time.timeScale);
		play.Do ("press ButtonCloseWindowHelp", "wait 1.2");
		// 1.2 s after closing, the score reads 2pt.
		Assert.Contains ("_StateGame/LabelScore \"2pt\"", play.Screen);
		Assert.Contains ("_StateGame/LabelRun \"×1", play.Screen);
		// The speed is negative, so pieces move toward lower x.
		Assert.True (Dconf.DebugSpeed < -800);
	}

	[Fact]
	public void SwipesMoveBetweenTheFiveLanesWithTheHopAndTheDive ()
	{
		using Play play = new Play ();
		play.StartRun ();
		// One swipe up from the starting lane reaches lane 1, at height 700.
		play.Do ("swipe up", "wait 0.5");
		Assert.Contains ("player lane 1, height 700, animation move", play.Screen);
		play.Do ("swipe up", "wait 0.2");
		// A second swipe up hops into lane 0 only briefly: by 0.8 s the player is back in lane 1
		// on the way down, and by 1.8 s it stands there at 700 again.
		Assert.Contains ("player lane 0", play.Screen);
		play.Do ("wait 0.6");
		Assert.Contains ("player lane 1, height 9", play.Screen);
		play.Do ("wait 1");
		Assert.Contains ("player lane 1, height 700", play.Screen);
		play.Do ("swipe down", "wait 0.5", "swipe down", "wait 0.5");
		// Two swipes down reach lane 3, at height 300.
		Assert.Contains ("player lane 3, height 300", play.Screen);
		play.Do ("swipe down", "wait 0.1");
		// A third swipe down dives into lane 4, which lasts under 2 s before returning to lane 3.
		Assert.Contains ("player lane 4", play.Screen);
		play.Do ("wait 2");
		Assert.Contains ("player lane 3, height 300", play.Screen);
		play.Do ("swipe down", "wait 0.1", "swipe up");
		// A swipe up during the dive is ignored, so the player stays in lane 4.
		Assert.Equal (4, Dconf.playerLine);
	}

	[Fact]
	public void PiecesSpawnAheadAndComeTowardThePlayer ()
	{
		using Play play = new Play ();
		play.StartRun ();
		play.Do ("wait 1.5");
		Objects[] pieces = Object.FindObjectsOfType<Objects> ();
		Assert.Contains (pieces, p => p.name.StartsWith ("Star1@") || p.name.StartsWith ("Ballon1@"));
		Transform ahead = pieces.Select (p => p.transform).OrderBy (t => t.position.x).Last ();
		float x = ahead.position.x;
		// The farthest piece spawns more than 500 ahead of the player.
		Assert.True (x > Dconf._Player1.transform.position.x + 500);
		play.Do ("wait 0.1");
		// In 0.1 s it moves speed × 0.1, within one unit.
		Assert.InRange (ahead.position.x - x, Dconf.DebugSpeed * 0.1f - 1, Dconf.DebugSpeed * 0.1f + 1);
	}

	[Fact]
	public void TouchingAPieceScoresOrEndsTheRun ()
	{
		using Play play = new Play ();
		play.StartRun ();
		play.Put ("Star1");
		play.Do ("wait 0.05");
		// A star gives one coin and one point.
		Assert.Equal ((1, 1f), (Dconf.addCoin, Dconf.addScore));
		Assert.False (Dconf.nocoinFlag);
		play.Put ("BigCoin1");
		play.Put ("Ballon1", 0, 200);
		play.Do ("wait 0.05");
		// BigCoin1 gives 50 coins and 50 points and counts toward bigcoin; the Ballon1 200 above
		// is out of reach.
		Assert.Equal ((51, 51f, 1), (Dconf.addCoin, Dconf.addScore, Dconf.bigcoin));
		Dconf._Player1.transform.position += new Vector3 (0, 200);
		play.Do ("wait 0.05");
		// Rising 200 reaches the balloon: 10 points and no coins.
		Assert.Equal ((61f, 1), (Dconf.addScore, Dconf.ballon));

		GameObject star = play.Put ("Star1", 400);
		GameObject enemy = play.Put ("Enemy1", 400);
		GameObject erased = play.Put ("Ball1", 800);
		play.Put ("RangeErase1", 800);
		play.Do ("wait 0.05");
		// With pieces 400 and 800 ahead, the star stays and the run goes on, while the enemy and
		// the ball beside RangeErase1 are gone.
		Assert.Contains (star, Object.FindObjectsOfType<Objects> ().Select (o => o.gameObject));
		Assert.DoesNotContain (enemy, Object.FindObjectsOfType<Objects> ().Select (o => o.gameObject));
		Assert.DoesNotContain (erased, Object.FindObjectsOfType<Objects> ().Select (o => o.gameObject));
		Assert.Equal ("Default", Dconf.playerActionStatus);

		play.Put ("Ball1");
		play.Do ("wait 0.05");
		// A Ball1 on the player ends the run.
		Assert.Equal ("GameOver", Dconf.playerActionStatus);
		Assert.Contains ("animation fall_damage", play.Screen);
		play.Put ("Star1");
		play.Do ("wait 0.05");
		// A star touched after the end still adds a point.
		Assert.Equal (61f + 1, Dconf.addScore);
	}

	[Fact]
	public void BackgroundTexturesScroll ()
	{
		using Play play = new Play ();
		play.Do ("wait 0.1");
		// With no run started, 0.1 s moves the background texture by 0.00025 and the rope texture
		// to about -0.6.
		Assert.Contains ("BG texture offset 0.00025", play.Screen);
		Assert.Contains ("Rope texture offset -0.6", play.Screen);
		play.Do ("wait 0.1");
		Assert.Contains ("Rope texture offset -0", play.Screen);
	}

	[Fact]
	public void PauseFreezesTheRunAndHomeFromPauseLetsANewRunPlay ()
	{
		using Play play = new Play ();
		play.StartRun ();
		play.Do ("press ButtonWindowPause", "wait 2");
		Assert.Contains ("window Pause", play.Screen);
		// Two paused seconds add no score.
		Assert.Equal (0, Dconf.addScore);
		play.Do ("press ButtonCloseWindowPause", "wait 1.2");
		Assert.Equal (2, Dconf.addScore);
		play.Do ("press ButtonWindowPause", "press ButtonStateHome");
		Assert.StartsWith ("state Home, window -", play.Screen);
		// The new run from home opens with no help window and starts from zero, again reaching 2
		// points in 1.2 s.
		play.Do ("press ButtonStateGame", "wait 1.2");
		Assert.StartsWith ("state Game, window -", play.Screen);
		Assert.Equal (2, Dconf.addScore);
	}

	[Fact]
	public void HelpDuringARunPausesItUntilClosed ()
	{
		using Play play = new Play ();
		play.StartRun ();
		play.Do ("press ButtonWindowHelp", "wait 2");
		Assert.Contains ("window Help", play.Screen);
		// Help opened mid-run stops the score just as pause does.
		Assert.Equal (0, Dconf.addScore);
		play.Do ("press ButtonCloseWindowHelp", "wait 1.2");
		Assert.Equal (2, Dconf.addScore);
	}

	[Fact]
	public void SoundButtonSilencesTheEffectsAndBringsThemBack ()
	{
		using Play play = new Play ();
		play.Do ("press ButtonSound");
		Assert.Contains ("ButtonSound [ButtonSoundOff]", play.Screen);
		// While the sound is off, the mission window's buttons print no "♪" line.
		Assert.DoesNotContain ("♪", play.Do ("press ButtonWindowMission", "press ButtonCloseWindow"));
		play.Do ("press ButtonSound");
		Assert.Contains ("ButtonSound [ButtonSoundOn]", play.Screen);
		Assert.Contains ("♪ _AudioManager plays Button1 at 1", play.Do ("press ButtonWindowMission"));
	}

	[Fact]
	public void MoreGamesOpensTheStoreAddress ()
	{
		using Play play = new Play ();
		// The button opens the store search through OpenURL.
		Assert.Contains ("OpenURL https://play.google.com/store/search?q=Example%20Games", play.Do ("press ButtonStateMoreGame"));
	}
}
