// Stand-in for the Unity engine's modules that src/ uses beside the core: UI, Tilemaps,
// SceneManagement, Events and iOS. What a device or renderer would show prints one line.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = new Color(1, 1, 1);
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Material material;
	}
}

namespace UnityEngine.Tilemaps
{
	public class Tilemap : Component
	{
		public void RefreshAllTiles()
		{
			Console.WriteLine("tiles refreshed: " + gameObject.name);
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static event UnityAction<Scene> sceneLoaded;

		public static Scene GetActiveScene()
		{
			return new Scene { name = EngineHost.sceneName };
		}

		/// <summary>Takes effect at the next frame, as Unity's does.</summary>
		public static void LoadScene(string sceneName)
		{
			EngineHost.pendingScene = sceneName;
		}

		internal static void RaiseLoaded(Scene scene) { sceneLoaded?.Invoke(scene); }
		internal static void ClearListeners() { sceneLoaded = null; }
	}
}

namespace UnityEngine.iOS
{
	public static class Device
	{
		public static void RequestStoreReview()
		{
			Console.WriteLine("store review prompt shown");
		}
	}
}
