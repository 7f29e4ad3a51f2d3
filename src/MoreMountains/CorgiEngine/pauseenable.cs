/*
 * When this object is enabled, it reads seconds from the countdown component on LevelTimer and
 * writes that number into the completetime2 text label.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	public class pauseenable : MonoBehaviour
	{

		int seconds;
		string secstrings;


		void Start()
		{

		}

		void OnEnable()
		{

			seconds = GameObject.Find("LevelTimer").GetComponent<countdown>().seconds;

			secstrings = seconds.ToString();

			GameObject.Find("completetime2").GetComponent<Text>().text = secstrings;

		}

		void Update()
		{

		}





	}
}
