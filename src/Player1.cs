/*
 * Drives the player character from game state shared on Dconf. Update runs the speed, score and
 * distance ticks, snaps the body onto one of five vertical lines when it crosses a line's height,
 * and keeps the camera following. FixedUpdate applies a vertical force for each action, picks the
 * animation label, counts frames after game over before calling Dconf.CheckResult, and spawns
 * pickups and obstacles ahead of the player on frame-count timers. Outside active play (state
 * "Game", gameStatus at least 3, helpStatus at least 1) only the idle or result animation is
 * handled. Start must run first so that mc_player1 is set before any label is read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using pumpkin;
using pumpkin.display;
using pumpkin.swf;

[Serializable]
public partial class Player1 : MonoBehaviour {
 /// <summary>
 /// Animation clip of the "_Player1/_Player1Char" object; every label check and gotoAndPlay goes
 /// through it, and it stays null until Start assigns it.
 /// </summary>
 MovieClip mc_player1 ;
Int32 currentFrameID ;
String currentFrameName ;
GameObject piece ;
/// <summary>
/// Spawn schedule keyed by name: "Count" is a running tally of fixed steps taken while not in game
/// over, and every other key holds the Count value at which its spawn fires next.
/// </summary>
Dictionary<String, Int32> frameCount = new Dictionary<String, Int32>();
/// <summary>
/// Time.time of the last score tick; it starts at 0, so the first tick comes once Time.time passes
/// 0.5.
/// </summary>
Single scoreTimer ;
Single runTimer ;
/// <summary>
/// Random row pick reused by each spawn block in turn, so every block overwrites the previous
/// block's value.
/// </summary>
public int createRate = 0;
public float createBuildRate = 0;
/// <summary>
/// Vertical acceleration for FlyDown and DiverUp; set to 300 or -300 when the player leaves the top
/// or bottom line, then ramped on each fixed step.
/// </summary>
public float gravity = 0;
Int32 lineStarID ;
Int32 lineBoxID ;
Int32 lineEnemyID ;
Int32 lineBallID ;
public virtual void Start () {
	// GameObject.Find returns null when the path is missing, so GetComponent would throw here.
	mc_player1 = ((MovieClipBehaviour)GameObject.Find("_Player1/_Player1Char").GetComponent(typeof(MovieClipBehaviour))).movieClip;
}
public virtual void Update () {
	if (Dconf.state != "Game" || Dconf.gameStatus < 3 || Dconf.helpStatus < 1) {
		if (Dconf.window == "Result") {
			// On the result window the player is pinned 400 left of and 210 above the main camera
			// and shown with the "graida" label.
			Dconf._Player1.transform.position = new Vector3(Dconf._CameraMain.position.x - 400, Dconf._CameraMain.position.y + 210, -10);
			if (mc_player1.currentLabel != "graida")
				mc_player1.gotoAndPlay("graida");
		}
		else {
			if (mc_player1.currentLabel != "default")
				mc_player1.gotoAndPlay("default");
		}
		// Labels ending in "_end" restart from their base name: "move_end" has length 8, and
		// Substring(0, 4) gives "move".
		if (mc_player1.currentLabel.IndexOf("_end") >= 0)
			mc_player1.gotoAndPlay(mc_player1.currentLabel.Substring(0, mc_player1.currentLabel.Length - 4));
	}
	else {
		int spinAngle = 20;
		Camera.mainCamera.transform.eulerAngles = new Vector3(Camera.mainCamera.transform.eulerAngles.x, Camera.mainCamera.transform.eulerAngles.y, spinAngle);
		// Speed starts at -800 and grows more negative by 4 per second since DebugSpeedTime: 100 s
		// gives -1200, and 150 s gives -1400, which is clamped to -1300.
		Dconf.DebugSpeed = -800 - (Time.time - Dconf.DebugSpeedTime) * 4;
		if (Dconf.DebugSpeed < -1300)
			Dconf.DebugSpeed = -1300;
		// Each tick is measured from the previous tick, not on a fixed grid, so a late frame
		// pushes all later ticks back.
		if (Time.time - scoreTimer > 0.5f) {
			scoreTimer = Time.time;
			Dconf.addScore++;
		}
		if (Time.time - runTimer > 0.1f) {
			runTimer = Time.time;
			// Adds the negated speed divided by 800 on each 0.1 s tick: a speed of -800 adds 1.0,
			// and -1300 adds 1.625.
			Dconf.addRun += (Dconf.DebugSpeed / 800 * -1.0f);
			if (Dconf.nocoinFlag == true)
				Dconf.addRunNoCoin = Dconf.addRun;
		}
		if (mc_player1.currentLabel.IndexOf("_end") >= 0)
			mc_player1.gotoAndPlay(mc_player1.currentLabel.Substring(0, mc_player1.currentLabel.Length - 4));
		if (Dconf.playerActionStatus != "GameOver")
		{
			if (Dconf.playerLine == 0) {
				if (transform.position.y > 900) {
					transform.position = new Vector3(transform.position.x, 900, transform.position.z);
					Dconf.playerLinePrev = Dconf.playerLine;
					Dconf.playerLine = 1;
					Dconf.playerActionStatus = "FlyDown";
					gravity = 300;
				}
			}
			else if (Dconf.playerLine == 1) {
				if (Dconf.playerLinePrev == 0)
					if (transform.position.y <= 700) {
						transform.position = new Vector3(transform.position.x, 700, transform.position.z);
						rigidbody.velocity = Vector3.zero;
						Dconf.playerLinePrev = Dconf.playerLine;
						Dconf.playerActionStatus = "Default";
					}
				if (Dconf.playerLinePrev == 2)
					if (transform.position.y > 700) {
						transform.position = new Vector3(transform.position.x, 700, transform.position.z);
						rigidbody.velocity = Vector3.zero;
						Dconf.playerLinePrev = Dconf.playerLine;
						Dconf.playerActionStatus = "Default";
					}
			}
			else if (Dconf.playerLine == 2) {
				if (Dconf.playerLinePrev == 1)
					if (transform.position.y <= 500) {
						transform.position = new Vector3(transform.position.x, 500, transform.position.z);
						rigidbody.velocity = Vector3.zero;
						Dconf.playerLinePrev = Dconf.playerLine;
						Dconf.playerActionStatus = "Default";
					}
				if (Dconf.playerLinePrev == 3)
					if (transform.position.y > 500) {
						transform.position = new Vector3(transform.position.x, 500, transform.position.z);
						rigidbody.velocity = Vector3.zero;
						Dconf.playerLinePrev = Dconf.playerLine;
						Dconf.playerActionStatus = "Default";
					}
			}
			else if (Dconf.playerLine == 3) {
				if (Dconf.playerLinePrev == 2)
					if (transform.position.y <= 300) {
						transform.position = new Vector3(transform.position.x, 300, transform.position.z);
						rigidbody.velocity = Vector3.zero;
						Dconf.playerLinePrev = Dconf.playerLine;
						Dconf.playerActionStatus = "Default";
					}
				if (Dconf.playerLinePrev == 4)
					if (transform.position.y > 300) {
						transform.position = new Vector3(transform.position.x, 300, transform.position.z);
						rigidbody.velocity = Vector3.zero;
						Dconf.playerLinePrev = Dconf.playerLine;
						Dconf.playerActionStatus = "Default";
					}
			}
			else if (Dconf.playerLine == 4) {
				if (transform.position.y < 80) {
					transform.position = new Vector3(transform.position.x, 80, transform.position.z);
					rigidbody.velocity = Vector3.zero;
					Dconf.playerLinePrev = Dconf.playerLine;
					Dconf.playerLine = 3;
					Dconf.playerActionStatus = "DiverUp";
					gravity = -300;
				}
			}
		}
		// The camera keeps its z and sits 310 ahead of and 70 below the player; the second
		// assignment reads the x just written by the first.
		Camera.main.transform.position = new Vector3(transform.position.x + 310, Camera.main.transform.position.y, Camera.main.transform.position.z);
		Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, transform.position.y - 70, Camera.main.transform.position.z);
	}
}
public virtual void FixedUpdate () {
	// Same gate as in Update, so physics, game-over counting and spawning all pause outside active
	// play.
	if (Dconf.state != "Game" || Dconf.gameStatus < 3 || Dconf.helpStatus < 1)
		return ;
	// Fixed steps are counted after GameOver; past 80, the result check runs and gameStatus 0
	// makes the gate above skip further steps.
	if (Dconf.playerActionStatus == "GameOver" && Dconf.gameStatus >= 3)
		Dconf.gameOverFrameCount ++;
	if (Dconf.playerActionStatus == "GameOver" && Dconf.gameStatus >= 3 && Dconf.gameOverFrameCount > 80) {
		Dconf.CheckResult();
		Dconf.gameStatus = 0;
	}
	// Each action applies its own acceleration, and the label check keeps the animation from
	// restarting on every step.
	if (Dconf.playerActionStatus == "Jump") {
		rigidbody.AddForce(new Vector3(0, 6000, 0), ForceMode.Acceleration);
		if (mc_player1.currentLabel != "move2")
			mc_player1.gotoAndPlay("move2");
	}
	else if (Dconf.playerActionStatus == "Down") {
		rigidbody.AddForce(new Vector3(0, -6000, 0), ForceMode.Acceleration);
		if (mc_player1.currentLabel != "graida")
			mc_player1.gotoAndPlay("graida");
	}
	else if (Dconf.playerActionStatus == "FlyUp") {
		rigidbody.AddForce(new Vector3(0, 6000, 0), ForceMode.Acceleration);
		if (rigidbody.velocity.y > 300)
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, 300, rigidbody.velocity.z);
		if (mc_player1.currentLabel != "move2")
			mc_player1.gotoAndPlay("move2");
	}
	else if (Dconf.playerActionStatus == "FlyDown") {
		// From 300, gravity steps down by 100 to 0 and then by 40 to -1000, which it reaches after
		// 25 more steps and then holds. Upward speed is capped at 150.
		if (gravity > 0)
			gravity -= 100;
		else if (gravity > -1000)
			gravity -= 40;
		if (rigidbody.velocity.y > 150)
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, 150, rigidbody.velocity.z);
		rigidbody.AddForce(new Vector3(0, gravity, 0), ForceMode.Acceleration);
		if (transform.position.y < 910)
			if (mc_player1.currentLabel != "graida")
				mc_player1.gotoAndPlay("graida");
	}
	else if (Dconf.playerActionStatus == "DiverDown") {
		rigidbody.AddForce(new Vector3(0, -6000, 0), ForceMode.Acceleration);
		if (rigidbody.velocity.y < -300)
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, -300, rigidbody.velocity.z);
		if (mc_player1.currentLabel != "upflydown")
			mc_player1.gotoAndPlay("upflydown");
	}
	else if (Dconf.playerActionStatus == "DiverUp") {
		// From -300, gravity rises by 50 to 0 in 6 steps, then by 40 to 1000 in 25 steps and
		// holds.
		if (gravity < 0)
			gravity += 50;
		else if (gravity < 1000)
			gravity += 40;
		rigidbody.AddForce(new Vector3(0, gravity, 0), ForceMode.Acceleration);
		if (mc_player1.currentLabel != "upfly")
			mc_player1.gotoAndPlay("upfly");
	}
	else if (Dconf.playerActionStatus == "GameOver") {
		rigidbody.AddForce(new Vector3(0, -800, 0), ForceMode.Acceleration);
		if (mc_player1.currentLabel != "fall_damage")
			mc_player1.gotoAndPlay("fall_damage");
	}
	else if (Dconf.playerActionStatus == "Default" && mc_player1.currentLabel != "move") {
		mc_player1.gotoAndPlay("move");
	}
	if (Dconf.playerActionStatus != "GameOver")
	{
		// Keys are seeded on first use: integer Random.Range excludes its maximum, so first spawns
		// land on steps 10 to 99, or 10 to 499 for BigCoin1.
		if (!frameCount.ContainsKey("Count"))
			frameCount["Count"] = 0;
		if (!frameCount.ContainsKey("Score"))
			frameCount["Score"] = 0;
		if (!frameCount.ContainsKey("Star1"))
			frameCount["Star1"] = UnityEngine.Random.Range(10, 100);
		if (!frameCount.ContainsKey("Star2"))
			frameCount["Star2"] = UnityEngine.Random.Range(10, 100);
		if (!frameCount.ContainsKey("Ballon1"))
			frameCount["Ballon1"] = UnityEngine.Random.Range(10, 100);
		if (!frameCount.ContainsKey("Enemy1"))
			frameCount["Enemy1"] = UnityEngine.Random.Range(10, 100);
		if (!frameCount.ContainsKey("Box1"))
			frameCount["Box1"] = UnityEngine.Random.Range(10, 100);
		if (!frameCount.ContainsKey("Ball1"))
			frameCount["Ball1"] = UnityEngine.Random.Range(10, 100);
		if (!frameCount.ContainsKey("Ball2"))
			frameCount["Ball2"] = UnityEngine.Random.Range(10, 100);
		if (!frameCount.ContainsKey("Ball3"))
			frameCount["Ball3"] = UnityEngine.Random.Range(10, 100);
		if (!frameCount.ContainsKey("BigCoin1"))
			frameCount["BigCoin1"] = UnityEngine.Random.Range(10, 500);
		frameCount["Count"]++;
		if (frameCount["Count"] >= frameCount["Star1"]) {
			// The next star or balloon group comes 80 to 119 steps later.
			frameCount["Star1"] = frameCount["Count"] + UnityEngine.Random.Range(80, 120);
			createRate = UnityEngine.Random.Range(0, 3);
			// The balloon chance in percent is RoundToInt(12.5 + (ballon_appeup - 1) * 0.25).
			// Level 1 gives RoundToInt(12.5) = 12, since halves round to even, and level 5 gives
			// 13.5, which rounds to 14.
			createBuildRate = (float.Parse(Dconf.user_build["ballon_appeup"]) - 1) * 0.25f;
			if (UnityEngine.Random.Range(0f, 100f) <= UnityEngine.Mathf.RoundToInt(12.5f + createBuildRate)) {
				// Six balloons start 1200 ahead, 170 apart along heights 830 to 945. The last name
				// field is 1 or 2 times 90, so it is 90 or 180.
				piece = (GameObject) Instantiate(Resources.Load("Object/Ballon1"), new Vector3(transform.position.x + 1200, 830, -10), Quaternion.Euler(0, 0, 200));
				piece.name = "Ballon1@" + "-250" + "@0@" + UnityEngine.Random.Range(0.6f, 1.2f) + "@" + (UnityEngine.Random.Range(1, 3) * 90);
				piece = (GameObject) Instantiate(Resources.Load("Object/Ballon1"), new Vector3(transform.position.x + 1200 + 170, 890, -10), Quaternion.Euler(0, 0, 200));
				piece.name = "Ballon1@" + "-250" + "@0@" + UnityEngine.Random.Range(0.6f, 1.2f) + "@" + (UnityEngine.Random.Range(1, 3) * 90);
				piece = (GameObject) Instantiate(Resources.Load("Object/Ballon1"), new Vector3(transform.position.x + 1200 + 340, 930, -10), Quaternion.Euler(0, 0, 200));
				piece.name = "Ballon1@" + "-250" + "@0@" + UnityEngine.Random.Range(0.6f, 1.2f) + "@" + (UnityEngine.Random.Range(1, 3) * 90);
				piece = (GameObject) Instantiate(Resources.Load("Object/Ballon1"), new Vector3(transform.position.x + 1200 + 510, 945, -10), Quaternion.Euler(0, 0, 200));
				piece.name = "Ballon1@" + "-250" + "@0@" + UnityEngine.Random.Range(0.6f, 1.2f) + "@" + (UnityEngine.Random.Range(1, 3) * 90);
				piece = (GameObject) Instantiate(Resources.Load("Object/Ballon1"), new Vector3(transform.position.x + 1200 + 680, 940, -10), Quaternion.Euler(0, 0, 200));
				piece.name = "Ballon1@" + "-250" + "@0@" + UnityEngine.Random.Range(0.6f, 1.2f) + "@" + (UnityEngine.Random.Range(1, 3) * 90);
				piece = (GameObject) Instantiate(Resources.Load("Object/Ballon1"), new Vector3(transform.position.x + 1200 + 850, 915, -10), Quaternion.Euler(0, 0, 200));
				piece.name = "Ballon1@" + "-250" + "@0@" + UnityEngine.Random.Range(0.6f, 1.2f) + "@" + (UnityEngine.Random.Range(1, 3) * 90);
				//풍선 사이 일괄지우기 넓은거
				piece = (GameObject) Instantiate(Resources.Load("Object/RangeErase2"), new Vector3(transform.position.x + 1700, 930, -10), Quaternion.Euler(0, 0, 180));
				piece.name = "RangeErase2@" + "-250" + "@0@" + UnityEngine.Random.Range(0.6f, 1.2f) + "@" + (UnityEngine.Random.Range(1, 3) * 90);
				piece = (GameObject) Instantiate(Resources.Load("Object/RangeErase3"), new Vector3(transform.position.x + 2650, 930, -10), Quaternion.Euler(0, 0, 180));
				piece.name = "RangeErase3@" + "-250" + "@0@" + UnityEngine.Random.Range(0.6f, 1.2f) + "@" + (UnityEngine.Random.Range(1, 3) * 90);
			}
			else {
				//별 생성
				for (int i = 0; i < 10; i++) {
					// Random.Range(0, 3) yields 0 to 2, so one row is always chosen: ten stars 100
					// apart, from 1200 ahead, at height 340, 540 or 740.
					if (createRate == 0) {
						piece = (GameObject) Instantiate(Resources.Load("Object/Star1"), new Vector3(transform.position.x + 1200 + (i * 100), 340, -10), Quaternion.identity);
						piece.name = "Star1@" + "-250" + "@0@" + UnityEngine.Random.Range(0.6f, 1.2f) + "@" + (UnityEngine.Random.Range(1, 3) * 90);
					}
					else if (createRate == 1) {
						piece = (GameObject) Instantiate(Resources.Load("Object/Star1"), new Vector3(transform.position.x + 1200 + (i * 100), 540, -10), Quaternion.identity);
						piece.name = "Star1@" + "-250" + "@0@" + UnityEngine.Random.Range(0.6f, 1.2f) + "@" + (UnityEngine.Random.Range(1, 3) * 90);
					}
					else if (createRate == 2) {
						piece = (GameObject) Instantiate(Resources.Load("Object/Star1"), new Vector3(transform.position.x + 1200 + (i * 100), 740, -10), Quaternion.identity);
						piece.name = "Star1@" + "-250" + "@0@" + UnityEngine.Random.Range(0.6f, 1.2f) + "@" + (UnityEngine.Random.Range(1, 3) * 90);
					}
				}
				// The erase object sits 1650 ahead and 60 below the star row, at 280 plus
				// createRate times 200.
				piece = (GameObject) Instantiate(Resources.Load("Object/RangeErase1"), new Vector3(transform.position.x + 1650, 280 + (createRate * 200), -10), Quaternion.Euler(0, 0, 180));
				piece.name = "RangeErase1@" + "-250" + "@0@" + UnityEngine.Random.Range(0.6f, 1.2f) + "@" + (UnityEngine.Random.Range(1, 3) * 90);
			}
			// Records the row used by the last star group; it is written even when balloons were
			// spawned.
			lineStarID = createRate;
		}
		if (frameCount["Count"] >= frameCount["BigCoin1"]) {
			// The big-coin gap is 300 to 499 steps plus 500 times (1 - (bigcoin_appeup - 1) *
			// 0.2). Level 1 gives 800 to 999 and level 3 gives 600 to 799; the int cast truncates
			// any fraction.
			createBuildRate = 1 - (float.Parse(Dconf.user_build["bigcoin_appeup"]) - 1) * 0.2f;
			frameCount["BigCoin1"] = (Int32) (frameCount["Count"] + UnityEngine.Random.Range(300, 500) + 500 * createBuildRate);
			createRate = UnityEngine.Random.Range(0, 4);
			// createRate is drawn here, but the coin height stays fixed at 240.
			piece = (GameObject) Instantiate(Resources.Load("Object/BigCoin1"), new Vector3(transform.position.x + UnityEngine.Random.Range(1200, 1800), 240, -10), Quaternion.Euler(0, 0, 20));
			piece.name = "BigCoin1@" + "-350" + "@0@" + UnityEngine.Random.Range(0.6f, 1.2f) + "@" + (UnityEngine.Random.Range(1, 3) * 90);
		}
		if (frameCount["Count"] >= frameCount["Ball1"]) {
			// Ball1 comes every 50 to 99 steps, 1200 to 1799 ahead, on one of four rows at 240,
			// 440, 640 or 840.
			frameCount["Ball1"] = frameCount["Count"] + UnityEngine.Random.Range(50, 100);
			createRate = UnityEngine.Random.Range(0, 4);
			piece = (GameObject) Instantiate(Resources.Load("Object/Ball1"), new Vector3(transform.position.x + UnityEngine.Random.Range(1200, 1800), 240 + (createRate * 200), -10), Quaternion.Euler(0, 0, 200));
			piece.name = "Ball1@" + "-250" + "@0@" + UnityEngine.Random.Range(0.6f, 1.2f) + "@" + (UnityEngine.Random.Range(1, 3) * 90);
		}
		if (frameCount["Count"] >= frameCount["Enemy1"]) {
			// Enemy1 uses the same rows as Ball1 but a longer gap of 100 to 199 steps.
			frameCount["Enemy1"] = frameCount["Count"] + UnityEngine.Random.Range(100, 200);
			createRate = UnityEngine.Random.Range(0, 4);
			piece = (GameObject) Instantiate(Resources.Load("Object/Enemy1"), new Vector3(transform.position.x + UnityEngine.Random.Range(1200, 1800), 240 + (createRate * 200), -10), Quaternion.Euler(0, 0, 200));
			piece.name = "Enemy1@" + "-350" + "@0@" + UnityEngine.Random.Range(0.6f, 1.2f) + "@" + (UnityEngine.Random.Range(1, 3) * 90);
		}
	}
}
public virtual void Main () {
}
}
