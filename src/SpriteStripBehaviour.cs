/*
 * Steps a billboard through a horizontal sprite strip: every m_fTimeLimit seconds the main texture
 * offset moves on by one frame width, and with m_bPicture set the object turns to face the main
 * camera.
 */
using UnityEngine;

public class SpriteStripBehaviour : MonoBehaviour 
{
	public float m_fSpritesNumbers = 1;
	public float m_fTimeLimit = 0.06f;
	public bool m_bPicture = true;

	private float m_fSegments;
	private float m_fOffset = 0;
	private Vector2 m_vTextureOffset = new Vector2(0,0);
	private float m_fNextTime; 

	// Use this for initialization
	void Start () 
	{
		// Frame width in UV units: with 4 sprites this is 0.25, and the offset grows by that much
		// each step.
		m_fSegments = 1 / m_fSpritesNumbers;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Time.time > m_fNextTime)
		{
			m_fNextTime = Time.time + m_fTimeLimit;
			m_fOffset += m_fSegments;

			m_vTextureOffset.x = m_fOffset;

			GetComponent<Renderer>().materials[0].SetTextureOffset("_MainTex", m_vTextureOffset);
			
			if(m_bPicture)
			{
				transform.LookAt(Camera.main.transform.position);
			}
		}
		
	}
}
