/*
 * Plays the named clip from the "Sound/" path on the camera at volume 0.6.
 */
using UnityEngine;


public class PlaySoundAnim : MonoBehaviour 
{

  void PlaySound(string _sound)
  {
	    SoundMgr.PlaySoundOnCam("Sound/"+_sound,0.6f);
  }
}
