using UnityEngine;

/// <summary>
/// Which of the four characters the player is steering now.
/// </summary>
public class SwitchPlayer : MonoBehaviour
{
	public bool[] playerselected = new bool[4];
}
