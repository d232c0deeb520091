using System.Linq;
using UnityEngine;
using Xunit;

// The services the buttons reach.
public class ServiceTests
{
	[Fact]
	public void ConnectReachesThePlayerServiceOnlineOrOffline ()
	{
		using Play play = new Play ();
		// The PlayerService on JSUseExample answers connected; once set offline, it answers
		// disconnected.
		Assert.Contains ("Player Connected Event received", play.Do ("click Connect"));
		GameObject.Find ("JSUseExample").GetComponent<PlayerService> ().offline = true;
		Assert.Contains ("Player Disconected Event received", play.Do ("click Connect"));
	}

	[Fact]
	public void RankingConnectsReportsTheBestScoreAndShowsTheBoard ()
	{
		using Play play = new Play (Play.NewData ("user_record", "{\"score1\":\"42\"}"));
		// Connect, then report the saved best score of 42, then show, in that order.
		Assert.Contains ("LeaderBoard: connect\nLeaderBoard: report score 42\nLeaderBoard: show", play.Do ("press ButtonRanking"));
	}

	[Fact]
	public void TwitterSharesAScreenshotWithTheRunsScore ()
	{
		using Play play = new Play ();
		play.StartRun ();
		play.Put ("Enemy1");
		play.Do ("wait 1.7");
		// The shared text carries the ended run's 3 points.
		Assert.Contains ("ScreenShotShare: screenshot with \"スコア 3pt\"", play.Do ("press ButtonTwitter"));
	}

	[Fact]
	public void RecommendedGamesOpensOneOfTheTwoWalls ()
	{
		using Play play = new Play ();
		// One of the two walls opens on each press; with the seed Play fixes, eight presses reach
		// both.
		string shown = play.Do (Enumerable.Repeat ("press ButtonStateRecommendGame", 8).ToArray ());
		Assert.Contains ("GameFeat: show wall", shown);
		Assert.Contains ("AppliPromotion: show wall", shown);
	}

	[Fact]
	public void LeavingHomeHidesTheBannerAndIconAndHomeShowsThemAgain ()
	{
		using Play play = new Play ();
		foreach (string leave in new[] { "press ButtonWindowMission", "press ButtonWindowBuild", "press ButtonWindowHelp" })
			Assert.Contains ("AdBanner: hide\nGameFeat: hide icon", play.Do (leave));
		Assert.Contains ("AdBanner: show\nGameFeat: show icon", play.Do ("press ButtonCloseWindowHelp"));
		Assert.Contains ("AdBanner: hide\nGameFeat: hide icon", play.Do ("press ButtonStateGame", "press ButtonWindowPause"));
		Assert.Contains ("AdBanner: show\nGameFeat: show icon", play.Do ("press ButtonStateHome"));
	}
}
