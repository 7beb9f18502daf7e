/*
 * Tetri-block scene controller that also carries a reference to a coin counter object.
 */
using UnityEngine;

public class ScTemplate : ScTetriBlock
{
	public GameObject m_CoinCounter = null;
}
