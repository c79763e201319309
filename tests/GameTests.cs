/*
 * Checks the game's rules through the example's own text commands, then reads the scene's objects
 * and the controller's public fields. Run fails a test on any command the example rejects, Until
 * steps one frame at a time until a condition holds or a frame cap runs out, and RunClear deletes
 * each obstacle as it appears so a run can go on for many frames without a crash. The constructor
 * puts back the static settings an earlier test can leave changed, a zero time scale after a crash
 * or the ad stub's result and readiness, before each load.
 */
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
	/// <summary>
	/// Points at the controller of the current load; a test that loads the scene again must look it
	/// up anew.
	/// </summary>
	v03_GameController game;

	public GameTests ()
	{
		// Each test starts as the program does: time at its normal scale, videos watched to the end.
		Time.timeScale = 1;
		Advertisement.result = ShowResult.Finished;
		Advertisement.ready = true;
		Program.Load ("Test");
		game = Find<v03_GameController> ("Camera");
	}

	static T Find<T> (string name) => GameObject.Find (name).GetComponent<T> ();
	static Vector3 Hero => GameObject.Find ("Hero").transform.position;
	static bool Podkat => Find<Animator> ("Panda_Final").GetBool ("Podkat");
	/// <summary>
	/// 4800, the x at which Menu keeps a hidden menu.
	/// </summary>
	static float Off => Screen.height * 10;

	static void Run (params string[] commands)
	{
		foreach (string command in commands) {Assert.DoesNotContain ("unknown", Program.Command (command));}
	}

	static void Until (Func<bool> done, int frames = 1000)
	{
		// The condition is checked before each frame, so one that already holds runs no frame.
		for (int i = 0; i < frames && !done (); i++) {Run ("wait 1");}
		Assert.True (done (), "not reached in " + frames + " frames");
	}

	static void Crash () => Until (() => Time.timeScale == 0);

	// Runs frames with each obstacle taken out of the way once it is seen; returns them in order.
	static List<GameObject> RunClear (int frames)
	{
		List<GameObject> seen = new List<GameObject> ();
		for (int i = 0; i < frames; i++) {
			Run ("wait 1");
			foreach (GameObject barrier in GameObject.FindGameObjectsWithTag ("Barrier")) {
				// Every obstacle must be created ahead of the hero, never level with it or behind.
				Assert.True (barrier.transform.position.z > Hero.z);
				seen.Add (barrier);
				// The stub's Destroy takes it out of the scene at once, so the hero never reaches
				// it and it is seen only once.
				UnityEngine.Object.Destroy (barrier);
			}
		}
		return seen;
	}

	[Fact]
	public void HeroAdvancesAtMoveSpeedAndScoresDistanceAndCoins ()
	{
		Run ("wait 100");
		// 100 frames of 0.02 s are 2 s; from the start at z 16 to about 46 is 30 units, 15 a
		// second.
		Assert.InRange (Hero.z, 45.9f, 46.1f);
		// For example, z 46 and no coin give Score: 46; each coin adds 3.
		Assert.Equal ("Score: " + (Math.Round (Hero.z) + 3 * game.Coins), game.ScoreUI.text);
	}

	[Fact]
	public void KeysSteerAcrossThreeLanesOnly ()
	{
		Run ("D", "wait 10");
		// Ten frames after D the hero is still turning toward the lane.
		Assert.True (game.Angle_Y > 10);
		Run ("wait 50", "D");
		// After 60 frames the lane change is done; a second D at the right edge keeps line at 1.
		Assert.Equal (1, game.line);
		Assert.InRange (Hero.x, 3.9f, 4.1f);
		Assert.InRange (game.Angle_Y, -1, 1);
		Run ("A", "A", "wait 60");
		// Two A presses cross from the right lane over the middle to the left lane at x -4.
		Assert.InRange (Hero.x, -4.1f, -3.9f);
	}

	[Fact]
	public void JumpRisesFallsAndLandsAndNeedsTheGround ()
	{
		Hero_Collision contact = Find<Hero_Collision> ("Hero");
		Run ("Space");
		Until (() => game.Move_up == -4);
		// At the top of the jump Move_up is -4 and the hero stands at least 2.7 above
		// Jump_Position.
		Assert.True (Hero.y - game.Jump_Position >= 2.7f);
		float y = Hero.y;
		Run ("Space", "wait 1");
		// A Space in the air starts no new jump; the frame only carries the fall on, 0.16 down.
		Assert.Equal (-4, game.Move_up);
		Assert.Equal (y - 0.16f, Hero.y, 3);
		Until (() => contact.OnGround);
		Run ("wait 1");
		// One frame after the ground contact the fall has stopped, with the hero's box resting on
		// the ground's top at y 0.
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
		// The slide ends about 3 units on; the 0.3 margin is one frame's step at 15 units a
		// second.
		Assert.InRange (Hero.z - from, 3, 3.3f);
	}

	[Fact]
	public void EachSwipeActsOnce ()
	{
		Run ("drag 40 5", "wait 1");
		// A wide sideways drag moves one lane each way; steep upward and downward drags start a
		// jump, Move_up 12, and a slide.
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
		// Replaces this test's scene with test_move; the game field is not used after this.
		Program.Load ("test_move");
		Run ("D", "wait 100");
		Assert.InRange (Hero.x, 3.9f, 4.1f);
		Assert.True (Hero.z > 10);
		Run ("A", "A", "wait 150");
		Assert.InRange (Hero.x, -4.1f, -3.9f);
	}

	[Fact]
	public void GroundPiecesKeepUnderTheHero ()
	{
		v01_Worl_Creator world = Find<v01_Worl_Creator> ("Camera");
		for (int i = 0; i < 1000; i++) {
			RunClear (1);
			float z = world.Ground0.transform.position.z;
			// Over 1000 frames, 20 s, the pieces stay end to end, 50 apart, and the hero stays 10
			// to 61 units past Ground0's z.
			Assert.Equal (z + 50, world.Ground1.transform.position.z);
			Assert.InRange (Hero.z, z + 10, z + 61);
		}
		Assert.True (Hero.z > 300);
		// A jump far out still lands on the moved ground.
		Run ("Space", "wait 60");
		Assert.True (Find<Hero_Collision> ("Hero").OnGround);
		Assert.InRange (Hero.y, -0.1f, 0);
	}

	[Fact]
	public void ObstaclesStartFixedThenFollowThePattern ()
	{
		List<GameObject> seen = RunClear (1000);
		// The first three obstacles are fixed, right, middle and left, at z 40, 60 and 80; after
		// that each step lies between Barrier_Range_Create, read at the end of the run, and 20.
		Assert.Equal (new[] { "R_Barrier1(Clone)", "M_Barrier1(Clone)", "L_Barrier1(Clone)" }, seen.Take (3).Select (b => b.name));
		float[] z = seen.Select (b => b.transform.position.z).ToArray ();
		Assert.Equal (new float[] { 40, 60, 80, 100, 120 }, z.Take (5));
		Assert.All (z.Zip (z.Skip (1), (a, b) => b - a), step => Assert.InRange (step, Find<v01_Worl_Creator> ("Camera").Barrier_Range_Create, 20));
		string[] pattern = { "M", "LR", "L", "LR", "M", "LR", "M", "LR", "R", "LR" };
		string[] groups = seen.Skip (3).Select (b => b.name.Split ('_')[0]).ToArray ();
		Assert.True (groups.Length > 12);
		// The groups after the first three follow the ten-step pattern round and round from some
		// start k among 0 to 9.
		Assert.Contains (Enumerable.Range (0, 10), k => groups.Select ((g, i) => g == pattern[(k + i) % 10]).All (same => same));
	}

	[Fact]
	public void CoinIsCollectedCountedScoredAndChimes ()
	{
		Run ("wait 1");
		GameObject coin = GameObject.FindGameObjectsWithTag ("Coins").Single ();
		// The first coin lies at z 40 in one of the three lanes; moved to z 30 in the middle lane,
		// it lies in the hero's path.
		Assert.Equal (40, coin.transform.position.z);
		Assert.Contains (coin.transform.position.x, new float[] { -4, 0, 4 });
		coin.transform.position = new Vector3 (0, 0, 30);
		Run ("wait 50");
		Assert.DoesNotContain (coin, GameObject.FindGameObjectsWithTag ("Coins"));
		// Coins follow every Coins_Range_Create, 10, units: 50, 60 and 70 once the first is
		// collected.
		Assert.Equal (new float[] { 50, 60, 70 }, GameObject.FindGameObjectsWithTag ("Coins").Select (c => c.transform.position.z));
		Assert.Equal ("Coins: 1", game.CoinsUI.text);
		Assert.Equal ("Score: " + (Math.Round (Hero.z) + 3), game.ScoreUI.text);
		Assert.Equal ("CoinsS", Find<AudioSource> ("Camera").clip.name);
	}

	[Fact]
	public void SpeedUpDoublesItsDistanceUpTo23 ()
	{
		v01_Worl_Creator world = Find<v01_Worl_Creator> ("Camera");
		Run ("wait 120");
		// After 120 frames, 2.4 s, SpeedUp has doubled from 50 to 100, Move_Speed has risen by one
		// to 16 and the obstacle step has shrunk by one to 19; at Move_Speed 23 none of the three
		// changes in 80 frames.
		Assert.Equal ((100, 16, 19), (game.SpeedUp, game.Move_Speed, world.Barrier_Range_Create));
		Program.Load ("Test");
		game = Find<v03_GameController> ("Camera");
		world = Find<v01_Worl_Creator> ("Camera");
		game.Move_Speed = 23;
		Run ("wait 80");
		Assert.Equal ((50, 23, 20), (game.SpeedUp, game.Move_Speed, world.Barrier_Range_Create));
	}

	[Fact]
	public void CrashInTheMiddleLaneStopsTheRun ()
	{
		// No coin is left to chime in the crash's frame, after the crash's clip.
		Until (() => {
			foreach (GameObject coin in GameObject.FindGameObjectsWithTag ("Coins")) {UnityEngine.Object.Destroy (coin);}
			return Time.timeScale == 0;
		});
		// The middle obstacle at z 60 first touches the hero's box when the hero reaches z 59,
		// since each box is 1 deep: 60 - 59 = (1 + 1) / 2.
		Assert.InRange (Hero.z, 59, 60);
		Assert.Equal (new Vector2 (0, 100), game.Restart_Menu.anchoredPosition);
		Assert.Equal ("Spring", Find<AudioSource> ("Camera").clip.name);
		// The crash also brings out a copy of ads_b.
		Assert.NotNull (GameObject.Find ("ads_b(Clone)"));
	}

	[Fact]
	public void FinishedVideoGivesOneContinueOf100Units ()
	{
		Crash ();
		Run ("Play_Video");
		Assert.Equal (new Vector2 (0, 200), game.Restart_Menu_Continue.anchoredPosition);
		Assert.Equal (new Vector2 (Off, 100), game.Restart_Menu.anchoredPosition);
		Run ("Continue");
		Assert.Equal (new Vector2 (Off, 200), game.Restart_Menu_Continue.anchoredPosition);
		// Continue resumes at the normal time scale with SpeedUp back at 50.
		Assert.Equal ((1f, 50), (Time.timeScale, game.SpeedUp));
		float from = Hero.z;
		v01_Worl_Creator world = Find<v01_Worl_Creator> ("Camera");
		UnityEngine.Object.Instantiate (world.M_Barrier1, new Vector3 (0, 0, from + 20), Quaternion.identity);
		UnityEngine.Object.Instantiate (world.M_Barrier1, new Vector3 (0, 0, from + 110), Quaternion.identity);
		// The obstacle 20 units on is passed without a crash, as it lies within the first 100
		// units after the continue; the one at 110 ends the run.
		Until (() => Hero.z >= from + 99);
		Crash ();
		Assert.InRange (Hero.z, from + 100, from + 110);
		Assert.Equal (0, game.Restart_Menu.anchoredPosition.x);
		Run ("Play_Video");
		// After the second crash a finished video no longer brings up the continue menu; the
		// restart menu stays.
		Assert.Equal (0, game.Restart_Menu.anchoredPosition.x);
		Assert.Equal (Off, game.Restart_Menu_Continue.anchoredPosition.x);
	}

	[Fact]
	public void SkippedOrMissingVideoKeepsTheRestartMenu ()
	{
		Crash ();
		Advertisement.ready = false;
		// With no ad ready, and then with a skipped one, the restart menu stays and time stays
		// stopped.
		Run ("Play_Video");
		Assert.Equal (new Vector2 (0, 100), game.Restart_Menu.anchoredPosition);
		Advertisement.ready = true;
		Advertisement.result = ShowResult.Skipped;
		Run ("Play_Video");
		Assert.Equal (new Vector2 (0, 100), game.Restart_Menu.anchoredPosition);
		Assert.Equal ((Off, Off, 0f), (game.Pause_Menu.anchoredPosition.x, game.Restart_Menu_Continue.anchoredPosition.x, Time.timeScale));
	}

	[Fact]
	public void PauseStopsTimeUntilPlay ()
	{
		Run ("wait 1", "Pause");
		float z = Hero.z;
		Assert.Equal (new Vector2 (0, 300), game.Pause_Menu.anchoredPosition);
		// Pause also brings out a copy of ads_b; the ten frames that follow leave the hero where
		// it was.
		Assert.NotNull (GameObject.Find ("ads_b(Clone)"));
		Run ("wait 10");
		Assert.Equal (z, Hero.z);
		Run ("Play", "wait 10");
		Assert.Equal (Off, game.Pause_Menu.anchoredPosition.x);
		Assert.True (Hero.z > z);
	}

	[Fact]
	public void RestartLoadsTheRunAfreshAndMainMenuLeavesIt ()
	{
		Crash ();
		Run ("Restart");
		// Restart loads the scene again, so a new controller is found, and the hero is back at z
		// 16 with score 0.
		Assert.NotSame (game, game = Find<v03_GameController> ("Camera"));
		Assert.Equal ((16f, 0f), (Hero.z, game.Score));
		Run ("wait 1");
		// The time scale is 1 again one frame after the restart.
		Assert.Equal (1, Time.timeScale);
		Run ("Main_menu");
		Assert.Equal ("Main_menu", Engine.scene);
		// Main_menu has no builder, so that scene is empty.
		Assert.Null (GameObject.Find ("Camera"));
	}
}
