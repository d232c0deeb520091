/*
 * Drives a named course piece (star, big coin, box, balloon, enemy, ball) through the shared
 * static state in Dconf. Each physics step sets its horizontal speed to Dconf.DebugSpeed, and each
 * frame removes it when the game status drops below 3 or it leaves a window around the player.
 * Trigger contacts are handled in order: range-erase triggers first, then other pieces, then the
 * player. Player contact picks its effect from the name part before '@', adding to score and
 * counters or ending the run.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Objects : MonoBehaviour {
   private string[] nameFields;
   private float PY = 0f;
   private int eIDPrev = 0;
   
    public void Start() {
        // Splitting on '@' gives nameFields[0] as the piece type; a name without '@' yields the
        // whole name, so nameFields always has at least one entry.
        nameFields = this.name.Split("@"[0]);
    }
    
    public void Update() {
        if(Dconf.gameStatus < 3) Destroy(this.gameObject);
        
        // The piece is kept from 1000 units behind the player to 3000 ahead, so a player at x=5000
        // keeps pieces between 4000 and 8000.
        if(this.transform.position.x < Dconf._Player1.transform.position.x - 1000
            || this.transform.position.x > Dconf._Player1.transform.position.x + 3000){
                Destroy(this.gameObject);
        }
 
    }
    
 	public void FixedUpdate () {
 		// Vector3 is a struct, so the velocity is copied, changed and written back; y and z are
 		// left as they are.
 		Vector3 velocity = rigidbody.velocity;
        velocity.x = Dconf.DebugSpeed;
        rigidbody.velocity = velocity;
	}
    
    
    //Detect Collisions between the GameObjects with Colliders attached
    public void OnTriggerEnter (Collider info) {
        if (this.name.IndexOf("RangeErase") >= 0) return; //本体が範囲消去は除くと終了
        
        // Pieces not named Enemy, Ball1 or Box survive a range-erase trigger, and every
        // range-erase contact stops here.
        if (info.gameObject.name.IndexOf("RangeErase") >= 0) {
            if (this.name.IndexOf("Enemy") >= 0 || this.name.IndexOf("Ball1") >= 0  || this.name.IndexOf("Box") >= 0 ) { //範囲消去に雑魚だけ消去
                Destroy(this.gameObject);
            }
            return; //範囲指定ではほかはすべて消えない
        }
        
        if (info.gameObject.name.IndexOf("Star") >= 0 //あたる物によるアクション
            || info.gameObject.name.IndexOf("BigCoin") >= 0
            || info.gameObject.name.IndexOf("Ballon") >= 0
            || info.gameObject.name.IndexOf("Enemy") >= 0
            || info.gameObject.name.IndexOf("Ball1") >= 0
        ) {
            if (this.name.IndexOf("Star") < 0 && this.name.IndexOf("Ballon") < 0) { //本体がスターとバルーン以外の場合(敵の場合は消える)
                Destroy(this.gameObject);
            }
            return;
        }
        
        if (info.gameObject.name == "_Player1") { // プレイヤーに当たった場合
            
            if (nameFields[0].IndexOf("Star") >= 0) { // 星を取った
                AudioManager.AudioFX1("GetCoin1", 1);
                Dconf.nocoinFlag = false; //コインボーナスリセット
                
                if(nameFields[0] == "Star1"){
                    // With coin_scoreup at 3, each Star1 adds 1 + 2*0.2 = 1.4 score; other Star
                    // names only play the sound and reset the flag.
                    Dconf.addScore = Dconf.addScore + (1.0f + (UnityScript.Lang.UnityBuiltins.parseInt(Dconf.user_build["coin_scoreup"])-1)*0.2f);
                    Dconf.addCoin++;
                }
                
                Destroy(this.gameObject);
                
            }else if(nameFields[0].IndexOf("BigCoin1") >= 0) { // 固定BIGコインを取った
                AudioManager.AudioFX1("GetCoin1", 1);
                // With bigcoin_coinup at 3, score and coins each rise by 50 + 2*10 = 70.
                Dconf.addScore = Dconf.addScore + (50 + (UnityScript.Lang.UnityBuiltins.parseInt(Dconf.user_build["bigcoin_coinup"])-1)*10);
                Dconf.addCoin = Dconf.addCoin + (50 + (UnityScript.Lang.UnityBuiltins.parseInt(Dconf.user_build["bigcoin_coinup"])-1)*10);
                Dconf.bigcoin++;
                Destroy(this.gameObject);
            }else if(nameFields[0].IndexOf("Box") >= 0) { // 木箱を取った
                AudioManager.AudioFX1("GetCoin1", 1);
                Dconf.addScore = Dconf.addScore + 5 ;
                Destroy(this.gameObject);
            }else if(nameFields[0].IndexOf("Ballon") >= 0) { // バルーンを取った
                AudioManager.AudioFX1("GetCoin1", 1);
                // With ballon_scoreup at 2, a balloon adds 10 + 1*2 = 12.
                Dconf.addScore = Dconf.addScore + (10 + (UnityScript.Lang.UnityBuiltins.parseInt(Dconf.user_build["ballon_scoreup"])-1)*2);
                Dconf.ballon++;
                Destroy(this.gameObject);
                
            }else if(Dconf.playerActionStatus != "GameOver"){ //通常時にダメージを受ける
                // "Ball" also matches Ball1; the enemy is not destroyed, but the player is
                // stopped.
                if(nameFields[0].IndexOf("Enemy") >= 0 || nameFields[0].IndexOf("Ball") >= 0) {//犬にぶつかった
                    AudioManager.AudioFX1("Damage1", 1);
                    AudioManager.AudioFX1("GameOver1", 1);
                    Dconf.playerActionStatus = "GameOver";
                    Dconf._Player1.rigidbody.velocity = Vector3.zero;
                } 
                
            }
            
        }
    }
}
