/*
 * Sets the text, slider value, sprite, scale or position of many NGUI widgets through one dispatch
 * that switches on the GameObject's name and runs again every frame. Its data comes from the
 * static Dconf dictionaries: result score, records and mission slots, build shop rows and mission
 * list rows. List widgets read id, listID or itemIndex from the parent's NGUIScrollListItem, or
 * the text after "@" in the parent's name. Result mission progress is tweened with iTween once per
 * setup. The completion callback opens the Complete popup, which ButtonAction's
 * ButtonPopupComplete later closes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class NGUIAll  : MonoBehaviour
{
	private UILabel label;
	private UILabel parentLabel;
	private UISlider slider;
	private UISprite sprite;
	private string id;
	private string ta0g;
	private string[] nameParts = new string[0];
	
	/// <summary>
	/// When true, the next frame in the Result window sets up the mission slot widgets. It is
	/// cleared after one setup so the tween does not restart every frame.
	/// </summary>
	private bool missionSetupFlag = true;
	/// <summary>
	/// Set when a shown mission is cleared; together with nextMissionFlag and no open popup, it
	/// re-arms missionSetupFlag.
	/// </summary>
	private bool missionClearedFlag;
	
	void OnEnable ()
	{
		// Components are cached on each enable and are null when absent. The branches below assume
		// that the component their name needs exists.
		label = GetComponent<UILabel> ();
		parentLabel = transform.parent.gameObject.GetComponent<UILabel> ();
		slider = GetComponent<UISlider> ();
		sprite = GetComponent<UISprite> ();
		
		nameParts = transform.parent.name.Split (new char[]{'@'});
		
		if (label != null) {
			label.text = string.Empty;
		}
		
		if (slider != null) {
			slider.value = 0;
		}
		
		// Result mission and score widgets set themselves up again each time they are re-enabled.
		if (name.IndexOf ("ResultMission") >= 0 || name.IndexOf ("ResultScore") >= 0) {
			missionSetupFlag = true;
		}
	}
	
	void Start ()
	{
		nameParts = transform.parent.name.Split (new char[]{'@'});
		NGUIUpdate ();
	}
	
	void OnDisable ()
	{
		if (label != null) {
			label.text = string.Empty;
		}
		
		if (slider != null) {
			slider.value = 0;
		}
	}
	
	/// <summary>
	/// iTween onupdate target. The value runs from 0 to the user's progress, so with user 30 and
	/// target 50 the slider ends at 0.6.
	/// </summary>
	private void ProgressUpdate (float value)
	{
		slider.value = value / float.Parse (Dconf.db_mission [id] ["tvalue"]);
	}

	/// <summary>
	/// iTween oncomplete target, added only for slots whose user status is "5". The popup opens
	/// only if none is showing.
	/// </summary>
	private void ProgressComplete ()
	{
		missionClearedFlag = true;
		if (Dconf.popup == string.Empty) {
			AudioManager.AudioFX ("Complete1", 1f, true, 1);
			Dconf.ChangePopup ("Complete");
		}
	}

	/// <summary>
	/// Runs every frame, so widgets follow Dconf changes without any events.
	/// </summary>
	void Update ()
	{
		NGUIUpdate ();
	}
	
	private void NGUIUpdate ()
	{
		// For example, a parent named "ListBuild@7" gives id "7"; a name without "@" leaves id
		// unchanged.
		nameParts = transform.parent.name.Split (new char[]{'@'});
		if (nameParts.Length > 1) {
			id = nameParts [1];
		}

		//ミッション進行
		if (missionClearedFlag && Dconf.nextMissionFlag && Dconf.popup == string.Empty) {
			// Once the Complete popup has closed and new missions are set up, the slots set
			// themselves up again for them.
			missionClearedFlag = false;
			missionSetupFlag = true;
		}


		//ResultのTitleをセット
		if (name == "LableResultMissionTitle") {
			// The title depends on whether active missions remain and whether new ones were just
			// set up; when none remain it turns yellow.
			label.text = (Dconf.active_mission.Count > 0) ? "うさミッションの結果" : "全てのうさミッション完了";
			
			if (Dconf.nextMissionFlag && Dconf.active_mission.Count > 0) {
				label.text = "次のうさミッション";
			}

			if (Dconf.active_mission.Count < 1) {
				label.color = Color.yellow;
			}
		}
		
		//Resultミッションプログレスセット
		if (Dconf.window == "Result" && name.IndexOf ("ResultMission") >= 0 && missionSetupFlag) {
			
			// Each widget acts only on the slot whose number is in its own name.
			missionSetupFlag = false;
			for (int i = 1; i <= 3; i++) {
				
				// Slots with no active mission blank their widgets.
				if (!Dconf.active_mission.ContainsKey ("" + i)) {
					
					if (name == "ResultMission" + i + "TextTitle") {
						label.text = string.Empty;
					}
					if (name == "ResultMission" + i + "TextReward") {
						label.text = string.Empty;
					}
					if (name == "ResultMission" + i + "Progress") {
						slider.value = 0;
					}
					
				} else if (name.IndexOf ("ResultMission" + i) >= 0) {
					
					id = Dconf.active_mission ["" + i] ["id"];

					// A cleared mission shifts the later slots, so every slot's widgets are set up again.
					foreach (Dictionary<string,string> slot in Dconf.active_mission.Values) {
						// Any active slot whose user status is "5" sets missionClearedFlag here,
						// even when this widget's own slot is not cleared.
						if (Dconf.user_mission [slot ["id"]] ["status"] == "5") {
							missionClearedFlag = true;
						}
					}

					if (name == "ResultMission" + i + "TextTitle") {
						label.text = id + "." + Dconf.db_mission [id] ["name"];
					}
					if (name == "ResultMission" + i + "TextReward") {
						label.text = Dconf.db_mission [id] ["rmoney"];
					}
					if (name == "ResultMission" + i + "Progress") {
						
						int tmpUser = int.Parse (Dconf.user_mission [id] ["tvalue"]);
						int tmpDb = int.Parse (Dconf.db_mission [id] ["tvalue"]);
									
						// Progress is capped at the target, so user 80 with target 50 tweens to 50
						// and the slider ends at 1.0.
						tmpUser = (tmpUser > tmpDb) ? tmpDb : tmpUser;
						Hashtable hashtable = new Hashtable ();
						hashtable.Add ("from", 0);
						hashtable.Add ("to", tmpUser);
						hashtable.Add ("time", 1.0f);
						hashtable.Add ("easeType", iTween.EaseType.easeOutCubic);
						// iTween sends the named methods to this GameObject, calling
						// ProgressUpdate each step with the current value.
						hashtable.Add ("onupdate", "ProgressUpdate");

						if (Dconf.user_mission [id] ["status"] == "5") {
							hashtable.Add ("oncomplete", "ProgressComplete");
						}

						iTween.ValueTo (gameObject, hashtable);

					}
				}
			}
		}

		//Resultコンプリートメッセージセット
		if (name == "LabelCompleteMessage") {

			// Shows the first of slots 1, 2, 3 still at status "5"; once ButtonPopupComplete marks
			// it "-1", the next cleared slot appears. The id is padded to two digits, so "7"
			// prints as 07.
			if (Dconf.active_mission.Count > 0) {
				if (Dconf.active_mission.ContainsKey ("1") && Dconf.active_mission ["1"] ["status"] == "5") {
					label.text = "ミッション#" + int.Parse (Dconf.active_mission ["1"] ["id"]).ToString ("D2");
					label.text += "\n\n「" + Dconf.db_mission [Dconf.active_mission ["1"] ["id"]] ["name"] + "」";
					label.text += "\n\nを達成しました!!";
					label.text += "\n\n報酬 : " + Dconf.db_mission [Dconf.active_mission ["1"] ["id"]] ["rmoney"] + "ｺｲﾝ 獲得";
					
				} else if (Dconf.active_mission.ContainsKey ("2") && Dconf.active_mission ["2"] ["status"] == "5") {
					label.text = "ミッション#" + int.Parse (Dconf.active_mission ["2"] ["id"]).ToString ("D2");
					label.text += "\n\n「" + Dconf.db_mission [Dconf.active_mission ["2"] ["id"]] ["name"] + "」";
					label.text += "\n\nを達成しました!!";
					label.text += "\n\n報酬 : " + Dconf.db_mission [Dconf.active_mission ["2"] ["id"]] ["rmoney"] + "ｺｲﾝ 獲得";
					
				} else if (Dconf.active_mission.ContainsKey ("3") && Dconf.active_mission ["3"] ["status"] == "5") {
					label.text = "ミッション#" + int.Parse (Dconf.active_mission ["3"] ["id"]).ToString ("D2");
					label.text += "\n\n「" + Dconf.db_mission [Dconf.active_mission ["3"] ["id"]] ["name"] + "」";
					label.text += "\n\nを達成しました!!";
					label.text += "\n\n報酬 : " + Dconf.db_mission [Dconf.active_mission ["3"] ["id"]] ["rmoney"] + "ｺｲﾝ 獲得";
				}
			}
		}

		//Resultスコアテキスト
		if (name == "ResultLabelScore") {
			label.text = string.Empty + Dconf.score + "pt";
		} else if (name == "ResultLabelDistance") {
			label.text = string.Empty + Dconf.run + "m";
		} else if (name == "ResultLabelCoin") {
			label.text = string.Empty + Dconf.coin + "枚";
		} else if (name == "ResultLabelBestScore") {
			// A missing record is created as "0" in user_record, so the lookup below cannot fail.
			if (!Dconf.user_record.ContainsKey ("score1")) {
				Dconf.user_record ["score1"] = "0";
			}
			
			label.text = string.Empty + Dconf.user_record ["score1"] + "pt";
		} else if (name == "ResultLabelBestDistance") {
			
			if (!Dconf.user_record.ContainsKey ("coin1")) {
				Dconf.user_record ["coin1"] = "0";
			}
			if (!Dconf.user_record.ContainsKey ("run1")) {
				Dconf.user_record ["run1"] = "0";
			}
			label.text = string.Empty + Dconf.user_record ["run1"] + "m / " + Dconf.user_record ["coin1"] + "枚";
		} else if (name == "ResultUserLabelCoin") {
			// While any active mission is at "5" or "-1", the label shows money_before instead of
			// the current money.
			bool flag = false;
			foreach (KeyValuePair<string,Dictionary<string,string>> row in Dconf.active_mission) {
				
				if (row.Value ["status"] == "5" || row.Value ["status"] == "-1") {
					flag = true;
				}
			}
			
			if (flag) {
				label.text = "×" + Dconf.user ["money_before"] + "枚";
			} else {
				label.text = "×" + Dconf.user ["money"] + "枚";
			}

		} else if (name == "ResultUserSpriteIconCoin") {
			// Places the icon at twice the parent label's bounds centre minus 5; for example,
			// centre x 40 gives local x 75.
			float w = parentLabel.CalculateBounds ().center.x;
			LCCSharpPosition.SetLocalPositionX (transform, w * 2 - 5);
		}
		
		
		
		//テキストセット
		if (name == "LabelScore") {
			// The casts truncate, so an addScore of 12.9 shows as 12pt.
			label.text = string.Empty + (int)Dconf.addScore + "pt";
		} else if (name == "LabelRun") {
			label.text = "×" + (int)Dconf.addRun + "m";
		} else if (name == "LabelCoin") {
			label.text = "×" + Dconf.addCoin + "枚";
		} else if (name == "SpriteIconCoin") {
			float w = parentLabel.CalculateBounds ().center.x;
			LCCSharpPosition.SetLocalPositionX (transform, w * 2 - 5);
		} else if (name == "SpriteIconRun") {
			float w = parentLabel.CalculateBounds ().center.x;
			LCCSharpPosition.SetLocalPositionX (transform, w * 2 - 5);
		}

		//テキストなどをページ単位で描画
		if (transform.parent.gameObject.name == "_StateGame" || transform.parent.parent.gameObject.name == "_StateGame") {
			transform.localScale = (Dconf.window != "Result") ? new Vector3 (1f, 1f, 1f) : Vector3.zero;
		}

		//プレイ情報を描画
		if (name == "SpriteHelpPlayInfo") {
			// Help play info is visible only in the Game state.
			transform.localScale = (Dconf.state == "Game") ? new Vector3 (1f, 1f, 1f) : Vector3.zero;
		}

		if (name == "ListBuildTitle") {
			label.text = "ショップ";
		} else if (name == "ListBuildCoin") {
			label.text = Dconf.user ["money"] != null ? Dconf.user ["money"] : "0";
		} else if (name.IndexOf ("ListItemBuild") >= 0) {
			
			// In build rows, the id picks the db_build entry; rows whose id is not a key are left
			// untouched.
			NGUIScrollListItem nguiScrollListItem = transform.parent.gameObject.GetComponent<NGUIScrollListItem> ();
			string id = nguiScrollListItem.id.ToString ();
			string lid = nguiScrollListItem.listID.ToString ();
			
			if (Dconf.db_build.ContainsKey (id)) {
				
				if (name == "ListItemBuildIcon") {
					// Digits are matched anywhere in the listID text and later matches win: listID
					// 3 gives ListIconBallonScore, while listID 12 ends as
					// ListIconBallonAppearance.
					if (lid.IndexOf ("1") >= 0) {
						sprite.spriteName = "ListIconCoinScore";
					}					
					if (lid.IndexOf ("2") >= 0) {
						sprite.spriteName = "ListIconBallonAppearance";
					}					
					if (lid.IndexOf ("3") >= 0) {
						sprite.spriteName = "ListIconBallonScore";
					}					
					if (lid.IndexOf ("4") >= 0) {
						sprite.spriteName = "ListIconBigCoinAppearance";
					}
					if (lid.IndexOf ("5") >= 0) {
						sprite.spriteName = "ListIconBigCoinValue";
					}
				
				} else if (name == "ListItemBuildLabelTitle") {
					
					label.text = string.Empty + Dconf.db_build [id] ["name"];
					
				} else if (name == "ListItemBuildLabelExplanation") {
					
					label.text = string.Empty + Dconf.db_build [id] ["explanation"];
					
				} else if (name == "ListItemBuildButtonMoney") {
					// When id equals nid the buy button and its price hide, and ButtonAction
					// refuses the purchase in the same case.
					if (Dconf.db_build [id] ["id"] == Dconf.db_build [id] ["nid"]) {
						gameObject.SetActive (false);
					}
				} else if (name == "ListItemBuildLabelMoney") {
					
					label.text = string.Empty + Dconf.db_build [id] ["nmoney"];
					
					if (Dconf.db_build [id] ["id"] == Dconf.db_build [id] ["nid"]) {
						gameObject.SetActive (false);
					} 
				} else if (name == "ListItemBuildSliderProgress") {
					
					// The slider moves in steps of 0.2, so level 1 gives 0 and level 6 gives 1.0.
					slider.value = (0.2f) * (int.Parse (Dconf.db_build [id] ["level"]) - 1);
				}
			}
		}
		


		//ミッションのプロフィールをセット
		if (name == "ListMissionTitle") {
			// The cleared count is set by ButtonAction when the mission window opens. When all
			// missions are cleared, the title gets a suffix and turns yellow.
			label.text = "うさミッション (" + Dconf.missionClearCount + " / " + Dconf.db_mission.Count + ")";
			
			if (Dconf.missionClearCount >= Dconf.db_mission.Count) {
				label.text += " ★ 全クリア ★";
				label.color = Color.yellow;
			}
		} else if (name == "ListMissionCoin") {
			label.text = Dconf.user ["money"] != null ? Dconf.user ["money"] : "0";
		} else if (name.IndexOf ("ListItemMission") >= 0) {
			
			NGUIScrollListItem nguiScrollListItem = transform.parent.gameObject.GetComponent<NGUIScrollListItem> ();
			
			// itemIndex is the row's logical index from NGUIScrollListItem and also serves as the
			// mission key.
			string itemIndex = nguiScrollListItem.itemIndex.ToString ();
			
			// Active ids are joined as "|3|12|" so that a search for "|1|" cannot match inside 12.
			string active_mission = "|";
			foreach (KeyValuePair<string,Dictionary<string,string>> row in Dconf.active_mission) {
				active_mission += row.Value ["id"] + "|";
			}

			if (Dconf.user_mission.ContainsKey (itemIndex)) {
				
				if (name == "ListItemMissionLabelTitle") {
					
					// The name shows for an active mission still at status "0" or for a cleared
					// one; the rest show "???".
					if ((Dconf.user_mission [itemIndex] ["status"] == "0" && active_mission.IndexOf ("|" + itemIndex + "|") >= 0) || Dconf.user_mission [itemIndex] ["status"] == "5") {
						label.text = string.Empty + nguiScrollListItem.itemIndex.ToString () + "." + Dconf.db_mission [itemIndex] ["name"];
					} else {
						label.text = string.Empty + nguiScrollListItem.itemIndex.ToString () + ". ???";
					}
					
				} else if (name == "ListItemMissionButtonReward") {
					
					sprite.spriteName = (Dconf.user_mission [itemIndex] ["status"] == "5") ? "ListItemMissionButtonClear" : "ListItemMissionButton2";
					
				} else if (name == "ListItemMissionLabelButton") {
					
					// Active pending missions show their reward, others not yet cleared show
					// "???", and cleared ones show nothing.
					if (Dconf.user_mission [itemIndex] ["status"] == "0" && active_mission.IndexOf ("|" + itemIndex + "|") >= 0) {
						label.text = Dconf.db_mission [itemIndex] ["rmoney"];
					} else if (Dconf.user_mission [itemIndex] ["status"] != "5") {
						label.text = "???";
					} else {
						label.text = string.Empty;
					}
					
				} else if (name == "ListItemMissionSliderProgress") {
					
					// Missions whose ts is "one" show 0 while their status is "0". Others show
					// user tvalue over target, so 3 of 10 gives 0.3.
					if (Dconf.db_mission [itemIndex] ["ts"] == "one" && Dconf.user_mission [itemIndex] ["status"] == "0") {
						slider.value = 0;
					} else {
						slider.value = float.Parse (Dconf.user_mission [itemIndex] ["tvalue"]) / float.Parse (Dconf.db_mission [itemIndex] ["tvalue"]);
					}
					
				}
			}
		}
	}
}
