/*
 * Plays a random sword sound, Sword2 to Sword5, when two stuck swords with opposite m_Inverted
 * flags touch.
 */
using UnityEngine;
public class AccessoireEpee : AccessoireNums {
	void OnTriggerEnter( Collider other )
	{
		if( m_Sticked )
		{
			AccessoireEpee epeeENich = other.gameObject.GetComponent<AccessoireEpee>();
			if( epeeENich != null && epeeENich.m_Sticked )
				if( epeeENich.m_Inverted != m_Inverted )
				{
					int sel = Random.Range( 0, 4 );
					SoundMgr.PlaySoundOnCam("Sound/Sword" + (sel + 2), 0.4f);
				}
		}
	}
}
