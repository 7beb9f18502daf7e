using UnityEngine;

/// <summary>
/// The puzzle menu's object; its touches are read by GameMgr's touch manager.
/// </summary>
public class MenuPuzzle : MonoBehaviour
{
    private MultiTouchMgr2 m_MultiTouchMgr2 = new MultiTouchMgr2();

    #region Event based

    private void Start()
    {
    }

    private void Update()
    {
    }

    #endregion

}
