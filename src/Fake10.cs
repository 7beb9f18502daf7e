/*
 * Drives a companion object that follows an item five units below it while its Animator plays an
 * unstable state and a looping sound runs. Reduce switches it to a reducing state, after which it
 * slides toward the pointer. When the Animator reaches IdleReduit, it creates a new item worth ten
 * times ten to the item's power and passes it to PorteStone if the button is still held. It then
 * destroys itself and calls DestroyAllChain on the item. If the item is gone, the object and its
 * sound are destroyed instead.
 */
using UnityEngine;

public class Fake10 : MonoBehaviour {
    bool m_IsReducing;
    Animator m_Anim;
    public BT_TetriBlock_Item m_Item;
    public AudioSource AudioS;

    Vector3 p = Vector3.zero;
	void Start () {
        m_Anim = GetComponent<Animator>();
        m_Anim.SetBool("Instable", true);
        AudioS = SoundMgr.PlaySound("Sound/zblutt", transform.position, 0.4f, true);
    }

    float StartAnimTime = -1f;
    void Update () {
        if(m_Item != null && !m_IsReducing) {
            transform.position = m_Item.transform.position + new Vector3(0, -5, 0);
        }
        else if (m_Item != null) {

            if (Input.GetMouseButton(0)) {
                p = Input.mousePosition;
            }
            Vector3 newPos = Camera.main.ScreenToWorldPoint(p);

            newPos.z = transform.position.z;
            newPos.y -= 0.5f;

            Vector3 StartPos = m_Item.transform.position + new Vector3(0, -5, 0);
            // The factor 3 makes the slide finish a third of a second after Reduce; for example,
            // 0.2 s later dt is 0.6 and the object sits 60% of the way from the item to the
            // pointer.
            float dt = (Time.time - StartAnimTime) *3f;
            dt = Mathf.Min(dt, 1f);
            transform.position = Vector3.Lerp(StartPos, newPos, dt);
        }
        else {
            if (AudioS != null) Destroy(AudioS.gameObject);
            Destroy(gameObject);
        }

        // This runs after the position update in the same frame and waits for the Animator to
        // reach IdleReduit before spawning.
        if(m_IsReducing) {
            if(m_Anim.GetCurrentAnimatorStateInfo(0).IsName("IdleReduit")) {
                if (Input.GetMouseButton(0)) {
                    p = Input.mousePosition;
                }
                // While the button is held, p is refreshed as a screen position; otherwise it
                // keeps the touch position given to Reduce. Here it is converted to world space in
                // place.
                p = Camera.main.ScreenToWorldPoint(p);
                p.z = transform.position.z;
                // For m_TenPow 2, the new value is 10 * 100 = 1000.
                BT_TetriBlock_Item itemToInstant = NumFactory.Instance.Create<BT_TetriBlock_Item>(10 * (int)Mathf.Pow(10, m_Item.m_TenPow), p, true);
                if (Input.GetMouseButton(0)) {
                    PorteStone.HoldNewNum(itemToInstant, p);
                }

                Destroy(gameObject);
                m_Item.DestroyAllChain();

            }
        }

    }

    public void Reduce(Vector3 _TouchPos) {
        // Only the first call takes effect, so the sound swap and the start time are set once.
        if(m_IsReducing == false) { 

            m_IsReducing = true;
            m_Anim.SetBool("Instable", false);
            m_Anim.SetBool("Reduc", true);
            Destroy(AudioS.gameObject);
            SoundMgr.PlaySound("Sound/Chtonk", transform.position, 0.8f);
            StartAnimTime = Time.time;
            p = _TouchPos;
        }
    }
} 
