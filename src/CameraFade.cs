using UnityEngine;

/// <summary>
/// Full-screen overlay drawn over the camera; FadeIn raises its alpha from 0 to 1.
/// </summary>
public class CameraFade : MonoBehaviour {
	
	public Texture2D m_tFadeTexture;
	
	private float m_fFadeStartTime;
	private float m_fFadeDuration;
	private bool  m_bIsFading = false;
	
	public void FadeIn(float iSeconds) {
		m_fFadeStartTime = Time.time;
		m_fFadeDuration = iSeconds;
		m_bIsFading = true;
	}
	
	void OnGUI () {
		if(m_bIsFading) {
			GUI.color = new Color(0.0f, 0.0f, 0.0f, Mathf.Clamp01((Time.time - m_fFadeStartTime) / m_fFadeDuration));
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), m_tFadeTexture);
		}
	}
}
