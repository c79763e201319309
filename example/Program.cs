// The start: it does the host's part that Unity's editor and player do for the game. It builds
// the scenes that the scripts expect, runs frames and reads typed commands, one a line, and after
// each prints a status line in place of the renderer.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Keeps no state of its own: each command and each status looks the scene's objects up by name
/// again, so it goes on working after Restart or Main_menu has loaded another scene.
/// </summary>
public static class Program
{
	/// <summary>
	/// Each name must be a public parameterless method of v03_GameController, since Command hands
	/// it to GetMethod and invokes it with no arguments.
	/// </summary>
	static readonly string[] Buttons = { "Pause", "Play", "Play_Video", "Continue", "Restart", "Main_menu" };
	const string Help = "commands: A, D, S, Space, drag DX DY, wait N, Pause, Play, Play_Video, Continue, Restart, Main_menu";

	public static void Main (string[] args)
	{
		// Only a first argument of exactly test_move picks that scene; no argument or any other
		// loads Test.
		Load (args.Length > 0 && args[0] == "test_move" ? "test_move" : "Test");
		Console.WriteLine (Help);
		Console.WriteLine (Status ());
		string line;
		// Runs until input ends; each line gets one reply, a status line or the unknown message.
		while ((line = Console.ReadLine ()) != null) {Console.WriteLine (Command (line));}
	}

	public static void Load (string scene)
	{
		// Register replaces a builder of the same name, so Load can be called again before each
		// reload, as the tests do.
		Engine.Register ("Test", BuildTest);
		Engine.Register ("test_move", BuildTestMove);
		// A name with no registered builder, such as Main_menu, gives an empty scene.
		Application.LoadLevel (scene);
	}

	public static string Command (string line)
	{
		// Repeated spaces are dropped; an empty line has no words and is answered as unknown.
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// Either may be missing, as in test_move or after Main_menu; the drag and button branches
		// then do not match.
		GameObject camera = GameObject.Find ("Camera"), zone = GameObject.Find ("Touch_Zone");
		v03_GameController game = camera?.GetComponent<v03_GameController> ();
		// Enum.TryParse also reads numbers, so IsDefined keeps the key to one of the four KeyCode
		// members; the key is down for that one frame only.
		if (w.Length == 1 && Enum.TryParse (w[0], out KeyCode key) && Enum.IsDefined (key)) {Engine.Frame (key);}
		else if (w.Length == 2 && w[0] == "wait" && int.TryParse (w[1], out int frames)) {
			// A count of zero or less runs no frame but still gives a status.
			for (int i = 0; i < frames; i++) {Engine.Frame ();}
		}
		else if (w.Length == 3 && w[0] == "drag" && zone != null && float.TryParse (w[1], out float dx) && float.TryParse (w[2], out float dy)) {
			Touch_Zone touch = zone.GetComponent<Touch_Zone> ();
			PointerEventData drag = new PointerEventData { delta = new Vector2 (dx, dy) };
			// The three handlers get the same delta in order, as one whole swipe, and then one
			// frame runs.
			touch.OnBeginDrag (drag);
			touch.OnDrag (drag);
			touch.OnEndDrag (drag);
			Engine.Frame ();
		}
		else if (w.Length == 1 && game != null && Buttons.Contains (w[0])) {typeof (v03_GameController).GetMethod (w[0]).Invoke (game, null);}
		else {return "unknown here: " + line + " (" + Help + ")";}
		return Status ();
	}

	public static string Status ()
	{
		GameObject hero = GameObject.Find ("Hero"), camera = GameObject.Find ("Camera");
		// After Main_menu, for example, the scene has no Hero.
		if (hero == null) {return "scene " + Engine.scene + ": not part of this code, nothing to show";}
		Vector3 p = hero.transform.position;
		string s = $"t={Time.time:0.00} hero=({p.x:0.00}, {p.y:0.00}, {p.z:0.00}) timeScale={Time.timeScale}";
		test_move steer = camera.GetComponent<test_move> ();
		// The test_move scene has only the camera and a bare hero, so its status shows the lane
		// alone.
		if (steer != null) {return s + " line=" + steer.line;}
		// From here the full Test scene is assumed: the controller, the world creator and
		// Panda_Final are read without checks.
		v03_GameController game = camera.GetComponent<v03_GameController> ();
		v01_Worl_Creator world = camera.GetComponent<v01_Worl_Creator> ();
		// A menu counts as shown when its x is 0; Menu builds each one at x 4800 (480 × 10), out
		// of view.
		var menus = new[] { game.Restart_Menu, game.Restart_Menu_Continue, game.Pause_Menu }.Where (m => m.anchoredPosition.x == 0);
		return s + $" line={game.line} Move_Speed={game.Move_Speed} {game.ScoreUI.text} {game.CoinsUI.text}"
			+ $" menus=[{string.Join (",", menus.Select (m => m.gameObject.name))}]"
			+ $" Podkat={GameObject.Find ("Panda_Final").GetComponent<Animator> ().GetBool ("Podkat")}"
			+ $" clip={camera.GetComponent<AudioSource> ().clip?.name ?? "-"}"
			+ $" obstacles={GameObject.FindGameObjectsWithTag ("Barrier").Length} coins={GameObject.FindGameObjectsWithTag ("Coins").Length}"
			+ $" ground z={world.Ground0.transform.position.z},{world.Ground1.transform.position.z}";
	}

	// The scene "Test" as the scripts look it up, with the numbers that they leave to the inspector.
	static void BuildTest ()
	{
		GameObject hero = new GameObject ("Hero");
		// The hero starts at z 16; the restart test checks this value.
		hero.transform.position = new Vector3 (0, 0, 16);
		hero.AddComponent<Hero_Collision> ();
		// The hero's box touches the ground while it stands at y 0.
		Box (hero, new Vector3 (0, 1, 0), new Vector3 (1, 2, 1));
		// Holds the Animator whose Podkat flag Status and the tests read.
		new GameObject ("Panda_Final").AddComponent<Animator> ();
		GameObject camera = new GameObject ("Camera");
		v03_GameController game = camera.AddComponent<v03_GameController> ();
		v01_Worl_Creator world = camera.AddComponent<v01_Worl_Creator> ();
		camera.AddComponent<AudioSource> ();
		new GameObject ("Touch_Zone").AddComponent<Touch_Zone> ();

		game.Hero = hero;
		game.SpeedUp = 50;
		game.ads_b = Engine.Prefab ("ads_b", "Untagged");
		game.Restart_Menu = Menu ("Restart_Menu", 100);
		game.Restart_Menu_Continue = Menu ("Restart_Menu_Continue", 200);
		game.Pause_Menu = Menu ("Pause_Menu", 300);
		game.ScoreUI = Label ("ScoreUI", "Score: 0");
		game.CoinsUI = Label ("CoinsUI", "Coins: 0");
		game.Spring = new AudioClip { name = "Spring" };
		game.CoinsS = new AudioClip { name = "CoinsS" };
		game.Step2 = new AudioClip { name = "Step2" };

		// Two pieces, each Ground_Range_Create long, lying end to end from their z.
		float length = world.Ground_Range_Create = 50;
		// Ground0 covers z 0 to 50 and Ground1 z 50 to 100, since Ground puts each box's center
		// length / 2 ahead of the piece's z.
		world.Ground0 = Ground ("Ground0", 0, length);
		world.Ground1 = Ground ("Ground1", length, length);
		// Each obstacle blocks the lanes its group names: L at x -4, M at 0, R at 4, LR both sides.
		foreach (FieldInfo f in typeof (v01_Worl_Creator).GetFields ().Where (f => f.FieldType == typeof (GameObject) && f.Name.Contains ("_Barrier"))) {
			GameObject barrier = Engine.Prefab (f.Name, "Barrier");
			// The lane letters are those before the first underscore: M_Barrier1 gives one box at
			// x 0, a name starting LR_ two boxes at -4 and 4; each box spans y 0 to 2 and z ±0.5
			// about the obstacle.
			foreach (char lane in f.Name.Split ('_')[0]) {Box (barrier, new Vector3 (lane == 'L' ? -4 : lane == 'R' ? 4 : 0, 1, 0), new Vector3 (2, 2, 1));}
			f.SetValue (world, barrier);
		}
		world.Barrier_Range_Create = 20;
		world.Barrier_Point_Create = 80;
		world.Coins = Engine.Prefab ("Coin", "Coins");
		// The coin's box spans y 0 to 1, inside the height of the hero's box while both stand on
		// the ground.
		Box (world.Coins, new Vector3 (0, 0.5f, 0), new Vector3 (1, 1, 1));
		world.Coins_Range_Create = 10;
	}

	static void BuildTestMove ()
	{
		// The hero has no collider here, so Frame finds no contacts in this scene.
		new GameObject ("Camera").AddComponent<test_move> ().Hero = new GameObject ("Hero");
	}

	static void Box (GameObject g, Vector3 center, Vector3 size)
	{
		// Each call adds another box; Contacts checks every box of an object on its own.
		BoxCollider box = g.AddComponent<BoxCollider> ();
		box.center = center;
		box.size = size;
	}

	static GameObject Ground (string name, float z, float length)
	{
		GameObject ground = new GameObject (name) { tag = "Ground" };
		ground.transform.position = new Vector3 (0, 0, z);
		// The box spans x -6 to 6 over the three lanes and y -1 to 0, so its top meets the bottom
		// of the hero's box at y 0, and touching counts as a contact.
		Box (ground, new Vector3 (0, -0.5f, length / 2), new Vector3 (12, 1, length));
		return ground;
	}

	static RectTransform Menu (string name, float y)
	{
		RectTransform menu = new GameObject (name).AddComponent<RectTransform> ();
		// Each menu gets its own y, 100, 200 or 300, which the tests compare.
		menu.anchoredPosition = new Vector2 (Screen.height * 10, y);
		return menu;
	}

	static Text Label (string name, string text)
	{
		Text label = new GameObject (name).AddComponent<Text> ();
		label.text = text;
		return label;
	}
}
