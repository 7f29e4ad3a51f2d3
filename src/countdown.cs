using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the seconds left in the level down from its time limit once the cutscene is over, and
/// shows them on its own Text.
/// </summary>
public class countdown : MonoBehaviour
{
	public int seconds;
	ready levelready;

	void Start()
	{
		seconds = 60;
		if (PlayerPrefs.GetInt("bonusmode2") == 2)
		{
			seconds = 90;
		}
		levelready = GameObject.Find("LevelReady").GetComponent<ready>();
		GetComponent<Text>().text = seconds.ToString();
		Invoke("tick", 1f);
	}

	void tick()
	{
		if (!levelready.cutscene)
		{
			seconds--;
			GetComponent<Text>().text = seconds.ToString();
		}
		if (seconds > 0)
		{
			Invoke("tick", 1f);
		}
	}
}
