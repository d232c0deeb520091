using UnityEngine;

[System.Serializable]
public class JSUseExample : MonoBehaviour {

	public void OnGUI() {
		if (GUI.Button(new Rect(10,70,200,70), "Connect")) {
			// A component on this GameObject needs a method with exactly this name to receive it.
			gameObject.SendMessage("ConnectToPlaySertivce");
		}
	}
	/**
	 * Method is called by API
	 * when PlayerService connection success
	*/
	public void PlayerConnectd() {
		Debug.Log("Player Connected Event received");
	}
	/**
	 * Method is called by API
	 * when PlayerService connection fall
	*/
	public void PlayerDisconected() {
		Debug.Log("Player Disconected Event received");
	}
		
}
