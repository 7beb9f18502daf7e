/*
 * Each frame, moves this BoxCollider to a boundary and turns it on. Left and Right go just beyond
 * the outer edge of the screens opened through BT_ArrowCamera, Up goes above the camera, and Down
 * keeps its position.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ColliderPositionner : MonoBehaviour
{

 public enum CollisionPosition
{
	Left,
	Right,
	Up,
	Down,
}

	public CollisionPosition m_ColPosition;

	 void Update()
	{
		float OrthoHeight = Camera.main.orthographicSize;
		float Ratio = (float)Screen.width / Screen.height;

		var box = (BoxCollider)(GetComponent<Collider>());

		if (m_ColPosition == CollisionPosition.Left)
		{
			Vector3 p = transform.position;
			// Example: size 5 at 16:9 with one screen open on the left gives -5*1.778*3, about
			// -26.67, minus half the box's y size. The box's y size is used as its thickness along
			// x.
			p.x = -OrthoHeight * Ratio * (1 + BT_ArrowCamera.m_NumberScreenOnLeft * 2) - box.size.y / 2.0f;
			transform.position = p;
			GetComponent<Collider>().enabled = true;
		} 

		if (m_ColPosition == CollisionPosition.Right)
		{
			Vector3 p = transform.position;
			p.x = OrthoHeight * Ratio * (1 + BT_ArrowCamera.m_NumberScreenOnRight * 2) + box.size.y / 2.0f;
			transform.position = p;
			GetComponent<Collider>().enabled = true;
		}

		if (m_ColPosition == CollisionPosition.Up)
		{
			Vector3 p = transform.position;
			// Placed above the camera's center by the orthographic size times 1.3333334 times 2.5.
			p.y = Camera.main.transform.position.y + OrthoHeight * 1.3333334f * 2.5f;
			transform.position = p;
			GetComponent<Collider>().enabled = true;
		}

		if (m_ColPosition == CollisionPosition.Down)
		{
			Vector3 p = transform.position;
			p.y = p.y;
			transform.position = p;
			GetComponent<Collider>().enabled = true;
		}

		
	}

}
