// Plain stand-in for the Unity engine's runtime services the game calls: Time, Screen,
// Application, Resources, TextAsset, Debug, PlayerPrefs, Input, yield instructions, Camera and
// audio. Time is simulated by Engine's frame loop, never the wall clock.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float realtimeSinceStartup;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-data");

		/// <summary>The scene registered under that name is built at the start of the next frame.</summary>
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			return Engine.LoadLevelAsync(levelName);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>
		/// A prefab the host registered under path, else the text file Resources/path.* beside the
		/// program, else null.
		/// </summary>
		public static Object Load(string path)
		{
			GameObject prefab = Engine.Prefab(path);
			if(prefab != null)
			{
				return prefab;
			}
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			if(Directory.Exists(dir))
			{
				foreach(string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
				{
					TextAsset asset = new TextAsset();
					asset.name = Path.GetFileName(path);
					asset.text = File.ReadAllText(file);
					return asset;
				}
			}
			return null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}

		/// <summary>Every scene object of the type, active or not, oldest first.</summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			return Engine.FindAll(type);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Log(Convert.ToString(message));
		}
	}

	/// <summary>Key-values kept in a file under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static Dictionary<string, string> Values()
		{
			string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
			if(loadedFrom != file)
			{
				loadedFrom = file;
				values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
			}
			return values;
		}

		public static bool HasKey(string key)
		{
			return Values().ContainsKey(key);
		}

		public static string GetString(string key)
		{
			string value;
			return Values().TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			Values()[key] = value;
		}

		public static int GetInt(string key, int defaultValue)
		{
			return HasKey(key) ? int.Parse(GetString(key)) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"), JsonSerializer.Serialize(Values()));
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.keysDown.Contains(key);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public class Coroutine
	{
	}

	/// <summary>
	/// A camera at its position, turned by its localEulerAngles from looking along +z; it projects
	/// but renders nothing.
	/// </summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The first active camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach(Object o in Engine.FindAll(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if(c.gameObject.tag == "MainCamera" && c.gameObject.active)
					{
						return c;
					}
				}
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			// Into the camera's view: its yaw about y is undone, then its pitch about x.
			Vector3 d = point - transform.position;
			double yaw = -transform.localEulerAngles.y * Math.PI / 180;
			double pitch = -transform.localEulerAngles.x * Math.PI / 180;
			float x = (float)(d.x * Math.Cos(yaw) + d.z * Math.Sin(yaw));
			float ahead = (float)(d.z * Math.Cos(yaw) - d.x * Math.Sin(yaw));
			float y = (float)(d.y * Math.Cos(pitch) - ahead * Math.Sin(pitch));
			float z = (float)(d.y * Math.Sin(pitch) + ahead * Math.Cos(pitch));
			float depth = z != 0 ? z : 0.001f;
			float f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);
			return new Vector3(Screen.width / 2f + x / depth * f, Screen.height / 2f + y / depth * f, z);
		}
	}

	public class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			return clip;
		}
	}

	/// <summary>Plays nothing: it logs what it is told to play and stop.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		public void Play()
		{
			Debug.Log("audio: play " + clip.name + (loop ? " (loop)" : ""));
		}

		public void Stop()
		{
			Debug.Log("audio: stop " + clip.name);
		}
	}
}
