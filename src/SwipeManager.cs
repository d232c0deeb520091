using System;
using UnityEngine;

[System.Serializable]
public class SwipeManager : MonoBehaviour {
	private Vector3 swipeStart;
	private Vector3 swipeStay;
	private Vector3 swipeEnd;
	private float screenScale;


	// Use this for initialization
	public void Start () {
		// Scales the drag threshold to screen height: 1280 pixels gives screenScale 2, so
		// 20*screenScale is 40.
		screenScale=Screen.height/640f;
	}
	
	// Update is called once per frame
	public void Update () {
		if( Dconf.state=="Game" ){
			if( Dconf.gameStatus>=3 ) {
				if ( Dconf.playerActionStatus!="GameOver") {
					if (Input.GetButtonDown("Fire1")) {
						Dconf.swipeFlag=true;
						swipeStart=Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
					}
					if ( Dconf.swipeFlag==true) {
						if(Input.GetButton("Fire1")) {
							swipeStay=Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
						}
					}
					if (Input.GetButtonUp("Fire1"))  {
						Dconf.swipeFlag=false;
						swipeEnd=Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
					}
					// After a lane change, restart the drag from here so another move needs a new
					// full threshold.
					if (Dconf.playerLine!=Dconf.playerLinePrev) swipeStart.y=swipeStay.y; //hanya swipe satu level 
					// Lane 0 is the top and 4 the bottom; a move waits until playerLine equals
					// playerLinePrev again.
					if ( Dconf.swipeFlag==true && (swipeStay.y-swipeStart.y)>20*screenScale && Dconf.playerLine==Dconf.playerLinePrev) { //jump
						Dconf.playerLine--; //naik 1 level
						if (Dconf.playerLine<0) Dconf.playerLine=0; //cor ifnya
						Dconf.playerActionStatus="Jump";
						if (Dconf.playerLine==0) Dconf.playerActionStatus="FlyUp";
					} else if ( Dconf.swipeFlag==true && (swipeStart.y-swipeStay.y)>20*screenScale && Dconf.playerLine==Dconf.playerLinePrev) { //down
						Dconf.playerLine++; //turun 1 level
						if (Dconf.playerLine>4) Dconf.playerLine=4; //cor ifnya
						Dconf.playerActionStatus="Down";
						if (Dconf.playerLine==4) Dconf.playerActionStatus="DiverDown";
					}
				}
			}
		}
	}
}
