/*
 * Sliding error banner. DisplayMessage translates a key through TextMgr, and its private
 * ActionMgr, ticked from Update, moves m_Root from local y 3 to the origin, holds it there and
 * moves it back. Hide cancels the animation and snaps the root back to y 3.
 */
using UnityEngine;

public class ErrorMessageBox : MonoBehaviour
{
	public bool IsShowing {get; private set;}
	
	[SerializeField]
	private GameObject m_Root;
	
	[SerializeField]
	private TextMesh m_Text;

	private ActionMgr m_ActMgr = new ActionMgr();


	void Start()
	{
		m_ActMgr.Start();
	}
	
	void Update()
	{
		m_ActMgr.Update();
	}
	
	public void DisplayMessage( string _message, float _timer = 2)
	{
		// IsShowing stays true after the slide-out has ended; only Hide resets it.
		IsShowing = true;

		m_ActMgr.ToTheEnd();
		m_ActMgr.Clear();
		m_Text.text = TextMgr.Get(_message);
		m_ActMgr.Add(ComputeAction(_timer));
	}
	
	public void Hide()
	{
		IsShowing = false;

		m_ActMgr.Clear();
		m_Root.transform.localPosition = new Vector3 (0, 3, 0);
	}

	ActionBase ComputeAction(float _t)
	{
		ActionSerie actionBase = new ActionSerie();

		// With the default timer one cycle lasts 0.25 + 2 + 0.25 = 2.5 seconds, eased with
		// QuadEaseIn both ways.
		ActionInterpolateVec ActIntV = new ActionInterpolateVec(InterpolateFct.Equations.QuadEaseIn, new Vector3(0, 3, 0), Vector3.zero, 0.25f); 
		ActIntV.m_UpdateValue += delegate() {
			m_Root.transform.localPosition = ActIntV.GetValue () ;
		};
		
		ActionInterpolateVec ActIntVB = new ActionInterpolateVec(InterpolateFct.Equations.QuadEaseIn, Vector3.zero, new Vector3(0, 3, 0), 0.25f); 
		ActIntVB.m_UpdateValue += delegate() {
			m_Root.transform.localPosition = ActIntVB.GetValue () ;
		};
		
		actionBase.AddAction(ActIntV);
		actionBase.AddAction(new ActionWait(_t));
		actionBase.AddAction(ActIntVB);
		
		return actionBase;
	}
}
