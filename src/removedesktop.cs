/*
 * Holds only a hidemenu flag, false by default; its Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

public class removedesktop : MonoBehaviour
{
    public bool hidemenu = false;
	void Start ()
	{

	}

	void Update ()
	{

	}
}
