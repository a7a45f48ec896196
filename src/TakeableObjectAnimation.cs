/*
 * Spins a pickup until the player takes it, then hides it. Taken plays a sound and sends
 * GPM_RUPIETAKEN for rupees, does nothing extra for power-ups, and enters TO_TAKEN. The next
 * Update moves it to TO_DISABLED and the one after that deactivates the object. CanTake is true
 * only in TO_ACTIVE, which stops a second pickup.
 */
using UnityEngine;

public class TakeableObjectAnimation : MonoBehaviour 
{
	public enum TAKEABLEOBJECTSTATE
	{
		TO_ACTIVE,
		TO_TAKEN,
		TO_DISABLED
	}

	public enum TAKEABLETYPE
	{
		TT_RUPEE,
		TT_POWERUP
	}

	public float m_fMaxHeight = 10;
	public float m_fMinHeight = 1;
	public float m_fRotationSpeed = 1;
	public float m_fUpDownSpeed = 1;
	public Vector3 m_vRotationAxe = Vector3.up;
	public TAKEABLETYPE m_enType = TAKEABLETYPE.TT_POWERUP;

	protected Vector3 m_vCurrentPosition;
	/// <summary>
	/// Starts as TO_ACTIVE, the enum's first value.
	/// </summary>
	protected TAKEABLEOBJECTSTATE m_enCurrentState;
	protected float m_fAnimationTime = 2;
	protected float m_fTimeToReach;
	protected float m_fRaiseToSkySpeed = 8; 

	protected GameObject m_goProtagonist;
	protected GameObject m_goFakeAO;
	protected Vector3 m_vFakeAOPosition;
	protected Vector3 m_vFakeAOScale;

	protected bool m_bMessageSent = false;

	protected GameplayStatus m_cGameplayStatus;

	protected StateArgment m_sStateArgment = new StateArgment();

	// Use this for initialization
	protected void Start () 
	{
		m_vCurrentPosition = transform.position;
		m_goProtagonist = GameObject.Find("Protagonist");
		// Start fails if the object has no direct child named fake_AO.
		m_goFakeAO = transform.FindChild("fake_AO").gameObject;
		m_vFakeAOPosition = m_goFakeAO.transform.position;
		m_vFakeAOScale = m_goFakeAO.transform.localScale;
		m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
		m_sStateArgment.AddArgment(name);
	}
	
	// Update is called once per frame
	protected void Update () 
	{
		// Pins the fake_AO child at its starting position every frame, so the parent's spin does
		// not carry it around.
		m_goFakeAO.transform.position = m_vFakeAOPosition;

		switch(m_enCurrentState)
		{
			case TAKEABLEOBJECTSTATE.TO_ACTIVE:
			{
				transform.Rotate(m_vRotationAxe * Time.deltaTime * m_fRotationSpeed, Space.World);
				break;
			}
			case TAKEABLEOBJECTSTATE.TO_TAKEN:
			{
				m_enCurrentState = TAKEABLEOBJECTSTATE.TO_DISABLED;
				break;
			}
			case TAKEABLEOBJECTSTATE.TO_DISABLED:
			{
				gameObject.SetActive(false);
				enabled = false;
				break;
			}
		}

		m_vFakeAOScale.x = m_vCurrentPosition.y;
		m_vFakeAOScale.y = m_vCurrentPosition.y;

		m_vFakeAOScale.x *= 0.4f;
		m_vFakeAOScale.y *= 0.4f;

	}

	public void Taken()
	{

		switch(m_enType)
		{
			case TAKEABLETYPE.TT_POWERUP:
			{
				break;
			}
			case TAKEABLETYPE.TT_RUPEE:
			{
				MusicManager.PlayStaticSound(MusicManager.SOUNDEFFECTLIST.RUPEETAKEN);
				m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_RUPIETAKEN, m_sStateArgment);
				break;
			}
		}

		m_fTimeToReach = Time.time + m_fAnimationTime;
		m_enCurrentState = TAKEABLEOBJECTSTATE.TO_TAKEN;

	}

	public bool CanTake()
	{
		if(m_enCurrentState == TAKEABLEOBJECTSTATE.TO_ACTIVE)
		{
			return true;
		}
		return false;
	}
}
