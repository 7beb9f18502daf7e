/*
 * Scrolls the world map camera vertically by mouse drag, with inertia and soft limits between the
 * Min and Max markers. A press on this object's collider starts a drag. Update turns mouse
 * movement into a world-space y delta and keeps the last five deltas, and on release their average
 * becomes the flick speed. move applies the delta to the camera and basket and returns it, so the
 * decayed value carries into the next frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldMapScroll : MonoBehaviour {
	public Camera cam;
	public static Vector3 MousePos=Vector3.zero;
	public static Vector3 MousePosOld=Vector3.zero;
	public GameObject World;
	public static bool isHold=false;
	public static Transform PosMin=null;
	public static Transform PosMax=null;
	static Vector3 delta=Vector3.zero;

	public static List<Vector3> m_LastPos=new List<Vector3>();

	public static bool activecol=false;

	void Start () 
	{
		World=GameObject.Find("World");
		cam=Camera.main; 
		PosMin=GameObject.Find("Min").transform;
		PosMax=GameObject.Find("Max").transform;
	}

	void OnMouseDown()
	{
		MousePosOld=MousePos;
		MousePos=Input.mousePosition;
		isHold=true;
		m_LastPos.Clear();
	}

	public static Vector3		move(Vector3 _delta)
	{
		GameObject.Find("Cube_Left").GetComponent<Collider>().enabled=false;
		GameObject.Find("Cube_Right").GetComponent<Collider>().enabled=false;
		//Ease camera
		if(Camera.main.transform.position.y - _delta.y > PosMax.position.y)
		{
			if(_delta.y<0)
			{
				_delta.y=-_delta.y*.03f;
			}
		}
		else if(Camera.main.transform.position.y - _delta.y < PosMin.position.y)
		{
			if(_delta.y>0)
			{
				_delta.y=-_delta.y*.03f;
			}
		}
		else
		{
			_delta*=.97f;
		}
		Basket.MoveBasket(-_delta);
		Camera.main.transform.position+=-_delta;
		return _delta;
	}

	private void MouseRelease()
	{
		isHold=false;

		MousePos=Vector3.zero;
		MousePosOld=Vector3.zero;

		delta=RlDragNDrop.GetAveragePos(m_LastPos);
		m_LastPos.Clear();
	}

	bool isFirstUpdate=false;
	// Update is called once per frame
	void Update ()
	{
		if(!isFirstUpdate)
		{
			isFirstUpdate=true;
			// On the first frame, the camera is offset by the current planet: Z 0 gives a delta of
			// -2, which raises the camera by 1.94 when within limits.
			move(new Vector3(0,-(LevelGenerator.CurrentMapZ+1)*2));
		}
		if(	MousePos!=Vector3.zero)
		{
			MousePosOld=MousePos;
			MousePos=Input.mousePosition;
			Vector3 OldMousePos=Camera.main.ScreenToWorldPoint(MousePos);
			Vector3 MousePos2=Camera.main.ScreenToWorldPoint(MousePosOld);

			delta=OldMousePos-MousePos2;
			delta.x=0;
			delta.z=0;
			
			if(MousePos!=Vector3.zero && MousePosOld!=Vector3.zero)
			if(!Input.GetMouseButton(0))
			{

				MouseRelease();
			}
			else
			{
				m_LastPos.Add(delta);
				while(m_LastPos.Count>5)
				{
					m_LastPos.RemoveAt(0);
				}
			}
		}

		delta=move(delta);
		
	}
}
