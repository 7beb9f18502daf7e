/*
 * On click, fires the Animator trigger and, when the decor manager allows it, drops one coin just
 * in front of the object with probability chanceForCoins.
 */
using UnityEngine;

public class TouchTrigger : MonoBehaviour {
    public float chanceForCoins = 0.5f;

    void OnMouseDown()
    {
        Animator animator = GetComponent<Animator>();
        animator.SetTrigger("triggerActivated");
        if (RootDecorsMgr.Instance.CanPlopCoin() && Random.value < chanceForCoins)
        {
            GooseBoard.Instance.m_CoinManager.PlopCoin(1, transform.position + new Vector3(0, 0, -0.5f));
            RootDecorsMgr.Instance.m_PlopedCoinCount++;
        }
    }
}
