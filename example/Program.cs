// The start: it does the host's part for the game's scripts. It builds each scene from the real scripts
// as the scene files would (sprites are blank placeholders), runs the engine's frames, turns the commands
// read from standard input into the player's taps and hits, and after each prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene into plain objects, keeps the top-level ones in roots for printing, and turns
/// each command into one tap, hit or wait that is followed by one engine frame.
/// </summary>
public static class Program {
	/// <summary>
	/// Holds the top-level objects that Make created for the current scene, in creation order.
	/// Print walks only these. The list is emptied as each scene builds, and prefabs are never
	/// added to it.
	/// </summary>
	static List<GameObject> roots = new List<GameObject> ();

	/// <summary>
	/// Echoes each line read from standard input with "&gt; " before it, then runs it. The loop
	/// stops at the end of input.
	/// </summary>
	public static void Main () {
		Open ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine ("> " + line);
			Command (line);
		}
	}

	// the game starts on the main menu
	public static void Open () {
		// Index 0 is the menu and indexes 1 to 30 are level1 to level30, so a level's scene index
		// equals its number: level7 sits at index 7.
		Application.scenes = new[] { "mainmenu" }.Concat (Enumerable.Range (1, 30).Select (n => "level" + n)).ToList ();
		// Application.Load calls this from inside Engine.Step after clearing every object. Any
		// scene other than the menu gets the same level layout.
		Application.buildScene = name => {
			roots.Clear ();
			if (name == "mainmenu")
				BuildMenu ();
			else
				BuildLevel ();
		};
		// LoadLevel only marks the scene as pending. The Step after it loads the scene and starts
		// its scripts, so Print has something to show.
		Application.LoadLevel ("mainmenu");
		Engine.Step (Engine.frame);
		Print ();
	}

	public static void Command (string line) {
		// The verb is the leading words up to the first word that starts with a digit, and the
		// rest are read as numbers, with -1 for a word that does not parse. For example, "unlock
		// level 3" gives the verb "unlock level", n = [3] and the key "unlock level 1". "select 2
		// 4" gives n = [2, 4].
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = string.Join (" ", words.TakeWhile (word => !char.IsDigit (word [0])));
		float[] n = words.Skip (verb.Split (' ', StringSplitOptions.RemoveEmptyEntries).Length)
			.Select (word => float.TryParse (word, NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : -1).ToArray ();
		SceneConrtoller level = UnityEngine.Object.FindObjectOfType<SceneConrtoller> ();
		GameObject rider = GameObject.Find ("rider");
		// Uses the first number, so "select 2 4" looks for levelSelectMenu2. With no numbers it
		// looks for levelSelectMenu0, which is never built.
		GameObject select = GameObject.Find ("levelSelectMenu" + n.FirstOrDefault ());
		bool done;
		// The key joins the verb with the count of numbers, so a known verb given the wrong count
		// of numbers ends up as an unknown command.
		switch (verb + " " + n.Length) {
		case "bike 1":
		case "chapter 1":
		case "level 1":
			// Adds "s" to the verb to name the list, so "level 3" taps the third child of
			// "levels".
			done = Tap (Item (verb + "s", (int)n [0]));
			break;
		case "unlock bike 1":
		case "unlock level 1":
			// words[1] is "bike" or "level", and the tap goes to the item's child named "unlock".
			done = Tap (Item (words [1] + "s", (int)n [0], "unlock"));
			break;
		case "select 2":
			if (done = select != null)
				select.GetComponent<LevelSelectMenu> ().selectLevel ((int)n [1]);
			break;
		case "go 0":
			if (done = level != null)
				level.startTimer ();
			break;
		case "finish 0":
			if (done = level != null)
				level.showGameOver (false);
			break;
		case "crash 0":
			if (done = rider != null) {
				GameObject ground = GameObject.Find ("ground");
				rider.SendMessage ("OnTriggerEnter2D", ground.GetComponent<Collider2D> ());
				// the rider's collider is solid now, so it hits the ground
				if (!rider.GetComponent<BoxCollider2D> ().isTrigger)
					rider.SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = ground });
			}
			break;
		case "wait 1":
			Engine.Run (n [0] - Engine.frame);
			done = true;
			break;
		case "pause 0":
		case "resume 0":
		case "repeat 0":
		case "next 0":
		case "menu 0":
		case "share 0":
			// The verb is the name of the object tapped: "pause" is a Toggle and the rest are
			// Buttons. GameObject.Find only sees active objects, so a hidden "next" is reported as
			// not on the screen.
			done = Tap (GameObject.Find (verb));
			break;
		default:
			Console.WriteLine ("unknown command: " + line);
			return;
		}
		// A command that found nothing runs no frame and prints no screen.
		if (!done) {
			Console.WriteLine ("not on the screen: " + line);
			return;
		}
		// One frame after every accepted command lets a pending scene load, new scripts start and
		// anything now due run before the screen is printed.
		Engine.Step (Engine.frame);
		Print ();
	}

	// item n of a list on the screen, or a part of it
	public static GameObject Item (string list, int n, string part = null) {
		// n counts from 1. A missing list or an n out of range gives null, which Tap reports as
		// not on the screen. The part is looked up by name among the item's direct children only.
		GameObject items = GameObject.Find (list);
		if (items == null || n < 1 || n > items.transform.childCount)
			return null;
		Transform item = items.transform.GetChild (n - 1);
		return part == null ? item.gameObject : item.Find (part)?.gameObject;
	}

	static bool Tap (GameObject target) {
		// Objects under an inactive parent count as off the screen.
		if (target == null || !target.activeInHierarchy)
			return false;
		Toggle toggle = target.GetComponent<Toggle> ();
		// Through the Toggle's setter, the flip fires onValueChanged once, since the value always
		// changes.
		if (toggle != null)
			toggle.isOn = !toggle.isOn;
		else
			target.GetComponent<Button> ().onClick.Invoke ();
		return true;
	}

	public static void Print () {
		// The header line shows the scene name and adds ", recording" while Everyplay's flag is
		// set.
		Console.WriteLine ("[" + Application.loadedLevelName + (Everyplay.IsRecording ? ", recording" : "") + "]");
		foreach (GameObject root in roots.Where (root => root.activeSelf)) {
			Console.WriteLine (root.name + Value (root));
			// Children of a root that has a HorizontalLayoutGroup (the bikes, chapters and levels
			// lists) are numbered from 1, matching the numbers that Item and the commands take.
			bool list = root.GetComponent<HorizontalLayoutGroup> () != null;
			GameObject[] shown = Shown (root);
			for (int i = 0; i < shown.Length; i++)
				Console.WriteLine ("  " + (list ? i + 1 + ": " : "") + Shows (shown [i]));
		}
	}

	// the object's name and value, then its shown parts
	static string Shows (GameObject go) {
		// Recurses depth-first, so an object's whole active subtree prints on one line, with each
		// part after ", ".
		return go.name + Value (go) + string.Concat (Shown (go).Select (part => ", " + Shows (part)));
	}

	/// <summary>
	/// Checks activeSelf only, because the callers reach an object only through parents that are
	/// already active.
	/// </summary>
	static GameObject[] Shown (GameObject go) {
		return Enumerable.Range (0, go.transform.childCount).Select (i => go.transform.GetChild (i).gameObject).Where (part => part.activeSelf).ToArray ();
	}

	/// <summary>
	/// Adds one fragment for each component in the order it was added, using the first pattern the
	/// component fits. A Text with empty text and a plain Transform add nothing. A freshly built
	/// rider prints as "rider (HingeJoint2D to pider on) trigger", since its joint was added before
	/// its collider.
	/// </summary>
	static string Value (GameObject go) {
		string value = "";
		foreach (Component c in go.GetComponents<Component> ())
			value += c is Text text && !string.IsNullOrEmpty (text.text) ? " " + text.text
				: c is Image image ? " " + image.sprite?.name
				: c is RectTransform ? " at x " + go.transform.localPosition.x.ToString (CultureInfo.InvariantCulture)
				: c is Collider2D collider ? (collider.isTrigger ? " trigger" : " solid")
				: c is Joint2D joint ? " (" + joint.GetType ().Name + " to " + joint.connectedBody.gameObject.name + (joint.enabled ? " on)" : " off)")
				: c is BikeController bike && bike.crashed ? " crashed"
				: c is tk2dTileMapDemoFollowCam cam ? " follows " + cam.target.gameObject.name
				: "";
		return value;
	}

	/// <summary>
	/// With no parent the object becomes a printed root. Otherwise it is a child of parent.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, string tag = "Untagged") {
		GameObject go = new GameObject (name) { tag = tag };
		if (parent == null)
			roots.Add (go);
		else
			go.transform.SetParent (parent.transform);
		return go;
	}

	/// <summary>
	/// isPrefab keeps the prefab and all its children out of Find, FindObjectOfType and the frame
	/// loop, and it is not in roots. Only the copies made by Instantiate show up.
	/// </summary>
	static GameObject Prefab (string name) {
		return new GameObject (name) { isPrefab = true };
	}

	static Sprite[] Sprites (string name, int count) {
		// Makes blank sprites named name1 to nameN, so ("bike", 3) gives bike1, bike2 and bike3.
		return Enumerable.Range (1, count).Select (n => new Sprite { name = name + n }).ToArray ();
	}

	static void BuildMenu () {
		MainMenuScript menu = Make ("mainMenu").AddComponent<MainMenuScript> ();
		menu.TotalPointsText = Make ("points", menu.gameObject).AddComponent<Text> ();

		MenuBikeController menuBike = Make ("menuBike").AddComponent<MenuBikeController> ();
		// Three menu bikes, bike1 to bike3, as children of menuBike, in the order
		// MenuBikeController indexes them.
		menuBike.bikes = Enumerable.Range (1, 3).Select (n => Make ("bike" + n, menuBike.gameObject)).ToArray ();

		// the garage: an item taps to select its bike, its unlock button buys it
		GameObject bikeItem = Prefab ("bikeItem");
		BikeItemScript bike = bikeItem.AddComponent<BikeItemScript> ();
		bikeItem.AddComponent<AudioSource> ();
		// The listener is bound to the prefab's own script. Instantiate rebinds it to each copy's
		// script because that script is one of the prefab's parts.
		bikeItem.AddComponent<Button> ().onClick.AddListener (bike.OnClick);
		bike.bike = Make ("bike", bikeItem).AddComponent<Image> ();
		bike.price = Make ("price", bikeItem).AddComponent<Text> ();
		bike.selected = Make ("selected", bikeItem);
		bike.unlock = Make ("unlock", bikeItem);
		bike.unlock.AddComponent<Button> ().onClick.AddListener (bike.Unlock);
		BikeSelectScript bikes = Make ("bikes").AddComponent<BikeSelectScript> ();
		bikes.item = bikeItem;
		bikes.bikeList = bikes.gameObject.AddComponent<HorizontalLayoutGroup> ();
		// The count, the three sprites and the three prices (0, 500 and 1000) must agree in
		// length.
		bikes.bikeCount = 3;
		bikes.bikeSprite = Sprites ("bike", 3);
		bikes.bikePrize = new[] { 0, 500, 1000 };

		GameObject chapterItem = Prefab ("chapterItem");
		ChapterItemScript chapter = chapterItem.AddComponent<ChapterItemScript> ();
		chapterItem.AddComponent<Button> ();
		chapter.chapterCover = Make ("cover", chapterItem).AddComponent<Image> ();
		chapter.chapterTitle = Make ("title", chapterItem).AddComponent<Text> ();
		chapter.lockIcon = Make ("lock", chapterItem);
		ChapterSelectScript chapters = Make ("chapters").AddComponent<ChapterSelectScript> ();
		chapters.item = chapterItem;
		chapters.chapterList = chapters.gameObject.AddComponent<HorizontalLayoutGroup> ();
		chapters.chapterCount = 3;
		chapters.chapterSprite = Sprites ("chapter", 3);

		GameObject levelItem = Prefab ("levelItem");
		LevelItemScript level = levelItem.AddComponent<LevelItemScript> ();
		levelItem.AddComponent<AudioSource> ();
		levelItem.AddComponent<Button> ().onClick.AddListener (level.OnClick);
		level.cover = Make ("cover", levelItem).AddComponent<Image> ();
		level.title = Make ("title", levelItem).AddComponent<Text> ();
		level.lockIcon = Make ("lock", levelItem);
		level.unlock = Make ("unlock", levelItem);
		level.unlock.AddComponent<Button> ();
		level.price = Make ("price", level.unlock).AddComponent<Text> ();
		LevelSelectScript levels = Make ("levels").AddComponent<LevelSelectScript> ();
		levels.item = levelItem;
		levels.levelList = levels.gameObject.AddComponent<HorizontalLayoutGroup> ();
		// Starts on chapter 1 with 10 levels priced at 300. The main menu's chapterSelectAction
		// changes chapterId and regenerates the list.
		levels.chapterId = 1;
		levels.levelCount = 10;
		levels.levelSprites = Sprites ("level", 10);
		levels.levelPrize = 300;
		menu.levelSelect = levels;

		// Builds menus for chapters 1 and 2 only. Each has a panel holding lock1 to lock10, and
		// the "select" command reaches them by number.
		for (int c = 1; c <= 2; c++) {
			LevelSelectMenu select = Make ("levelSelectMenu" + c).AddComponent<LevelSelectMenu> ();
			select.myChapter = c;
			select.levelSelectPanel = Make ("panel", select.gameObject).AddComponent<RectTransform> ();
			select.locks = Enumerable.Range (1, 10).Select (n => Make ("lock" + n, select.levelSelectPanel.gameObject)).ToArray ();
		}
	}

	static void BuildLevel () {
		// Named and tagged "gamemnu". It holds the timer, the score keeper and every in-level
		// button.
		GameObject gamemnu = Make ("gamemnu", null, "gamemnu");
		SceneConrtoller scene = gamemnu.AddComponent<SceneConrtoller> ();
		gamemnu.AddComponent<AudioSource> ();
		scene.scoreKeeper = gamemnu.AddComponent<ScoreKeeperScript> ();
		scene.guiTimeText = Make ("time", gamemnu).AddComponent<Text> ();
		scene.pauseResume = Make ("pause", gamemnu).AddComponent<Toggle> ();
		// The new value is dropped: every change calls pauseResumeGame. The stub Toggle starts on,
		// so the first tap turns it off.
		scene.pauseResume.onValueChanged.AddListener (on => scene.pauseResumeGame ());
		Make ("repeat", gamemnu).AddComponent<Button> ().onClick.AddListener (scene.repeat);
		Make ("menu", gamemnu).AddComponent<Button> ().onClick.AddListener (scene.goToMainMenu);
		scene.gamePausePanel = Make ("pausePanel", gamemnu);
		// Both panels and the next button start hidden and are printed only once a script
		// activates them.
		scene.gamePausePanel.SetActive (false);
		Make ("resume", scene.gamePausePanel).AddComponent<Button> ().onClick.AddListener (scene.resumeGame);
		scene.gameOverPanel = Make ("gameOverPanel", gamemnu);
		scene.gameOverPanel.SetActive (false);
		scene.theTime = Make ("theTime", scene.gameOverPanel).AddComponent<Text> ();
		scene.score = Make ("score", scene.gameOverPanel).AddComponent<Text> ();
		scene.theBestScore = Make ("theBestScore", scene.gameOverPanel).AddComponent<Text> ();
		scene.next = Make ("next", scene.gameOverPanel).AddComponent<Button> ();
		scene.next.onClick.AddListener (scene.nextLevel);
		scene.next.gameObject.SetActive (false);
		Make ("share", scene.gameOverPanel).AddComponent<Button> ().onClick.AddListener (scene.showEveryplay);

		tk2dTileMapDemoFollowCam cam = Make ("camera", null, "cameholder").AddComponent<tk2dTileMapDemoFollowCam> ();

		// the bike, and the rider's parts jointed to it and to each other
		GameObject bikeBody = Body ("bikeBody", "bikebody");
		cam.target = bikeBody.transform;
		GameObject pider = Body ("pider", "pider");
		// Chain of joints: pider hinges to the bike, the rider to pider, and each limb hinges to
		// the rider and springs to the bike.
		Joint<HingeJoint2D> (pider, bikeBody);
		GameObject rider = Body ("rider", "player");
		Joint<HingeJoint2D> (rider, pider);
		RiderFall fall = rider.AddComponent<RiderFall> ();
		GameObject[] parts = new[] { "arm", "legFront", "legBack" }.Select (name => Body (name, "player")).ToArray ();
		foreach (GameObject part in parts) {
			Joint<HingeJoint2D> (part, rider);
			Joint<SpringJoint2D> (part, bikeBody);
		}
		// Every rider and bike collider starts as a trigger. The crash command checks the rider's
		// afterwards to decide whether to send a collision.
		fall.bodyParts = parts.Select (part => Trigger<BoxCollider2D> (part)).ToArray ();
		fall.riderBodyCollider = Trigger<BoxCollider2D> (rider);
		fall.bikeBodyCollider = Trigger<PolygonCollider2D> (bikeBody);
		fall.arm = parts [0];
		fall.legFront = parts [1];
		fall.legBack = parts [2];
		fall.riderBody = rider;
		fall.pider = pider;
		fall.bikeBody = bikeBody;
		fall.bikeController = bikeBody.AddComponent<BikeController> ();

		// The ground is made last and is a solid box, since isTrigger defaults to false. The crash
		// command finds it by name.
		Make ("ground", null, "ground").AddComponent<BoxCollider2D> ();
	}

	/// <summary>
	/// A top-level object with a Rigidbody2D, so joints can connect to it.
	/// </summary>
	static GameObject Body (string name, string tag) {
		GameObject body = Make (name, null, tag);
		body.AddComponent<Rigidbody2D> ();
		return body;
	}

	static void Joint<T> (GameObject body, GameObject to) where T : Joint2D, new () {
		// The object given as to must already carry a Rigidbody2D. Value later reads
		// connectedBody.gameObject when printing the joint.
		body.AddComponent<T> ().connectedBody = to.GetComponent<Rigidbody2D> ();
	}

	static T Trigger<T> (GameObject body) where T : Collider2D, new () {
		T collider = body.AddComponent<T> ();
		collider.isTrigger = true;
		return collider;
	}
}
