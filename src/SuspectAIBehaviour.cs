/*
 * Sends an enemy to where it heard the player and then back. GPM_HEARSOMETHING for its name moves
 * the m_goToReach marker to the protagonist. After GPM_WARNINGENDED the enemy walks there by way
 * of PathFinderPPoints over the lvl_p objects, waits, moves the marker to its own starting
 * position and walks back. Each state change happens in SendStateMessage, when the message the
 * enemy sent to GameplayStatus comes back in.
 */
using UnityEngine;
using System.Collections;

public class SuspectAIBehaviour : SubjectAIObjserver 
{
	private enum SUSPECTSTATE
	{
		SS_REACHING,
		SS_REACHED,
		SS_SUSPECTEND,
		SS_STAY
	}

	/// <summary>
	/// Filled once in Start from every object tagged lvl_p; the path finder is built from this
	/// list.
	/// </summary>
	private ArrayList m_aPatrollingPoints = new ArrayList();
	private PathFinderPPoints m_pfPathFinder;

	public GameObject m_goToReach;
	private GameObject m_goProtagonist;
	public int m_iMaskLayerToSearchPPoints = -257;

	private Vector3 m_vOriginalPosition;
	private Vector3 m_vDirectionToLook;

	/// <summary>
	/// The path is queried again at most every m_fTimeInterval seconds, not every frame.
	/// </summary>
	private float m_fTimeNext;
	private float m_fTimeInterval = 0.2f;
	private float m_fTimeToReach;

	private float m_fSuspectSpeed = 2;
	/// <summary>
	/// Seconds spent standing at the suspected position before heading back.
	/// </summary>
	private float m_fTimeToWait = 2;

	private SUSPECTSTATE m_eSuspectState;

	private GameplayStatus m_cGameplayStatus;

	private StateArgment m_saArgment = new StateArgment();

	// Use this for initialization
	void Start () 
	{
		Register();
		foreach(GameObject g in GameObject.FindGameObjectsWithTag("lvl_p"))
		{
			m_aPatrollingPoints.Add(g);
		}
		m_pfPathFinder = new PathFinderPPoints(m_aPatrollingPoints);
		m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
		m_saArgment.AddArgment(name);
		m_vOriginalPosition = transform.position;
		// Idle until a GPM_HEARSOMETHING message naming this object enables it; SS_STAY does
		// nothing in Update.
		enabled = false;
		m_goProtagonist = GameObject.Find("Protagonist");
		m_eSuspectState = SUSPECTSTATE.SS_STAY;
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(m_eSuspectState)
		{
			case SUSPECTSTATE.SS_REACHING:
			{
				PerformReachingState();
				break;
			}
		case SUSPECTSTATE.SS_REACHED:
			{
				PerformReachedState();
				break;
			}
		case SUSPECTSTATE.SS_SUSPECTEND:
			{
				PerformSuspectEndedState();
				break;
			}
		}
	}

	private void PerformWalking()
	{
		if(Time.time > m_fTimeNext)
		{
			m_fTimeNext = Time.time + m_fTimeInterval;
			// Normalizing makes the speed m_fSuspectSpeed units per second, whatever the vector's
			// length; the direction is kept between refreshes.
			m_vDirectionToLook = m_pfPathFinder.SetNextPositionToReach3(
				gameObject, 
				m_goToReach,
				m_iMaskLayerToSearchPPoints).normalized;
		}

		transform.position += m_vDirectionToLook * m_fSuspectSpeed * Time.deltaTime;

		Vector3 vForward = transform.forward;

		// At 60 fps the factor is about 0.5, halving the heading gap each frame; Mathf.Lerp clamps
		// it at 1 when the frame rate is low.
		vForward.x = Mathf.Lerp(vForward.x, m_vDirectionToLook.x, Time.deltaTime * 30.2f);
		vForward.z = Mathf.Lerp(vForward.z, m_vDirectionToLook.z, Time.deltaTime * 30.2f);

		transform.forward = vForward;
	}

	private void PerformReachingState()
	{
		PerformWalking();
		// The state changes only when this message comes back through SendStateMessage; until then
		// it is sent again every frame while in range.
		if(IsPositionReached())
		{
			m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYREACHEDSUSPECTEDPOS, m_saArgment);
		}
	}

	private void PerformReachedState()
	{
		// After the wait, puts the marker at the enemy's starting position, so the same walking
		// code leads it home.
		if(Time.time > m_fTimeToReach)
		{
			m_goToReach.transform.position = m_vOriginalPosition;
			m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYREACHEDSUSPECTEDPOS_END, m_saArgment);
		}
	}

	private void PerformSuspectEndedState()
	{
		PerformWalking();
		if(IsPositionReached())
		{
			m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_SUSPECTENDED, m_saArgment);
		}
	}

	/// <summary>
	/// A squared distance under 0.5 means within about 0.71 units.
	/// </summary>
	private bool IsPositionReached()
	{
		return (transform.position - m_goToReach.transform.position).sqrMagnitude < 0.5f;
	}

	public override void SendStateMessage (GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments) 
	{
		switch(iGameplayMessage)
		{
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDLEVELPRESENTATION:
			{
				break;
			}
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_ALLARM:
			{
				enabled = false;
				break;
			}
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYREACHEDSUSPECTEDPOS:
			{
				if(iPlusArgments.Argments[0] as string == name)
				{
					m_eSuspectState = SUSPECTSTATE.SS_REACHED;
					m_fTimeToReach = Time.time + m_fTimeToWait;
				}
				break;
			}
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYREACHEDSUSPECTEDPOS_END:
			{
				if(iPlusArgments.Argments[0] as string == name)
				{
					m_eSuspectState = SUSPECTSTATE.SS_SUSPECTEND;
				}
				break;
			}
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_HEARSOMETHING:
			{
				if(iPlusArgments.Argments[0] as string == name)
				{
					// The enemy stays in SS_STAY, standing still, until GPM_WARNINGENDED starts
					// the walk; the marker records where the protagonist is at this moment.
					enabled = true;
					m_eSuspectState = SUSPECTSTATE.SS_STAY;
					m_goToReach.transform.position = m_goProtagonist.transform.position;
				}
				break;
			}
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_WARNINGENDED:
			{
				// Not filtered by name; a disabled enemy takes the new state but does not move.
				m_eSuspectState = SUSPECTSTATE.SS_REACHING;
				break;
			}
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_SUSPECTENDED:
			{
				m_eSuspectState = SUSPECTSTATE.SS_STAY;
				enabled = false;
				break;
			}
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDALLARMPRESENTATION:
			{
				if(iPlusArgments.Argments[0] as string == name)
				{
					enabled = false;
				}
				break;
			}
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_LEVELCOMPLETED:
			{
				enabled = false;
				break;
			}
		}
	}
}
