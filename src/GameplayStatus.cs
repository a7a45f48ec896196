/*
 * Runs one level as a state machine. Start builds one object per state, keyed by StatusID, and
 * enters the statistics intro. Update ticks the current state and handles the Escape key.
 * SendGameplayMessage updates the counters, changes state only from the statuses each message
 * allows, and then passes the message with the resulting status to every observer. The run timer
 * starts at the end of the presentation, pauses and resumes with the pause state, and stops on
 * death or level completion.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the "Level" object: holds the gameplay states and moves between them on gameplay messages,
/// counts the level's figures, times the run and passes every message on to its observers.
/// </summary>
public class GameplayStatus : MonoBehaviour {
	
	public enum GAMEPLAYSTATUS {
		GMS_STATISTICINTROLEVEL,
		GMS_PRESENTATIONLEVEL,
		GMS_SNEAKING,
		GMS_WARNING,
		GMS_ONAWALL,
		GMS_OFFAWALL,
		GMS_GAMEPAUSE,
		GMS_PLAYERDEAD,
		GMS_OUTROLEVEL,
		GMS_STATISTICOUTROLEVEL
	}
	
	public enum GAMEPLAYMESSAGES {
		GPM_ENDSTATISTICINTROLEVEL,
		GPM_ENDLEVELPRESENTATION,
		GPM_HEARSOMETHING,
		GPM_WARNINGENDED,
		GPM_ALLARM,
		GPM_ENDALLARMPRESENTATION,
		GPM_ACTIONBUTTONPRESSED_OPENDOOR,
		GPM_OPENDOORPRESENTATIONOVER,
		GPM_PATROLINGPOINTREACHED,
		GPM_PATROLINGPOINTREACHEDLEAVE,
		GPM_ENEMYREACHEDSUSPECTEDPOS,
		GPM_ENEMYREACHEDSUSPECTEDPOS_END,
		GPM_SUSPECTENDED,
		GPM_RUPIETAKEN,
		GPM_PLAYERHITENEMY,
		GPM_ENEMYHITPLAYER,
		GPM_SPIKEHITPLAYER,
		GPM_PLAYER_FALL,
		GPM_LEVELCOMPLETED,
		GPM_OUTROLEVELENDED
	}
	
	public InGameGUISystem m_cInGameGUISystem;
	
	private List<ISubjectObserver> m_lObservers = new List<ISubjectObserver>();
	private Dictionary<GAMEPLAYSTATUS, IGameState> m_dGameStates = new Dictionary<GAMEPLAYSTATUS, IGameState>();
	private IGameState m_cCurrentState;
	
	private TimeCountManager m_cTimeCountManager = new TimeCountManager();
	private bool m_bStillStealth = true;
	private int  m_iRupeeTaken = 0;
	private int  m_iEnemiesKilled = 0;
	
	// Use this for initialization
	void Start () {
		IGameState[] aGameStates = {
			new StatisticIntroLevelGameState(m_cInGameGUISystem),
			new PresentationLevelGameState(),
			new SneakingGameState(),
			new WarningGameState(m_cInGameGUISystem),
			new OnAWallGameState(),
			new OffAWallGameState(),
			new GamePauseGameState(m_cInGameGUISystem),
			new ProtagonistDieGameState(m_cInGameGUISystem),
			new OutroLevelGameState(),
			new StatisticOutroLevelGameState(m_cInGameGUISystem)
		};
		foreach(IGameState cGameState in aGameStates) {
			// ChangeState looks states up in this dictionary, so every status it is asked for
			// needs an entry here.
			m_dGameStates[cGameState.StatusID] = cGameState;
		}
		m_cCurrentState = m_dGameStates[GAMEPLAYSTATUS.GMS_STATISTICINTROLEVEL];
		// The first state is entered with a null argument.
		m_cCurrentState.InitState(null);
	}
	
	// Update is called once per frame
	void Update () {
		m_cCurrentState.UpdateState();
		m_cCurrentState.UpdateGUIState();
		
		if(m_cCurrentState.StatusID == GAMEPLAYSTATUS.GMS_SNEAKING) {
			// The timer label is only refreshed while sneaking. During a warning the timer keeps
			// running, but the label stays unchanged.
			m_cInGameGUISystem.UpdateTimerLabel(CurrentTimeInString);
			// Escape is the phone's back key: it pauses the level, and pressed again plays on.
			if(Input.GetKeyDown(KeyCode.Escape)) {
				m_cTimeCountManager.Pause();
				ChangeState(GAMEPLAYSTATUS.GMS_GAMEPAUSE, null);
			}
		} else if(m_cCurrentState.StatusID == GAMEPLAYSTATUS.GMS_GAMEPAUSE && Input.GetKeyDown(KeyCode.Escape)) {
			ChangeState(GAMEPLAYSTATUS.GMS_SNEAKING, null);
			m_cTimeCountManager.UnPause();
		}
	}
	
	public void Register(ISubjectObserver iObserver) {
		m_lObservers.Add(iObserver);
	}
	
	public void UnRegister(ISubjectObserver iObserver) {
		m_lObservers.Remove(iObserver);
	}
	
	public void SendGameplayMessage(GAMEPLAYMESSAGES iGameplayMessage, StateArgment iArgment) {
		//The level's figures
		if(iGameplayMessage == GAMEPLAYMESSAGES.GPM_RUPIETAKEN) {
			m_iRupeeTaken++;
		} else if(iGameplayMessage == GAMEPLAYMESSAGES.GPM_PLAYERHITENEMY) {
			m_iEnemiesKilled++;
		} else if(iGameplayMessage == GAMEPLAYMESSAGES.GPM_ALLARM) {
			// Once an alarm is raised, nothing sets this back for the rest of the run.
			m_bStillStealth = false;
		}
		
		//The move between states
		GAMEPLAYSTATUS enStatus = m_cCurrentState.StatusID;
		// Taken before the switch, so every case tests the status the message arrived in.
		bool bIsPlaying = enStatus == GAMEPLAYSTATUS.GMS_SNEAKING || enStatus == GAMEPLAYSTATUS.GMS_WARNING;
		switch(iGameplayMessage) {
			case GAMEPLAYMESSAGES.GPM_ENDSTATISTICINTROLEVEL:
				if(enStatus == GAMEPLAYSTATUS.GMS_STATISTICINTROLEVEL) {
					ChangeState(GAMEPLAYSTATUS.GMS_PRESENTATIONLEVEL, iArgment);
				}
			break;
			
			case GAMEPLAYMESSAGES.GPM_ENDLEVELPRESENTATION:
				if(enStatus == GAMEPLAYSTATUS.GMS_PRESENTATIONLEVEL) {
					ChangeState(GAMEPLAYSTATUS.GMS_SNEAKING, iArgment);
					m_cTimeCountManager.Start();
				}
			break;
			
			case GAMEPLAYMESSAGES.GPM_HEARSOMETHING:
				if(enStatus == GAMEPLAYSTATUS.GMS_SNEAKING) {
					ChangeState(GAMEPLAYSTATUS.GMS_WARNING, iArgment);
				}
			break;
			
			case GAMEPLAYMESSAGES.GPM_WARNINGENDED:
				if(enStatus == GAMEPLAYSTATUS.GMS_WARNING) {
					ChangeState(GAMEPLAYSTATUS.GMS_SNEAKING, iArgment);
				}
			break;
			
			case GAMEPLAYMESSAGES.GPM_ENEMYHITPLAYER:
			case GAMEPLAYMESSAGES.GPM_SPIKEHITPLAYER:
			case GAMEPLAYMESSAGES.GPM_PLAYER_FALL:
				// Death and completion only act while sneaking or warning. A GPM_ENEMYHITPLAYER
				// while paused changes nothing, but still reaches the observers.
				if(bIsPlaying) {
					m_cTimeCountManager.Stop();
					ChangeState(GAMEPLAYSTATUS.GMS_PLAYERDEAD, iArgment);
				}
			break;
			
			case GAMEPLAYMESSAGES.GPM_LEVELCOMPLETED:
				if(bIsPlaying) {
					m_cTimeCountManager.Stop();
					ChangeState(GAMEPLAYSTATUS.GMS_OUTROLEVEL, iArgment);
				}
			break;
			
			case GAMEPLAYMESSAGES.GPM_OUTROLEVELENDED:
				if(enStatus == GAMEPLAYSTATUS.GMS_OUTROLEVEL) {
					ChangeState(GAMEPLAYSTATUS.GMS_STATISTICOUTROLEVEL, iArgment);
				}
			break;
		}
		
		//The observers
		foreach(ISubjectObserver cObserver in m_lObservers) {
			cObserver.SendStateMessage(iGameplayMessage, m_cCurrentState.StatusID, iArgment);
		}
	}
	
	private void ChangeState(GAMEPLAYSTATUS iNewStatus, StateArgment iArgment) {
		// The old state is always deinitialised before the new one is initialised with the
		// message's argument.
		m_cCurrentState.DeInitState();
		m_cCurrentState = m_dGameStates[iNewStatus];
		m_cCurrentState.InitState(iArgment);
	}
	
	public GameLevelInfo CurrentGameLevelInfo {
		// Looked up by the loaded scene's name, which works only because level scenes are named by
		// their level id; any other scene yields null.
		get {return WorldGameLevelManager.GetGameLevelInfo(Application.loadedLevelName);}
	}
	
	public bool StillStealth {
		get {return m_bStillStealth;}
	}
	
	public int RupeeTaken {
		get {return m_iRupeeTaken;}
	}
	
	public int EnemiesKilled {
		get {return m_iEnemiesKilled;}
	}
	
	public float TimePassed {
		get {return m_cTimeCountManager.TimePassed;}
	}
	
	public string CurrentTimeInString {
		get {return Utils.transformTime(TimePassed);}
	}
}
