/*
 * Countdown that makes its slots produce output every m_Duration seconds. It shows the remaining
 * whole seconds in a TextMesh and plays a tick each second. While any slot is full, the count
 * pauses and the display hides. Once every slot has raised AskReset, the clock restarts and each
 * slot's looping particle is destroyed. OnTimerEnd sets m_TimeStart to -1, which holds the count
 * at the full duration until the next reset.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildingGenerator : MonoBehaviour {
	
	public float m_TimeStart = 0;
	public TextMesh m_TextMesh;

	public float m_Duration = 3;
	private float f = 0;
	
	public List<BuildingGeneratorSlot> m_Slot = new List<BuildingGeneratorSlot>();


	void Start ()
	{
		StartTime();
	}

	private void OnTimerEnd ()
	{
		for (int i = 0; i < m_Slot.Count; i++)
		{
			m_Slot[i].Do();
			
		}
		StopTimer();
	}

	private void ResetTimer()
	{
		m_TimeStart = Time.time;
		Debug.Log("Reset time !");
	}
	
	private void StopTimer ()
	{
		m_TimeStart = -1;
	}

	public void StartTime()
	{
		m_TimeStart = Time.time;
	}

	public void OnTimerChange ()
	{
		// For teling the time..
		Vector3 posGen = transform.position;
		posGen.z = -10;

		AudioSource aso = null;
		// Tic and tac alternate by the parity of the whole game time: second 7 plays tic, second 8
		// plays tac.
		if((int)Time.time % 2 == 1)
		{
			aso = SoundMgr.PlaySound("Sound/tic", posGen);
		}
		else
		{
			aso = SoundMgr.PlaySound("Sound/tac", posGen);
		}
		aso.rolloffMode = AudioRolloffMode.Linear;
	}
	
	void Update ()
	{
		// With no slots, reset stays true every frame, so the clock restarts each frame and never
		// reaches zero.
		bool reset = true;
		for (int i = 0; i < m_Slot.Count; i++)
		{
			if(!m_Slot[i].AskReset)
			{
				reset = false;
			}
		}
		if (reset)
		{
			ResetTimer ();
			for (int i = 0; i < m_Slot.Count; i++)
			{
				Destroy (m_Slot[i].m_Particle);
				m_Slot[i].AskReset = false;
			}
		}

		float fold = f;
		// With duration 3 started at 10.0, f is 1.5 at 11.5 and shows "1". At 13.1 f is -0.1,
		// which calls OnTimerEnd; the display still truncates that value to "0".
		f = m_Duration - (Time.time - m_TimeStart);
		bool isfull = false;
		for (int i = 0; i < m_Slot.Count; i++)
		{
			if (m_Slot[i].isFull)
			{
				isfull = true;
			}
		}
		// A stopped clock reads as the full duration, so f never falls below zero again until
		// ResetTimer sets a real start time.
		if (m_TimeStart == -1)
		{
			f = m_Duration;
		}
		if (!isfull)
		{
			if (f < 0)
			{
				OnTimerEnd ();
			}
			// The tick fires when the truncated second changes, e.g. from 2.01 to 1.99.
			if ((int)f != (int)fold)
			{
				OnTimerChange ();
			}
			m_TextMesh.text = ((int)f).ToString();
			m_TextMesh.GetComponentInChildren<SpriteRenderer>().enabled = true;
		}
		else
		{
			m_TextMesh.text = string.Empty;
			m_TextMesh.GetComponentInChildren<SpriteRenderer>().enabled = false;
		} 
	}

}
