// Small replacement for the parts of the Corgi Engine asset (MoreMountains.*) that src/ calls:
// own code written from its callers. The asset itself is paid and not to be had here.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.Tools;

namespace MoreMountains.Tools
{
	public class PersistentSingleton<T> : MonoBehaviour where T : Component, new()
	{
		/// <summary>The existing T, or a new object holding one, kept across scene loads.</summary>
		public static T Instance
		{
			get
			{
				var found = FindObjectOfType<T>();
				if (found == null)
				{
					found = new GameObject(typeof(T).Name).AddComponent<T>();
					DontDestroyOnLoad(found.gameObject);
				}
				return found;
			}
		}
	}
}

namespace MoreMountains.MMInterface
{
	public class MMPopup : MonoBehaviour
	{
		public bool CurrentlyOpen;

		public virtual void Open() { CurrentlyOpen = true; }
		public virtual void Close() { CurrentlyOpen = false; }
	}
}

namespace MoreMountains.CorgiEngine
{
	public class ButtonActivated : MonoBehaviour
	{
		public bool UnlimitedActivations = true;
		public int NumberOfActivationsLeft;

		/// <summary>Spends one use.</summary>
		public virtual void TriggerButtonAction()
		{
			if (!UnlimitedActivations)
				NumberOfActivationsLeft--;
		}

		public virtual bool CheckNumberOfUses()
		{
			return UnlimitedActivations || NumberOfActivationsLeft > 0;
		}

		/// <summary>The zone turns itself off once no use remains.</summary>
		public virtual void ZoneActivated()
		{
			if (!CheckNumberOfUses())
				gameObject.SetActive(false);
		}
	}

	public class CameraController : MonoBehaviour
	{
		public Transform Target;

		public virtual void MoveCameraCentered()
		{
			transform.position = new Vector3(Target.position.x, Target.position.y, transform.position.z);
		}
	}

	public class Character : MonoBehaviour
	{
		public enum CharacterTypes { Player, AI }
		public enum FacingDirections { Left, Right }

		public CharacterTypes CharacterType = CharacterTypes.AI;
	}

	public static class LoadingSceneManager
	{
		public static void LoadScene(string sceneToLoad)
		{
			SceneManager.LoadScene(sceneToLoad);
		}
	}

	public class LevelManager : MonoBehaviour
	{
		public static LevelManager Instance { get { return FindObjectOfType<LevelManager>(); } }

		public virtual void GotoLevel(string levelName)
		{
			LoadingSceneManager.LoadScene(levelName);
		}
	}

	public class PointOfEntryStorage
	{
		public string LevelName;
		public int PointOfEntryIndex;
		public Character.FacingDirections FacingDirection;
	}

	public class GameManager : PersistentSingleton<GameManager>
	{
		public List<PointOfEntryStorage> PointsOfEntry = new List<PointOfEntryStorage>();

		/// <summary>Keeps one entry per level, the latest.</summary>
		public virtual void StorePointsOfEntry(string levelName, int entryIndex, Character.FacingDirections facingDirection)
		{
			PointsOfEntry.RemoveAll(p => p.LevelName == levelName);
			PointsOfEntry.Add(new PointOfEntryStorage { LevelName = levelName, PointOfEntryIndex = entryIndex, FacingDirection = facingDirection });
		}
	}
}
