// The start, for Unity's part: it builds the scene as a scene file would, turns typed commands into
// clicks and passing time, and prints a status line after each.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Program {

	/// <summary>
	/// Made in launch before SceneManager.builder is set, so it is not among the scene's objects
	/// and survives every LoadScene; buildScene hands it to each new FlowerManager.
	/// </summary>
	static GameObject flowerPrefab;
	/// <summary>
	/// Maps a typed command to a click; rebuilt on every scene build, so its closures point at the
	/// current scene's buttons and managers.
	/// </summary>
	static Dictionary<string, Action> clicks;

	static void Main () {
		launch ();
		string line;
		// ReadLine gives null at the end of input, which ends the program.
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine (run (line.Trim ()));
		}
	}

	// The flower prefab is made outside the scene, as an asset.
	public static void launch () {
		flowerPrefab = new GameObject ("Flower");
		flowerPrefab.AddComponent<Flower> ();
		// LoadScene calls builder, so it must be set first; the frame after runs every behaviour's
		// Start and a first Update before any command.
		SceneManager.builder = buildScene;
		SceneManager.LoadScene ("Main");
		PlayerLoop.frame ();
	}

	static void buildScene () {
		GameObject managers = new GameObject ("Managers");
		managers.AddComponent<DataManager> ();
		ButtonManager bm = managers.AddComponent<ButtonManager> ();
		FlowerManager fm = managers.AddComponent<FlowerManager> ();
		UIManager ui = managers.AddComponent<UIManager> ();

		ui.StartUIGroup = group ("StartUIGroup", null, true);
		// StartPlayGroup and ShopUIGroup hang under StartUIGroup, so hiding StartUIGroup hides
		// both through activeInHierarchy.
		ui.StartPlayGroup = group ("StartPlayGroup", ui.StartUIGroup, true);
		ui.ShopUIGroup = group ("ShopUIGroup", ui.StartUIGroup, false);
		ui.GameUIGroup = group ("GameUIGroup", null, false);
		ui.GameOverUIGroup = group ("GameOverUIGroup", null, false);
		ui.FlowerBtnGroup = group ("FlowerBtnGroup", null, false);

		// Every public Text field of UIManager gets a Text on its own top-level object, so none
		// stays null.
		foreach (FieldInfo field in typeof (UIManager).GetFields ()) {
			if (field.FieldType == typeof (Text)) {
				field.SetValue (ui, add<Text> (null));
			}
		}

		clicks = new ();
		wire ("play", ui.StartPlayGroup, bm.onPlayBtnTouched);
		wire ("shop", ui.StartPlayGroup, bm.onShopBtnTouched);
		wire ("back", ui.ShopUIGroup, bm.onBackBtnTouched);
		// The game-over buttons are also stored on UIManager, unlike the others.
		ui.btn_revive = wire ("revive", ui.GameOverUIGroup, bm.onReviveBtnTouched);
		ui.btn_retry = wire ("retry", ui.GameOverUIGroup, bm.onRetryBtnTouched);
		ui.btn_home = wire ("home", ui.GameOverUIGroup, bm.onHomeBtnTouched);

		fm.flowerFacArray = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			// Lane command "3" binds FlowerManager's onFlowerBtn3Touched by name; CreateDelegate
			// throws if such a method is missing.
			wire ("" + (i + 1), ui.FlowerBtnGroup, (Action) Delegate.CreateDelegate (typeof (Action), fm, "onFlowerBtn" + (i + 1) + "Touched"));
			fm.flowerFacArray[i] = new GameObject ("Lane" + (i + 1));
			// Lanes sit at x 0, 100, …, 500; run counts a lane's flowers by matching this x.
			fm.flowerFacArray[i].transform.position = new Vector3 (i * 100, 0, 0);
		}
		fm.flowerPrefab = flowerPrefab;
	}

	static Transform group (string name, Transform parent, bool active) {
		GameObject obj = new GameObject (name);
		obj.transform.parent = parent;
		obj.SetActive (active);
		return obj.transform;
	}

	static T add<T> (Transform parent) where T : Component, new () {
		// The component gets its own new active object, named after the type, e.g. "Button".
		return group (typeof (T).Name, parent, true).gameObject.AddComponent<T> ();
	}

	static Button wire (string command, Transform parent, Action handler) {
		Button button = add<Button> (parent);
		clicks[command] = () => {
			// A click reaches the handler only while its button is enabled and its object and
			// parents are active, as with a real tap.
			if (button.enabled && button.gameObject.activeInHierarchy) {
				handler ();
			}
		};
		return button;
	}

	public static string run (string command) {
		if (command.StartsWith ("wait ") && float.TryParse (command.Substring (5), out float seconds)) {
			// Each second is 60 frames, rounded: "wait 0.5" runs 30 frames, "wait 0.02" one. A
			// wait that fails to parse falls through to "unknown command".
			for (int i = 0; i < Math.Round (seconds * 60); i++) {
				PlayerLoop.frame ();
			}
		} else if (clicks.ContainsKey (command)) {
			// The game-over panel lies over the lane buttons, so they take no tap while it is shown.
			if (!char.IsDigit (command[0]) || !UIManager.Instance.GameOverUIGroup.gameObject.activeInHierarchy) {
				clicks[command] ();
			}
			// One frame follows every known click, even one that was ignored.
			PlayerLoop.frame ();
		} else {
			return "unknown command";
		}
		UIManager ui = UIManager.Instance;
		FlowerManager fm = FlowerManager.Instance;
		// Shown lists each active Transform field of UIManager in field order; lanes counts
		// FlowerManager's children per lane x.
		string status = command + " | shown " + string.Join (" ", typeof (UIManager).GetFields ().Select (f => f.GetValue (ui) as Transform)
				.Where (g => g != null && g.gameObject.activeInHierarchy).Select (g => g.gameObject.name))
			+ " | score " + ui.userScoreNum.text + " | coins " + ui.userCoinNum.text + " | lanes "
			+ string.Join (" ", fm.flowerFacArray.Select (lane => fm.transform.Cast<Transform> ().Count (f => f.position.x == lane.transform.position.x)));
		if (ui.GameOverUIGroup.gameObject.activeInHierarchy) {
			// Any colour but red is reported as black.
			status += " | this " + ui.text_thisScore.text + " best " + ui.text_bestScore.text + (ui.text_thisScore.color.Equals (Color.red) ? " red" : " black");
		}
		return status;
	}
}
