/*
 * Reads one command per line from standard input, or from Run, and applies it to the objects that
 * Scene.Build creates on each scene load. The constructor must run first: it seeds the billing
 * prices, hooks Scene.Build to sceneLoaded and loads the first scene. Execute picks a case from
 * the first word joined to the word count, so "press Exit TriggerButtonAction" becomes "press/3"
 * and a wrong count falls to the unknown-command message. Press invokes a public parameterless
 * method by reflection on the first component that has one. Show prints the visible state of every
 * active object.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using MoreMountains.CorgiEngine;
using MoreMountains.MMInterface;

namespace Example
{
	/// <summary>
	/// Plays the engine's and the player's part: loads the scene, then turns typed commands into
	/// clicks, presses, collisions and time.
	/// </summary>
	public class Host
	{
		public static void Main(string[] args)
		{
			// Without an argument the host starts in Robot1.
			var host = new Host(args.Length > 0 ? args[0] : "Robot1");
			string line;
			while ((line = Console.ReadLine()) != null)
				host.Execute(line);
		}

		public Host(string scene)
		{
			EngineHost.Reset();
			// Purchaser.Start reads these prices when it builds its products, so they must be set
			// before the scene loads; the four keys are Purchaser's product ids.
			BillingStandIn.Prices["coins40"] = "¥6.00";
			BillingStandIn.Prices["coins100"] = "¥12.00";
			BillingStandIn.Prices["unlimited"] = "¥25.00";
			BillingStandIn.Prices["unlimiteddiscount"] = "¥18.00";
			// Every load, including later "load" commands, rebuilds the same object set through
			// Scene.Build, given the loaded scene's name.
			SceneManager.sceneLoaded += loaded => Scene.Build(loaded.name);
			SceneManager.LoadScene(scene);
			EngineHost.Frame();
		}

		public void Run(params string[] lines)
		{
			foreach (var line in lines)
				Execute(line);
		}

		public void Execute(string line)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return;
			// For example "wait 0.5" gives "wait/2", while "press Shop" alone gives "press/2" and
			// reaches default.
			switch (words[0] + "/" + words.Length)
			{
				case "pref/3":
					// These two keys are refused here; in the shown code only
					// Purchaser.ProcessPurchase sets removeads.
					if (words[1] == "removeads" || words[1] == "removeinterstitialads")
						Console.WriteLine(words[1] + " is set only by a purchase");
					else if (int.TryParse(words[2], out int number))
						PlayerPrefs.SetInt(words[1], number);
					else
						PlayerPrefs.SetString(words[1], words[2]);
					break;
				case "players/3":
					// Each argument is a string of up to four '0'/'1' flags, one per player slot,
					// written into the components' existing arrays. A short string leaves the
					// remaining slots false: "players 1100 1" activates slots 0 and 1 and selects
					// slot 0.
					var active = Camera.main.GetComponent<LevelRules>().activeplayers;
					var selected = GameObject.FindGameObjectWithTag("Player").GetComponent<SwitchPlayer>().playerselected;
					for (int i = 0; i < 4; i++)
					{
						active[i] = words[1].ElementAtOrDefault(i) == '1';
						selected[i] = words[2].ElementAtOrDefault(i) == '1';
					}
					break;
				case "press/3":
				case "press/4":
					Press(words[1], words[2], words.Length > 3 ? words[3] : null);
					break;
				case "jump/1":
					EngineHost.Press("Player1_Jump");
					break;
				case "enter/2":
				case "enter/3":
					var target = Find(words[1]);
					// The optional third word "enemy" makes Enemy's collider the one entering; any
					// other word, or none, means Player.
					var who = words.Length > 2 && words[2] == "enemy" ? "Enemy" : "Player";
					if (target != null)
						EngineHost.SendMessage(target, "OnTriggerEnter2D", Find(who).GetComponent<Collider2D>());
					break;
				// Because of the when clause, a number that does not parse fails this case and
				// falls to default. Parsing is invariant, so "0.5" is read the same under any
				// culture.
				case "wait/2" when double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds):
					EngineHost.Run(seconds);
					break;
				case "load/2":
					SceneManager.LoadScene(words[1]);
					break;
				case "show/1":
					Show();
					break;
				default:
					Console.WriteLine("unknown command: " + line);
					break;
			}
		}

		/// <summary>
		/// GameObject.Find sees only active objects. When inactive is true, the full object list is
		/// also searched by name, so SetActive can reach a hidden object. Prints a message and
		/// returns null when nothing matches.
		/// </summary>
		static GameObject Find(string name, bool inactive = false)
		{
			var found = GameObject.Find(name) ?? EngineHost.Objects.FirstOrDefault(o => inactive && o.name == name);
			if (found == null)
				Console.WriteLine("no object: " + name);
			return found;
		}

		static void Press(string name, string method, string arg)
		{
			// Only SetActive searches inactive objects; every other method needs an active target.
			var target = Find(name, method == "SetActive");
			if (target == null)
				return;
			if (method == "SetActive")
			{
				// Any argument other than "true", or none at all, deactivates the target.
				target.SetActive(arg == "true");
				return;
			}
			// Components are tried in EngineHost's order, and only the first one with a public
			// instance method of that name taking no parameters is invoked. Overloads that need
			// arguments never match.
			foreach (var component in EngineHost.Components(target))
			{
				var m = component.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
				if (m == null)
					continue;
				try
				{
					m.Invoke(component, null);
				}
				catch (TargetInvocationException e)
				{
					// An exception thrown inside the invoked method is printed and swallowed, so
					// the command loop keeps going.
					Console.WriteLine(e.InnerException.GetType().Name + " in " + name + "." + method + ": " + e.InnerException.Message);
				}
				return;
			}
			Console.WriteLine("no method " + method + " on " + name);
		}

		static void Show()
		{
			Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
			foreach (var pref in EngineHost.Prefs)
				Console.WriteLine("pref " + pref.Key + " = " + pref.Value);
			// Each active object prints one line: its name, then only what differs from a fresh
			// object. That covers non-empty text, sprite, material, a non-zero position, a
			// non-unit scale, popup state and disabled behaviours.
			foreach (var go in EngineHost.Objects.Where(o => o.activeSelf))
			{
				var parts = new System.Collections.Generic.List<string> { go.name };
				var text = go.GetComponent<Text>();
				if (text != null && text.text != "")
					parts.Add("text \"" + text.text.Replace("\n", "\\n") + "\"");
				// An Image's sprite wins over a SpriteRenderer's; the null-conditionals skip
				// whichever component is absent.
				var sprite = go.GetComponent<Image>()?.sprite ?? go.GetComponent<SpriteRenderer>()?.sprite;
				if (sprite != null)
					parts.Add("sprite " + sprite.name);
				if (go.GetComponent<Image>()?.material != null)
					parts.Add("material " + go.GetComponent<Image>().material.name);
				// The comparison uses formatted strings rounded to two decimals, so a position of
				// (0.001, 0, 0) counts as zero and is not printed.
				if (go.transform.position.ToString() != new Vector3().ToString())
					parts.Add("position " + go.transform.position);
				if (go.transform.localScale.ToString() != new Vector3(1, 1, 1).ToString())
					parts.Add("scale " + go.transform.localScale);
				if (go.GetComponent<MMPopup>() is MMPopup popup)
					parts.Add(popup.CurrentlyOpen ? "open" : "closed");
				foreach (var off in EngineHost.Components(go).OfType<Behaviour>().Where(b => !b.enabled))
					parts.Add(off.GetType().Name + " off");
				Console.WriteLine(string.Join(", ", parts));
			}
			var manager = UnityEngine.Object.FindObjectOfType<GameManager>();
			// With no active GameManager, no entries are printed.
			foreach (var entry in manager == null ? new PointOfEntryStorage[0] : manager.PointsOfEntry.ToArray())
				Console.WriteLine("point of entry: " + entry.LevelName + " " + entry.PointOfEntryIndex + " " + entry.FacingDirection);
		}
	}
}
