// Plays from a first launch through the start; one class, so the tests run one at a time.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;

public class Tests {

	/// <summary>
	/// Each test starts from cleared PlayerPrefs and a freshly built scene, so no score or best
	/// carries over.
	/// </summary>
	public Tests () {
		PlayerPrefs.DeleteAll ();
		launch ();
	}

	/// <summary>
	/// FlowerManager's child flowers, in the order they joined the scene.
	/// </summary>
	static Transform[] flowers () {
		return FlowerManager.Instance.transform.Cast<Transform> ().ToArray ();
	}

	static int[] lanes (string status) {
		// "… | lanes 0 1 0 0 2 0 | this …" gives [0,1,0,0,2,0]; Take(6) stops before the "|" of
		// the game-over part.
		return status.Split ("lanes ")[1].Split (' ').Take (6).Select (int.Parse).ToArray ();
	}

	// After 3 s, when six flowers are up.
	static int busyLane () {
		// The 1-based number of the first lane holding a flower, or 0 if all are empty.
		return Array.FindIndex (lanes (run ("wait 3")), n => n > 0) + 1;
	}

	static string untilOver () {
		string status = "";
		// At most 900 one-frame steps, so 15 s of play.
		for (int i = 0; i < 900 && !status.Contains ("GameOverUIGroup"); i++) {
			status = run ("wait 0.02");
		}
		return status;
	}

	static string roundOfOne () {
		run ("play");
		run ("" + busyLane ());
		return untilOver ();
	}

	[Fact]
	public void playSpawnsSixFlowers () {
		Assert.EndsWith ("FlowerBtnGroup | score 0 | coins 200 | lanes 0 0 0 0 0 0", run ("play"));
		Assert.Equal (6, lanes (run ("wait 3")).Sum ());
	}

	[Fact]
	public void flowerAtTheLineEndsTheRound () {
		run ("play");
		bool over = false;
		for (int i = 0; i < 900 && !over; i++) {
			// Game over must show in exactly the step after some flower reaches y 1770 or more,
			// never sooner or later.
			bool reached = flowers ().Any (f => f.position.y >= Screen.height - 150);
			over = run ("wait 0.02").Contains ("GameOverUIGroup");
			Assert.Equal (reached, over);
		}
		Assert.True (over);
		Assert.Equal (new int[6], lanes (run ("wait 10")));
	}

	[Fact]
	public void laneTapPopsOldestFlower () {
		run ("play");
		// Tapping a lane before any flower is up scores nothing.
		Assert.EndsWith ("score 0 | coins 200 | lanes 0 0 0 0 0 0", run ("1"));
		int lane = busyLane ();
		// The first child at that lane's x is the earliest one made there.
		Transform oldest = flowers ().First (f => f.position.x == (lane - 1) * 100);
		string status = run ("" + lane);
		Assert.Contains ("score 1", status);
		Assert.Equal (6, lanes (status).Sum ());
		Assert.DoesNotContain (flowers (), f => f == oldest);
		Assert.False (UIManager.Instance.text_discription.gameObject.activeInHierarchy);
	}

	[Fact]
	public void gameOverKeepsTheBest () {
		// The first round scores 1 and shows a best of 1 in red; the retried round, with no tap,
		// scores 0 and keeps best 1 in black.
		Assert.EndsWith ("this 1 best 1 red", roundOfOne ());
		run ("wait 1");
		run ("retry");
		Assert.EndsWith ("this 0 best 1 black", untilOver ());
	}

	[Fact]
	public void reviveKeepsTheScore () {
		roundOfOne ();
		// A revive straight after game over leaves the panel up; a second later it resumes the
		// round with score 1.
		Assert.Contains ("GameOverUIGroup", run ("revive"));
		run ("wait 1");
		Assert.Contains ("FlowerBtnGroup | score 1 |", run ("revive"));
		Assert.Contains ("score 2", run ("" + busyLane ()));
	}

	[Fact]
	public void retryStartsAtZeroAndPlays () {
		roundOfOne ();
		run ("wait 1");
		Assert.Contains ("FlowerBtnGroup | score 0 |", run ("retry"));
		Assert.Equal (6, lanes (run ("wait 3")).Sum ());
	}

	[Fact]
	public void homeShowsTheStartScreen () {
		roundOfOne ();
		run ("wait 1");
		Assert.StartsWith ("home | shown StartUIGroup StartPlayGroup |", run ("home"));
		Assert.Equal (new int[6], lanes (run ("wait 5")));
	}

	[Fact]
	public void shopShowsTheCoins () {
		Assert.StartsWith ("shop | shown StartUIGroup ShopUIGroup | score 0 | coins 200 |", run ("shop"));
		Assert.StartsWith ("back | shown StartUIGroup StartPlayGroup |", run ("back"));
	}
}
