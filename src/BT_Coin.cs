/*
 * Draggable coin of one denomination taken from the purse. Touching it removes its value from the
 * purse count and shows it, dragging keeps it under the finger, and releasing offers it to the
 * puzzle list. Change and refunds reach the purse through BT_CoinAnim, whose flying coins credit
 * it only when they land.
 */
using UnityEngine;

public class BT_Coin : Touchable {

    /// <summary>
    /// Treated as a decimal place: OnTouchDown reads the purse count's digit at this power of ten.
    /// </summary>
    public              int         value = 1;
	
    public BT_Purse     m_Purse;
    public BT_ListPuzzle m_ListPuzzle;
    Vector3             m_LocalPos;
    Vector3             m_GlobalPos;

    /// <summary>
    /// Shared by every coin: the value of the one being dragged, or 0 when none is held.
    /// </summary>
    public static int    m_ACoinIsInMouse = 0;
    bool                m_CoinIsTaken;

    void Start() {
        SpriteRenderer SR   = GetComponent<SpriteRenderer>();
        SR.enabled          = false;

        m_LocalPos          = transform.localPosition;
        m_GlobalPos         = transform.position;
        m_ACoinIsInMouse    = 0;
    }

    public override void OnTouchDown() {
        // Example: a count of 253 with value 10 gives 253/10 = 25 and 25 % 10 = 5, so the coin can
        // be taken; with 203 the digit is 0 and the touch is ignored.
        if((m_Purse.m_NumberCoin / value % 10) == 0) {
            m_CoinIsTaken = false;
            return;
        }
        m_CoinIsTaken = true;
        m_ACoinIsInMouse = value;
        m_Purse.m_NumberCoin -= value;
        SpriteRenderer SR   = GetComponent<SpriteRenderer>();
        SR.enabled          = true;

        m_LocalPos          = transform.localPosition;

        SoundMgr.PlaySoundOnCam("Sound/INGAME_coin_touch", 1f, false);
    }

    public override void OnTouchOver() {
        if(m_CoinIsTaken == false)
            return;
        Vector3 CoinPos     = transform.position;           // On reccupère la position du coin.


        Vector3 pz      = GetMyTouchPosition();
        pz.z            = Mathf.Abs(Camera.main.transform.position.z - CoinPos.z);     // on change la position Z du tocuher pour qu'il soit sur l'abcisse du coin.
        Vector3 pzm     = Camera.main.ScreenToWorldPoint(pz);
        // The depth above only serves the unprojection; the coin itself is pinned two units in
        // front of the camera.
        pzm.z           = Camera.main.transform.position.z + 2;
        transform.position = pzm;
        
    }

    public override void OnTouchUp() {
        if(m_CoinIsTaken == false)
            return;

        int     Remain  = 0;
        // On success, a positive Remain is animated back into the purse with random delays.
        bool   Res     = m_ListPuzzle.TryBuyPuzzle(ref Remain, transform.position, value);
        m_ACoinIsInMouse= 0;
        m_CoinIsTaken   = false;
        if(Res == true) {
            if(Remain > 0) {
                BT_CoinAnim.Inst.CreateAnimCoins(Remain, transform.position, false);
            }
            SpriteRenderer SR   = GetComponent<SpriteRenderer>();
           SR.enabled = false;
            transform.localPosition = m_LocalPos;
        }
        else {
            // A refused coin flies back with no delay, and the purse is credited only as it lands.
            ReturnToPurse();
        }
    }
    public override void ManualUpdate() {

    }
    void ReturnToPurse() {
        BT_CoinAnim.Inst.CreateAnimCoins(value, transform.position, true);
        SpriteRenderer SR   = GetComponent<SpriteRenderer>();
        SR.enabled          = false;
        transform.localPosition = m_LocalPos;
    }
}
