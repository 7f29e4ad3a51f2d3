// Stand-in for the Unity engine's core types (UnityEngine): only the members that src/ and the
// stand-ins in stubs/ call. Unity is not to be had here; EngineHost.cs runs the lifecycle.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only a GameObject is destroyed here, and it leaves the object list at once; a Component
		/// passed in is ignored. Unity also removes components and destroys after the current
		/// frame's update.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
			{
				go.destroyed = true;
				EngineHost.objects.Remove(go);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			foreach (var go in EngineHost.objects)
				if (go.activeSelf && go.GetComponent<T>() is T found)
					return found;
			return null;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed, kept;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			EngineHost.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			c.gameObject = this;
			if (c is Transform t)
			{
				components.Remove(transform);
				components.Insert(0, t);
				transform = t;
				return c;
			}
			components.Add(c);
			EngineHost.Added(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (var c in components)
				if (c is T found)
					return found;
			return null;
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			// Deactivating calls nothing on the components, unlike Unity, which sends OnDisable.
			if (value)
				foreach (var c in components.ToArray())
					EngineHost.Enable(c);
		}

		public static GameObject Find(string name)
		{
			return EngineHost.objects.Find(o => o.activeSelf && o.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return EngineHost.objects.Find(o => o.activeSelf && o.tag == tag);
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: changing it calls no OnEnable or OnDisable, unlike Unity's enabled
		/// property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			EngineHost.Schedule(this, methodName, time);
		}

		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta, anchoredPosition;
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
			PlayOneShot(clip);
		}

		/// <summary>
		/// Writes a "sound:" line with the clip's name instead of playing audio.
		/// </summary>
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("sound: " + clip?.name);
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class Material : Object
	{
	}

	public class Sprite : Object
	{
		public Rect rect, textureRect;
		public Texture2D texture;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, textureRect = rect };
		}
	}

	public class Texture2D : Object
	{
		public readonly int width, height;
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			var block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
			return block;
		}

		public void SetPixels(Color[] colors)
		{
			if (colors.Length != pixels.Length)
				throw new ArgumentException("SetPixels: " + colors.Length + " colours for " + pixels.Length + " pixels");
			pixels = (Color[])colors.Clone();
		}

		/// <summary>
		/// Empty here; Unity's Apply uploads the changed pixels to the graphics card.
		/// </summary>
		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			// Unity's rows run bottom-up, a PNG's top-down.
			var data = new byte[width * height * 4];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[(height - 1 - y) * width + x];
					int at = (y * width + x) * 4;
					data[at] = Byte(c.r);
					data[at + 1] = Byte(c.g);
					data[at + 2] = Byte(c.b);
					data[at + 3] = Byte(c.a);
				}
			var stream = new MemoryStream();
			new ImageWriter().WritePng(data, width, height, ColorComponents.RedGreenBlueAlpha, stream);
			return stream.ToArray();
		}

		static byte Byte(float v)
		{
			return (byte)Math.Round(Math.Clamp(v, 0f, 1f) * 255);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public static int Min(int a, int b) { return Math.Min(a, b); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1920 by 1080, where Unity reports the real screen size.
		/// </summary>
		public static int width = 1920, height = 1080;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Always "PC", where Unity reports the device's model.
		/// </summary>
		public static string deviceModel = "PC";
	}

	public static class Input
	{
		internal static HashSet<string> down = new HashSet<string>();

		public static bool GetButtonDown(string buttonName)
		{
			return down.Contains(buttonName);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static string temporaryCachePath
		{
			get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "unity-cache")).FullName; }
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and are never written to disk, unlike Unity, which keeps them
		/// between runs.
		/// </summary>
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }

		public static string GetString(string key, string defaultValue = "")
		{
			return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		}

		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height) { }
	}
}
