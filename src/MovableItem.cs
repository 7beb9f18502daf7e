/*
 * Touch-dragged item: while held it follows the touch with its colliders off, and on release it
 * gets its colliders back and a throw velocity from the recorded positions.
 */
using UnityEngine;

public class MovableItem : Touchable {

	public MovableProps		m_MvPps;

	public bool _isHold;
	public GameObject m_Render;
	public int m_Zoffset;
	
	public Vector3 _holdOffset = Vector3.zero;
	public InertiaCalculator m_InertiaCalculator = new InertiaCalculator();
	

	void Start()
	{
		// Puts the render child at local z 500 and the root at depth m_Zoffset.
		m_Render.transform.localPosition = new Vector3(0, 0, 500);
		Vector3 pos = transform.position;
		pos.z = m_Zoffset;
		transform.position = pos;
	}
	
	public override void ManualUpdate () 
	{
		
		if (_isHold)
		{
			// Follows its own touch at the grab offset, keeping z fixed; positions feed the throw
			// speed.
			transform.position = new Vector3(Camera.main.ScreenToWorldPoint(GetMyTouchPosition()).x + _holdOffset.x, Camera.main.ScreenToWorldPoint(GetMyTouchPosition()).y + _holdOffset.y , m_Zoffset);
			m_InertiaCalculator.Add(transform.position);
			
		}
	}
	
	public override void OnTouchDown()
	{
		base.OnTouchDown();
		_isHold = true;
		_holdOffset = transform.position - Camera.main.ScreenToWorldPoint(GetMyTouchPosition());
		// Only the x and y of the offset are used while the item is held.
		_holdOffset.z = 2;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		
		
		DeactivatePhysics();
	}
	
	
	public override void OnTouchUp()
	{
		base.OnTouchUp();
		ActivatePhysics();
		_isHold = false;
		// The inertia average is divided by this frame's time to turn it into a velocity.
		GetComponent<Rigidbody>().velocity = m_InertiaCalculator.GetAverageSpeed() / Time.deltaTime;
	}
	
	private void DeactivatePhysics()
	{
		Collider[] colliders = GetComponents<Collider>();
		foreach (Collider colli in colliders)
			colli.enabled = false;
	}
	
	private void ActivatePhysics()
	{
		Collider[] colliders = GetComponents<Collider>();
		foreach (Collider colli in colliders)
			colli.enabled = true;
	}
}
