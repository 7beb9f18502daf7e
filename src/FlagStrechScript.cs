/*
 * Dragging this handle sideways stretches the flag and previews a blob of that width. A press
 * starts only while the receptor holds an item: that item's value becomes the flag height and the
 * item is destroyed. Whole units of drag set the width, rebuilding a frozen blob through
 * SliceManager. Release drops the blob, restores the handle and strip, and resets the height to 5.
 */
using UnityEngine;

public class FlagStrechScript : Touchable
{
	public FlagReceptorScript m_Receptor;
	public FlagScript m_Flag;
	public bool isHold;

	Vector3 m_StartPos = Vector3.zero;
	Vector3 m_StartPosMouse = Vector3.zero;
	Vector3 m_StartPosLoop = Vector3.zero;
	Vector3 m_StartScaleLoop = Vector3.zero;
	GameObject m_LastBlobCreated;
	int lastBlob;
	Color m_Targetcolor;
	Color m_LastColor;


	void Start()
	{
		m_LastColor = SWF_Ball.getColor(1);
		SetColor(1);
	}

	void OnMouseDown()
	{
		if (m_Receptor.m_Itm == null)
			return;
		m_StartPos = transform.position;
		m_StartPosLoop = transform.parent.FindChild("DrapeauC").position;
		m_StartScaleLoop = transform.parent.FindChild("DrapeauC").localScale;
		m_Flag.m_CoeffY = m_Receptor.m_Itm.m_Value;
		m_Receptor.m_Itm.Destroy(false);
		m_Receptor.m_Itm = null;
		m_StartPosMouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// -1 guarantees that the first frame with a drag of zero or more builds a blob.
		lastBlob = -1;
		isHold = true;
	}

	void Update()
	{
		// Eases toward the target: each step is 0.75 times the old colour plus a quarter of the
		// target, which settles on the target. From black toward white it gives 0.25, then about
		// 0.44.
		Color TargetColor = m_LastColor + (m_Targetcolor * 0.33333f);
		TargetColor *= 0.75f;
		m_LastColor = TargetColor;

		transform.parent.FindChild("DrapeauG").GetComponent<Renderer>().material.SetColor("_TintColor", TargetColor);
		transform.parent.FindChild("DrapeauC").GetComponent<Renderer>().material.SetColor("_TintColor", TargetColor);
		transform.parent.FindChild("DrapeauD").GetComponent<Renderer>().material.SetColor("_TintColor", TargetColor);

		if (isHold) 
		{

			Vector3 MousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Vector3 newPos = MousePos - m_StartPosMouse;
			transform.position = m_StartPos + new Vector3(newPos.x, 0, 0);

			// Width is the truncated drag plus one: 2.7 units gives width 3, while drags of -1 or
			// less change nothing.
			if (lastBlob != (int)newPos.x && (int)newPos.x >= 0)
			{
				lastBlob = (int)newPos.x;
				m_Flag.m_CoeffX = lastBlob + 1;
				OnBlobChange();
			}

			Vector3 temp = m_StartPosLoop;
			temp.x += newPos.x / 2f;

			Vector3 temp2 = m_StartScaleLoop;
			// The middle strip's x scale grows by 1 plus the drag while its centre moves half the
			// drag.
			temp2.x *= (1.0f + newPos.x);
			transform.parent.FindChild("DrapeauC").localScale = temp2;
			transform.parent.FindChild("DrapeauC").position = temp;

		}
	}

	void OnBlobChange()
	{
		// Only builds while the receptor is empty, as it is after OnMouseDown destroys the item.
		if (m_Receptor.m_Itm == null)
		{
			Vector3 Pos = transform.parent.parent.FindChild("Spot").transform.position + new Vector3(0, 0, 0);

			// Example: width 4 and height 3 put the blob 1.5 right and 1.5 up from the spot.
			if (m_Flag.m_CoeffX >= 2){
				Pos.x += m_Flag.m_CoeffX / 2f;
				Pos.y += m_Flag.m_CoeffY / 2f;
				Pos.x -= 0.5f;
			}
			else {
				m_Flag.m_CoeffX = 1;
				Pos.y += m_Flag.m_CoeffY / 2f;}

			// Widths above 10 keep the last preview.
			if (m_Flag.m_CoeffX <= 10) {
				if (m_LastBlobCreated != null) {
					Destroy(m_LastBlobCreated);
				}
				SetColor(m_Flag.m_CoeffX);
				m_LastBlobCreated = SliceManager.CreateBlob(m_Flag.m_CoeffX, m_Flag.m_CoeffY, Pos);

				if (m_LastBlobCreated == null)
					return;
				if (m_LastBlobCreated.GetComponentInChildren<Blob_RibbonMaker>())
					m_LastBlobCreated.GetComponentInChildren<Blob_RibbonMaker>().GetComponent<Renderer>().enabled = false;
				// The preview stays frozen until release.
				m_LastBlobCreated.GetComponentInChildren<Rigidbody>().useGravity = false;
				m_LastBlobCreated.GetComponentInChildren<Rigidbody>().isKinematic = true;
			}
		}
	}

	void OnMouseUp()
	{
		// A press that OnMouseDown refused (no item on the receptor) started no drag.
		if (!isHold)
			return;
		isHold = false;
		if (m_LastBlobCreated != null) {
			m_LastBlobCreated.GetComponentInChildren<Rigidbody>().useGravity = true;
			m_LastBlobCreated.GetComponentInChildren<Rigidbody>().isKinematic = false;
			m_LastBlobCreated.transform.position += new Vector3(0, 0, 2);
		}

		transform.position = m_StartPos;
		Vector3 temp = m_StartPosLoop;
		transform.parent.FindChild("DrapeauC").position = temp;

		Vector3 temp2 = m_StartScaleLoop;
		transform.parent.FindChild("DrapeauC").localScale = temp2;
		if (m_LastBlobCreated != null) {
			// The ribbon reappears only for heights other than 1.
			if (m_LastBlobCreated.GetComponentInChildren<Blob_RibbonMaker>())
				if (m_Flag.m_CoeffY != 1)
					m_LastBlobCreated.GetComponentInChildren<Blob_RibbonMaker>().GetComponent<Renderer>().enabled = true;
		}

		m_Flag.m_CoeffY = 5;
		m_Flag.Setup();
		SetColor(1);
		m_LastBlobCreated = null;
	}

	void SetColor(int i)
	{
		Color tmp = SWF_Ball.getColor(i);
		m_Targetcolor = tmp;
	}

}
