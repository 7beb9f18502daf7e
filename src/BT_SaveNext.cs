/*
 * A paging arrow that moves ScMenuSave's shown index by m_Direction on press, and hides itself
 * each frame when that move would leave the range 0 to the save count.
 */
using UnityEngine;
using System;

public class BT_SaveNext : Touchable
{
    public int m_Direction = 1;
    private SpriteRenderer m_SR;
    private SphereCollider m_SphC;

    #region Event Based

    private void Start()
    {
        m_SR = GetComponent<SpriteRenderer>();
        m_SphC = GetComponent<SphereCollider>();
    }

    private void Update()
    {
        int mIndex = ScMenuSave.Inst.m_CurrentSaveShown + m_Direction;
        // The upper bound is Count, not Count minus one, because that index is the new-game view.
        if (mIndex < 0 ||
            mIndex > ScMenuSave.Inst.m_LSaveInfo.Count)
        {
            m_SphC.enabled = m_SR.enabled = false;
        }
        else
        {
            m_SphC.enabled = m_SR.enabled = true;
        }
    }

    public override void OnTouchDown()
    {
        ScMenuSave.Inst.m_CurrentSaveShown += m_Direction;
        ScMenuSave.Inst.MoveToTarget();
    }

    #endregion
}
