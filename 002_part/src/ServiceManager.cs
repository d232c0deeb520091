using UnityEngine;

/// <summary>
/// Takes each service flag that the buttons set, clears it and calls its service: the ad banner,
/// the recommended-games icon and walls, the screenshot share and the leaderboard.
/// </summary>
public class ServiceManager : MonoBehaviour
{
	void Update ()
	{
		if (Dconf.admobBannerShowFlag) {
			Dconf.admobBannerShowFlag = false;
			AdBanner.Show ();
		}
		if (Dconf.admobBannerHideFlag) {
			Dconf.admobBannerHideFlag = false;
			AdBanner.Hide ();
		}
		if (Dconf.gamefeatIconShowFlag) {
			Dconf.gamefeatIconShowFlag = false;
			GameFeat.ShowIcon ();
		}
		if (Dconf.gamefeatIconHideFlag) {
			Dconf.gamefeatIconHideFlag = false;
			GameFeat.HideIcon ();
		}
		if (Dconf.gamefeatWallShowFlag) {
			Dconf.gamefeatWallShowFlag = false;
			GameFeat.ShowWall ();
		}
		if (Dconf.applipromotiontWallShowFlag) {
			Dconf.applipromotiontWallShowFlag = false;
			AppliPromotion.ShowWall ();
		}
		if (Dconf.twitterShareSchreenShotFlag) {
			Dconf.twitterShareSchreenShotFlag = false;
			ScreenShotShare.Share ("スコア " + Dconf.score + "pt");
		}
		if (Dconf.leaderBoardConnectFlag) {
			Dconf.leaderBoardConnectFlag = false;
			LeaderBoard.Connect ();
		}
		if (Dconf.leaderBoardReportFlag) {
			Dconf.leaderBoardReportFlag = false;
			LeaderBoard.ReportScore (Dconf.user_record.ContainsKey ("score1") ? long.Parse (Dconf.user_record ["score1"]) : 0);
		}
		if (Dconf.leaderBoardShowIDFlag) {
			Dconf.leaderBoardShowIDFlag = false;
			LeaderBoard.Show ();
		}
	}
}
