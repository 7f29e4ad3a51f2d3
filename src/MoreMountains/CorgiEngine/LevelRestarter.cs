/*
 * Reloads the current scene when a player-controlled Character enters this trigger. Colliders
 * without a Character, or whose Character is of another type, are ignored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.Tools;
#pragma warning disable 3021 // Disables unnecessary CLSCompliant attribute warning


namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// A picker that, when entered, will restart the current level
	/// </summary>
	[AddComponentMenu("Corgi Engine/Spawn/Level Restarter")]
	public class LevelRestarter : MonoBehaviour 
	{
		protected virtual void OnTriggerEnter2D(Collider2D collider)
		{
			Character character=collider.GetComponent<Character>();
			if (character==null)
			{
				return;
			}

			if (character.CharacterType!=Character.CharacterTypes.Player)
			{
				return;
			}

			// The scene is reloaded by its active scene name, so all scene state resets to what
			// loading that scene sets up.
			LoadingSceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}
	}
}
