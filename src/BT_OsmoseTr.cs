/*
 * Connects a Touchable's click-release event to the OsmoseTransformer's ComputeTransform at start.
 */
using UnityEngine;

public class BT_OsmoseTr : MonoBehaviour
{
    #region Fields
    [SerializeField]
    private Touchable m_Tch;

    [SerializeField]
    private OsmoseTransformer m_OsTr;
    #endregion
    void Start ()
    {
        m_Tch.m_ClickedUp += m_OsTr.ComputeTransform;
    }
}
