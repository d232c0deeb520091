using UnityEngine;

/// <summary>
/// Takes each service flag that the buttons set, clears it and calls its service: the ad banner,
/// the recommended-games icon and walls, the screenshot share and the leaderboard.
/// </summary>
public class ServiceManager : MonoBehaviour
{
	void Update ()
	{
		if (Take (ref Dconf.admobBannerShowFlag)) AdBanner.Show ();
		if (Take (ref Dconf.admobBannerHideFlag)) AdBanner.Hide ();
		if (Take (ref Dconf.gamefeatIconShowFlag)) GameFeat.ShowIcon ();
		if (Take (ref Dconf.gamefeatIconHideFlag)) GameFeat.HideIcon ();
		if (Take (ref Dconf.gamefeatWallShowFlag)) GameFeat.ShowWall ();
		if (Take (ref Dconf.applipromotiontWallShowFlag)) AppliPromotion.ShowWall ();
		if (Take (ref Dconf.twitterShareSchreenShotFlag)) ScreenShotShare.Share ("スコア " + Dconf.score + "pt");
		if (Take (ref Dconf.leaderBoardConnectFlag)) LeaderBoard.Connect ();
		if (Take (ref Dconf.leaderBoardReportFlag)) LeaderBoard.ReportScore (Dconf.user_record.ContainsKey ("score1") ? long.Parse (Dconf.user_record ["score1"]) : 0);
		if (Take (ref Dconf.leaderBoardShowIDFlag)) LeaderBoard.Show ();
	}

	// True once for a flag that is set, which it clears.
	private static bool Take (ref bool flag)
	{
		bool wasSet = flag;
		flag = false;
		return wasSet;
	}
}
