using UnityEngine;

/// <summary>
/// Shows trophy i as unlocked once "achievement{i+1}" is 1.
/// </summary>
public class achievements : MonoBehaviour
{
	public GameObject[] trophies;

	public void UpdateTrophy()
	{
		for (int i = 0; i < trophies.Length; i++)
		{
			trophies[i].SetActive(PlayerPrefs.GetInt("achievement" + (i + 1)) == 1);
		}
	}
}
