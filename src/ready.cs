using UnityEngine;

/// <summary>
/// Holds the level's win splashes and achievement banner; cutscene stays true until cutdialog clears it.
/// </summary>
public class ready : MonoBehaviour
{
	public GameObject LevelCompleteSplash;
	public GameObject LevelCompleteSplash2;
	public GameObject Achievement;
	public bool cutscene = true;
}
