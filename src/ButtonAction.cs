/*
 * Routes NGUI press events to game actions by comparing this GameObject's own name with fixed
 * button names, so one component serves every button. Opening the pause and help windows happens
 * when the press goes down, and every other action fires on release. Most actions change the
 * static Dconf state (state, window, popup and flags) and play a sound through AudioManager. The
 * build and mission windows also rebuild their NGUIScroll lists. A build purchase spends money and
 * writes both user dictionaries through ZDatabase.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ButtonAction : MonoBehaviour
{
	/// <summary>
	/// Store address opened by ButtonStateMoreGame; it is assigned in Start and stays null until
	/// Start has run.
	/// </summary>
	private string url_moregames;
	void Start ()
	{
		url_moregames = "https://play.google.com/store/search?q=Example%20Games";
	}

	void Update ()
	{
	}

	/// <summary>
	/// NGUI calls this with isDown true when the press begins and false when it ends; the
	/// empty-name checks make unnamed objects do nothing.
	/// </summary>
	void OnPress (bool isDown)
	{
		if (isDown) {
			if (name == string.Empty) {
			} else if (name == "ButtonWindowPause") {//ポーズを開く
				AudioManager.AudioFX1 ("Button1", 1f);
				Dconf.ChangeWindow ("Pause");
				// GamePause is called both when this window opens and when ButtonCloseWindowPause
				// closes it.
				Dconf.GamePause ();

			} else if (name == "ButtonWindowHelp") {//ヘルプを開く
				AudioManager.AudioFX1 ("Button1", 1f);
				Dconf.ChangeWindow ("Help");
				Dconf.WindowPause ();
				// Hide flags for the banner and icon; the Home button, and closing help while in
				// the Home state, raise the matching show flags.
				Dconf.admobBannerHideFlag = true;
				Dconf.gamefeatIconHideFlag = true;
			}
		} else {
			if (name == string.Empty) {
			} else if (name == "ButtonStateHome") {//Homeに戻る
				AudioManager.AudioFX1 ("Button1", 1f);
				Dconf.ChangeState ("Home");
				Dconf.ChangeWindow (string.Empty);
				// Returning Home resets both gameStatus and pauseStatus to 0.
				Dconf.gameStatus = 0;
				Dconf.pauseStatus = 0;
				Dconf.gamefeatIconShowFlag = true;
				Dconf.admobBannerShowFlag = true;

			} else if (name == "ButtonStateGame") {//ゲームを開始
				AudioManager.AudioFX1 ("Button1", 1f);
				Dconf.ChangeState ("Game");
				Dconf.ChangeWindow (string.Empty);
				Dconf.GameStart ();
				Dconf.admobBannerHideFlag = true;
				Dconf.gamefeatIconHideFlag = true;

			} else if (name == "ButtonWindowMission") {//ミッションを開く
				AudioManager.AudioFX1 ("Button1", 1f);
				Dconf.ChangeWindow ("Mission");
				
				// Counts missions whose user status is "5"; ListMissionTitle shows this count.
				// Every db_mission key must also exist in user_mission, or the lookup throws.
				Dconf.missionClearCount = 0;
				foreach (KeyValuePair<string,Dictionary<string,string>> row in Dconf.db_mission) {
					if (Dconf.user_mission [row.Key] ["status"] == "5") {
						Dconf.missionClearCount++;
					}
				}
				NGUIScroll nguiScroll = GameObject.Find ("_WindowMission/NGUIScroll").GetComponent<NGUIScroll> ();
				// AutoIndex makes NGUIScrollSetting create the recycled rows itself, with one
				// logical row per db_mission entry.
				nguiScroll.CreateType = NGUIScroll.CreateTypeList.AutoIndex;
				nguiScroll.itemIndexMax = Dconf.db_mission.Count;
				print ("itemIndexMax:" + nguiScroll.itemIndexMax);
				nguiScroll.NGUIScrollSetting ();
				
				Dconf.admobBannerHideFlag = true;
				Dconf.gamefeatIconHideFlag = true;

			} else if (name == "ButtonWindowBuild") {//ビルドを開く
				AudioManager.AudioFX1 ("Button1", 1f);
				Dconf.ChangeState ("Home");
				Dconf.ChangeWindow ("Build");

				NGUIScroll nguiScroll = GameObject.Find ("_WindowBuild/NGUIScroll").GetComponent<NGUIScroll> ();
				// In Manual mode NGUIScrollSetting only rebuilds an empty List, and the rows are
				// added below.
				nguiScroll.CreateType = NGUIScroll.CreateTypeList.Manual;

				int itemIndexMax = 0;
				// A row is shown for each build entry whose level equals the user's current level
				// for its tag and whose status is "0". For example, user_build["x"] == "2" keeps
				// only the level-2 row of tag x. This count must come before NGUIScrollSetting so
				// the scroll range fits the rows.
				foreach (KeyValuePair<string,Dictionary<string,string>> row in Dconf.db_build) {
					if (Dconf.user_build [row.Value ["tag"]] == row.Value ["level"] && row.Value ["status"] == "0") {
						itemIndexMax++;
					}
				}
				nguiScroll.itemIndexMax = itemIndexMax;
				nguiScroll.NGUIScrollSetting ();

				int itemIndex = 0;
				// Same filter again, this time instantiating rows. NGUIScrollSetting has already
				// replaced _ScrollContentsList, so rows must be parented after that call. Row n
				// sits at y = -(n-1)*itemSize, so the third row is at -200 when itemSize is 100.
				foreach (KeyValuePair<string,Dictionary<string,string>> row in Dconf.db_build) {
					if (Dconf.user_build [row.Value ["tag"]] == row.Value ["level"] && row.Value ["status"] == "0") {
						itemIndex++;
						
						GameObject newObj = Instantiate (Resources.Load ("List/" + nguiScroll._ScrollContentsListItem.name), new Vector3 (0f, (itemIndex - 1) * -nguiScroll.itemSize, 0), Quaternion.identity) as GameObject;
						// NGUIAll splits the text after "@" off the parent name and uses it as its
						// id.
						newObj.name = "ListBuild@" + row.Value ["id"];
						newObj.transform.SetParent (nguiScroll._ScrollContentsList.transform, false);
						NGUIScrollListItem newItemObjScrollListItem = newObj.GetComponent<NGUIScrollListItem> ();
						newItemObjScrollListItem.listID = itemIndex;
						newItemObjScrollListItem.id = int.Parse (row.Value ["id"]);
					}
				}

				// One extra row follows the matched ones, named "0" with id 0. NGUIAll only fills
				// build widgets whose id is a key of db_build.
				itemIndex++;
				GameObject newObj2 = Instantiate (Resources.Load ("List/" + nguiScroll._ScrollContentsListItem.name), new Vector3 (0f, (itemIndex - 1) * -nguiScroll.itemSize, 0), Quaternion.identity) as GameObject;
				newObj2.name = "0";//保険
				newObj2.transform.SetParent (nguiScroll._ScrollContentsList.transform, false);
				
				NGUIScrollListItem newItemObjScrollListItem2 = newObj2.GetComponent<NGUIScrollListItem> ();
				newItemObjScrollListItem2.listID = itemIndex;
				newItemObjScrollListItem2.id = 0;
				
				nguiScroll.scrollBarActiveFlag = true;

				Dconf.admobBannerHideFlag = true;
				Dconf.gamefeatIconHideFlag = true;


			} else if (name == "ButtonCloseWindow") {//ウィンドウを閉じる
				AudioManager.AudioFX1 ("Button1", 1f);
				Dconf.ChangeWindow (string.Empty);

			} else if (name == "ButtonCloseWindowPause") {//ポーズを閉じる
				AudioManager.AudioFX1 ("Button1", 1f);
				Dconf.ChangeWindow (string.Empty);
				Dconf.GamePause ();

			} else if (name == "ButtonCloseWindowHelp") {//ヘルプを閉じる
				AudioManager.AudioFX1 ("Button1", 1f);
				Dconf.ChangeWindow (string.Empty);
				Dconf.WindowPause ();

				Dconf.helpStatus = 1;
				// Because of helpViewCount, only the first help close starts the game while in the
				// Game state; later closes just close the window.
				if (Dconf.helpViewCount < 1) {
					Dconf.helpViewCount ++;
					if (Dconf.state == "Game") {
						Dconf.GameStart ();
					}
				}

				if (Dconf.state == "Home") {
					Dconf.admobBannerShowFlag = true;
					Dconf.gamefeatIconShowFlag = true;
				}

			} else if (name == "ButtonSound") {//サウンド切り替え
				// soundStatus 0 means sound on. Turning sound off deactivates the whole
				// AudioManager object and swaps the button sprite; no click sound is played here.
				if (Dconf.soundStatus == 0) {
					UISprite sprite = GetComponent<UISprite> ();
					Dconf.soundStatus = 1;
					sprite.spriteName = "ButtonSoundOff";
					AudioManager._AudioManager.SetActive (false);
				} else {
					Dconf.soundStatus = 0;
					UISprite sprite = GetComponent<UISprite> ();
					sprite.spriteName = "ButtonSoundOn";
					AudioManager._AudioManager.SetActive (true);
				}

			} else if (name == "ButtonStateRecommendGame") {//オススメゲーム表示切り替え
				AudioManager.AudioFX1 ("Button1", 1f);

				// Random.Range with ints excludes the upper bound, so this gives 1 or 2, and each
				// wall flag is raised about half the time.
				if (UnityEngine.Random.Range (1, 3) == 1) {
					Dconf.gamefeatWallShowFlag = true;
				} else {
					Dconf.applipromotiontWallShowFlag = true;
				}

			} else if (name == "ButtonStateMoreGame") {//その他のゲームを開く
				Application.OpenURL (url_moregames);

			} else if (name == "ButtonTwitter") {//ツイッター
				AudioManager.AudioFX1 ("Button1", 1f);
				Dconf.twitterShareSchreenShotFlag = true;

			} else if (name == "ButtonRanking") {//ランキング
				AudioManager.AudioFX1 ("Button1", 1f);
				Dconf.leaderBoardConnectFlag = true;
				Dconf.leaderBoardReportFlag = true;
				Dconf.leaderBoardShowIDFlag = true;

			} else if (name == "ButtonPopupComplete") {//コンプリートポップアップをOKで閉じる
				// Cleared slots are retired one per press: the first of slots 1, 2, 3 still at "5"
				// becomes "-1". If another slot is still "5", the popup stays and plays the
				// completion sound. Otherwise the popup closes, three active missions are set up,
				// and nextMissionFlag lets NGUIAll redraw the result missions. For example, with
				// slots 1 and 3 cleared, the first press retires 1 and keeps the popup, and the
				// second retires 3 and closes it.
				Dconf.nextMissionFlag = false;
				
				// With no active missions the popup simply closes.
				if (Dconf.active_mission.Count < 1) {
					Dconf.ChangePopup (string.Empty);
				} else {
					
					if (Dconf.active_mission.ContainsKey ("1") && Dconf.active_mission["1"]["status"] == "5") {
						Dconf.active_mission["1"]["status"] = "-1";
					} else if (Dconf.active_mission.ContainsKey ("2") && Dconf.active_mission["2"]["status"] == "5") {
						Dconf.active_mission["2"]["status"] = "-1";
					} else if (Dconf.active_mission.ContainsKey ("3")  && Dconf.active_mission["3"]["status"] == "5") {
						Dconf.active_mission["3"]["status"] = "-1";
					}
					
					int completeFlag = 0;
					if (Dconf.active_mission.ContainsKey ("1")  && Dconf.active_mission["1"]["status"] == "5") {
						completeFlag = 1;
					}
					if (Dconf.active_mission.ContainsKey ("2")  && Dconf.active_mission["2"]["status"] == "5") {
						completeFlag = 1;
					}
					if (Dconf.active_mission.ContainsKey ("3")  && Dconf.active_mission["3"]["status"] == "5") {
						completeFlag = 1;
					}
					
					if (completeFlag == 1) {
						AudioManager.AudioFX1 ("Complete1", 1f);
					} else {
						AudioManager.AudioFX1 ("Button1", 1f);
						Dconf.ChangePopup (string.Empty);
						Dconf.SetupActiveMission (3);
						Dconf.nextMissionFlag = true;
					}
				}
				
			} else if (name == "ListItemBuildButtonMoney") {
				
				// The button's parent is the list row, and its id selects the db_build entry. A
				// missing entry gives a cost of 0 and then fails the check below.
				string id = transform.parent.gameObject.GetComponent<NGUIScrollListItem> ().id.ToString ();
				int userMoney = int.Parse (Dconf.user ["money"]);
				int nMoney = Dconf.db_build.ContainsKey (id) ? int.Parse (Dconf.db_build [id] ["nmoney"]) : 0;
				
				// A purchase needs the entry to exist, money of at least nmoney, and an id
				// numerically below nid. NGUIAll hides the buy button and price when id equals
				// nid.
				if (Dconf.db_build.ContainsKey (id)
				    && userMoney >= nMoney
				    && int.Parse (Dconf.db_build [id] ["id"]) < int.Parse (Dconf.db_build [id] ["nid"])) {
				    
					AudioManager.AudioFX ("Complete1", 1f, true, 1);
					
					// For example, money 500 and nmoney 300 leave "200". The tag's level string
					// then goes up by one, and the row switches to the nid entry so NGUIAll draws
					// that entry next.
					Dconf.user ["money"] = string.Empty + (userMoney - nMoney);
					Dconf.user_build [Dconf.db_build [id] ["tag"]] = (int.Parse (Dconf.user_build [Dconf.db_build [id] ["tag"]]) + 1).ToString ();
					transform.parent.gameObject.GetComponent<NGUIScrollListItem> ().id = int.Parse (Dconf.db_build [id] ["nid"]);
					
					// The level and the money it cost are saved together.
					ZDatabase.instance.WriteEnc ("user_build", Dconf.DictionaryToStringJsonChild1 (Dconf.user_build));
					ZDatabase.instance.WriteEnc ("user", Dconf.DictionaryToStringJsonChild1 (Dconf.user));

					print ("build success");
				} else {
					// Any failed condition takes this path, including a missing entry or an id not
					// below nid.
					AudioManager.AudioFX ("Damage1", 1f, true, 1);
					print ("short money");
				}
			}
		}
	
	}

}
