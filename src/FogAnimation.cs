using UnityEngine;

public class FogAnimation : MonoBehaviour 
{

	public float m_fSpeed = 0.001f;
	private Vector2 m_vOffset = new Vector2(0, 0);

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Offset grows without bound; the texture's wrap mode decides how it repeats.
		m_vOffset.x += Time.deltaTime * m_fSpeed;

		GetComponent<Renderer>().material.mainTextureOffset = m_vOffset;
	}
}
