/*
 * Turns a stationary enemy through a list of compass directions and waits at each one for the
 * matching time. Start registers it as an observer, picks the first direction and disables the
 * component; within this class, only SendStateMessage enables it again, as gameplay messages
 * arrive. Each frame, unless the sibling EnemyAIBehaviour is sleeping, one of two modes runs: the
 * continuous mode rotates at a fixed rate and the stepped mode eases the forward vector toward the
 * target. Both modes announce arrival and departure to GameplayStatus, passing the object's name,
 * and then advance a wrapping index.
 */
using UnityEngine;

public class StaticPatrollingAIBehaviour : SubjectAIObjserver
{

	public enum DIRECTION
	{
		D_UP,
		D_DOWN,
		D_RIGHT,
		D_LEFT
	}

	/// <summary>
	/// Turning sense for the continuous mode, recomputed by UpdateClockwiseRotation after each
	/// change of direction.
	/// </summary>
	private bool m_bClockWise = true;
	private Vector3 m_vDirectionToLook = new Vector3(0,0,0);
	/// <summary>
	/// Holds this object's name, so receivers of its messages can tell which enemy reached or left
	/// a point.
	/// </summary>
	private StateArgment m_saStateArgment = new StateArgment();
	private Vector3 m_vForward = new Vector3(0,0,0);

	public float m_fSpeed = 10;
	/// <summary>
	/// Parallel to m_aTimeToLook: entry i is the wait in seconds after facing direction i, so that
	/// array needs at least as many entries as this one.
	/// </summary>
	public DIRECTION[] m_aDirectionsToLook;

	public float[] m_aTimeToLook;
	private float m_fTimeToWait;

	/// <summary>
	/// Start sets this, so continuous mode begins by waiting out m_aTimeToLook[0], timed from
	/// StartTimeCounting, instead of turning first.
	/// </summary>
	private bool m_bAlreadySetted = false;
	/// <summary>
	/// Stepped mode: true from arrival at a direction until its wait runs out.
	/// </summary>
	private bool m_bAlreadyReached = false;

	private int m_iCurrentPosition = 0;

	public Vector3 DirectionToLook
	{
		get{ return m_vDirectionToLook; }
		set{ m_vDirectionToLook = value; }
	}

	private GameplayStatus m_cGameplayStatus;

	public bool m_bIsContinuous;
	/// <summary>
	/// Set when only one direction is given; stepped mode then stops leaving after its first
	/// arrival, until GPM_SUSPECTENDED clears m_bRotateAlready.
	/// </summary>
	private bool m_bRotateOnce = false;
	private bool m_bRotateAlready = false;

	private EnemyAIBehaviour m_enAIBehaviour;

	// Use this for initialization
	void Start () {
		Register();
		m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
		m_saStateArgment.AddArgment(name);
		m_enAIBehaviour = GetComponent<EnemyAIBehaviour>();
		SetNextPointToLook();
		m_bAlreadySetted = true;
		// Stays idle until a gameplay message enables it.
		enabled = false;
		if(m_aDirectionsToLook.Length == 1)
		{
			m_bRotateOnce = true;
		}
	}

	// Update is called once per frame
	void Update () 
	{

		// No patrolling while the enemy sleeps, but the component stays enabled, so turning
		// resumes once the flag clears.
		if(!GetComponent<EnemyAIBehaviour>().m_bIsSleeping)
		{
			if(m_bIsContinuous)
			{
				PerformContinuesPatrolling();
			}
			else
			{
				PerformPatrolling();
			}
		}
	}

	public void StartTimeCounting()
	{
		// Called on GPM_ENDLEVELPRESENTATION, so the first wait is timed from that moment.
		m_fTimeToWait = Time.time + m_aTimeToLook[m_iCurrentPosition];
	}

	private void PerformContinuesPatrolling()
	{
		// Rotates at m_fSpeed degrees per second until the forward vector lies within 5 degrees of
		// the target on the XZ plane. At 10 degrees per second and 60 fps, each step is about 0.17
		// degrees, so the 5-degree window cannot be skipped over.
		if(!m_bAlreadySetted && !IsNextPositionReached(5))
		{
			if(m_bClockWise)
			{
				transform.Rotate(Vector3.up * Time.deltaTime * m_fSpeed);
			}
			else
			{
				transform.Rotate(-Vector3.up * Time.deltaTime * m_fSpeed);
			}
		}
		else
		{
			//then wait
			if(!m_bAlreadySetted)
			{
				// Handles arrival once: the flag stops further rotation and stops repeated
				// GPM_PATROLINGPOINTREACHED messages.
				m_bAlreadySetted = true;
				m_fTimeToWait = Time.time + m_aTimeToLook[m_iCurrentPosition];
				m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_PATROLINGPOINTREACHED, m_saStateArgment);
			}
			if(Time.time > m_fTimeToWait && m_bAlreadySetted)
			{ 
				//set the next position need to be reached
				//and turn the flag to false
				//ending waiting
				m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_PATROLINGPOINTREACHEDLEAVE, m_saStateArgment);
				UpdateCountPosition();
				SetNextPointToLook();
				m_bAlreadySetted = false;
				UpdateClockwiseRotation();
			}		
		}
	}

	private void PerformPatrolling()
	{
		// Arrival counts only after the previous wait has expired and the forward vector is within
		// 5 degrees of the target.
		if(!m_bAlreadyReached && Time.time > m_fTimeToWait && IsNextPositionReached(5))
		{
			m_bAlreadyReached = true;
			m_fTimeToWait = Time.time + m_aTimeToLook[m_iCurrentPosition];
			m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_PATROLINGPOINTREACHED, m_saStateArgment);
			if(m_bRotateOnce)
			{
				m_bRotateAlready = true;
			}
		}
		
		// Leaves once the wait is over, unless a single-direction enemy has already arrived;
		// clearing m_bAlreadyReached lets the next arrival be detected.
		if(!m_bRotateAlready && m_bAlreadyReached && Time.time > m_fTimeToWait)
		{
			m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_PATROLINGPOINTREACHEDLEAVE, m_saStateArgment);
			UpdateCountPosition();
			SetNextPointToLook();
			m_bAlreadyReached = false;
		}
		
		// Runs every frame, so the enemy keeps easing toward the target while it waits as well.
		PerformNotContinuesRotation();
	}

	/// <summary>
	/// Picks the turning sense from the side the forward vector leans to. A positive rotation about
	/// Vector3.up turns +Z toward +X, so an enemy facing right (forward.x = 1) with a target of
	/// back turns clockwise, a 90-degree turn rather than 270. A value of exactly 0 takes the else
	/// branch.
	/// </summary>
	private void UpdateClockwiseRotation()
	{
		if(m_vDirectionToLook == Vector3.back)
		{
			if(transform.forward.x > 0)
			{
				m_bClockWise = true;
			}
			else
			{
				m_bClockWise = false;
			}
		}
		else if(m_vDirectionToLook == Vector3.forward)
		{
			if(transform.forward.x > 0)
			{
				m_bClockWise = false;
			}
			else
			{
				m_bClockWise = true;
			}
		}
		else if(m_vDirectionToLook == Vector3.left)
		{
			if(transform.forward.z > 0)
			{
				m_bClockWise = false;
			}
			else
			{
				m_bClockWise = true;
			}
		}
		else if(m_vDirectionToLook == Vector3.right)
		{
			if(transform.forward.z > 0)
			{
				m_bClockWise = true;
			}
			else
			{
				m_bClockWise = false;
			}
		}
	}

	/// <summary>
	/// Compares headings on the XZ plane only, so tilt is ignored. For example, a gap of 4 degrees
	/// passes a threshold of 5.
	/// </summary>
	private bool IsNextPositionReached(float iAngle)
	{
		Vector3 vForwardNormalized = transform.forward;
		vForwardNormalized.y = 0;
		
		Vector3 vLookingDirectionNormalized = m_vDirectionToLook;
		vLookingDirectionNormalized.y = 0;
		
		float fAngle = Vector3.Angle(vForwardNormalized, vLookingDirectionNormalized);
		
		if(fAngle < iAngle)
		{
			return true;
		}
			
		return false;
	}

	/// <summary>
	/// Moves X and Z a deltaTime*m_fSpeed share of the way to the target; at speed 10 and 60 fps
	/// that is about a sixth of the gap per frame. Mathf.Lerp clamps the share at 1 when the frame
	/// rate is low.
	/// </summary>
	private void PerformNotContinuesRotation()
	{
		m_vForward = transform.forward;
		m_vForward.x = Mathf.Lerp(m_vForward.x, m_vDirectionToLook.x, Time.deltaTime * m_fSpeed);
		m_vForward.z = Mathf.Lerp(m_vForward.z, m_vDirectionToLook.z, Time.deltaTime * m_fSpeed);
		transform.forward = m_vForward;
	}

	/// <summary>
	/// Maps the current index to a world axis, D_UP to +Z and D_DOWN to -Z, and mirrors the choice
	/// into EnemyAIBehaviour.LookDirection.
	/// </summary>
	private void SetNextPointToLook()
	{
	
		switch(m_aDirectionsToLook[m_iCurrentPosition])
		{
			case DIRECTION.D_UP:
			{
				m_vDirectionToLook = Vector3.forward;
				m_enAIBehaviour.LookDirection = EnemyAIBehaviour.ENEMY_LOOKDIRECTION.ELD_UP;
				break;
			}
			case DIRECTION.D_DOWN:
			{
				m_vDirectionToLook = Vector3.back;			
				m_enAIBehaviour.LookDirection = EnemyAIBehaviour.ENEMY_LOOKDIRECTION.ELD_DOWN;
				break;
			}
			case DIRECTION.D_LEFT:
			{
				m_vDirectionToLook = Vector3.left;
				m_enAIBehaviour.LookDirection = EnemyAIBehaviour.ENEMY_LOOKDIRECTION.ELD_LEFT;
				break;
			}
			case DIRECTION.D_RIGHT:
			{
				m_vDirectionToLook = Vector3.right;
				m_enAIBehaviour.LookDirection = EnemyAIBehaviour.ENEMY_LOOKDIRECTION.ELD_RIGHT;
				break;
			}
		}

	}

	/// <summary>
	/// Wraps after the last entry: with 3 directions the index runs 0, 1, 2, 0.
	/// </summary>
	private void UpdateCountPosition()
	{
		m_iCurrentPosition++;
		if(m_iCurrentPosition == m_aDirectionsToLook.Length)
		{
			m_iCurrentPosition = 0;
		}
	}

	/// <summary>
	/// Turns patrolling on at level start (which also starts the wait timer), after the door
	/// presentation and when a suspect phase ends. It turns patrolling off on alarm, door opening,
	/// level completion and player-death messages, and on hearing or being hit only when the first
	/// argument names this object.
	/// </summary>
	public override void SendStateMessage (GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments) 
	{
		switch(iGameplayMessage)
		{
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDLEVELPRESENTATION:
			{
				StartTimeCounting();
				enabled = true;
				break;
			}
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_ALLARM:
			{
				enabled = false;
				break;
			}
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_ACTIONBUTTONPRESSED_OPENDOOR:
			{
				enabled = false;
				break;
			}
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_OPENDOORPRESENTATIONOVER:
			{
				enabled = true;
				break;
			}
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_HEARSOMETHING:
			{
				if(name == iPlusArgments.Argments[0] as string)
				{
					enabled = false;
				}
				break;
			}
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_WARNINGENDED:
			{
				break;
			}
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYERHITENEMY:
			{
				if(name == iPlusArgments.Argments[0] as string)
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
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYER_FALL:
				case GameplayStatus.GAMEPLAYMESSAGES.GPM_SPIKEHITPLAYER:
				case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYHITPLAYER:
			{
				enabled = false;
				break;
			}
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_PATROLINGPOINTREACHED:
			{
				break;
			}
			case GameplayStatus.GAMEPLAYMESSAGES.GPM_SUSPECTENDED:
			{
				// Clears the single-direction latch so the enemy can leave its point and arrive
				// again after searching.
				m_bRotateAlready = false;
				enabled = true;
				break;
			}
		}
	}
}
