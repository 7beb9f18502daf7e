/*
 * Coin whose sprite is chosen by the number of digits in its value, with its touch collider and
 * shadow resized to match the sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class Coin : MonoBehaviour {

	[SerializeField]
	private List<Sprite> m_LCoinSprite;
	
	[SerializeField]
	private int m_Value = 1;

	[SerializeField]
	private SpriteRenderer m_SptRnd;
	
	[SerializeField]
	private BoxCollider m_BxCollider;
	
	[SerializeField]
	private Shadow m_Shadow;
	
	public Touchable m_TchBle;

	public int Value
	{
		get {
			return m_Value;
		}
	}

	public void SetValue( int _value)
	{
		m_Value = Mathf.Max(1, _value);
		
		// en fonction de la valeur : sprite correspondant
		int ind = _value.ToString().Length - 1;
		// The stored value is at least 1, but the index is taken from the argument's digit count:
		// 7 gives 0 and 250 gives 2. Indices past the last sprite are clamped to it.
		ind = Mathf.Clamp(ind, 0 , m_LCoinSprite.Count-1);
		m_SptRnd.sprite = m_LCoinSprite[ind];

		// update du collider
		m_BxCollider.size = m_SptRnd.bounds.size * 1.5f;
		// The collider is 1.5 times the sprite bounds and is raised by a fifth of its height. The
		// shadow then takes half the collider's width.
		m_BxCollider.center= new Vector3(0,m_BxCollider.size.y/5,0);
		
		// Update de l'ombre
		m_Shadow.SetWidth( m_BxCollider.size.x/2.0f);
	}
}
