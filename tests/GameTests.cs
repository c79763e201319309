using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// Each test loads the example's scene "Test" and drives it with the example's commands; the
// engine stand-in keeps its state in statics, so the tests of this one class run one at a time.
public class GameTests
{
	v03_GameController game;

	public GameTests ()
	{
		// Each test starts as the program does: time at its normal scale, videos watched to the end.
		Time.timeScale = 1;
		Advertisement.result = ShowResult.Finished;
		Program.Load ("Test");
		game = Find<v03_GameController> ("Camera");
	}

	static T Find<T> (string name) => GameObject.Find (name).GetComponent<T> ();
	static Vector3 Hero => GameObject.Find ("Hero").transform.position;
	static bool Podkat => Find<Animator> ("Panda_Final").GetBool ("Podkat");
	static void Run (params string[] commands)
	{
		foreach (string command in commands) {Assert.DoesNotContain ("unknown", Program.Command (command));}
	}

	static void Until (Func<bool> done, int frames = 1000)
	{
		for (int i = 0; i < frames && !done (); i++) {Run ("wait 1");}
		Assert.True (done (), "not reached in " + frames + " frames");
	}

	[Fact]
	public void HeroAdvancesAtMoveSpeedAndScoresDistanceAndCoins ()
	{
		Run ("wait 100");
		Assert.InRange (Hero.z, 45.9f, 46.1f);
		Assert.Equal ("Score: " + (Math.Round (Hero.z) + 3 * game.Coins), game.ScoreUI.text);
	}

	[Fact]
	public void KeysSteerAcrossThreeLanesOnly ()
	{
		Run ("D", "wait 10");
		Assert.True (game.Angle_Y > 10);
		Run ("wait 50", "D");
		Assert.Equal (1, game.line);
		Assert.InRange (Hero.x, 3.9f, 4.1f);
		Assert.InRange (game.Angle_Y, -1, 1);
		Run ("A", "A", "wait 60");
		Assert.InRange (Hero.x, -4.1f, -3.9f);
	}

	[Fact]
	public void JumpRisesFallsAndLandsAndNeedsTheGround ()
	{
		Hero_Collision contact = Find<Hero_Collision> ("Hero");
		Run ("Space");
		Until (() => game.Move_up == -4);
		Assert.True (Hero.y - game.Jump_Position >= 2.7f);
		float y = Hero.y;
		Run ("Space", "wait 1");
		Assert.Equal (-4, game.Move_up);
		Assert.Equal (y - 0.16f, Hero.y, 3);
		Until (() => contact.OnGround);
		Run ("wait 1");
		Assert.Equal (0, game.Move_up);
		Assert.InRange (Hero.y, -0.1f, 0);
	}

	[Fact]
	public void SlideEndsThreeUnitsOn ()
	{
		Run ("S");
		float from = Hero.z;
		Assert.True (Podkat);
		Until (() => !Podkat);
		Assert.InRange (Hero.z - from, 3, 3.3f);
	}

	[Fact]
	public void EachSwipeActsOnce ()
	{
		Run ("drag 40 5", "wait 1");
		Assert.Equal (1, game.line);
		Run ("drag -40 5", "wait 1");
		Assert.Equal (0, game.line);
		Run ("drag 3 40");
		Assert.Equal (12, game.Move_up);
		Run ("drag 3 -40");
		Assert.True (Podkat);
	}

	[Fact]
	public void TestMoveSteersByKeyboardAlone ()
	{
		Program.Load ("test_move");
		Run ("D", "wait 100");
		Assert.InRange (Hero.x, 3.9f, 4.1f);
		Assert.True (Hero.z > 10);
		Run ("A", "A", "wait 150");
		Assert.InRange (Hero.x, -4.1f, -3.9f);
	}
}
