/*
 * When the scene starts, stores the value 2 under the skipcutscene key in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

public class setcutscene : MonoBehaviour
{

	void Start ()
    {
            	PlayerPrefs.SetInt("skipcutscene",2);
        }

	void Update ()
	{

	}
}
