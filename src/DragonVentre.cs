/*
 * Connects touches on a Touchable to Dragon reactions while the dragon's request display exists
 * and is incomplete. Dragging tickles the dragon and starts a laugh sound, a stationary touch
 * triggers the touched reaction, and releasing returns the dragon to idle. Every touch down plays
 * a touch sound, and LateUpdate removes the laugh once the animator's "Chatouiller" flag is off.
 */
using UnityEngine;

public class DragonVentre : MonoBehaviour {

    [SerializeField]
    private Dragon m_Dragon;
    [SerializeField]
    private Touchable m_Tchbl;
    [SerializeField]
    private Animator m_Animator;

    private AudioSource m_Rire = null;

	// Use this for initialization
	void Start () {
        m_Tchbl.m_Dragged += () =>
        {
            if (m_Dragon.RequestDsiplayer != null && !m_Dragon.RequestDsiplayer.IsComplete()) {
                // Only one laugh plays at a time. After LateUpdate destroys it, Unity's
                // destroyed-object null comparison makes m_Rire test as null again, so a later
                // drag can restart it.
                if (m_Rire == null) {
                    m_Rire = SoundMgr.PlaySoundOnCam("Sound/rireDragon", 1.0f, true);
                }
                m_Dragon.DragonChatouille();
            }


        };

        m_Tchbl.m_TouchDown += () =>
        {
            SoundMgr.PlaySoundOnCam("Sound/TouchUp", 0.65f);
        };

        m_Tchbl.m_Staionnary += () =>
        {
            if (m_Dragon.RequestDsiplayer != null && !m_Dragon.RequestDsiplayer.IsComplete()) {
                m_Dragon.DragonTouched();
            }
        };

        m_Tchbl.m_TouchUp += () =>
        {
            // Also returns to idle whenever "Toucher" is set, regardless of the request display.
            if ((m_Dragon.RequestDsiplayer != null && !m_Dragon.RequestDsiplayer.IsComplete() && m_Animator.GetBool("Chatouiller")) || m_Animator.GetBool("Toucher")) {
                m_Dragon.DragonIdle();
            }


        };
	}


    void LateUpdate()
    {

        if (m_Rire != null && !m_Animator.GetBool("Chatouiller")) {
            Destroy(m_Rire.gameObject);
        }
    }
}
