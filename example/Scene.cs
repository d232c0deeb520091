// The host's part, as Unity's player does it from the game's scene file: builds the objects the scripts
// look up by name and the prefabs Resources.Load asks for.
using pumpkin.swf;
using UnityEngine;

public static class Scene
{
	public static void Build ()
	{
		// Dconf's Start finds the roots, the player and the camera by name. It runs only on the
		// first frame, so they may be built after it.
		Node ("Dconf", null).AddComponent<Dconf> ();

		GameObject ui = Node ("UI Root", null);
		GameObject home = Node ("_StateHome", ui);
		// Several button names repeat under other roots. GameObject.Find returns the first active
		// match, and a path such as "_WindowResult/ButtonStateGame" tells them apart.
		foreach (string button in new[] { "ButtonStateGame", "ButtonWindowMission", "ButtonWindowBuild", "ButtonWindowHelp", "ButtonSound",
			"ButtonStateMoreGame", "ButtonStateRecommendGame", "ButtonRanking" })
			Button (home, button);
		GameObject.Find ("ButtonSound").AddComponent<UISprite> ().spriteName = "ButtonSoundOn";

		GameObject game = Node ("_StateGame", ui);
		Widget<UILabel> (game, "LabelScore");
		Widget<UILabel> (game, "LabelRun");
		// The coin icon is built as a child of the coin label.
		Widget<UISprite> (Widget<UILabel> (game, "LabelCoin"), "SpriteIconCoin");
		Button (game, "ButtonWindowPause");
		Button (game, "ButtonWindowHelp");

		GameObject pause = Node ("_WindowPause", ui);
		Button (pause, "ButtonCloseWindowPause");
		Button (pause, "ButtonStateHome");

		GameObject help = Node ("_WindowHelp", ui);
		Widget<UISprite> (help, "SpriteHelpPlayInfo");
		Button (help, "ButtonCloseWindowHelp");

		// Registered before any scroll exists, so Resources.Load can find it.
		Prefab ("List/List").AddComponent<UIWrapContent> ();
		GameObject mission = Node ("_WindowMission", ui);
		Widget<UILabel> (mission, "ListMissionTitle");
		Widget<UILabel> (mission, "ListMissionCoin");
		Button (mission, "ButtonCloseWindow");
		Scroll (mission, Row ("ListItemMission", "ListItemMissionLabelTitle", "ListItemMissionButtonReward", "ListItemMissionLabelButton", "ListItemMissionSliderProgress"));

		GameObject build = Node ("_WindowBuild", ui);
		Widget<UILabel> (build, "ListBuildTitle");
		Widget<UILabel> (build, "ListBuildCoin");
		Button (build, "ButtonCloseWindow");
		GameObject buildRow = Row ("ListItemBuild", "ListItemBuildIcon", "ListItemBuildLabelTitle", "ListItemBuildLabelExplanation", "ListItemBuildLabelMoney", "ListItemBuildSliderProgress");
		// Button returns the new object, so the money button gets NGUIAll as well as its
		// ButtonAction.
		Button (buildRow, "ListItemBuildButtonMoney").AddComponent<NGUIAll> ();
		Scroll (build, buildRow);

		GameObject result = Node ("_WindowResult", ui);
		foreach (string label in new[] { "ResultLabelScore", "ResultLabelDistance", "ResultLabelCoin", "ResultLabelBestScore", "ResultLabelBestDistance", "LableResultMissionTitle" })
			Widget<UILabel> (result, label);
		for (int i = 1; i <= 3; i++) {
			Widget<UILabel> (result, "ResultMission" + i + "TextTitle");
			Widget<UILabel> (result, "ResultMission" + i + "TextReward");
			Widget<UISlider> (result, "ResultMission" + i + "Progress");
		}
		Widget<UISprite> (Widget<UILabel> (result, "ResultUserLabelCoin"), "ResultUserSpriteIconCoin");
		foreach (string button in new[] { "ButtonStateGame", "ButtonStateHome", "ButtonTwitter", "ButtonRanking" })
			Button (result, button);

		GameObject popup = Node ("_PopupComplete", ui);
		Widget<UILabel> (popup, "LabelCompleteMessage");
		Button (popup, "ButtonPopupComplete");

		GameObject player = Node ("_Player1", null);
		// Height 500 is the height of lane 2 in Dconf, where every run starts.
		player.transform.position = new Vector3 (0, 500, 0);
		player.AddComponent<Rigidbody> ();
		player.AddComponent<Collider> ().size = new Vector3 (100, 150, 100);
		Node ("_Player1Char", player).AddComponent<MovieClipBehaviour> ();
		player.AddComponent<Player1> ();
		Node ("SwipeManager", null).AddComponent<SwipeManager> ();
		Node ("_CameraMain", null).AddComponent<Camera> ().transform.position = new Vector3 (310, 430, -1000);
		GameObject background = Node ("BG", null);
		background.AddComponent<Renderer> ();
		background.AddComponent<TextureMoveBG> ();
		GameObject rope = Node ("Rope", null);
		rope.AddComponent<Renderer> ();
		rope.AddComponent<TextureMoveRope> ();
		GameObject audio = Node ("_AudioManager", null);
		audio.AddComponent<AudioSource> ();
		audio.AddComponent<AudioManager> ();
		GameObject connect = Node ("JSUseExample", null);
		connect.AddComponent<JSUseExample> ();
		connect.AddComponent<PlayerService> ();
		Node ("ServiceManager", null).AddComponent<ServiceManager> ();

		Piece ("Star1", 60, 60);
		Piece ("Ballon1", 80, 80);
		Piece ("BigCoin1", 100, 100);
		Piece ("Ball1", 80, 80);
		Piece ("Enemy1", 100, 100);
		Piece ("RangeErase1", 1000, 100);
		Piece ("RangeErase2", 1200, 200);
		Piece ("RangeErase3", 600, 200);
	}

	static GameObject Node (string name, GameObject parent)
	{
		GameObject go = new GameObject (name);
		// Without keeping world position, a child sits at its parent's origin.
		if (parent != null) go.transform.SetParent (parent.transform, false);
		return go;
	}

	static GameObject Widget<T> (GameObject parent, string name) where T : Component, new()
	{
		GameObject go = Node (name, parent);
		go.AddComponent<T> ();
		go.AddComponent<NGUIAll> ();
		return go;
	}

	static GameObject Button (GameObject parent, string name)
	{
		GameObject go = Node (name, parent);
		go.AddComponent<ButtonAction> ();
		return go;
	}

	static GameObject Prefab (string path)
	{
		// The object is named after the part of the path that follows the first slash, so
		// "Object/Star1" gives "Star1".
		GameObject go = new GameObject (path.Substring (path.IndexOf ('/') + 1));
		// From here on, the prefab and everything added below it count as assets. Their scripts
		// are neither awakened nor run, and Find never returns them.
		Resources.Register (path, go);
		return go;
	}

	static void Piece (string name, float width, float height)
	{
		GameObject go = Prefab ("Object/" + name);
		go.AddComponent<Objects> ();
		go.AddComponent<Rigidbody> ();
		// Depth is fixed at 100 for every piece; width and height vary.
		go.AddComponent<Collider> ().size = new Vector3 (width, height, 100);
	}

	// A list row prefab: widgets named ...Label... are labels, ...Slider... sliders, the rest sprites.
	static GameObject Row (string name, params string[] widgets)
	{
		GameObject row = Prefab ("List/" + name);
		row.AddComponent<NGUIScrollListItem> ();
		foreach (string widget in widgets) {
			// Label is tested first, so a name holding both words becomes a label.
			// "ListItemMissionButtonReward" becomes a sprite.
			if (widget.Contains ("Label")) Widget<UILabel> (row, widget);
			else if (widget.Contains ("Slider")) Widget<UISlider> (row, widget);
			else Widget<UISprite> (row, widget);
		}
		return row;
	}

	static void Scroll (GameObject window, GameObject rowPrefab)
	{
		// Scripts rely on this layout: NGUIScroll holding ScrollContents holding List.
		GameObject scroll = Node ("NGUIScroll", window);
		GameObject contents = Node ("ScrollContents", scroll);
		contents.AddComponent<UIPanel> ().baseClipRegion = new Vector4 (0, 0, 600, 400);
		GameObject list = Node ("List", contents);
		list.AddComponent<UIWrapContent> ();
		NGUIScroll nguiScroll = scroll.AddComponent<NGUIScroll> ();
		nguiScroll._ScrollContents = contents;
		nguiScroll._ScrollContentsList = list;
		nguiScroll._ScrollContentsListItem = rowPrefab;
	}
}
