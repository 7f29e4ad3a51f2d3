using UnityEngine;

/// <summary>
/// The level's own settings, on the main camera.
/// </summary>
public class LevelRules : MonoBehaviour
{
	public bool[] activeplayers = new bool[4];
	public string LevelName;
	public int LevelNumber;
	public string NextLevel;
	public string[] lines = new string[0];
	public int jumbo;
}
