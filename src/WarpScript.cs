/*
 * Counts clicks and, once 0.8 seconds pass with no further click, spawns something at m_Spot based
 * on the count: a ball list in ball mode, otherwise a block prefab. Each click restarts the wait
 * and plays a gong, and a m_timeLastClick of 0 means no clicks are pending.
 */
using System;
using UnityEngine;

public class WarpScript : MonoBehaviour
{
    int clickcount = 0;
    float m_timeLastClick;
    float m_MaxDelta = 0.8f;
    public bool m_BallMode;
    public GameObject m_Spot;

    // Update is called once per frame
    void Update()
    {
        if (m_timeLastClick != 0.0f) {
            if (m_timeLastClick + m_MaxDelta < Time.time) {
                if (m_BallMode) {
                    // Passes 1265 plus the click count, then gives the created item a downward
                    // velocity of 5.
                    BT_Generic_Item a = Act_CreateBallList.Action(1265 + clickcount, m_Spot.transform.position, false);
                    a.GetComponent<Rigidbody>().velocity = new Vector3(0, -5, 0);
                } else {
                    Create_Barre(clickcount);
                }
                clickcount = 0;
                m_timeLastClick = 0.0f;
            }
        }
    }

    private void OnMouseDown() {
        m_timeLastClick = Time.time;
        clickcount += 1;
        SoundMgr.PlaySoundOnCam("Sound/JapaneseGong", 0.4f, false);
    }

    public static void PlaySound(int i) {
        // Counts below 9, exactly 9, and above 9 each play a different sound.
        if (i < 9) {
            SoundMgr.PlaySoundOnCam("Sound/doing", 0.4f, false);
        } else if (i == 9) {
            SoundMgr.PlaySoundOnCam("Sound/feeClochette", 0.4f, false);
        } else {
            SoundMgr.PlaySoundOnCam("Sound/puuu", 0.4f, false);
        }
    }
    public void Create_Barre(int i)
    {
        PlaySound(i);
        // Three clicks load Block3. If the prefab is missing, the Unity object test fails and
        // nothing spawns, though the sound has already played.
        GameObject block = Resources.Load<GameObject>("Prefab/Block/1/Block" + i);
        if ((bool)block) {
            GameObject block2 = Instantiate(block) as GameObject;
            block2.transform.position = m_Spot.transform.position;
            block2.transform.parent = GameObject.Find("World").transform;
        }
    }
}
