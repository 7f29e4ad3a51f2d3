/*
 * Shows the main camera's LevelRules level number as this object's text at scene start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;
using UnityEngine.Events;



public class pauselevel : MonoBehaviour
{

    void Start()
    {
        GetComponent<Text>().text = Camera.main.GetComponent<LevelRules>().LevelNumber.ToString();
    }


    void Update()
    {
			
	}
}
