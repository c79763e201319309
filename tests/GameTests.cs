using System;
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

	static void Run (params string[] commands)
	{
		foreach (string command in commands) {Assert.DoesNotContain ("unknown", Program.Command (command));}
	}

	[Fact]
	public void HeroAdvancesAtMoveSpeedAndScoresDistanceAndCoins ()
	{
		Run ("wait 100");
		Assert.InRange (Hero.z, 45.9f, 46.1f);
		Assert.Equal ("Score: " + (Math.Round (Hero.z) + 3 * game.Coins), game.ScoreUI.text);
	}
}
