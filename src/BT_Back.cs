/*
 * Makes a button that must be held to act. Touching starts a timer and an optional loading
 * animation. If the pointer is still inside the button's bounds once m_duration has passed, Click
 * acts on the GameObject's name: it loads a scene or restarts the level. Each ManualUpdate also
 * calls Hold or UnHold based on m_IsHold. For "BT_UnZoom" this zooms the camera out while held and
 * eases it back when released. For "Good" it moves to the next level once per hold.
 */
using UnityEngine;

public class BT_Back : Touchable
{
	float m_start = 0;
	float m_duration = 1.0f;
	bool m_GoodFired = false;

	public Animator loadAnim;

	void Start()
	{
		// Scales the button with the camera size, taking 7 as the reference size.
		transform.localScale *= Camera.main.orthographicSize / 7.0f;
		
		// UnZoom
		m_UnZoom_CamInitSize = Camera.main.orthographicSize;
		m_UnZoom_CamInitPos = Camera.main.transform.position;

		if (loadAnim != null)
		{
			loadAnim.gameObject.SetActive(false);
		}
	}

	public void Click()
	{
		switch (name)
		{
		case "BT_Home":
			ScLoading.LoadLevel("ScIntro");
			break;

		case "BT_MenuTeacher":
			ScLoading.LoadLevel("ScMenuTeacher");
			break;

		case "BT_Map":
			ScLoading.LoadLevel("ScWorldMap");
			break;

		case "BT_Restart":
			LevelGenerator_Player.Instance.Replay();
			break;

		case "BT_UnZoom":
		break;
		}
	}

	float m_UnZoom_SizeOutStep = 0.1f;
	float m_UnZoom_SizeInStep = 0.01f;

	float m_UnZoom_PosOutStep = 0.1f;
	float m_UnZoom_PosInStep = 0.01f;
	float m_UnZoom_SizeOutMax = 16;
	float m_UnZoom_CamInitSize;
	Vector3 m_UnZoom_CamInitPos;
	
	public void Hold()
	{
			switch (this.name)
			{
			case "BT_UnZoom":
				// Each update while held, the size grows by 0.1 and the camera rises by 0.1, until
				// the size reaches 16.
				if (Camera.main.orthographicSize < m_UnZoom_SizeOutMax)
				{
					Camera.main.orthographicSize += m_UnZoom_SizeOutStep;
					Camera.main.transform.position += new Vector3(0,m_UnZoom_PosOutStep,0);
				}
				break;
			case "Good":
					// m_GoodFired makes Next run once per press; UnHold clears it.
					if (!m_GoodFired)
					{
						LevelGenerator_Player.Instance.Next();
						m_GoodFired = true;
					}
					break;
				default:
					break;
			}
	}
	
	public void UnHold()
	{
		switch (this.name)
		{
		case "BT_UnZoom":
			// The camera comes back ten times slower than it zoomed out, 0.01 per update. If y
			// drops below the start, it snaps back to the saved position.
			if (Camera.main.orthographicSize > m_UnZoom_CamInitSize)
				Camera.main.orthographicSize -= m_UnZoom_SizeInStep;
			if(Camera.main.transform.position.y > m_UnZoom_CamInitPos.y)
			{
				Camera.main.transform.position -= new Vector3(0,m_UnZoom_PosInStep,0);
			}
			else if(Camera.main.transform.position.y < m_UnZoom_CamInitPos.y)
			{
				Camera.main.transform.position = m_UnZoom_CamInitPos;
			}
			break;
		case "Good":
			m_GoodFired = false;
			break;
		default:
			break;
		}
	}
	
	public override void ManualUpdate()
	{
		base.ManualUpdate();

		if (m_IsHold)
		{
				Hold();
		}
		else
		{
				UnHold();
		}
		
		// A value of 0 means no press is pending. After 1 s the pointer is tested against the
		// renderer bounds, with z set to the bounds' center so that only x and y decide.
		if (m_start != 0 && m_start + m_duration < Time.time)
		{
			Bounds b = GetComponent<Renderer>().bounds;
			Vector3 MousePos = GetMyTouchPosition();
			MousePos = Camera.main.ScreenToWorldPoint(MousePos);
			MousePos.z = b.center.z;

			if (b.Contains(MousePos))
			{
				Click();
			}

			m_start = 0;
		}
	}

	public override void OnTouchDown()
	{
		base.OnTouchDown();

		m_start = Time.time;

		if (loadAnim != null)
		{
			loadAnim.gameObject.SetActive(true);
			loadAnim.Play(0);
		}
	}

	public void OnMouseUp()
	{
		base.OnTouchUp();

		// Letting go before the delay cancels the pending click.
		m_start = 0;

		if (loadAnim != null)
		{
			loadAnim.gameObject.SetActive(false);
			loadAnim.Play(-1);
		}
	}

}
