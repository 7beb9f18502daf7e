using UnityEngine;

/// <summary>
/// Runs the multi-touch manager for the puzzle menu.
/// </summary>
public class MenuPuzzle : MonoBehaviour
{
    private MultiTouchMgr2 m_MultiTouchMgr2 = new MultiTouchMgr2();

    #region Event based

    private void Start()
    {
        m_MultiTouchMgr2.ManualStart();
    }

    private void Update()
    {
        m_MultiTouchMgr2.ManualUpdate();
    }

    #endregion

}
