using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

// The engine and the game keep their state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game in this process through the host's scenes and commands (example/), on a data
/// folder of its own. The first scene boots once, before any test, and what it left is kept.
/// </summary>
static public class Host {
	
	static public readonly string DataPath = NewDataPath();
	static public readonly string BootLabel;
	static public readonly string BootScene;
	static public readonly string BootSceneToLoad;
	static public readonly int    BootCoins;
	
	static Host() {
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
		Engine.SceneBuilder = Program.BuildScene;
		Load(Program.FIRST_SCENE);
		UILabel uiDebugLabel = Find("DebugLabel").GetComponent<UILabel>();
		Run("frames 1");
		BootLabel = uiDebugLabel.text;
		BootScene = Application.loadedLevelName;
		BootSceneToLoad = GUILoadingBehaviour.SceneToLoad;
		BootCoins = UserPropertiesManager.Coins;
	}
	
	static public string NewDataPath() {
		return Directory.CreateTempSubdirectory("game-tests-").FullName;
	}
	
	/// <summary>
	/// The host's commands, run here; what they printed.
	/// </summary>
	static public string Run(params string[] iCommands) {
		TextWriter twConsole = Console.Out;
		StringWriter swOutput = new StringWriter();
		Console.SetOut(swOutput);
		try {
			foreach(string sCommand in iCommands) {
				Program.Execute(sCommand);
			}
		} finally {
			Console.SetOut(twConsole);
		}
		return swOutput.ToString();
	}
	
	/// <summary>
	/// Frames, one by one, until the text is printed; what they printed.
	/// </summary>
	static public string RunUntil(string iText, int iMaxFrames) {
		string sOutput = "";
		for(int i = 0; i < iMaxFrames && !sOutput.Contains(iText); i++) {
			sOutput += Run("frames 1");
		}
		Assert.Contains(iText, sOutput);
		return sOutput;
	}
	
	/// <summary>
	/// A new start of the engine on the named scene; no frame has run in it yet.
	/// </summary>
	static public void Load(string iScene) {
		Engine.Reset();
		Engine.LoadScene(iScene);
	}
	
	/// <summary>
	/// A level after its tips and intro: play has started.
	/// </summary>
	static public string PlayIntro(string iLevel) {
		Load(iLevel);
		return Run("frames 1", "tap", "frames 240");
	}
	
	static public GameObject Find(string iName) {
		return Engine.Objects.Find(go => go.name == iName && go.activeInHierarchy) ?? Engine.Objects.Find(go => go.name == iName);
	}
	
	static public T Get<T>(string iName) where T : class {
		return Find(iName).GetComponent<T>();
	}
	
	/// <summary>
	/// The host started as a player starts it, on the given data folder, with the commands as its
	/// input; what it printed.
	/// </summary>
	static public string RunProcess(string iDataPath, params string[] iCommands) {
		ProcessStartInfo psiHost = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\"");
		psiHost.RedirectStandardInput = true;
		psiHost.RedirectStandardOutput = true;
		psiHost.Environment["PERSISTENT_DATA_PATH"] = iDataPath;
		using(Process pHost = Process.Start(psiHost)) {
			pHost.StandardInput.Write(string.Join("\n", iCommands) + "\n");
			pHost.StandardInput.Close();
			string sOutput = pHost.StandardOutput.ReadToEnd();
			pHost.WaitForExit();
			return sOutput;
		}
	}
}
