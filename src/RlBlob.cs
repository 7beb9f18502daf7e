/*
 * Merges the dragged item with a nearby block or blob into a new Blob prefab. InitTouch notes
 * which items are already in snap range, so only targets reached during the drag count.
 * WantToBeCurrent searches the World children for a compatible target and stores it in m_Selected,
 * and HasGoodPositionForSnap records in SnapState which box around that target was reached.
 * ManualUpdate stretches the FX_Snap object between the two items. TouchUp sums their
 * coefficients, spawns the blob and destroys both originals. m_Selected must be set, and
 * ManualStart must have started the sound, before ManualUpdate, TouchUp or ManualEnd run.
 */
using UnityEngine;
using System.Collections.Generic;

public class RlBlob : RlDragNDrop {

    public BT_Generic_Item m_Item;
    public BT_Generic_Item m_LastInChain;
    public BT_Generic_Item m_Selected;

    private AudioSource m_EtincelleEffect;
    public int SnapState = 0;
    /// <summary>
    /// Targets already in snap position when the touch began; they are skipped until they leave
    /// range, so merely picking up an item next to another does not merge them.
    /// </summary>
    private List<BT_Generic_Item> m_LAtRangeAtStart = new List<BT_Generic_Item>();

    public RlBlob() {  }

    /// <summary>
    /// m_Item and m_LastInChain must be set before the scan, because HasGoodPositionForSnap
    /// measures from the lowest item in the held chain.
    /// </summary>
    public override void InitTouch() {
        base.InitTouch();
        m_Item = m_Transform.GetComponent<BT_Generic_Item>();
        m_LastInChain = m_Item.GetLowestInChain();

        m_LAtRangeAtStart.Clear();
        foreach (BT_Generic_Item t in RlMgr.m_WorldContent) {
            // The lowest chain item and targets that are joined from something are excluded.
            // Calling HasGoodPositionForSnap here also overwrites SnapState.
            if (t != null && t != m_LastInChain.transform.GetComponent<BT_Generic_Item>() && t.m_JoinedFrom == null && HasGoodPositionForSnap(t)) {
                m_LAtRangeAtStart.Add(t);
            }
        }
    }

    public override void ManualUpdate() {
        base.ManualUpdate();
        // Tetri blocks and blobs need different anchor points, so each has its own feedback
        // function. Any other type leaves FX_Snap where it was.
        if (m_Selected is BT_TetriBlock_Item) {
            GameObject.Find("FX_Snap").transform.position = SnapFeedBack();                    
        }
        if (m_Selected is BT_Blob_Item) {
            GameObject.Find("FX_Snap").transform.position = SnapFeedBackBlob();                                
        }

        // Recomputed every frame because the chain can change while dragging.
        m_LastInChain = m_Item.GetLowestInChain();
        float scaal =  Vector3.Distance(m_Selected.transform.position, m_LastInChain.transform.position);
        Vector3 distanceY = m_Selected.transform.position - m_LastInChain.transform.position;
        distanceY.Normalize();
        // Atan2(x, y) measures the angle from +y, so the Euler z of minus that angle turns
        // FX_Snap's up axis toward m_Selected. For a target at (4,0) and the chain end at (0,0),
        // the direction is (1,0), the angle is 90° and z is -90°. The distance of 4 gives a y
        // scale of 1.
        float angleY = Mathf.Atan2( distanceY.x, distanceY.y );
        GameObject.Find("FX_Snap").transform.rotation = Quaternion.Euler(0, 0, -angleY * Mathf.Rad2Deg);
        GameObject.Find("FX_Snap").transform.localScale = new Vector3 (1,scaal/4,1);
    }

    /// <summary>
    /// Builds the new blob's width (x) and height (y). Side snaps (SnapState 1 or 2) add widths,
    /// and a bottom snap (3) adds heights. A plain block counts as width 1 with height m_Value. For
    /// example, a held 3x2 blob beside a 2x2 blob gives 5x2, and a held block of value 4 beside a
    /// 2x4 blob gives 3x4.
    /// </summary>
    public override void TouchUp() {
        base.ManualEnd();

        Vector3 SnapCoeff = new Vector3(0,0,0);
        if (m_Item is BT_Blob_Item) {
            BT_Blob_Item BlobSnap = m_Item as BT_Blob_Item;
            SnapCoeff.x = BlobSnap.m_CoeffX;
        }
        else {SnapCoeff.x = 1;}
        if (SnapState != 3) {
            if (m_Selected is BT_Blob_Item) {
                BT_Blob_Item BlobSnap = m_Selected as BT_Blob_Item;
                SnapCoeff.x += BlobSnap.m_CoeffX;
            }
            else {SnapCoeff.x += 1;}
        }

        if (m_Item is BT_Blob_Item) {
            SnapCoeff.y = (m_Item as BT_Blob_Item).m_CoeffY;
        }
        else {
            SnapCoeff.y = m_Item.m_Value;
        }

        // Heights are added only for the bottom snap, where WantToBeCurrent required equal widths.
        if (SnapState == 3) {
            if (m_Selected is BT_Blob_Item) {
                SnapCoeff.y += (m_Selected as BT_Blob_Item).m_CoeffY;
            }
            else {
                SnapCoeff.y += m_Item.m_Value;
            }
        }

        GameObject blobPrefab = (GameObject)Resources.Load("Prefab/Blob/Blob");

        // SnapState 1 shifts the new blob +0.5 in x from the target and SnapState 2 shifts it -0.5
        // (-1 + 0.5). SnapState 3 keeps the target's x. It takes the target's y and a z of 2.
        int intX = 0; float floatX = 0;
        if (SnapState == 2) {intX = -1;}
        if (SnapState == 1 || SnapState == 2) {floatX = 0.5f;}
        Vector3 BlobPosition = new Vector3(intX + floatX + m_Selected.transform.position.x, m_Selected.transform.position.y, 2);
        // A single-row result hides the Shape, Visage and Ribbon renderers and instead enables an
        // SWF_Numb whose name ends with the width, e.g. "…/Block/1/Le5" for width 5.
        if (SnapCoeff.y == 1) {
            GameObject blobGOInstance = (GameObject)GameObject.Instantiate (blobPrefab, BlobPosition + new Vector3(0,0,0), Quaternion.identity);
            BT_Blob_Item BlobScript = blobGOInstance.GetComponentInChildren<BT_Blob_Item>();
            BlobScript.m_CoeffX = (int)SnapCoeff.x;
            BlobScript.m_CoeffY = (int)SnapCoeff.y;
            BlobScript.transform.FindChild("Shape").GetComponent<Renderer>().enabled = false;
            BlobScript.transform.FindChild("Visage").GetComponent<Renderer>().enabled = false;
            BlobScript.transform.FindChild("Ribbon").GetComponent<Renderer>().enabled = false;
            
            blobGOInstance.GetComponentInChildren<SWF_Numb>().name = "NumbGenerator/Output/Block/1/Le" + BlobScript.m_CoeffX;
            blobGOInstance.GetComponentInChildren<SWF_Numb>().rot = true;
            blobGOInstance.GetComponentInChildren<SWF_Numb>().enabled = true;
        }
        else {
            GameObject blobGOInstance = (GameObject)GameObject.Instantiate (blobPrefab, BlobPosition, Quaternion.identity);
            BT_Blob_Item BlobScript = blobGOInstance.GetComponentInChildren<BT_Blob_Item>();
            BlobScript.m_CoeffX = (int)SnapCoeff.x;
            BlobScript.m_CoeffY = (int)SnapCoeff.y;
        }

        // ManualEnd runs while both items still exist, because it restores the joints and physics
        // of the held item and clears the effects. Only then are both originals destroyed.
        ManualEnd();
        m_Item.Destroy(false);
        m_Selected.Destroy(false);
    
    }

    /// <summary>
    /// Keeps the returned AudioSource so that ManualEnd can destroy its GameObject. ManualEnd
    /// therefore depends on this having run.
    /// </summary>
    public override void ManualStart() {
        base.ManualStart();
        m_EtincelleEffect = SoundMgr.PlaySoundOnCam("Sound/etincelles2", 0.3f, true);
    }

    public override void ManualEnd() {
        base.ManualEnd();
        Object.Destroy(m_EtincelleEffect.gameObject);
        // Parks FX_Snap at x = -25 instead of hiding it.
        GameObject.Find("FX_Snap").transform.position = new Vector3(-25,0,0);
    }

    /// <summary>
    /// Point one unit to the right of the current target.
    /// </summary>
    public Vector3 SnapPosition() {
        Vector3 pos = m_Selected.transform.position;
        return pos + new Vector3( 1f, 0f, 0f);
    }

    /// <summary>
    /// x and z are midpoints. y is the average of the chain end's bottom edge and the target's top
    /// edge. With the chain end at y 5 (scale 2, bottom 4) and the target at y 0 (scale 2, top 1),
    /// the result is 2.5.
    /// </summary>
    public Vector3 SnapFeedBack() {
        Vector3 LastInChainPos = m_LastInChain.transform.position;
        float LastInChainScaaal = m_LastInChain.transform.localScale.y;
        Vector3 m_SelectedPos = m_Selected.transform.position;
        float m_SelectedScaal = m_Selected.transform.localScale.y;
        Vector3 SnapPos = new Vector3();
        SnapPos = (LastInChainPos + m_SelectedPos) / 2;
        SnapPos.y = ( (LastInChainPos.y - LastInChainScaaal/2) + ( m_SelectedPos.y + m_SelectedScaal/2) )/ 2;        
        return SnapPos;
    }

    public Vector3 SnapFeedBackBlob() {
        Vector3 LastInChainPos = m_LastInChain.transform.position;
        Vector3 m_SelectedPos = m_Selected.transform.position;
        Vector3 SnapPos = new Vector3();
        SnapPos = (LastInChainPos + m_SelectedPos) / 2;
        
        // For side snaps, x sits on the target's edge facing the chain end: 0.5 + width/2 away
        // from its centre, so 2 for width 3. Otherwise y is raised by half the target's height.
        // m_Selected is cast to a blob, so this is only valid for blob targets.
        if (SnapState == 1 || SnapState == 2) {
            SnapPos.x = m_Selected.transform.position.x;
            if (LastInChainPos.x > m_SelectedPos.x) {
                SnapPos.x += 0.5f + (m_Selected as BT_Blob_Item).m_CoeffX / 2f;
            }
            else {
                SnapPos.x += -0.5f - (m_Selected as BT_Blob_Item).m_CoeffX / 2f;
            }
        }
        else {
            SnapPos.y = m_Selected.transform.position.y;
            SnapPos.y += (m_Selected as BT_Blob_Item).m_CoeffY / 2f;
        }
        return SnapPos;
    }

    /// <summary>
    /// Returns true at the first candidate that fits. That candidate becomes m_Selected, and
    /// SnapState holds the state set by its own HasGoodPositionForSnap call.
    /// </summary>
    public override bool WantToBeCurrent() {
        GameObject World = GameObject.Find("World");
        BT_Generic_Item[] Items = World.GetComponentsInChildren<BT_Generic_Item>();
        foreach(BT_Generic_Item t in Items) {
            if (  (t is BT_TetriBlock_Item) || (t is BT_Blob_Item)) {                
                if (t != null && t != m_LastInChain.transform.GetComponent<BT_Generic_Item>() && t.m_JoinedFrom == null) {
                    if (HasGoodPositionForSnap(t)) {
                        // Targets still listed from the start of the touch are refused, and a
                        // different ten-power never merges.
                        if (!m_LAtRangeAtStart.Contains(t) && t.m_TenPow == m_Transform.GetComponent<BT_Generic_Item>().m_TenPow ) {
                            if (t is BT_Blob_Item) {
                                BT_Blob_Item t2 = t as BT_Blob_Item;
                                BT_Generic_Item t3 = m_Transform.GetComponent<BT_Generic_Item>();
                                if (t3 is BT_Blob_Item) {
                                    if (SnapState == 1 || SnapState == 2) {
                                        // Blob beside blob: the heights must match and the
                                        // combined width must be at most 10. For example, 6 plus 4
                                        // is accepted, but 6 plus 5 is refused.
                                        if ((t2.m_CoeffY == (t3 as BT_Blob_Item).m_CoeffY) && (t2.m_CoeffX + (t3 as BT_Blob_Item).m_CoeffX <= 10) ) { 
                                            m_Selected = t;
                                            return true;
                                        }
                                    } 
                                    if (SnapState == 3) {
                                        // Blob under blob: the widths must match and the combined
                                        // height must be at most 10.
                                        if ((t2.m_CoeffX == (t3 as BT_Blob_Item).m_CoeffX) && (t2.m_CoeffY + (t3 as BT_Blob_Item).m_CoeffY <= 10) ) { 
                                            m_Selected = t;
                                            return true;
                                        }
                                    }
                                }
                                else {
                                    if (t3 is BT_TetriBlock_Item) {
                                        if (SnapState == 1 || SnapState == 2) {
                                            // Block beside blob: the block's value must equal the
                                            // blob's height, and the blob's width must leave room
                                            // for one more column (at most 9).
                                            if ((t2.m_CoeffY == (m_Transform.GetComponent<BT_Generic_Item>().m_Value)) && (t2.m_CoeffX <= 9)) {
                                                m_Selected = t; return true;
                                            }
                                        }
                                    }
                                }
                            }

                            // A block target only needs the same value as the held item, in any
                            // snap state.
                            if (t is BT_TetriBlock_Item) {
                                BT_TetriBlock_Item SelectedBloc = t as BT_TetriBlock_Item;
                                if (SelectedBloc.m_Value == m_Transform.GetComponent<BT_Generic_Item>().m_Value) {
                                    m_Selected = t;
                                    return true;
                                }
                            }
                        }
                    }
                    else {
                        // Once a start-of-touch target is out of range, it is dropped from the
                        // list and can be chosen when approached again.
                        m_LAtRangeAtStart.Remove(t);
                    }                        
                }
            } 
        }
        return false;
    }

    /// <summary>
    /// Tests whether the chain end's centre lies inside one of up to three boxes built around t.
    /// Each Rect takes x and y as its minimum corner, so the side boxes rise from t's centre by
    /// half its height. The result is stored in SnapState, and any failing path resets it to 0.
    /// </summary>
    public bool HasGoodPositionForSnap(BT_Generic_Item t) {
        if (t != null && t != m_LastInChain.transform.GetComponent<BT_Generic_Item>()) {
            Vector2 snapSurfaceReference = Vector2.zero;
            float blueBoxYValue=0;    
            float blueBoxYValueUnit=1;        
            Rect blueBoxHG = new Rect(0, 0, 0, 0);
            Rect blueBoxHD = new Rect(0, 0, 0, 0);
            Rect blueBoxB = new Rect(0, 0, 0, 0);
            // Block t at (2,0) with a y scale of 2: the first box spans x 2.33 to 2.99 and the
            // second x 1.01 to 1.67. Both span y 0 to 1.
            if (t is BT_TetriBlock_Item) {
                snapSurfaceReference = (t.transform.position + new Vector3( (0.66f),0f,0f));
                blueBoxYValue = t.transform.localScale.y;
                blueBoxYValueUnit = blueBoxYValue / 2;
                blueBoxHG = new Rect(snapSurfaceReference.x - 0.33f, snapSurfaceReference.y, 0.66f, blueBoxYValueUnit);
                snapSurfaceReference = (t.transform.position - new Vector3( (0.66f),0f,0f));                                                
                blueBoxYValue = t.transform.localScale.y;
                blueBoxYValueUnit = blueBoxYValue / 2;
                blueBoxHD = new Rect(snapSurfaceReference.x - 0.33f , snapSurfaceReference.y, 0.66f, blueBoxYValueUnit);
            }
            if (t is BT_Blob_Item) {
                BT_Blob_Item BlobItem = t as BT_Blob_Item;
                 // For a blob, the side boxes are 0.5 wide and centred 0.5 + width/2 from its
                 // centre. With a width of 3, that is 2 units either side.
                 snapSurfaceReference = (t.transform.position + new Vector3( (0.5f + (BlobItem.m_CoeffX / 2f) ),0f,0f));                
                blueBoxYValue = BlobItem.m_CoeffY;
                blueBoxYValueUnit = blueBoxYValue / 2;
                blueBoxHG = new Rect(snapSurfaceReference.x -0.25f, snapSurfaceReference.y, 0.5f, blueBoxYValueUnit);
                 snapSurfaceReference = (t.transform.position - new Vector3( (0.5f + (BlobItem.m_CoeffX / 2f) ),0f,0f));
                blueBoxYValue = BlobItem.m_CoeffY;
                blueBoxYValueUnit = blueBoxYValue / 2;
                blueBoxHD = new Rect(snapSurfaceReference.x - 0.25f , snapSurfaceReference.y, 0.5f, blueBoxYValueUnit);

                // The third box exists only when the held item is also a blob. It is as wide as t
                // and 0.5 tall, raised by half the held blob's height plus (t height - 0.5)/2.
                if (m_Item is BT_Blob_Item) {
                    snapSurfaceReference = (t.transform.position + new Vector3(0 ,(m_Item as BT_Blob_Item).m_CoeffY / 2f,0f));
                    blueBoxYValue = BlobItem.m_CoeffX;
                    blueBoxYValueUnit = blueBoxYValue / 2;
                    float BlueBoxB = ((BlobItem.m_CoeffY - 0.5f) / 2) ;
                    blueBoxB = new Rect(snapSurfaceReference.x - blueBoxYValueUnit, snapSurfaceReference.y - 0.25f + BlueBoxB, blueBoxYValue, 0.5f);
                }
            }
            

            Vector2 redBoxPosition = new Vector2(m_LastInChain.transform.position.x , m_LastInChain.transform.position.y );
            if (blueBoxHG.Contains(redBoxPosition) || blueBoxHD.Contains(redBoxPosition) || blueBoxB.Contains(redBoxPosition)) {
                // Items already joined to each other in either direction are not snap targets.
                if (m_LastInChain.transform.GetComponent<BT_Generic_Item>().m_JoinedFrom != t) {
                    if (t.m_JoinedFrom == null || t.m_JoinedFrom.transform != m_LastInChain.transform) {
                        // If boxes overlap, the later checks win, so 3 takes precedence over 2,
                        // and 2 over 1.
                        if ( blueBoxHG.Contains(redBoxPosition) ) {SnapState = 1;}                        
                        if ( blueBoxHD.Contains(redBoxPosition) ) {SnapState = 2;}
                        if ( blueBoxB.Contains(redBoxPosition) ) {SnapState = 3;}
                        return true;
                    }
                }                                                    
            }                        
        }  
        SnapState = 0;  
        return false;
    }
}
