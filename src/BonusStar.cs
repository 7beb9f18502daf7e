/*
 * Spinning bonus star that builds, but does not start, the action trees for its own animations;
 * its private ActionMgr is ticked every frame. ComputeActAppears returns a parallel group that
 * plays a sound, eases the local position to a target over 0.25 s and grows the render root from 0
 * to the given scale over 0.15 s. ComputeActGo returns a serie: unparent and play a sound, fly to
 * the puzzle piece, then grow to 3 while fading alpha from 0.5 to 0, and finally mark the piece
 * filled and spawn particles.
 */
using UnityEngine;

/// <summary>
/// Bonus star.
/// </summary>
public class BonusStar : MonoBehaviour 
{
	public PuzzlePiece m_PzlePiece;
	public GameObject m_Render;
	
	public GameObject m_RootRender;
	
	ActionMgr m_ActMgr = new ActionMgr();
	
	public GameObject m_ParticlePrefab;
	
	// Use this for initialization
	void Start () {
		m_ActMgr.Start();
	}
	
	// Update is called once per frame
	void Update () {
		
		m_ActMgr.Update();
		
		// The angle comes from absolute time, 100 degrees per second about z, so every star shows
		// the same rotation at the same moment.
		transform.localRotation = Quaternion.Euler(0,0,Time.time*100);
	}
	
	public void CreateParticle()
	{
		GameObject part = (GameObject) Instantiate( m_ParticlePrefab);
		part.transform.position = transform.position;
	}
	
	public ActionBase ComputeActAppears( Vector3 _pos, float _scale)
	{
		ActionParallel act = new ActionParallel();
		
		
		ActionDelegate BSPop = new ActionDelegate();
		// Gestion sound
		BSPop.StartActionEvent += delegate()
		{
			SoundMgr.PlaySoundOnCam("Sound/INGAME_bonus_star_02", 0.5f, false);
            return;
		};
		
		// Animation montée
		ActionInterpolateVec ActIntV = new ActionInterpolateVec( 
			InterpolateFct.Equations.QuadEaseIn, 
			transform.localPosition,
			_pos, 0.25f);
		
		// The start point was read from transform.localPosition when ComputeActAppears was called,
		// so the ease begins from where the star stood at that moment; each tick writes the
		// interpolated value back.
		ActIntV.m_UpdateValue += delegate()
		{
			transform.localPosition = ActIntV.GetValue();
            return;
		};		
		
		// Animation scale
		ActionInterpolate ActIScl = new ActionInterpolate(
			InterpolateFct.Equations.QuadEaseIn,
			0, _scale, 0.15f);
		ActIScl.m_UpdateValue += delegate()
		{
			m_RootRender.transform.localScale = Vector3.one * ActIScl.GetValue();
            return;
		};
		
		
		act.AddAction(BSPop);
		act.AddAction(ActIntV);
		act.AddAction(ActIScl);
		return act;
	}
	
	public ActionBase ComputeActGo()
	{
		ActionSerie actSerie = new ActionSerie();

		ActionDelegate PreAct = new ActionDelegate();
		
		// Gestion sound & unparent
		PreAct.StartActionEvent += delegate()
		{
			// Detaching first leaves the world-space flight unaffected by any parent movement.
			// Both flight endpoints were captured as world positions when ComputeActGo was called.
			transform.parent = null;
			SoundMgr.PlaySoundOnCam("Sound/StarsEffect", 0.5f, false);
            return;
		};
		
		// durée = atteindre son but
		ActionInterpolateVec ActIntV = new ActionInterpolateVec( 
			InterpolateFct.Equations.CubicEaseOut, 
			transform.position,
			m_PzlePiece.transform.position, 0.15f);
		ActIntV.m_UpdateValue += delegate()
		{
			transform.position = ActIntV.GetValue();
            return;
		};
		
		ActionInterpolate ActIScl = new ActionInterpolate(
			InterpolateFct.Equations.QuadEaseIn,
			m_RootRender.transform.localScale.x, 3.0f, 0.15f);
		ActIScl.m_UpdateValue += delegate()
		{
			m_RootRender.transform.localScale = Vector3.one * ActIScl.GetValue();
            return;
		};
		
		// Disparition
		ActionInterpolate ActIAlpha = new ActionInterpolate(
			InterpolateFct.Equations.QuadEaseIn,
			0.5f,0, 0.15f);
		ActIAlpha.m_UpdateValue += delegate()
		{
			SetAlpha( ActIAlpha.GetValue()); 
            return;
		};
		
		ActionParallel act1 = new ActionParallel();
		act1.AddAction(ActIScl);
		act1.AddAction(ActIAlpha);
		
		// On arrête l'effet brillant
		ActionDelegate EndAct = new ActionDelegate();
		EndAct.StartActionEvent += delegate()
		{
			m_PzlePiece.Filled(false, false);
			CreateParticle();
            return;
        };
		
		
		actSerie.AddAction( PreAct);
		actSerie.AddAction( ActIntV);
		actSerie.AddAction( act1);
		actSerie.AddAction( EndAct);
		return actSerie;
	}
	
	/// <summary>
	/// Color is a struct, so it is read, changed and written back as a whole. Going through
	/// .material gives this renderer its own material instance, so other objects that share the
	/// material keep their alpha.
	/// </summary>
	public void SetAlpha( float _alpha)
	{
		Color final = m_Render.GetComponent<Renderer>().material.color;
		final.a = _alpha;
		m_Render.GetComponent<Renderer>().material.color = final;
	}
}
