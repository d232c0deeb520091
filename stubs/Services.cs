// Plain stand-ins for the outside services the game calls: the player (sign-in) service, the ad banner,
// the two recommended-games walls and icon, the screenshot share and the leaderboard. None is reached;
// each prints what it was asked, with its values.
using UnityEngine;

/// <summary>The player service on the object that asks it: answers ConnectToPlaySertivce with
/// PlayerConnectd, or with PlayerDisconected while it is set offline.</summary>
public class PlayerService : MonoBehaviour
{
	public bool offline;

	void ConnectToPlaySertivce ()
	{
		Debug.Log ("PlayerService: connect" + (offline ? " (offline)" : string.Empty));
		gameObject.SendMessage (offline ? "PlayerDisconected" : "PlayerConnectd");
	}
}

public static class AdBanner
{
	public static void Show () { Debug.Log ("AdBanner: show"); }
	public static void Hide () { Debug.Log ("AdBanner: hide"); }
}

public static class GameFeat
{
	public static void ShowIcon () { Debug.Log ("GameFeat: show icon"); }
	public static void HideIcon () { Debug.Log ("GameFeat: hide icon"); }
	public static void ShowWall () { Debug.Log ("GameFeat: show wall"); }
}

public static class AppliPromotion
{
	public static void ShowWall () { Debug.Log ("AppliPromotion: show wall"); }
}

public static class ScreenShotShare
{
	public static void Share (string text) { Debug.Log ("ScreenShotShare: screenshot with \"" + text + "\""); }
}

public static class LeaderBoard
{
	public static void Connect () { Debug.Log ("LeaderBoard: connect"); }
	public static void ReportScore (long score) { Debug.Log ("LeaderBoard: report score " + score); }
	public static void Show () { Debug.Log ("LeaderBoard: show"); }
}
