using UnityEngine;

public class FakeOneAnimJump : MonoBehaviour {

	public float m_StartTime = -1;
	public float m_Duration = 0.4f;
	public Color m_Color = Color.white;

	// Use this for initialization
	void Start () {

		m_StartTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {

		// Fades alpha from 0.5 to 0 over m_Duration, then destroys the object; at half the
		// duration alpha is 0.25.
		float delta = (Time.time - m_StartTime) / m_Duration;
		
		if (delta >= 1.0f)
		{
			Destroy(gameObject);
		}

		m_Color.a = 0.5f - delta / 2.0f;
		
		GetComponent<Renderer>().material.SetColor("_TintColor", m_Color);
	}
}
