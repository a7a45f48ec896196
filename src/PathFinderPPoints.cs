using UnityEngine;
using System.Collections;

/// <summary>
/// Finds the way over the level's patrolling points when a collider stands between a walker and
/// its target.
/// </summary>
public class PathFinderPPoints
{
	private ArrayList m_aPatrollingPoints;

	public PathFinderPPoints(ArrayList iPatrollingPoints)
	{
		m_aPatrollingPoints = iPatrollingPoints;
	}

	/// <summary>
	/// The direction to walk from iFrom: straight to iTo when nothing on the mask's layers lies
	/// between them, else to the patrolling point that iFrom sees and that lies nearest to iTo.
	/// </summary>
	public Vector3 SetNextPositionToReach3(GameObject iFrom, GameObject iTo, int iLayerMask)
	{
		Vector3 vFrom = iFrom.transform.position;
		Vector3 vTo = iTo.transform.position;
		if(!Physics.Linecast(vFrom, vTo, iLayerMask))
		{
			return vTo - vFrom;
		}

		Vector3 vNext = vTo;
		float fShortest = float.MaxValue;
		foreach(GameObject goPoint in m_aPatrollingPoints)
		{
			Vector3 vPoint = goPoint.transform.position;
			if(!Physics.Linecast(vFrom, vPoint, iLayerMask) && Vector3.Distance(vPoint, vTo) < fShortest)
			{
				fShortest = Vector3.Distance(vPoint, vTo);
				vNext = vPoint;
			}
		}
		return vNext - vFrom;
	}
}
