// The start: a small host that does the engine's part for the game's scripts. It builds each scene
// in code when Application.LoadLevel names it, runs frames and reads a player's commands, one a
// line, from standard input.
using System;
using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// Static host for the game's scripts. Main registers BuildScene as the engine's scene builder and
/// then feeds every input line to Execute. BuildScene creates, by name, the objects that the
/// scripts and the commands later look up, such as "Level", "AudioSpeaker" and "MainCamera".
/// </summary>
public class Program {
	
	public const string FIRST_SCENE = "start";
	/// <summary>
	/// Step passed to Engine.RunFrame by the frames command. "frames 90" hands the engine 90 steps
	/// of 1/30 s, which is 3 seconds' worth of frame time.
	/// </summary>
	public const float  FRAME_TIME = 1.0f / 30.0f;
	
	/// <summary>
	/// The first scene's debug label, printed when the scene goes (a load changes scene in its first
	/// frame).
	/// </summary>
	static private UILabel m_uiDebugLabel;
	
	static public void Main(string[] iArgs) {
		// The builder is set before the first load so that the start scene is also built by
		// BuildScene.
		Engine.SceneBuilder = BuildScene;
		Engine.LoadScene(FIRST_SCENE);
		string sLine;
		while((sLine = Console.ReadLine()) != null) {
			// Reading ends when ReadLine returns null at the end of input. The # test runs on the
			// untrimmed line, so an indented "#" line still reaches Execute and is answered as an
			// unknown command.
			if(sLine.Trim().Length > 0 && !sLine.StartsWith("#")) {
				Execute(sLine);
			}
		}
	}
	
	/// <summary>
	/// Runs one command: frames N, tap, key KEY, call OBJECT METHOD [ARG], send GPM_NAME [ARG],
	/// load SCENE, show OBJECT.
	/// </summary>
	static public void Execute(string iCommand) {
		// Each command is echoed first, so the output pairs every command with the lines it
		// caused.
		Console.WriteLine("> " + iCommand);
		// RemoveEmptyEntries keeps repeated spaces from producing empty words. Main only passes
		// non-blank lines, so aWords[0] always exists.
		string[] aWords = iCommand.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string sArgment = aWords.Length > 2 ? aWords[2] : null;
		switch(aWords[0]) {
			case "frames":
				// The count is parsed on every pass of the loop. A missing or non-numeric count
				// throws, and nothing in Execute catches it.
				for(int i = 0; i < int.Parse(aWords[1]); i++) {
					Engine.RunFrame(FRAME_TIME);
				}
				Console.WriteLine("ran " + aWords[1] + " frames, time " + Time.time.ToString("F2", CultureInfo.InvariantCulture));
			break;
			case "tap":
				Engine.HoldMouseButton(0);
				Console.WriteLine("mouse button 0 held for the next frame");
			break;
			case "key":
				// The word must name a KeyCode member, e.g. "key Escape", which
				// GameplayStatus.Update reads to pause or resume a level.
				Engine.PressKey(Enum.Parse<KeyCode>(aWords[1]));
				Console.WriteLine(aWords[1] + " down for the next frame");
			break;
			case "call":
				// GameObject.Find only reaches active objects, so the hidden panels can't be
				// called. Example: in LevelSelectionScreen, "call MainCamera OnLevelSelectedClick
				// 1" goes through GUILoadingBehaviour.GoToScene, which loads loading_screen, which
				// then loads level 1.
				GameObject goTarget = GameObject.Find(aWords[1]);
				if(goTarget == null) {
					Console.WriteLine("no active object " + aWords[1]);
				} else {
					// The optional fourth word becomes the message argument; without it, null is
					// sent.
					goTarget.SendMessage(aWords[2], aWords.Length > 3 ? aWords[3] : null);
					Console.WriteLine("called " + aWords[2] + " on " + aWords[1]);
				}
			break;
			case "send":
				// Nothing is printed here: the MessagePrinter on Level prints the message once
				// GameplayStatus has handled it. The message needs its full enum name (e.g.
				// GPM_HEARSOMETHING), and the command only works while an active "Level" exists,
				// that is, in a level scene.
				StateArgment saArgment = new StateArgment();
				if(aWords.Length > 2) {
					saArgment.AddArgment(aWords[2]);
				}
				GameObject.Find("Level").GetComponent<GameplayStatus>().SendGameplayMessage(Enum.Parse<GameplayStatus.GAMEPLAYMESSAGES>(aWords[1]), saArgment);
			break;
			case "load":
				// Loads directly, skipping loading_screen and its banner.
				Application.LoadLevel(aWords[1]);
				Console.WriteLine("LoadLevel " + aWords[1] + ": built at the end of the next frame");
			break;
			case "show":
				Console.WriteLine(Show(aWords[1]));
			break;
			default:
				Console.WriteLine("unknown command");
			break;
		}
	}
	
	/// <summary>
	/// One line on the named object of the scene, an active one first.
	/// </summary>
	static public string Show(string iName) {
		// Inactive matches are tried second so that hidden panels made by NewPanel can still be
		// shown. Names that repeat, such as RupeeTaken1 under both panels, resolve to the first
		// match in Engine.Objects.
		GameObject goObject = Engine.Objects.Find(go => go.name == iName && go.activeInHierarchy) ?? Engine.Objects.Find(go => go.name == iName);
		if(goObject == null) {
			return "no object " + iName;
		}
		string sLine = iName + (goObject.activeInHierarchy ? " active" : " inactive") + " position " + goObject.transform.position + " forward " + goObject.transform.forward;
		if(goObject.GetComponent<UILabel>() != null) {
			sLine += " label \"" + goObject.GetComponent<UILabel>().text + "\"";
		}
		if(goObject.GetComponent<UISprite>() != null) {
			sLine += " sprite " + goObject.GetComponent<UISprite>().spriteName;
		}
		if(goObject.GetComponent<UIButton>() != null) {
			sLine += " button " + goObject.GetComponent<UIButton>().normalSprite;
		}
		return sLine;
	}
	
	/// <summary>
	/// Called by the engine on every scene change. A scene name matching no branch gets an empty
	/// scene, with only its "scene" line printed.
	/// </summary>
	static public void BuildScene(string iName) {
		// The start scene's label is printed and dropped here, because this call means the start
		// scene is being left.
		if(m_uiDebugLabel != null) {
			Console.WriteLine("debug label \"" + m_uiDebugLabel.text + "\"");
			m_uiDebugLabel = null;
		}
		Console.WriteLine("scene " + iName);
		if(iName == FIRST_SCENE) {
			GameDataSync cGameDataSync = NewObject("GameDataSync", null).AddComponent<GameDataSync>();
			cGameDataSync.m_goDebugLabel = NewLabel("DebugLabel", null, "");
			// Kept so that the label's final text can be printed when the next scene is built.
			m_uiDebugLabel = cGameDataSync.m_goDebugLabel.GetComponent<UILabel>();
		} else if(iName == "loading_screen") {
			NewObject("Loading", null).AddComponent<GUILoadingBehaviour>();
		} else if(iName == "MainMenuScreen") {
			NewObject("MainMenu", null).AddComponent<MainMenuPresentation>();
			NewObject("sky", null);
			NewObject("smoke", null);
		} else if(iName == "LevelSelectionScreen") {
			NewCamera().AddComponent<WorldAndLevelSelectionGUIManager>();
			// One object per LEVEL element, named by its id and carrying its id as label text, so
			// each level button can be found under the same name as its scene.
			foreach(XmlElement lLevel in GameDataRepository.GetXMLLevelList("LEVEL")) {
				GameObject goButton = NewObject(lLevel.GetAttribute("id"), null);
				goButton.AddComponent<LevelSelectedClick>();
				NewLabel("LevelNumberLabel", goButton, lLevel.GetAttribute("id"));
			}
		} else if(iName == "ShopGameScreen") {
			NewCamera();
		} else if(WorldGameLevelManager.GetGameLevelInfo(iName) != null) {
			BuildLevel();
		}
	}
	
	/// <summary>
	/// The one layout every level shares.
	/// </summary>
	static private void BuildLevel() {
		// The name "Level" matters: the send command and other scripts find GameplayStatus through
		// it.
		GameObject goLevel = NewObject("Level", null);
		GameplayStatus cGameplayStatus = goLevel.AddComponent<GameplayStatus>();
		goLevel.AddComponent<MessagePrinter>();
		
		//GUI
		GameObject goGUI = NewObject("GUI", null);
		InGameGUISystem cGUISystem = goGUI.AddComponent<InGameGUISystem>();
		// Set right after AddComponent, because GameplayStatus.Start hands this reference to the
		// states it builds.
		cGameplayStatus.m_cInGameGUISystem = cGUISystem;
		cGUISystem.m_guiTimerLabel = NewLabel("TimerLabel", goGUI, "");
		cGUISystem.m_guiTipsSprite = NewSprite("TipsSprite", goGUI, "tips");
		cGUISystem.m_guiTipsSprite.SetActive(false);
		cGUISystem.m_guiPausePanel = NewPanel("PausePanel", goGUI);
		cGUISystem.m_guiLevelCompletedPanel = NewPanel("LevelCompletedPanel", goGUI);
		cGUISystem.m_guiGameOverPanel = NewPanel("GameOverPanel", goGUI);
		cGUISystem.m_guiChasingPanel = NewPanel("ChasingPanel", goGUI);
		cGUISystem.m_guiWarningPanel = NewPanel("WarningPanel", goGUI);
		cGUISystem.m_goPowerUpSlot1 = NewSprite("PowerUpSlot1", goGUI, "empty_slot");
		cGUISystem.m_goPowerUpSlot2 = NewSprite("PowerUpSlot2", goGUI, "empty_slot");
		cGUISystem.m_goPowerUpSlot3 = NewSprite("PowerUpSlot3", goGUI, "empty_slot");
		
		// These children of the pause panel share names with those under the completed panel's
		// Background, so Show reports whichever comes first.
		GameObject goPause = cGUISystem.m_guiPausePanel;
		NewLabel("BestTimeLabel", goPause, "");
		NewLabel("ResultDescription", NewObject("EnemyKilledIcon", goPause), "");
		NewSprite("RupeeTaken1", goPause, "coin_off");
		NewSprite("RupeeTaken2", goPause, "coin_off");
		NewSprite("RupeeTaken3", goPause, "coin_off");
		NewSprite("StealthThropyIcon", goPause, "stealth_off");
		
		GameObject goBackground = NewObject("Background", cGUISystem.m_guiLevelCompletedPanel);
		NewLabel("CoinsTakenLabel", NewObject("MyCoinsTaken", goBackground), "");
		NewLabel("TimeLabel", NewObject("BestTimeIcon", goBackground), "");
		NewLabel("NewRecordLabel", goBackground, "New record!").AddComponent<TweenScale>().to = new Vector3(1.5f, 1.5f, 1.5f);
		NewSprite("RupeeTaken1", goBackground, "coin_off");
		NewSprite("RupeeTaken2", goBackground, "coin_off");
		NewSprite("RupeeTaken3", goBackground, "coin_off");
		NewLabel("Label", NewObject("KillsIcon", goBackground), "");
		NewSprite("StealthThropyTakenIcon", goBackground, "stealth_off");
		
		InGameGUIPanel cGUIPanel = goGUI.AddComponent<InGameGUIPanel>();
		cGUIPanel.m_guiFacebookButton = NewSprite("FacebookButton", goGUI, "facebook");
		cGUIPanel.m_guiTwitterButton = NewSprite("TwitterButton", goGUI, "twitter");
		cGUIPanel.m_guiDebugLabel = NewLabel("DebugLabel", goGUI, "");
		cGUIPanel.m_guiMusicButton = NewSprite("MusicButton", goGUI, "");
		// The music and effects sprites also get a UIButton, so Show prints a button entry for
		// them.
		cGUIPanel.m_guiMusicButton.AddComponent<UIButton>();
		cGUIPanel.m_guiFxButton = NewSprite("FxButton", goGUI, "");
		cGUIPanel.m_guiFxButton.AddComponent<UIButton>();
		
		//Camera
		GameObject goCamera = NewCamera();
		// Camera at (0,10,-8), pitched down 60°. DefaultInGameCamera stores this position in its
		// Start as the play position.
		goCamera.transform.position = new Vector3(0, 10, -8);
		goCamera.transform.eulerAngles = new Vector3(60, 0, 0);
		goCamera.AddComponent<DefaultInGameCamera>();
		goCamera.AddComponent<CameraFade>().m_tFadeTexture = new Texture2D();
		
		//Protagonist and the level's points
		GameObject goProtagonist = NewObject("Protagonist", null);
		// The protagonist starts at z = -5, and EndPoint sits at z = 20, 25 units ahead.
		goProtagonist.transform.position = new Vector3(0, 0, -5);
		NewObject("PALADINO", goProtagonist).AddComponent<Animation>();
		NewObject("StartPoint", null);
		GameObject goEndPoint = NewObject("EndPoint", null);
		goEndPoint.transform.position = new Vector3(0, 0, 20);
		goEndPoint.AddComponent<EndPointRendererAnimation>();
		NewObject("EndAnimationPoint", null).transform.position = new Vector3(0, 0, 10);
		NewObject("StartCameraPoint", null).transform.position = new Vector3(0, 8, -4);
		NewObject("MiddlePoint1", null, "middle_point").transform.position = new Vector3(6, 6, 14);
		NewObject("MiddlePoint2", null, "middle_point").transform.position = new Vector3(-6, 6, 6);
		
		//A guard behind a wall, and a skeleton
		GameObject goGuard = NewObject("Guard1", null);
		goGuard.transform.position = new Vector3(6, 0, -3);
		goGuard.AddComponent<EnemyAIBehaviour>();
		StaticPatrollingAIBehaviour cPatrolling = goGuard.AddComponent<StaticPatrollingAIBehaviour>();
		cPatrolling.m_aDirectionsToLook = new StaticPatrollingAIBehaviour.DIRECTION[] {StaticPatrollingAIBehaviour.DIRECTION.D_LEFT, StaticPatrollingAIBehaviour.DIRECTION.D_UP};
		cPatrolling.m_aTimeToLook = new float[] {1.0f, 1.0f};
		goGuard.AddComponent<SuspectAIBehaviour>().m_goToReach = NewObject("Guard1Target", null);
		GameObject goSkeleton = NewObject("Skeleton1", null);
		goSkeleton.transform.position = new Vector3(-6, 0, 12);
		goSkeleton.AddComponent<SkeletonAIBehaviour>();
		goSkeleton.AddComponent<SuspectAIBehaviour>().m_goToReach = NewObject("Skeleton1Target", null);
		GameObject goWall = NewObject("Wall", null);
		goWall.transform.position = new Vector3(3, 0, -3);
		// The 1×2×4 box spans x 2.5–3.5 and z -5 to -1, so the straight line from Guard1 (6,0,-3)
		// to the protagonist (0,0,-5), which crosses x = 3 at z = -4, passes through it.
		goWall.AddComponent<BoxCollider>().size = new Vector3(1, 2, 4);
		// These points lie just past each end of the wall in z. Given these points and a mask that
		// includes the wall, SetNextPositionToReach3 from Guard1 to the protagonist would see both
		// points and pick PatrollingPoint2: it is 3.6 units from the target, against 6.7 for
		// PatrollingPoint1.
		NewObject("PatrollingPoint1", null, "lvl_p").transform.position = new Vector3(3, 0, 1);
		NewObject("PatrollingPoint2", null, "lvl_p").transform.position = new Vector3(3, 0, -7);
		
		//Rupees and a power-up
		for(int i = 1; i <= 3; i++) {
			// Rupees are placed at (-2,0.5,3), (-4,0.5,6) and (-6,0.5,9).
			NewTakeable("Rupee" + i, new Vector3(-2 * i, 0.5f, 3 * i)).m_enType = TakeableObjectAnimation.TAKEABLETYPE.TT_RUPEE;
		}
		NewTakeable("PowerUp1", new Vector3(2, 0.5f, 6)).gameObject.AddComponent<PowerUpObjectAnimation>();
		
		//Sound
		GameObject goAudioSpeaker = NewObject("AudioSpeaker", null);
		goAudioSpeaker.AddComponent<AudioSource>();
		// Clips are listed in SOUNDEFFECTLIST order, because PlayStaticSound indexes them by enum
		// value (RUPEETAKEN is 0, "rupee_taken"). The SoundEffect child below is required by
		// MusicManager.Start, which looks it up by that name.
		goAudioSpeaker.AddComponent<MusicManager>().m_aSoundEffects = new AudioClip[] {
			new AudioClip {name = "rupee_taken"}, new AudioClip {name = "level_ended"}, new AudioClip {name = "level_begin"}};
		NewObject("SoundEffect", goAudioSpeaker).AddComponent<AudioSource>();
		
		//Scenery
		GameObject goFog = NewObject("Fog", null);
		goFog.AddComponent<Renderer>();
		goFog.AddComponent<FogAnimation>();
		NewObject("Light", null).AddComponent<LightVibration>();
		GameObject goTorch = NewObject("Torch", null);
		goTorch.transform.position = new Vector3(4, 1, 8);
		goTorch.AddComponent<Renderer>();
		goTorch.AddComponent<SpriteStripBehaviour>().m_fSpritesNumbers = 4;
	}
	
	static private GameObject NewObject(string iName, GameObject iParent, string iTag = "Untagged") {
		GameObject goObject = new GameObject(iName);
		// Objects are "Untagged" unless a tag is given; NewCamera passes "MainCamera".
		goObject.tag = iTag;
		if(iParent != null) {
			goObject.transform.parent = iParent.transform;
		}
		return goObject;
	}
	
	static private GameObject NewCamera() {
		GameObject goCamera = NewObject("MainCamera", null, "MainCamera");
		goCamera.AddComponent<Camera>();
		return goCamera;
	}
	
	static private GameObject NewLabel(string iName, GameObject iParent, string iText) {
		GameObject goLabel = NewObject(iName, iParent);
		goLabel.AddComponent<UILabel>().text = iText;
		return goLabel;
	}
	
	static private GameObject NewSprite(string iName, GameObject iParent, string iSpriteName) {
		GameObject goSprite = NewObject(iName, iParent);
		goSprite.AddComponent<UISprite>().spriteName = iSpriteName;
		return goSprite;
	}
	
	/// <summary>
	/// A hidden panel.
	/// </summary>
	static private GameObject NewPanel(string iName, GameObject iParent) {
		GameObject goPanel = NewObject(iName, iParent);
		// Starts inactive, so GameObject.Find and the call command can't reach it, while Show
		// still can.
		goPanel.SetActive(false);
		return goPanel;
	}
	
	static private TakeableObjectAnimation NewTakeable(string iName, Vector3 iPosition) {
		GameObject goTakeable = NewObject(iName, null);
		goTakeable.transform.position = iPosition;
		// Set after parenting, so the world position is the takeable's x and z on the ground:
		// Rupee1 at (-2,0.5,3) gets (-2,0,3).
		NewObject("fake_AO", goTakeable).transform.position = new Vector3(iPosition.x, 0, iPosition.z);
		return goTakeable.AddComponent<TakeableObjectAnimation>();
	}
}

/// <summary>
/// The host's observer on the Level: prints each gameplay message with the status it reaches the
/// observers in.
/// </summary>
public class MessagePrinter : ISubjectObserver {
	
	void Start () {
		Register();
	}
	
	/// <summary>
	/// GameplayStatus notifies observers after changing state, so the printed status is the new
	/// one. Example: "send GPM_HEARSOMETHING" while sneaking prints "-&gt; GMS_WARNING". Only the
	/// first argument is shown.
	/// </summary>
	public override void SendStateMessage(GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments) {
		Console.WriteLine("message " + iGameplayMessage + " -> " + iStatus + (iPlusArgments != null && iPlusArgments.Argments.Count > 0 ? " (" + iPlusArgments.Argments[0] + ")" : ""));
	}
}
