/*
 * One second after Start, spins the object about local z at 100 degrees per second of game time.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour
{
	float m_StartTime;

	void Start()
	{
		m_StartTime = Time.time;
	}

	void Update()
	{
		if (m_StartTime + 1 < Time.time)
			transform.localRotation = Quaternion.Euler(0f, 0f, -Time.time * 100);
	}
}
