/*
 * Slides a panel in and out horizontally. Start records the editor position and parks the panel
 * 4.2 units to its left. Show and Hide build interpolations between those two points, which run
 * only once a caller queues them.
 */
using UnityEngine;

public class SousTirette : MonoBehaviour 
{
	static public SousTirette	Instance = null;
	
	public GameObject			m_QuestionMark;
	
	Vector3						oriPos = Vector3.zero;
	private Vector3				hidePos = Vector3.zero;
	
	// Use this for initialization
	void Start () 
	{
		Instance = this;
		
		oriPos = transform.localPosition;
		hidePos = oriPos + new Vector3( -4.2f, 0, 0 );
		transform.localPosition = hidePos;
	}
	
	public ActionBase Show()
	{
		InterpolateFct.Equations eBounce = InterpolateFct.Equations.BounceEaseOut;
		
		Vector3 pos1 = hidePos;
		Vector3 pos2 = oriPos;
		float dur = .5f;
		
		ActionInterpolateVec3 ActIntV2 = new ActionInterpolateVec3(eBounce, pos1, pos2, dur);
		ActIntV2.m_UpdateValue += 
				delegate() 
				{
					transform.localPosition = ActIntV2.GetValue();
				};
		
		bool	hasPlay = GameMgr.m_Instance.m_SlotMgr.CurrentSlot_HasPlayMultitouchOnce();
		
		// Set when Show is called, not when its slide plays, from the current slot's query.
		m_QuestionMark.SetActive( hasPlay );
		
		return ActIntV2;
	}
	
	public ActionBase Hide()
	{
		InterpolateFct.Equations eEaseOut = InterpolateFct.Equations.QuadEaseOut;
		
		Vector3 pos1 = oriPos;
		Vector3 pos2 = hidePos;
		float dur = .2f;
		
		ActionInterpolateVec3 ActIntV2 = new ActionInterpolateVec3(eEaseOut, pos1, pos2, dur);
		ActIntV2.m_UpdateValue += 
				delegate() 
				{
					transform.localPosition = ActIntV2.GetValue();
				};
		
		return ActIntV2;
	}
}
