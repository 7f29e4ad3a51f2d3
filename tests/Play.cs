using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host on a scene, as the example does, and reads back what the scripts did.</summary>
public abstract class Play
{
	protected Host host;
	protected readonly StringWriter log = new StringWriter();

	protected Play()
	{
		System.Console.SetOut(log);
		BillingStandIn.Reset();
		Advertisement.NextResult = ShowResult.Finished;
		SystemInfo.deviceModel = "PC";
		Screen.width = 1920;
		Screen.height = 1080;
	}

	protected void Start(string scene, params string[] commands)
	{
		host = new Host(scene);
		host.Run(commands);
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }
	protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }
	protected static countdown Timer { get { return Find("LevelTimer").GetComponent<countdown>(); } }

	/// <summary>The player reaches the exit with these seconds left on the timer.</summary>
	protected void Finish(int secondsLeft, string exit = "Exit")
	{
		Timer.seconds = secondsLeft;
		host.Run("press " + exit + " TriggerButtonAction", "wait 2");
	}
}
