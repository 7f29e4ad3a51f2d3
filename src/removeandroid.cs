/*
 * Destroys the game object this component is attached to as soon as its Start runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

public class removeandroid : MonoBehaviour
{

	void Start ()
	{
            	Destroy(transform.gameObject);
	}

	void Update ()
	{

	}
}
