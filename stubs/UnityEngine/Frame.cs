// Stand-in for the engine's time, application, input, saved preferences, log and social platform.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Time
	{
		internal static float m_sngDeltaTime;
		public static float timeScale = 1;
		/// <summary>
		/// Fixed at 0.02 and read-only, whereas Unity lets scripts set Time.fixedDeltaTime, which
		/// also defaults to 0.02 there.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		// Inside FixedUpdate the step is the fixed one, as in the engine.
		public static float deltaTime { get { return CEngine.m_blnInFixedStep ? fixedDeltaTime : m_sngDeltaTime; } }
		public static float time { get { return (float)CEngine.m_dblTime; } }
		public static float timeSinceLevelLoad { get { return (float)(CEngine.m_dblTime - CEngine.m_dblLevelLoadTime); } }
	}

	public static class Application
	{
		public static bool isMobilePlatform;
		public static int loadedLevel { get { return CEngine.m_intLoadedLevel; } }
		public static void LoadLevel(int index) { CEngine.RequestLevel(index); }
		public static void LoadLevel(string name) { CEngine.RequestLevel(CEngine.Scenes.FindIndex(p => p.Key == name)); }
		public static void Quit() { CEngine.Quit = true; }
	}

	public enum KeyCode { None, Escape, Menu, UpArrow, DownArrow, LeftArrow, RightArrow, W, A, S, D }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// What the host set for this frame.
	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return CEngine.m_setKeysDown.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && CEngine.MouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && CEngine.m_blnMouseUp; }
		public static Vector3 mousePosition { get { return CEngine.MousePosition; } }
		public static int touchCount { get { return CEngine.Touches.Count; } }
		public static Touch[] touches { get { return CEngine.Touches.ToArray(); } }

		// The arrow keys and WASD.
		public static float GetAxisRaw(string axisName)
		{
			// Any name but "Horizontal" reads the vertical keys; Unity throws for an axis that is
			// not set up.
			bool blnHorizontal = axisName == "Horizontal";
			return (Held(blnHorizontal ? KeyCode.RightArrow : KeyCode.UpArrow, blnHorizontal ? KeyCode.D : KeyCode.W) ? 1 : 0)
				- (Held(blnHorizontal ? KeyCode.LeftArrow : KeyCode.DownArrow, blnHorizontal ? KeyCode.A : KeyCode.S) ? 1 : 0);
		}

		static bool Held(KeyCode objArrow, KeyCode objLetter) { return CEngine.KeysHeld.Contains(objArrow) || CEngine.KeysHeld.Contains(objLetter); }
	}

	// Kept in the file that the host names, one "key=value" a line.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> m_dicValues = new Dictionary<string, int>();
		static string m_strFile;

		internal static void Load(string strFile)
		{
			m_strFile = strFile;
			m_dicValues = File.Exists(strFile)
				? File.ReadAllLines(strFile).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => int.Parse(l.Substring(l.IndexOf('=') + 1)))
				: new Dictionary<string, int>();
		}

		public static bool HasKey(string key) { return m_dicValues.ContainsKey(key); }
		public static int GetInt(string key) { return m_dicValues.GetValueOrDefault(key); }

		public static void SetInt(string key, int value)
		{
			m_dicValues[key] = value;
			// Every SetInt rewrites the whole file at once, whereas Unity writes preferences on
			// PlayerPrefs.Save or on quitting.
			File.WriteAllLines(m_strFile, m_dicValues.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// The game-services stand-in sets the active platform.
	public static class Social
	{
		public static ISocialPlatform Active { get; set; }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform { }
}
