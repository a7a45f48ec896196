/*
 * Base for AI components that receive gameplay state messages. Register hands the instance to the
 * sibling EnemyAIBehaviour, or failing that to SkeletonAIBehaviour, and does nothing if neither
 * exists.
 */
using UnityEngine;

public abstract class SubjectAIObjserver : MonoBehaviour {

	public abstract void SendStateMessage(GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments);

	public void Register()
	{
		if(GetComponent<EnemyAIBehaviour>() != null)
		{
			GetComponent<EnemyAIBehaviour>().RegisterAISubject(this);
		}
		else if(GetComponent<SkeletonAIBehaviour>() != null)
		{
			GetComponent<SkeletonAIBehaviour>().RegisterAISubject(this);
		}
	}
}
