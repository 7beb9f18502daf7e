/*
 * Plays the set sound whenever the particle count rises above one and above the previous frame's
 * count.
 */
using UnityEngine;

public class FeuDartificeSound : MonoBehaviour 
{
	[SerializeField]
	private string m_SoundName;
	private int m_numberOfParticles;


	// Update is called once per frame
	void Update () 
	{
		var psCount = GetComponent<ParticleSystem>().particleCount ;
		if( psCount > 1 && psCount > m_numberOfParticles )
		{
			SoundMgr.PlaySoundOnCam( "Sound/" + m_SoundName , 1.0f );
		}

		m_numberOfParticles = psCount;
	}
}
