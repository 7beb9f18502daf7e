/*
 * Plays a sound when a tetri block enters the trigger moving upward. "yehah" has a one-in-four
 * chance because Random.value must exceed 0.75; otherwise "cartoonfall" plays.
 */
using UnityEngine;

public class YeahaTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider c)
    {
        if (c.GetComponent<BT_TetriBlock_Item>())
        {
            if (c.GetComponent<Rigidbody>().velocity.y > 0)
            {
                if (Random.value > 0.75f)
                    SoundMgr.PlaySoundOnCam("Sound/yehah", 0.4F, false);
                else
                {
                    SoundMgr.PlaySoundOnCam("Sound/cartoonfall", 0.4F, false);
                }
            }
        }
    }
    
}
