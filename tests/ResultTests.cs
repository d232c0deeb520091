/*
 * Drives runs to their end and checks the result window, the mission-clear popups, the mission
 * list, the shop and what each writes through Dconf and ZDatabase. Each test starts a Play on a
 * fresh save folder. Where a test needs a starting state, Play.NewData seeds that folder with JSON
 * strings under the keys user, user_mission, user_build or user_record. Most tests then read the
 * printed screen. The last test calls Dconf.CheckResult and Dconf.SetupActiveMission directly, so
 * it can pin the mission arithmetic without playing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The result, missions, shop and saving.
public class ResultTests
{
	// Runs for the given seconds, then ends the run on an enemy and waits out the fall and the bars.
	static void EndRunAfter (Play play, string seconds)
	{
		play.Do ("wait " + seconds);
		// Put at the player's own place, so it touches at once.
		play.Put ("Enemy1");
		play.Do ("wait 3");
	}

	[Fact]
	public void AnEndedRunOpensTheResultWithTheHudHiddenAndThePlayerPinned ()
	{
		using Play play = new Play ();
		play.StartRun ();
		play.Put ("Enemy1");
		// At 1.7 s the result window is up, but the first mission bar is still climbing toward
		// 0.60, which is 3 of the 5 points; one more second lets it settle.
		play.Do ("wait 1.7");
		Assert.Contains ("window Result", play.Screen);
		Assert.Contains ("ResultMission1Progress 0.", play.Screen);
		Assert.DoesNotContain ("ResultMission1Progress 0.60", play.Screen);
		play.Do ("wait 1");
		string screen = play.Screen;
		foreach (string shown in new[] { "ResultLabelScore \"3pt\"", "ResultLabelDistance \"1", "ResultLabelCoin \"0枚\"", "ResultLabelBestScore \"3pt\"",
			"LableResultMissionTitle \"うさミッションの結果\"", "ResultMission1TextTitle \"1.スコアを5pt獲得\"", "ResultMission1TextReward \"50\"",
			"ResultMission1Progress 0.60", "ResultMission3TextTitle \"3.100m走る\"", "ResultUserLabelCoin \"×0枚\"", "animation graida" })
			Assert.Contains (shown, screen);
		// The run's own score label must be gone once the result shows.
		Assert.DoesNotContain ("_StateGame/LabelScore", screen);
		Vector3 camera = Dconf._CameraMain.position, player = Dconf._Player1.transform.position;
		// Pinned means a fixed offset from the main camera: 400 to its left and 210 above.
		Assert.Equal ((camera.x - 400, camera.y + 210), (player.x, player.y));
	}

	[Fact]
	public void ClearedMissionsOpenTheCompletePopupOneAtATimeThenTheNextMissions ()
	{
		using Play play = new Play (Play.NewData ("user_mission", "{\"2\":{\"status\":\"0\",\"tvalue\":\"4\"}}"));
		play.StartRun ();
		play.Put ("Star1");
		EndRunAfter (play, "3");
		Assert.Contains ("popup Complete", play.Screen);
		Assert.Contains ("LabelCompleteMessage \"ミッション#01  「スコアを5pt獲得」  を達成しました!!  報酬 : 50ｺｲﾝ 獲得\"", play.Screen);
		// Only the run's single coin so far; the rewards are not yet counted.
		Assert.Contains ("ResultUserLabelCoin \"×1枚\"", play.Screen);
		// Each press closes the current popup, plays the clear sound and brings up the next
		// cleared mission.
		Assert.Contains ("♪ _AudioManager plays Complete1", play.Do ("press ButtonPopupComplete"));
		Assert.Contains ("LabelCompleteMessage \"ミッション#02", play.Screen);
		play.Do ("press ButtonPopupComplete", "wait 1.2");
		string screen = play.Screen;
		Assert.Contains ("popup -", screen);
		// The titles switch to the next missions: the first row now shows mission 3 and the third
		// row mission 5.
		Assert.Contains ("LableResultMissionTitle \"次のうさミッション\"", screen);
		Assert.Contains ("ResultMission1TextTitle \"3.100m走る\"", screen);
		Assert.Contains ("ResultMission3TextTitle \"5.スコアを50pt獲得\"", screen);
		// One coin plus two rewards of 50 gives 101.
		Assert.Contains ("ResultUserLabelCoin \"×101枚\"", screen);
	}

	[Fact]
	public void FromTheResultANewRunStartsOrHomeReturns ()
	{
		using Play play = new Play ();
		play.StartRun ();
		EndRunAfter (play, "0.5");
		play.Do ("press ButtonStateGame", "wait 1.2");
		Assert.StartsWith ("state Game, window -", play.Screen);
		// The second run starts its score from zero: after 0.5 s it holds 1 to 3 points, not the
		// first run's total plus more.
		Assert.InRange (Dconf.addScore, 1, 3);
		EndRunAfter (play, "0.5");
		play.Do ("press ButtonStateHome");
		Assert.StartsWith ("state Home, window -", play.Screen);
	}

	[Fact]
	public void MissionListShowsEachRowAndScrollsToTheLaterOnes ()
	{
		using Play play = new Play (Play.NewData ("user_mission", "{\"1\":{\"status\":\"5\",\"tvalue\":\"9\"},\"2\":{\"status\":\"0\",\"tvalue\":\"2\"}}"));
		play.Do ("press ButtonWindowMission");
		string screen = play.Screen;
		// The header counts cleared missions out of 20. Mission 1's row offers the Clear button
		// with a full bar. Mission 2 shows its 50 reward and 2 of 5 as 0.40. Missions from 5 on
		// are hidden as "???".
		foreach (string shown in new[] { "ListMissionTitle \"うさミッション (1 / 20)\"", "ListMissionCoin \"0\"",
			"1/ListItemMissionLabelTitle \"1.スコアを5pt獲得\"", "1/ListItemMissionButtonReward [ListItemMissionButtonClear]", "1/ListItemMissionSliderProgress 1.00",
			"2/ListItemMissionLabelButton \"50\"", "2/ListItemMissionSliderProgress 0.40", "4/ListItemMissionLabelTitle \"4.バルーンを3個取る\"",
			"5/ListItemMissionLabelTitle \"5. ???\"", "5/ListItemMissionLabelButton \"???\"" })
			Assert.Contains (shown, screen);
		// Row objects are reused as the list scrolls: after 250 units, the first row shows mission
		// 7 while the sixth still shows mission 6.
		play.Do ("scroll 250");
		Assert.Contains ("1/ListItemMissionLabelTitle \"7. ???\"", play.Screen);
		Assert.Contains ("6/ListItemMissionLabelTitle \"6. ???\"", play.Screen);
	}

	[Fact]
	public void ShopBuysTheNextLevelOnlyWhenMoneySufficesAndNotPastTheLast ()
	{
		using Play play = new Play (Play.NewData ("user", "{\"money\":\"250\"}", "user_build", "{\"bigcoin_coinup\":\"6\"}"));
		play.Do ("press ButtonWindowBuild");
		// The coin score row at Lv.1 costs 100.
		Assert.Contains ("ListBuild@1/ListItemBuildLabelTitle \"コインスコアアップ Lv.1\"", play.Screen);
		Assert.Contains ("ListBuild@1/ListItemBuildLabelMoney \"100\"", play.Screen);
		Assert.Contains ("ListBuild@13/ListItemBuildIcon [ListIconBallonScore]", play.Screen);
		// Row 30 shows a full bar and neither a price nor a buy button, so it cannot be bought
		// further.
		Assert.Contains ("ListBuild@30/ListItemBuildSliderProgress 1.00", play.Screen);
		Assert.DoesNotContain ("ListBuild@30/ListItemBuildLabelMoney", play.Screen);
		Assert.Null (GameObject.Find ("ListBuild@30/ListItemBuildButtonMoney"));

		// 250 − 100 leaves 150; the row moves to Lv.2, with a price of 200 and its bar at 0.20.
		play.Do ("press ListBuild@1/ListItemBuildButtonMoney");
		foreach (string shown in new[] { "ListBuildCoin \"150\"", "ListBuild@1/ListItemBuildLabelTitle \"コインスコアアップ Lv.2\"",
			"ListBuild@1/ListItemBuildLabelMoney \"200\"", "ListBuild@1/ListItemBuildSliderProgress 0.20" })
			Assert.Contains (shown, play.Screen);
		// The purchase is written to the save at once, under coin_scoreup.
		Assert.Contains ("\"coin_scoreup\":\"2\"", ZDatabase.instance.ReadEnc ("user_build"));

		// 150 is short of 200, so the press only plays the failure sound and leaves both the money
		// and the level unchanged.
		Assert.Contains ("plays Damage1", play.Do ("press ListBuild@1/ListItemBuildButtonMoney"));
		Assert.Equal (("150", "2"), (Dconf.user ["money"], Dconf.user_build ["coin_scoreup"]));
	}

	[Fact]
	public void BoughtLevelsChangeWhatPiecesGive ()
	{
		using Play play = new Play (Play.NewData ("user_build", "{\"coin_scoreup\":\"3\",\"bigcoin_coinup\":\"3\",\"ballon_scoreup\":\"3\"}"));
		play.StartRun ();
		play.Put ("Star1");
		play.Put ("BigCoin1", 0, 200);
		play.Do ("wait 0.05");
		// At level 3 the star gives 1.4 points instead of 1; the BigCoin1 200 above is not touched
		// yet.
		Assert.Equal (1.4f, Dconf.addScore, 3);
		Dconf._Player1.transform.position += new Vector3 (0, 200);
		play.Put ("Ballon1");
		play.Do ("wait 0.05");
		// Moving up 200 touches the BigCoin1 and the Ballon1 there, each worth 1.4 times its base
		// of 50 and 10: 1.4 + 70 + 14 points and 1 + 70 coins.
		Assert.Equal ((71.4f + 14, 71), (Dconf.addScore, Dconf.addCoin));
	}

	[Fact]
	public void RecordsCoinsMissionsAndUpgradesAreThereAfterARestart ()
	{
		string data, best;
		using (Play play = new Play (Play.NewData ("user", "{\"money\":\"100\"}"))) {
			data = play.data;
			play.StartRun ();
			EndRunAfter (play, "3");
			// Row 7 costs 50 of the 100 coins and raises ballon_appeup to 2.
			play.Do ("press ButtonStateHome", "press ButtonWindowBuild", "press ListBuild@7/ListItemBuildButtonMoney");
			best = Dconf.user_record ["score1"];
		}
		// A second Play on the same folder reloads everything from the save.
		using (Play play = new Play (data)) {
			Assert.Equal (("50", "2"), (Dconf.user ["money"], Dconf.user_build ["ballon_appeup"]));
			Assert.Equal ((best, "5"), (Dconf.user_record ["score1"], Dconf.user_mission ["1"] ["status"]));
			// Mission 1 was cleared in the first run, so the first slot now holds mission 2.
			Assert.Equal ("2", Dconf.active_mission ["1"] ["id"]);
		}
	}

	[Fact]
	public void MissionProgressRecordsAndSlotsFollowTheRules ()
	{
		using Play play = new Play ();
		(Dconf.addScore, Dconf.addRun, Dconf.addCoin) = (30, 120, 3);
		// One run of 30 points, 120 m and 3 coins clears mission 1 and mission 3 (100 m), and
		// counts 3 toward mission 2.
		Dconf.CheckResult ();
		Assert.Equal (("5", "3", "5"), (Dconf.user_mission ["1"] ["status"], Dconf.user_mission ["2"] ["tvalue"], Dconf.active_mission ["3"] ["status"]));
		// money_before keeps the run's 3 coins; money adds the rewards: 3 + 50 + 100 = 153.
		Assert.Equal (("153", "3"), (Dconf.user ["money"], Dconf.user ["money_before"]));

		// Added up for a cumulative goal, the best run for a one-run goal, which is rewarded once.
		(Dconf.addScore, Dconf.addRun, Dconf.addCoin) = (10, 20, 2);
		Dconf.CheckResult ();
		// Mission 2 reaches 3 + 2 = 5 and clears, while the records keep the best 30 and 120
		// rather than this run's figures.
		Assert.Equal (("5", "30", "120"), (Dconf.user_mission ["2"] ["status"], Dconf.user_record ["score1"], Dconf.user_record ["run1"]));
		// 153 + 2 coins + mission 2's reward of 50 = 205; mission 1 gives nothing again.
		Assert.Equal ("205", Dconf.user ["money"]);

		// With the first three cleared, the three slots take missions 4, 5 and 6.
		Dconf.SetupActiveMission (3);
		Assert.Equal (new[] { "4", "5", "6" }, Dconf.active_mission.Values.Select (slot => slot ["id"]));
		(Dconf.addScore, Dconf.addCoin) = (40, 0);
		Dconf.CheckResult ();
		Dconf.addScore = 20;
		Dconf.CheckResult ();
		// Mission 5 (50 points in one run) keeps the best, 40, not 40 + 20, so it stays uncleared.
		Assert.Equal (("0", "40"), (Dconf.user_mission ["5"] ["status"], Dconf.user_mission ["5"] ["tvalue"]));

		// With every mission but 18 marked cleared, only one slot can be filled.
		foreach (string id in Dconf.db_mission.Keys.Where (id => id != "18")) Dconf.user_mission [id] ["status"] = "5";
		Dconf.SetupActiveMission (3);
		Assert.Equal ("18", Dconf.active_mission.Single ().Value ["id"]);
	}
}
