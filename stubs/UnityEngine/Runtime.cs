// Stand-in for the Unity engine (UnityEngine): a plain engine that lets the game's scripts run; it renders nothing.
// This file: time, input, logging, screen, GUI, application, saved preferences, resources, and the Engine the host drives.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	static public class Time
	{
		static public float time { get; internal set; }
		static public float deltaTime { get; internal set; }
		static public float timeSinceLevelLoad { get; internal set; }
		static public float timeScale { get; set; } = 1f;
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	// Input of the current frame, filled by the Engine.
	static public class Input
	{
		static internal HashSet<int> m_hsButtons = new HashSet<int>();
		static internal HashSet<KeyCode> m_hsKeys = new HashSet<KeyCode>();

		static public bool GetMouseButton(int iButton) => m_hsButtons.Contains(iButton);
		static public bool GetKeyDown(KeyCode iKey) => m_hsKeys.Contains(iKey);
	}

	static public class Debug
	{
		static public void Log(object iMessage)
		{
			Console.WriteLine(iMessage);
		}
	}

	static public class Screen
	{
		static public int width => 800;
		static public int height => 480;
	}

	// Nothing is drawn here.
	static public class GUI
	{
		static public Color color = new Color(1f, 1f, 1f, 1f);

		static public void DrawTexture(Rect iPosition, Texture2D iImage)
		{
		}
	}

	public class GUIStyle
	{
	}

	public class GUISkin
	{
	}

	static public class Application
	{
		static internal string m_sPendingLevel;

		static public string persistentDataPath
		{
			get
			{
				string lPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(lPath))
					lPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "StealthGame");
				Directory.CreateDirectory(lPath);
				return lPath;
			}
		}

		static public string loadedLevelName { get; internal set; } = "";

		// The Engine builds the scene at the end of the current frame.
		static public void LoadLevel(string iName)
		{
			m_sPendingLevel = iName;
		}
	}

	// Kept in <persistentDataPath>/playerprefs.txt as key=value lines.
	static public class PlayerPrefs
	{
		static private Dictionary<string, int> m_dValues;

		static private Dictionary<string, int> Values
		{
			get
			{
				if (m_dValues != null)
					return m_dValues;
				m_dValues = new Dictionary<string, int>();
				string lFile = Path.Combine(Application.persistentDataPath, "playerprefs.txt");
				if (File.Exists(lFile))
				{
					foreach (string lLine in File.ReadAllLines(lFile))
					{
						int lSplit = lLine.IndexOf('=');
						if (lSplit > 0 && int.TryParse(lLine.Substring(lSplit + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out int lValue))
							m_dValues[lLine.Substring(0, lSplit)] = lValue;
					}
				}
				return m_dValues;
			}
		}

		static public void SetInt(string iKey, int iValue)
		{
			Values[iKey] = iValue;
		}

		static public int GetInt(string iKey) => GetInt(iKey, 0);

		static public int GetInt(string iKey, int iDefaultValue) => Values.TryGetValue(iKey, out int lValue) ? lValue : iDefaultValue;

		static public void Save()
		{
			List<string> lLines = new List<string>();
			foreach (KeyValuePair<string, int> lPair in Values)
				lLines.Add(lPair.Key + "=" + lPair.Value.ToString(CultureInfo.InvariantCulture));
			File.WriteAllLines(Path.Combine(Application.persistentDataPath, "playerprefs.txt"), lLines);
		}
	}

	static public class Resources
	{
		// A texture when <app folder>/Resources/<iPath>.png exists.
		static public Object Load(string iPath)
		{
			string lFile = Path.Combine(AppContext.BaseDirectory, "Resources", iPath + ".png");
			if (!File.Exists(lFile))
				return null;
			return new Texture2D { name = Path.GetFileNameWithoutExtension(lFile) };
		}
	}

	// Not a Unity API: the host's part. The host builds scenes through SceneBuilder and drives frames.
	static public class Engine
	{
		static public Action<string> SceneBuilder;
		static private List<GameObject> m_lObjects = new List<GameObject>();
		static private HashSet<int> m_hsPendingButtons = new HashSet<int>();
		static private HashSet<KeyCode> m_hsPendingKeys = new HashSet<KeyCode>();
		static private Dictionary<(Type, string), MethodInfo> m_dMethods = new Dictionary<(Type, string), MethodInfo>();

		static public List<GameObject> Objects => m_lObjects;

		static public void LoadScene(string iName)
		{
			m_lObjects.Clear();
			Application.loadedLevelName = iName;
			Time.timeSinceLevelLoad = 0f;
			Application.m_sPendingLevel = null;
			SceneBuilder?.Invoke(iName);
		}

		static public void RunFrame(float iDeltaTime)
		{
			Time.deltaTime = iDeltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Input.m_hsButtons = m_hsPendingButtons;
			Input.m_hsKeys = m_hsPendingKeys;
			m_hsPendingButtons = new HashSet<int>();
			m_hsPendingKeys = new HashSet<KeyCode>();

			RunPhase("Start");
			RunPhase("Update");
			RunPhase("OnGUI");

			Input.m_hsButtons.Clear();
			Input.m_hsKeys.Clear();
			if (Application.m_sPendingLevel != null)
				LoadScene(Application.m_sPendingLevel);
		}

		static public void HoldMouseButton(int iButton)
		{
			m_hsPendingButtons.Add(iButton);
		}

		static public void PressKey(KeyCode iKey)
		{
			m_hsPendingKeys.Add(iKey);
		}

		static public void Reset()
		{
			m_lObjects.Clear();
			Application.m_sPendingLevel = null;
			m_hsPendingButtons.Clear();
			m_hsPendingKeys.Clear();
			Input.m_hsButtons.Clear();
			Input.m_hsKeys.Clear();
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.timeSinceLevelLoad = 0f;
			Time.timeScale = 1f;
			Application.loadedLevelName = "";
		}

		// Calls the named method on every enabled script of an active object; Start only once, before any other.
		static private void RunPhase(string iMethodName)
		{
			bool lStart = iMethodName == "Start";
			foreach (GameObject lObject in m_lObjects.ToArray())
			{
				foreach (Component lComponent in lObject.m_lComponents.ToArray())
				{
					// Start goes to scripts not started yet, the other methods to started ones.
					if (!(lComponent is MonoBehaviour lScript) || !lScript.enabled || !lObject.activeInHierarchy || lScript.m_bStarted == lStart)
						continue;
					lScript.m_bStarted = true;
					MethodInfo lMethod = FindMethod(lScript.GetType(), iMethodName);
					if (lMethod != null)
						Call(lScript, lMethod, null);
				}
			}
		}

		// The instance method of that name, public or not, looked up the base types.
		static internal MethodInfo FindMethod(Type iType, string iName)
		{
			if (m_dMethods.TryGetValue((iType, iName), out MethodInfo lFound))
				return lFound;
			for (Type lType = iType; lType != null && lFound == null; lType = lType.BaseType)
			{
				foreach (MethodInfo lMethod in lType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (lMethod.Name == iName && lMethod.GetParameters().Length <= 1)
					{
						lFound = lMethod;
						break;
					}
				}
			}
			m_dMethods[(iType, iName)] = lFound;
			return lFound;
		}

		// A method with one parameter gets iValue; script errors come out unwrapped.
		static internal void Call(object iTarget, MethodInfo iMethod, object iValue)
		{
			try
			{
				iMethod.Invoke(iTarget, iMethod.GetParameters().Length == 1 ? new[] { iValue } : null);
			}
			catch (TargetInvocationException lException) when (lException.InnerException != null)
			{
				ExceptionDispatchInfo.Capture(lException.InnerException).Throw();
			}
		}
	}
}
