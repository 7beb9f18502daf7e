/*
 * Drags the held item so it follows the finger's movement from where the touch began, with its
 * joints and physics off until release. On release, it throws the item at its recorded average
 * speed. Init must set itm before any other call. InitTouch records the start positions that
 * ManualUpdate reads, and ManualStart and ManualEnd bracket the hold. The static helpers pick a
 * random reaction sound file.
 */
using System.Collections.Generic;
using UnityEngine;

public class RlDragNDrop : RlBase {
    /// <summary>
    /// The finger's world position at touch start and during the drag. DownPosition and
    /// OverPosition are the item's matching positions.
    /// </summary>
    Vector3 FingerDownPosition;
    Vector3 FingerOverPosition;
    private Vector3 DownPosition;
    private Vector3 OverPosition;
    public Vector3 offset = Vector3.zero;
    public BT_Generic_Item itm;

    public RlDragNDrop() {

    }

    /// <summary>
    /// Number of numbered reaction files for each value. With 11 entries, WhichNoom must lie in 0
    /// to 10.
    /// </summary>
    private static int[] ANumberReac = new[]{ 0, 9, 4, 4, 5, 3, 5, 6, 4, 8, 6 };
    public static BT_Ball_Item currentclosest = null;

    public override void Init() {
        itm = this.m_Transform.GetComponent<BT_Generic_Item>();
    }

    /// <summary>
    /// Both numbers are padded to two digits, e.g. (3, 2) gives "Sound/Characters/NOOM 03_REAC 02".
    /// </summary>
    public static string GetReacFileName( int WhichNoom , int WhichReaction ) {
        return "Sound/Characters/NOOM " + WhichNoom.ToString("00") + "_REAC " + WhichReaction.ToString("00");
    }

    /// <summary>
    /// Picks uniformly among the numbered reactions 1..N and, if allowed, the extra files from
    /// NbrSoundMgr. With N = 4 and two extra files, the index runs 0 to 5: 0–3 map to REAC 01–04,
    /// and 4–5 to the extras. A total of zero falls back to REAC 00.
    /// </summary>
    public static string RandomFileName( int WhichNoom, bool _AllowName ) {
        List<string> lPartnerName = null;
        int pcount;
        if( _AllowName ) {
            lPartnerName = NbrSoundMgr.GetNoomsReactionsFiles( WhichNoom );
            pcount = ANumberReac[ WhichNoom ] + lPartnerName.Count;
        } else {
            pcount = ANumberReac[ WhichNoom ];
        }

        int rn = UnityEngine.Random.Range( 0, pcount );
        if( pcount == 0 )
            return GetReacFileName( WhichNoom, 0 );
        if( rn < ANumberReac[ WhichNoom ] )
            return GetReacFileName( WhichNoom, ( rn + 1 ) );
        return lPartnerName[ rn - ANumberReac[ WhichNoom ] ] ;
    }

    /// <summary>
    /// Chooses only among the extra files. An empty list makes the index access throw.
    /// </summary>
    public static string RandomFileNameVoice( int WhichNoom ) {
        List<string> lPartnerName = NbrSoundMgr.GetNoomsReactionsFiles( WhichNoom );
        int rn = UnityEngine.Random.Range( 0, lPartnerName.Count );

        return lPartnerName[ rn ] ;
    }

    public override void PlaySound() {
        
        // Extra reaction files are allowed only when the item has no m_TetriTo.
        string strFile = RandomFileName(itm.m_Value,(itm.m_TetriTo == null)); 
        SoundMgr.PlaySoundOnCam(strFile, 0.4f);
    }
    
    public override void InitTouch() {
        DownPosition = m_Transform.position;
        FingerDownPosition =  Camera.main.ScreenToWorldPoint(itm.GetMyTouchPosition());
        // The finger-to-item vector at touch start, flattened to z 0.
        offset = FingerDownPosition - m_Transform.position;
        offset.z = 0;
        SWF_Animation SWF = itm.GetComponentInChildren<SWF_Animation>();
        FlashManager.m_Instance.ShowOnTop(SWF);
    }

    public int ManageJoint(bool b) {
        int cSi = 0;
        cSi += itm.SetPhysic_ChainUp(b);
        cSi += itm.SetPhysic_ChainDown(b);
        return cSi;
    }

    /// <summary>
    /// Joints and physics are turned off so the item can be positioned directly. The link to the
    /// item it hangs from is made passive, while the item's own joint stays active.
    /// </summary>
    public override void ManualStart() {
        if(TutoIntro.Instance)TutoIntro.Instance.ClearText();

        this.ManageJoint(false);
        this.itm.GetComponent<BT_Generic_Item>().SetPhysic(false);
        BT_TetriBlock_Item tetri = this.itm.GetComponent<BT_TetriBlock_Item>();
        if (tetri) {
            if (tetri.m_JoinedFrom != null) {
                tetri.m_JoinedFrom.isPassive = true;
            }
            if (tetri.GetComponent<CustomFixedJoint>() != null) {
                tetri.GetComponent<CustomFixedJoint>().isPassive = false;
            } 
        }
        if (m_Transform.GetComponentInChildren<SWF_Animation>()) m_Transform.GetComponentInChildren<SWF_Animation>().ishold = true;

        // Stamps the hold time on a held ball and on each item in its list.
        var itemCurentBall = m_Transform.GetComponent<BT_Ball_Item>();
        if (itemCurentBall != null) {
            itemCurentBall.m_LastHoldRelease = Time.time;
            List<BT_Generic_Item> lList = itemCurentBall.GetItmList();
            foreach (BT_Ball_Item itii in lList) {
                itii.m_LastHoldRelease = Time.time;
            }
        }

    }

    public override void ManualEnd() {
        this.ManageJoint(true);
        this.itm.GetComponent<BT_Generic_Item>().SetPhysic(true);
        if (m_Transform.GetComponentInChildren<SWF_Animation>()) m_Transform.GetComponentInChildren<SWF_Animation>().ishold = false;
    }

    public static Vector3 GetAveragePos( List<Vector3> _LastPos ){
        Vector3 tallyPos = Vector3.zero;

        // Returns zero for an empty list instead of dividing by zero. For example, (0,0,0) and
        // (2,4,0) average to (1,2,0).
        if(_LastPos.Count == 0)
            return tallyPos;

        for(int i = 0 ; i < _LastPos.Count ; i++){
            tallyPos += _LastPos[i] ;
        }

        tallyPos /= _LastPos.Count;

        return tallyPos;
    }

    public override void TouchUp() {
        base.TouchUp();
        itm.EndTimedKinematic();
        this.ManualEnd();

        // The average speed is divided by this frame's Time.deltaTime, so 0.1 at a deltaTime of
        // 0.02 becomes 5. A zero average leaves the body at rest.
        if(itm.m_InertiaCalculator.GetAverageSpeed() != Vector3.zero){
            m_Transform.GetComponent<Rigidbody>().velocity = itm.m_InertiaCalculator.GetAverageSpeed() / (Time.deltaTime);
        }else{
            m_Transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }

        SoundMgr.PlaySoundOnCam("Sound/TouchUp", 0.4f);
        
        if (ScBase.Instance is ScTetriBlock) {
            (ScBase.Instance as ScTetriBlock).GetComponent<AudioSource>().Stop();
        }
        
    }
    public override void ManualUpdate() {
        // While the Goose board spotlights a block in the held chain, the item is not moved this
        // frame.
        if(GooseBoard.Instance) {
            List<BT_Generic_Item> lList = itm.GetItmList();
            lList.Add(itm);
            BT_TetriBlock_Item currentlightedBlock = GooseBoard.Instance.GetSpotLighted();
            if(currentlightedBlock != null && lList.Contains(currentlightedBlock)) {
                return;
            }
        }


        Vector3 CurPos = itm.GetMyTouchPosition();
        FingerOverPosition = Camera.main.ScreenToWorldPoint(CurPos);
        Vector3 XpourcentOverPosition = Camera.main.ScreenToViewportPoint(CurPos);
        // Within 5% of either screen edge, the floor scrolls 0.15 units per frame.
        if (XpourcentOverPosition.x < 0.05f) {
            FloorScrollScript.move( new Vector3( (0.15f) , 0f , 0f ), false );
        }
        if (XpourcentOverPosition.x > 0.95f) {
            FloorScrollScript.move( new Vector3( (-0.15f) , 0f , 0f ), false );
        }
        // Applies the finger's displacement since touch start to the item's start position, so the
        // grab point stays under the finger.
        OverPosition = DownPosition + (FingerOverPosition - FingerDownPosition);
        m_Transform.transform.position = OverPosition;


        CustomFixedJoint CF = m_Transform.GetComponent<CustomFixedJoint>();

        if (CF != null && CF.connectedBody != null) {
            if (Input.GetKey(KeyCode.Space)) {
                this.itm.DestroyJoint_Down();
            }
            Transform connectedBodyTransform = CF.connectedBody.transform;
            float distx = Mathf.Abs(connectedBodyTransform.position.x - m_Transform.position.x);
            // The vertical gap between edges is the centre distance minus the half heights. With
            // the centres 3 apart and both heights 1, the gap is 2. The space key also breaks the
            // joint.
            float disty = Mathf.Abs(connectedBodyTransform.position.y - m_Transform.position.y) - Mathf.Abs(connectedBodyTransform.localScale.y * 0.5f + m_Transform.localScale.y * 0.5f);

            BT_Generic_Item lconnected = connectedBodyTransform.GetComponent<BT_Generic_Item>();
            // The downward joint breaks only when the connected item is also held and either gap
            // exceeds 1.
            if (lconnected.isHold) {
                if (Mathf.Abs(distx) > 1f) {
                    this.itm.DestroyJoint_Down();
                }
                if (Mathf.Abs(disty) > 1f) {
                    this.itm.DestroyJoint_Down();
                }
            }
        }
        BT_Ball_Item currentBall = m_Transform.GetComponent<BT_Ball_Item>();
        if (currentBall) {
            // The nearest ball within 8 gets a collider depth of 1 and is stored in the static
            // currentclosest, which all instances share.
            BT_Ball_Item takeball = currentBall.getClosestBall(8);
            if (takeball != null) {
                BoxCollider takebcoll = takeball.GetComponent<Collider>() as BoxCollider;
                takebcoll.size *= 1f;

                Vector3 takenSizeB = takebcoll.size;
                takenSizeB.z = 1;
                takebcoll.size = takenSizeB;
                currentclosest = takeball;
            }
        }
        CustomFixedJoint mCustomJointScript = m_Transform.GetComponent<CustomFixedJoint>();
        if (mCustomJointScript) {
            mCustomJointScript.UpdatePosition();

        }
        // Kept kinematic every frame so physics does not move the item against the finger.
        this.itm.GetComponent<BT_Generic_Item>().GetComponent<Rigidbody>().isKinematic = true;
    }

    

    /// <summary>
    /// Drag always accepts control.
    /// </summary>
    public override bool WantToBeCurrent() {
        return true;
    }
}
