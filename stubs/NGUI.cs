// Stand-in for the NGUI plug-in: the few widgets and helpers the game's scripts use; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
}

public class UIButton : MonoBehaviour
{
	public string normalSprite = "";
}

// Scales the transform from `from` to `to` over duration once Played.
public class TweenScale : MonoBehaviour
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	public float duration = 1f;
	private bool m_bPlaying;
	private float m_fElapsed;

	public void Play()
	{
		m_bPlaying = true;
		m_fElapsed = 0f;
	}

	void Update()
	{
		if (!m_bPlaying)
			return;
		m_fElapsed += Time.deltaTime;
		float lT = m_fElapsed / duration;
		transform.localScale = new Vector3(Mathf.Lerp(from.x, to.x, lT), Mathf.Lerp(from.y, to.y, lT), Mathf.Lerp(from.z, to.z, lT));
	}
}

static public class NGUITools
{
	static public void SetActive(GameObject iGo, bool iState) => iGo.SetActive(iState);
}
