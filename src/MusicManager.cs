using UnityEngine;

/// <summary>
/// On the "AudioSpeaker" object: its AudioSource plays the music, the one of its child
/// "SoundEffect" the sound effects, whose clips are set in the scene.
/// </summary>
public class MusicManager : MonoBehaviour {
	
	public enum SOUNDEFFECTLIST {
		RUPEETAKEN,
		LEVELENDED,
		LEVELBEGIN
	}
	
	/// <summary>
	/// One clip for each entry of SOUNDEFFECTLIST, in its order.
	/// </summary>
	public AudioClip[] m_aSoundEffects;
	
	// Use this for initialization
	void Start () {
		GetComponent<AudioSource>().volume = StaticGameSettings.MusicOn ? StaticGameSettings.MaxVolume : 0.0f;
		transform.FindChild("SoundEffect").GetComponent<AudioSource>().volume = StaticGameSettings.FxOn ? StaticGameSettings.MaxVolume : 0.0f;
	}
	
	static public void PlayStaticSound(SOUNDEFFECTLIST iSoundEffect) {
		GameObject AudioSpeaker = GameObject.Find("AudioSpeaker");
		if(AudioSpeaker != null) {
			AudioClip lClip = AudioSpeaker.GetComponent<MusicManager>().m_aSoundEffects[(int)iSoundEffect];
			AudioSpeaker.transform.FindChild("SoundEffect").GetComponent<AudioSource>().PlayOneShot(lClip);
		}
	}
}
