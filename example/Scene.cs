/*
 * Scene.Build runs from Host's sceneLoaded handler. It creates one fixed set of GameObjects, each
 * named as the game scripts look it up, and wires their public fields to one another. Only the
 * scene name changes the result: "RobotN" puts level number N and next level N+1 on the camera's
 * LevelRules. Each object joins the engine's list when it is constructed, so later lookups in
 * Build, such as the one for Star1, can find it. Blank and Refs supply 16x16 sprites that differ
 * only by name, which lets tests tell which picture a script chose.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Tilemaps;
using MoreMountains.CorgiEngine;
using MoreMountains.MMInterface;
using CompleteProject;

namespace Example
{
	/// <summary>
	/// Builds the same flat set of objects on every scene load, each named as the scripts look it
	/// up. Missing art and sound are blank placeholders named after what they stand for.
	/// </summary>
	public static class Scene
	{
		public static void Build(string scene)
		{
			int number;
			// Only names beginning with "Robot" give a number. "Robot7" gives 7, while "Menu" or
			// "RobotX" leave 0 because TryParse fails, so NextLevel becomes "Robot1".
			int.TryParse(scene.StartsWith("Robot") ? scene.Substring(5) : "", out number);

			var player = Make("Player");
			// The tag lets FindGameObjectWithTag("Player"), used by Host's players command, reach
			// this SwitchPlayer.
			player.tag = "Player";
			// At the start only slot 0 is selected, matching activeplayers on the camera.
			player.AddComponent<SwitchPlayer>().playerselected = new[] { true, false, false, false };
			player.AddComponent<Character>().CharacterType = Character.CharacterTypes.Player;
			// Host's enter command passes this collider, or Enemy's, to OnTriggerEnter2D.
			player.AddComponent<Collider2D>();
			player.transform.position = new Vector3(3, 2, 0);
			var enemy = Make("Enemy");
			enemy.AddComponent<Character>();
			enemy.AddComponent<Collider2D>();

			var camera = Make("Main Camera");
			// Camera.main looks up this tag, so LevelRules must sit on this object for Host's
			// players command to find it.
			camera.tag = "MainCamera";
			camera.transform.position = new Vector3(0, 0, -10);
			camera.AddComponent<Camera>();
			var rules = camera.AddComponent<LevelRules>();
			rules.LevelName = scene;
			rules.LevelNumber = number;
			rules.NextLevel = "Robot" + (number + 1);
			rules.activeplayers = new[] { true, false, false, false };
			camera.AddComponent<CameraController>().Target = player.transform;
			// Refs fills the camera's refimage with cutscene1 to cutscene10.
			Refs(camera.AddComponent<refimage>(), "cutscene");
			Make("LevelManager").AddComponent<LevelManager>();

			var levelready = Make("LevelReady").AddComponent<ready>();
			// These splashes start inactive; the tests expect them shown once a level is finished.
			levelready.LevelCompleteSplash = Make("LevelCompleteSplash", false);
			levelready.LevelCompleteSplash2 = Make("LevelCompleteSplash2", false);
			levelready.Achievement = Make("Achievement", false);
			Make("AchieveHeader").AddComponent<Text>();
			Make("AchieveBody").AddComponent<Text>();
			// Six inactive trophies, Trophy1 to Trophy6, are handed to achievements in that order.
			var trophies = new GameObject[6];
			for (int i = 0; i < trophies.Length; i++)
				trophies[i] = Make("Trophy" + (i + 1), false);
			Make("AchievementsSet (6)").AddComponent<achievements>().trophies = trophies;
			Make("LevelTimer").AddComponent<Text>().gameObject.AddComponent<countdown>();

			for (int i = 1; i <= 4; i++)
				Make("open" + i).AddComponent<SpriteRenderer>();
			for (int i = 1; i <= 3; i++)
				Make("Star" + i, true, true).AddComponent<Image>();
			// GameObject.Find only sees active objects, so this lookup works because Star1 was
			// made active just above. Its refimage holds star1 to star10.
			Refs(GameObject.Find("Star1").AddComponent<refimage>(), "star");
			var tiles = Make("Robutt").AddComponent<MovingTiles>();
			// Named materials let Show and the tests tell the two apart; the tests expect "plain"
			// on Star3 after a win.
			tiles.Material1 = new Material { name = "plain" };
			tiles.Material2 = new Material { name = "flash" };
			Make("RobotUI").AddComponent<Bonjour>();
			Make("UICamera").AddComponent<Bonjour>();

			var coins = Make("CoinNumber");
			coins.AddComponent<Text>();
			coins.AddComponent<AudioSource>();
			var clips = coins.AddComponent<soundclips>();
			clips.winclip = new AudioClip { name = "win" };
			clips.coinclip = new AudioClip { name = "coins" };
			Make("CoinNumber3").AddComponent<Text>();
			Make("infinitycoin").AddComponent<Image>().enabled = false;
			Make("noad").AddComponent<Text>().gameObject.AddComponent<MMPopup>();
			Make("Toasty").AddComponent<MMPopup>();
			Make("ToastyGuy").AddComponent<AudioSource>().clip = new AudioClip { name = "toasty" };
			Make("OutOfCoins").AddComponent<MMPopup>();

			// Both exits share this one array, so either exit draws from win1 to win4.
			var winsprites = new[] { Blank("win1"), Blank("win2"), Blank("win3"), Blank("win4") };
			Make("Exit").AddComponent<FinishLevel>().LevelSprite = winsprites;
			var entry = Make("EntryExit").AddComponent<GoToLevelEntryPoint>();
			entry.LevelSprite = winsprites;
			// Tests expect this exit to store entry index 1 facing right in GameManager's
			// PointsOfEntry.
			entry.PointOfEntryIndex = 1;
			entry.FacingDirection = Character.FacingDirections.Right;
			Make("Restarter").AddComponent<LevelRestarter>();

			Make("TopBar", true, true);
			Make("BottomBar", true, true);
			Make("Skip");
			Make("Next");
			Make("LeftBar").AddComponent<sidebar>();
			Make("RightBar").AddComponent<sidebar>();
			var cutbig = Make("Cutbig", false);
			cutbig.AddComponent<Image>();
			var cuthead = Make("Cuthead");
			cuthead.AddComponent<Image>();
			// Cuttext carries both the Text that cutdialog writes into and the cutdialog script
			// itself, which Host presses by name, as in "press Cuttext SkipLine".
			var dialog = Make("Cuttext", true, true);
			dialog.AddComponent<Text>();
			var cut = dialog.AddComponent<cutdialog>();
			cut.Cutbig = cutbig;
			cut.Cuthead = cuthead;
			cut.booster = Make("booster");
			cut.Back = Make("Back");

			Make("completetime2").AddComponent<Text>();
			// The pause panel starts inactive; the tests show it with "press PausePanel SetActive
			// true".
			Make("PausePanel", false).AddComponent<pauseenable>();
			Make("PauseLevel").AddComponent<Text>().gameObject.AddComponent<pauselevel>();

			// Controls and Buttons are UI objects whose scale the tests check. SizeText holds the
			// size number, and DefaultText is what the tests expect to disappear once the size
			// changes.
			var controls = Make("Controls", true, true).AddComponent<ScreenSizes>();
			controls.buttons = Make("Buttons", true, true);
			controls.sizetext = Make("SizeText");
			controls.sizetext.AddComponent<Text>();
			controls.defaulttext = Make("DefaultText");

			Make("Ads").AddComponent<showstaticad>();
			var timer = Make("CoinTimer");
			timer.AddComponent<Text>();
			// The free-coin script sits on CoinTimer next to the Text that shows its countdown.
			var free = timer.AddComponent<NotificationRegistrationExample>();
			free.Coinheader = Make("CoinHeader");
			free.Coinlabel = Make("CoinLabel");
			free.Coinlabel.AddComponent<Text>();

			var labels = new List<Text>();
			// PriceLabel1 to PriceLabel4 line up with the Price1 to Price4 keys that Purchaser
			// stores.
			for (int i = 1; i <= 4; i++)
				labels.Add(Make("PriceLabel" + i).AddComponent<Text>());
			Make("GameManagers").AddComponent<Purchaser>().pricelabels = labels.ToArray();
			Make("Shop").AddComponent<PurchaseHelper>();

			Make("ButtonShare");
			var share = Make("ShareImage");
			share.AddComponent<Image>();
			Refs(share.AddComponent<refimage>(), "postcard");
			Make("Share").AddComponent<sharepostcard>();
			Make("RatePrompt", false).AddComponent<rateprompt>();
			Make("Decoration").AddComponent<Tilemap>();
			Make("TileRefresher").AddComponent<refreshtiles>();
			Make("CutsceneSetter", false).AddComponent<setcutscene>();
			Make("AndroidOnly").AddComponent<removeandroid>();
			Make("DesktopOnly").AddComponent<removedesktop>();
		}

		/// <summary>
		/// The GameObject constructor registers the new object in the engine's list. Because
		/// inactive objects are deactivated here, the caller's components are then added to an
		/// object that is already inactive.
		/// </summary>
		static GameObject Make(string name, bool active = true, bool ui = false)
		{
			var go = new GameObject(name);
			if (ui)
				go.AddComponent<RectTransform>();
			go.SetActive(active);
			return go;
		}

		static Sprite Blank(string name)
		{
			// Every blank is a 16x16 texture with a centred pivot; only its name differs.
			var sprite = Sprite.Create(new Texture2D(16, 16), new Rect(0, 0, 16, 16), new Vector2(0.5f, 0.5f));
			sprite.name = name;
			return sprite;
		}

		/// <summary>
		/// Fills the ten refimage slots with blanks named prefix1 to prefix10; for example, "star"
		/// gives star1 to star10.
		/// </summary>
		static void Refs(refimage refs, string prefix)
		{
			refs.refimage1 = Blank(prefix + "1");
			refs.refimage2 = Blank(prefix + "2");
			refs.refimage3 = Blank(prefix + "3");
			refs.refimage4 = Blank(prefix + "4");
			refs.refimage5 = Blank(prefix + "5");
			refs.refimage6 = Blank(prefix + "6");
			refs.refimage7 = Blank(prefix + "7");
			refs.refimage8 = Blank(prefix + "8");
			refs.refimage9 = Blank(prefix + "9");
			refs.refimage10 = Blank(prefix + "10");
		}
	}
}
