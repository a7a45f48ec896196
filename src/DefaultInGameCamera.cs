using UnityEngine;

/// <summary>
/// Remembers where the in-game camera stands when the scene starts: its play position.
/// </summary>
public class DefaultInGameCamera : MonoBehaviour {
	
	private Vector3 m_vOriginalPosition;
	
	// Use this for initialization
	void Start () {
		m_vOriginalPosition = transform.position;
	}
	
	public Vector3 OriginalPosition {
		get {return m_vOriginalPosition;}
	}
}
