using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

/// <summary>
/// The shared game state that every script reads and writes, kept on a scene object. On start it
/// loads the tables and the saved player, then shows the home state.
/// </summary>
public class Dconf : MonoBehaviour
{
	/// <summary>
	/// An empty string means no state, window or popup.
	/// </summary>
	public static string state = string.Empty;
	public static string window = string.Empty;
	public static string popup = string.Empty;
	public static int gameStatus;
	public static int helpStatus;
	public static int helpViewCount;
	public static int pauseStatus;
	public static int soundStatus;

	public static GameObject _Player1;
	public static Transform _CameraMain;

	// The run: speed, counts and the player's lane (0 is the top lane, 4 the bottom one).
	public static float DebugSpeed = -800;
	/// <summary>
	/// Set to the run's start time by GameStart.
	/// </summary>
	public static float DebugSpeedTime;
	public static float addScore;
	public static float addRun;
	public static float addRunNoCoin;
	public static int addCoin;
	public static int bigcoin;
	public static int ballon;
	public static bool nocoinFlag = true;
	/// <summary>
	/// Lanes index lineHeight, so they must stay within 0 to 4.
	/// </summary>
	public static int playerLine = 2;
	public static int playerLinePrev = 2;
	public static string playerActionStatus = "Default";
	public static bool swipeFlag;
	public static int gameOverFrameCount;

	// The result of the last run.
	public static int score;
	public static int run;
	public static int coin;

	public static Dictionary<string, Dictionary<string, string>> db_build;
	public static Dictionary<string, Dictionary<string, string>> db_mission;
	public static Dictionary<string, string> user;
	public static Dictionary<string, string> user_build;
	public static Dictionary<string, string> user_record;
	public static Dictionary<string, Dictionary<string, string>> user_mission;
	public static Dictionary<string, Dictionary<string, string>> active_mission = new Dictionary<string, Dictionary<string, string>> ();
	public static int missionClearCount;
	public static bool nextMissionFlag;

	public static bool admobBannerShowFlag;
	public static bool admobBannerHideFlag;
	public static bool gamefeatIconShowFlag;
	public static bool gamefeatIconHideFlag;
	public static bool gamefeatWallShowFlag;
	public static bool applipromotiontWallShowFlag;
	public static bool twitterShareSchreenShotFlag;
	public static bool leaderBoardConnectFlag;
	public static bool leaderBoardReportFlag;
	public static bool leaderBoardShowIDFlag;

	/// <summary>
	/// World heights of the lanes, from 900 for lane 0 down to 80 for lane 4.
	/// </summary>
	private static readonly float[] lineHeight = { 900, 700, 500, 300, 80 };
	private static readonly string[] buildTags = { "coin_scoreup", "bigcoin_coinup", "ballon_scoreup", "ballon_appeup", "bigcoin_appeup" };
	private static readonly string[] windows = { "Pause", "Help", "Mission", "Build", "Result" };
	private static Dictionary<string, GameObject> roots = new Dictionary<string, GameObject> ();

	void Start ()
	{
		_Player1 = GameObject.Find ("_Player1");
		_CameraMain = GameObject.Find ("_CameraMain").transform;
		// Find sees only active objects, so every root must be active when Start runs. After that
		// they are switched through this cache.
		foreach (string rootName in new string[] { "_StateHome", "_StateGame", "_PopupComplete" }.Concat (windows.Select (w => "_Window" + w))) {
			roots [rootName] = GameObject.Find (rootName);
		}
		gameStatus = helpStatus = helpViewCount = pauseStatus = soundStatus = 0;

		db_build = LoadTable ("db_build");
		db_mission = LoadTable ("db_mission");
		user = Load<Dictionary<string, string>> ("user");
		user_build = Load<Dictionary<string, string>> ("user_build");
		user_record = Load<Dictionary<string, string>> ("user_record");
		user_mission = Load<Dictionary<string, Dictionary<string, string>>> ("user_mission");
		if (!user.ContainsKey ("money")) {
			user ["money"] = "0";
		}
		// Both start equal, so a fresh load shows no money gained.
		user ["money_before"] = user ["money"];
		foreach (string tag in buildTags) {
			if (!user_build.ContainsKey (tag)) {
				user_build [tag] = "1";
			}
		}
		foreach (string id in db_mission.Keys) {
			if (!user_mission.ContainsKey (id)) {
				// Missions new to the table start with status and progress at zero. Saved entries
				// whose ids are no longer in the table are kept.
				user_mission [id] = new Dictionary<string, string> { { "status", "0" }, { "tvalue", "0" } };
			}
		}
		// This must follow the loop above, because it reads user_mission for every table id.
		SetupActiveMission (3);

		ChangeState ("Home");
		ChangeWindow (string.Empty);
		ChangePopup (string.Empty);
	}

	// A bundled table: a text asset of tab-separated rows under a header line, keyed by id.
	private static Dictionary<string, Dictionary<string, string>> LoadTable (string name)
	{
		Dictionary<string, Dictionary<string, string>> table = new Dictionary<string, Dictionary<string, string>> ();
		// A missing asset throws here. Carriage returns are dropped so CRLF files split cleanly.
		string[] lines = ((TextAsset)Resources.Load (name)).text.Replace ("\r", string.Empty).Split ('\n');
		string[] keys = lines [0].Split ('\t');
		foreach (string line in lines.Skip (1).Where (l => l != string.Empty)) {
			string[] values = line.Split ('\t');
			Dictionary<string, string> row = new Dictionary<string, string> ();
			for (int i = 0; i < keys.Length; i++) {
				// A row with fewer fields than the header throws, and extra fields are ignored.
				// The header needs an "id" column, and a later row with a repeated id replaces the
				// earlier one.
				row [keys [i]] = values [i];
			}
			table [row ["id"]] = row;
		}
		return table;
	}

	private static T Load<T> (string key) where T : new()
	{
		string json = ZDatabase.instance.ReadEnc (key);
		// A missing key gives an empty object. Malformed JSON throws.
		return (json == null) ? new T () : JsonSerializer.Deserialize<T> (json);
	}

	private static void Save (string key, object value)
	{
		ZDatabase.instance.WriteEnc (key, JsonSerializer.Serialize (value));
	}

	public static string DictionaryToStringJsonChild1 (Dictionary<string, string> dictionary)
	{
		return JsonSerializer.Serialize (dictionary);
	}

	// Shows only the root of the state, window or popup named; an empty name hides them all.
	public static void ChangeState (string name)
	{
		state = name;
		// Any state change also ends a pause.
		pauseStatus = 0;
		Time.timeScale = 1;
		roots ["_StateHome"].SetActive (name == "Home");
		roots ["_StateGame"].SetActive (name == "Game");
	}

	public static void ChangeWindow (string name)
	{
		window = name;
		foreach (string w in windows) {
			roots ["_Window" + w].SetActive (w == name);
		}
	}

	public static void ChangePopup (string name)
	{
		popup = name;
		roots ["_PopupComplete"].SetActive (name == "Complete");
	}

	public static void GameStart ()
	{
		// Until Help has been closed once, the run waits behind it, paused.
		if (helpStatus < 1) {
			ChangeWindow ("Help");
			WindowPause ();
			return;
		}
		addScore = addRun = addRunNoCoin = 0;
		addCoin = bigcoin = ballon = 0;
		nocoinFlag = true;
		DebugSpeedTime = Time.time;
		playerLine = playerLinePrev = 2;
		// Only the height changes; x and z are kept.
		_Player1.transform.position = new Vector3 (_Player1.transform.position.x, lineHeight [playerLine], _Player1.transform.position.z);
		_Player1.rigidbody.velocity = Vector3.zero;
		playerActionStatus = "Default";
		gameOverFrameCount = 0;
		gameStatus = 3;
	}

	public static void GamePause ()
	{
		pauseStatus = (pauseStatus == 0) ? 1 : 0;
		// Time stops while paused (timeScale 0) and runs at normal speed otherwise.
		Time.timeScale = 1 - pauseStatus;
	}

	// Paused while a window is open, running when none is.
	public static void WindowPause ()
	{
		pauseStatus = (window == string.Empty) ? 0 : 1;
		Time.timeScale = 1 - pauseStatus;
	}

	/// <summary>
	/// Scores the run that ended: records, coins, the progress of each active mission and its reward,
	/// then saves and opens the Result window.
	/// </summary>
	public static void CheckResult ()
	{
		score = (int)addScore;
		run = (int)addRun;
		coin = addCoin;
		KeepBest ("score1", score);
		KeepBest ("run1", run);
		KeepBest ("coin1", coin);

		int money = int.Parse (user ["money"]) + coin;
		// Set after coins but before rewards, so money minus money_before is what missions paid.
		// Money 100 with 30 coins and a reward of 50 gives 130 and 180.
		user ["money_before"] = money.ToString ();
		foreach (Dictionary<string, string> slot in active_mission.Values) {
			Dictionary<string, string> mission = db_mission [slot ["id"]];
			Dictionary<string, string> progress = user_mission [slot ["id"]];
			if (progress ["status"] == "5") {
				continue;
			}
			int count = RunCount (mission ["count"]);
			// With "one", the best single run counts; otherwise runs add up. Progress 40 and a run
			// of 25 gives 40 or 65.
			int value = (mission ["ts"] == "one") ? Math.Max (int.Parse (progress ["tvalue"]), count) : int.Parse (progress ["tvalue"]) + count;
			progress ["tvalue"] = value.ToString ();
			if (value >= int.Parse (mission ["tvalue"])) {
				progress ["status"] = slot ["status"] = "5";
				money += int.Parse (mission ["rmoney"]);
			}
		}
		user ["money"] = money.ToString ();

		Save ("user", user);
		Save ("user_mission", user_mission);
		Save ("user_record", user_record);
		nextMissionFlag = false;
		ChangeWindow ("Result");
	}

	private static void KeepBest (string key, int value)
	{
		// A missing record is always written; a tie keeps the old one.
		if (!user_record.ContainsKey (key) || int.Parse (user_record [key]) < value) {
			user_record [key] = value.ToString ();
		}
	}

	// The run's count that a mission measures.
	private static int RunCount (string count)
	{
		switch (count) {
		case "score":
			return score;
		case "run":
			return run;
		case "coin":
			return coin;
		case "bigcoin":
			return bigcoin;
		case "ballon":
			return ballon;
		default:
			// Any other kind of count measures addRunNoCoin.
			return (int)addRunNoCoin;
		}
	}

	// Slots "1" to "n" get, in id order, the first missions not yet cleared.
	public static void SetupActiveMission (int n)
	{
		active_mission = new Dictionary<string, Dictionary<string, string>> ();
		// Ids are ordered as numbers, so "10" follows "9"; an id that is not a number throws.
		foreach (string id in db_mission.Keys.OrderBy (int.Parse)) {
			if (active_mission.Count < n && user_mission [id] ["status"] != "5") {
				active_mission [(active_mission.Count + 1).ToString ()] = new Dictionary<string, string> { { "id", id }, { "status", "0" } };
			}
		}
	}
}
