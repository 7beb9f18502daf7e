using UnityEngine;

public class PitchEditer : MonoBehaviour {

	static public PitchEditer Instance = null;

	public AudioSource m_audio;
	public float Pitch = 1.0f;

	// Use this for initialization
	void Start () {
		Instance = this;
		m_audio = gameObject.GetComponent<SoundAmbiance>().m_Source;
	}

	// Update is called once per frame
	void Update () {
		if (m_audio == null)
			m_audio = gameObject.GetComponent<SoundAmbiance>().m_Source;
		else if (m_audio.pitch > 0.0f) {
			m_audio.pitch = Pitch;
		}
	}
}
