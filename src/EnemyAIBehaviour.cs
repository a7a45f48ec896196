using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// An enemy's link to the Level: it observes the gameplay messages and hands each one on to the
/// AI parts (SubjectAIObjserver) that registered with it.
/// </summary>
public class EnemyAIBehaviour : ISubjectObserver
{
	public enum ENEMY_LOOKDIRECTION
	{
		ELD_UP,
		ELD_DOWN,
		ELD_LEFT,
		ELD_RIGHT
	}

	public bool m_bIsSleeping = false;

	private ENEMY_LOOKDIRECTION m_enLookDirection;
	private List<SubjectAIObjserver> m_lAISubjects = new List<SubjectAIObjserver>();

	public ENEMY_LOOKDIRECTION LookDirection
	{
		get{ return m_enLookDirection; }
		set{ m_enLookDirection = value; }
	}

	// Use this for initialization
	void Start () 
	{
		Register();
	}

	public void RegisterAISubject(SubjectAIObjserver iSubject)
	{
		m_lAISubjects.Add(iSubject);
	}

	public override void SendStateMessage (GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments) 
	{
		foreach(SubjectAIObjserver lSubject in m_lAISubjects)
		{
			lSubject.SendStateMessage(iGameplayMessage, iStatus, iPlusArgments);
		}
	}
}
