/*
 * Runs a three-phase exercise for tracing one letter or number with particle effects. First a
 * tutor animation replays the letter's spline strokes, then the player traces the same points with
 * a finger, then an explosion sequence replaces the trails. ManualUpdate advances the state
 * machine each tick (Tutor → Finger → Explosion → Empty). StartTutor enters it and needs SetLetter
 * called first, since every phase reads m_CurrentLetter. Touch callbacks only drive tracing in the
 * Finger state. Letter points live in a 2D source space and reach this object's local space
 * through PntInfoToWorld, using the scaleFactor that StartTutor computes.
 */
using UnityEngine;
using System.Collections.Generic;

public class KoLetterAreaDraw : Touchable {
	[SerializeField]
	private GameObject GOTutorTrail;
	[SerializeField]
	private GameObject GOTutorHead;
	[SerializeField]
	private GameObject GOSubTutorHead;
	[SerializeField]
	private GameObject GOFingerTrail;
	[SerializeField]
	private GameObject GOFingerHead;
	[SerializeField]
	private GameObject GOExplosion;
	[SerializeField]
	private GameObject GODirectory;

	[SerializeField]
	private GameObject m_HandTuto;
	[SerializeField]
	private GameObject m_BackGround;

	private AudioSource m_SoundPen;
	private KoLetterDraw m_CurrentLetter = null;
	/// <summary>
	/// Spawned trail particle copies, parented under GODirectory; cleared when a phase restarts and
	/// destroyed pair by pair in the end sequence.
	/// </summary>
	private List<GameObject> m_LGOTutorTrail = new List<GameObject>();
	private List<GameObject> m_LGOFingerTrail = new List<GameObject>();

	// Left part
	private bool	m_AnimTutorIsFinished = false;
	/// <summary>
	/// Spline points advanced per second of tutor animation; a stroke of N points takes about N/60
	/// seconds.
	/// </summary>
	private float	m_Tutor_Speed = 60.0f;
	private int 	m_Tutor_CurrentStroke = 0;
	private float 	m_Tutor_TimeStartStroke = 0.0f;
	private bool 	m_Tutor_BetweenStroke = false;

	// Right part
	[SerializeField]
	private float m_DistToFinger = 0.65f;

	/// <summary>
	/// Time the current phase started; UpdateFinger compares against it so finger emission is not
	/// switched on in the same frame the phase began.
	/// </summary>
	private float m_TimeStart = -1.0f;
	/// <summary>
	/// Global spline-point index (across all strokes) the player must reach next; the finger head
	/// sits on it.
	/// </summary>
	private int m_Finger_CurrentPoint = -1;
	private float m_TimerParticleFinger = -1.0f;
	private bool m_DoFinger = false;

	private Vector3 m_LastMousePos;
	private ActionMgr m_ActMgr = new ActionMgr();
	private Color m_Color = Color.red;
	private float scaleFactor = 1.0f;

	public enum State {
		Empty = 0,
		Tutor,
		Finger,
		Explosion,
	}

	private State m_State = State.Empty;
	private bool m_IsComplete = false;

	private int m_Value = int.MaxValue;
	public State CurrentState { get { return m_State; } }

	/// <summary>
	/// Returns the world positions of the tutor trail particles currently alive, in the order they
	/// were spawned.
	/// </summary>
	public List<Vector3> GetLPnt() {
		List<Vector3> LPos = new List<Vector3>();
		for (int i = 0; i < m_LGOTutorTrail.Count; i++) {
			LPos.Add(m_LGOTutorTrail [i].transform.position);
		}

		return LPos;
	}

	public bool IsComplete {get { return m_IsComplete; } }
	MultiTouchMgr2 m_Tch;

	void Start () {
		m_ActMgr.Start ();

		ShowParticleTutor (false);
		GOTutorTrail.SetActive (false);
		
		ShowParticleFinger (false);
		GOFingerTrail.SetActive (false);

		ShowParticleExplosion (false);

		m_Tch = GameMgr.m_Instance.m_TouchMgr;
	}
		
	public override void ManualUpdate () {
		base.ManualUpdate ();

		m_ActMgr.Update ();

		// Tutor and Explosion each report whether they are still animating; a false result
		// triggers the transition into the next phase.
		if(m_State == State.Tutor) {
			bool IsAnimating = UpdateTutor();
			if(!IsAnimating) {
				EndTutor();
			}
		} else if(m_State == State.Finger) {
			UpdateFinger();
		} else if(m_State == State.Explosion) {
			bool IsAnimating = UpdateExplosion();
			if(!IsAnimating) {
				m_IsComplete = true;
				EndExplosion();
			}
		}
	}

	public override void OnTouchDown() {
		base.OnTouchDown ();

		if (m_State == State.Finger) {
			// Starting the segment at the touch point itself makes the first hit test a plain
			// point-to-point distance, so a fresh touch cannot jump along the letter from a stale
			// position.
			m_LastMousePos = Camera.main.ScreenToWorldPoint(GetMyTouchPosition());
			OnEvtFinger ();
		}
	}

	public override void OnDrag() {
		base.OnDrag ();
		
		if (m_State == State.Finger) {
			if (m_Tch.CurrentState == MultiTouchMgr2.TouchState.Drag) {
				// The pen loop starts only once per drag; after OnStationnary or OnTouchUp
				// destroys its object, Unity's overloaded null check reports the source as null,
				// so the next drag starts a new loop.
				if (m_SoundPen == null) {
					m_SoundPen = SoundMgr.PlaySoundOnCam ("Sound/INGAME_Loop_finger",1.0f,true);
				}
			}

			OnEvtFinger ();
		}
	}

	public override void OnStationnary() {
		base.OnStationnary();

		if (m_Tch.CurrentState == MultiTouchMgr2.TouchState.Stationnary) {
			if (m_SoundPen != null) {
				MonoBehaviour.Destroy (m_SoundPen.gameObject);
			}
		}
	}

	public override void OnTouchUp() {
		base.OnTouchUp ();

		if (m_SoundPen != null) {
			MonoBehaviour.Destroy (m_SoundPen.gameObject);
		}
	}

	/// <summary>
	/// Each touch event tests the segment from the previous touch point to the current one, so fast
	/// strokes that skip between frames still hit the points they pass over. m_LastMousePos is
	/// updated after the test for the next event.
	/// </summary>
	private void OnEvtFinger() {		
		Vector3 pos = Camera.main.ScreenToWorldPoint(GetMyTouchPosition());
		
		m_DoFinger = OnDragFinger (pos);
		m_LastMousePos = pos;
		if (!m_DoFinger) {
			EndFinger ();
		}
	}

	/// <summary>
	/// _value is the number spoken and recorded when tracing ends; int.MaxValue means none was
	/// given.
	/// </summary>
	public void SetLetter(KoLetterDraw _Letter, int _value = int.MaxValue) {
		m_CurrentLetter = _Letter;
		m_Value = _value;
	}

	/// <summary>
	/// Sets the color on the head and trail prototypes; copies spawned later take per-stroke
	/// colors, and only the explosion copies use m_Color.
	/// </summary>
	public void SetColor(Color _col) {
		m_Color = _col;
		GOFingerHead.GetComponent<ParticleSystem> ().startColor = m_Color;
		GOTutorHead.GetComponent<ParticleSystem>().startColor = m_Color;
		GOSubTutorHead.GetComponent<ParticleSystem>().startColor = m_Color;
		GOTutorTrail.GetComponent<ParticleSystem>().startColor = m_Color;
		GOFingerTrail.GetComponent<ParticleSystem>().startColor = m_Color;
	}

	#region Tutor
	/// <summary>
	/// The head is hidden by setting emission to zero rather than deactivating it, so particles
	/// already emitted keep playing out.
	/// </summary>
	private void ShowParticleTutor(bool _B) {
		ParticleSystem PARTICULES_Hook = GOTutorHead.GetComponent<ParticleSystem>();
		if(_B) {
			PARTICULES_Hook.emissionRate = 250.0f;
		} else {
			PARTICULES_Hook.emissionRate = 0.0f;
		}
	}

	private void ClearParticleTutor() {
		ParticleSystem PARTICULES_Hook = GOTutorHead.GetComponent<ParticleSystem>();
		PARTICULES_Hook.Clear();

		for (int i = 0; i < m_LGOTutorTrail.Count; i++) {
			Destroy(m_LGOTutorTrail[i]);
		}
		m_LGOTutorTrail.Clear ();
	}

	/// <summary>
	/// Clones the inactive prototype, so each call leaves one persistent particle marking a point
	/// of the path; _Where is local to GODirectory.
	/// </summary>
	private void AddParticleTutorTrail(Vector3 _Where, Color _col) {
		GameObject nouvelleParticule;
		nouvelleParticule = (GameObject)Instantiate(GOTutorTrail);
		nouvelleParticule.transform.parent = GODirectory.transform;
		nouvelleParticule.transform.localPosition = _Where;
		nouvelleParticule.GetComponent<ParticleSystem>().startColor = _col;
		nouvelleParticule.SetActive(true);
		m_LGOTutorTrail.Add(nouvelleParticule);
	}
	#endregion // Tutor

	#region Finger
	private void ShowParticleFinger(bool _B) {
		ParticleSystem PARTICULES_Hook = GOFingerHead.GetComponent<ParticleSystem>();
		if(_B) {
			PARTICULES_Hook.emissionRate = 500.0f;
		} else {
			PARTICULES_Hook.emissionRate = 0.0f;
		}
	}

	private void ClearParticleFinger() {
		ParticleSystem PARTICULES_Hook = GOFingerHead.GetComponent<ParticleSystem>();
		PARTICULES_Hook.Clear();

		for (int i = 0; i < m_LGOFingerTrail.Count; i++) {
			Destroy(m_LGOFingerTrail[i]);
		}
		m_LGOFingerTrail.Clear ();
	}

	private void AddParticleFingerTrail(Vector3 _Where, Color _Col) {
		GameObject nouvelleParticule;
		nouvelleParticule = (GameObject)Instantiate(GOFingerTrail);
		nouvelleParticule.transform.parent = GODirectory.transform;
		nouvelleParticule.transform.localPosition = _Where;
		nouvelleParticule.GetComponent<ParticleSystem>().startColor = _Col;
		nouvelleParticule.SetActive(true);
		m_LGOFingerTrail.Add(nouvelleParticule);
	}
	#endregion // Finger

	#region Explosion
	private void ShowParticleExplosion(bool _B) {
		GOExplosion.SetActive(_B);
	}
	#endregion // Explosion

	/// <summary>
	/// Maps source coordinates, centered on (128, 158), to local space at 3 units per 130 source
	/// units, with y flipped and z fixed at -2. Example: (258, 158) gives (3·scaleFactor, 0, -2),
	/// and (128, 28) gives (0, 3·scaleFactor, -2).
	/// </summary>
	private Vector3 PntInfoToWorld(Vector2 _P) {
		Vector3 P = Vector3.zero;
		P.x = ((_P.x - 128.0f) * 3.0f) / (130.0f) * scaleFactor;
		P.y = ((_P.y - 158.0f) * -3.0f) / (130.0f) * scaleFactor;
		P.z = -2.0f;
		return P;
	}

	#region Methods
	#region Tutor
	public void StartTutor() {
		Color col = Color.white;
		m_IsComplete = false;

		GOTutorHead.transform.localPosition = PntInfoToWorld(m_CurrentLetter.GetFirstSplinePnt(ref col));
		GOTutorHead.SetActive(true);
		GOSubTutorHead.GetComponent<ParticleSystem> ().startColor = col;
		GOTutorHead.GetComponent<ParticleSystem> ().startColor = col;

		Vector3 NouveauPnt = PntInfoToWorld(m_CurrentLetter.GetFirstSplinePnt(ref col));
		AddParticleTutorTrail(NouveauPnt, col);
		
		m_State = State.Tutor;
		m_AnimTutorIsFinished = false;
		m_TimeStart = Time.time;
		ShowParticleTutor(false);
		ClearParticleTutor ();

		ShowParticleFinger (false);
		ClearParticleFinger ();

		m_Tutor_CurrentStroke = 0;
		m_Tutor_TimeStartStroke = Time.time;
		m_Tutor_BetweenStroke = false;

		ShowParticleExplosion (false);

		// scaleFactor is 1 for a 4:3 screen held upright (768x1024) with orthographicSize 7. Example:
		// on a 9:16 portrait screen with orthographicSize 7, ratio = 4/3*9/16 = 0.75. The collider and
		// the finger tolerance scale by the same factor.
		float ratio = 4.0f / 3.0f * Screen.width / Screen.height;
		scaleFactor = Camera.main.orthographicSize / 7.0f * ratio;

		// The touch collider grows with the screen factor so the touchable area keeps covering the
		// letter.
		BoxCollider colid = gameObject.GetComponent<BoxCollider>();
		colid.size = new Vector3 (20f * scaleFactor, 20f * scaleFactor, 9f);
		// Attaches a TutoWrite component wired back to this area and to the hand object.
		TutoWrite kl = gameObject.AddComponent<TutoWrite>();
		kl.m_KLAD = this;
		kl.m_Hand = m_HandTuto;
	}

	/// <summary>
	/// Picks the point reached after TimeInStroke seconds and clamps it to the stroke's last point.
	/// Example: 0.5 s gives round(0.5·60) = 30; in a 20-point stroke that clamps to 19 and returns
	/// false. It also drops a trail particle on every call, so one point can collect several
	/// particles.
	/// </summary>
	private bool UpdateTutor_Stroke(int NumInLStroke, float TimeInStroke) {
		int NbPnt = m_CurrentLetter.GetNbSplinePntInStroke(NumInLStroke);
		int Num = Mathf.RoundToInt(TimeInStroke*m_Tutor_Speed);
		if(Num >= NbPnt) {
			Num = NbPnt-1;
		}
		GOTutorHead.transform.localPosition = PntInfoToWorld(m_CurrentLetter.GetSplinePntInStroke(NumInLStroke, Num));

		Vector3 NouveauPnt = PntInfoToWorld(m_CurrentLetter.GetSplinePntInStroke(NumInLStroke, Num));
		Color col = m_CurrentLetter.GetStrokeColor (NumInLStroke);
		AddParticleTutorTrail(NouveauPnt, col);
		GOTutorHead.GetComponent<ParticleSystem>().startColor = col;
		GOSubTutorHead.GetComponent<ParticleSystem>().startColor = col;
		return Num < NbPnt-1;
	}

	private bool UpdateTutor() {
		float DeltaTime = Time.time-m_Tutor_TimeStartStroke;
		// Skips the frame in which the stroke timer was just reset, so no point is sampled at time
		// zero.
		if(DeltaTime == 0.0f) {
			return true;
		}
		if(m_Tutor_BetweenStroke) {
			// A 0.1 s pause separates strokes, and the stroke timer restarts when it ends so the
			// next stroke begins at its first point.
			if(DeltaTime > 0.1f) {
				m_Tutor_TimeStartStroke = Time.time;
				m_Tutor_BetweenStroke = false;
			}
		} else {
			if(!UpdateTutor_Stroke(m_Tutor_CurrentStroke, DeltaTime)) {
				ShowParticleTutor(false);
				m_Tutor_CurrentStroke++;
				if(m_Tutor_CurrentStroke >= m_CurrentLetter.GetNbStroke()) {
					return false;
				}
				
				m_Tutor_TimeStartStroke = Time.time;
				m_Tutor_BetweenStroke = true;
			} else {
				// Emission resumes 0.05 s into a stroke, so the head does not streak from the end
				// of the previous stroke to the start of this one.
				if(Time.time > m_Tutor_TimeStartStroke+0.05f) {
					ShowParticleTutor(true);
				}
			}
		}
		
		return true;
	}
	
	private void EndTutor() {
		m_AnimTutorIsFinished = true;
		ShowParticleTutor(false);
		StartFinger();
	}

	public bool IsAnimTutorFinished() {
		return m_AnimTutorIsFinished;
	}
	#endregion // Tutor

	#region Finger
	/// <summary>
	/// Called from EndTutor. It resets progress to the first spline point, and touch input from
	/// then on is handled as tracing.
	/// </summary>
	public void StartFinger() {
		Color col = Color.black;
		Vector2 P = m_CurrentLetter.GetFirstSplinePnt(ref col);
		GOFingerHead.transform.localPosition = PntInfoToWorld(P);
		GOFingerHead.SetActive(true);
		AddParticleFingerTrail(PntInfoToWorld(P), col);
		
		m_State = State.Finger;
		m_Finger_CurrentPoint = 0;
		m_TimeStart = Time.time;
		ShowParticleFinger(false);
		ClearParticleFinger ();
	}

	private void UpdateFinger() {
		float DeltaTime = Time.time-m_TimeStart;
		if(DeltaTime == 0.0f) {
			return;
		}
		ShowParticleFinger(true);
	}

	/// <summary>
	/// Advances the target point as long as the touch segment passes within tolerance of it, so one
	/// segment can consume several consecutive points. The head moves to the new target and a trail
	/// particle is left there. Returns false once the target is the letter's last point, which ends
	/// tracing.
	/// </summary>
	private bool OnDragFinger(Vector3 _Where) {
		bool WillBreak = true;
		while(WillBreak) {
			WillBreak = false;
			Color col = Color.black;
			
			Vector3 PO = PntInfoToWorld(m_CurrentLetter.GetSplinePnt(m_Finger_CurrentPoint, ref col));
			// Spline points are mapped into local space, so this object's position is added to
			// compare them with world-space touch positions.
			PO += transform.position;
			float Dist = MathUtil.DistPntSegment(PO, m_LastMousePos, _Where);
			// Hit tolerance is m_DistToFinger world units scaled by the screen factor. Example:
			// 0.65 * 0.75 ≈ 0.49 on a 9:16 portrait screen.
			if(Dist < m_DistToFinger*scaleFactor) {
				WillBreak = true;
				m_Finger_CurrentPoint++;
				if(m_Finger_CurrentPoint >= m_CurrentLetter.GetNbSplinePnt()) {
					m_Finger_CurrentPoint = m_CurrentLetter.GetNbSplinePnt()-1;
				}
				PO = PntInfoToWorld(m_CurrentLetter.GetSplinePnt(m_Finger_CurrentPoint, ref col));
				PO += transform.position;
				m_TimerParticleFinger = Time.time;
				
				Vector3 NewPos = PO;
				NewPos.z = GOFingerHead.transform.position.z;
				GOFingerHead.transform.position = NewPos;
				
				Vector2 pnt = m_CurrentLetter.GetSplinePnt(m_Finger_CurrentPoint, ref col);
				GOFingerHead.GetComponent<ParticleSystem> ().startColor = col;
				Vector3 P = PntInfoToWorld(pnt);
				AddParticleFingerTrail(P, col);
				
				if(m_Finger_CurrentPoint >= m_CurrentLetter.GetNbSplinePnt()-1) {
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Ends tracing, then records the drawn number in the current slot's HasDrawnNumber array. The
	/// value is clamped to the array length and used one-based. Example: a value of 3 increments
	/// slot 2, and the default int.MaxValue clamps to the last slot.
	/// </summary>
	private void EndFinger() {
		ShowParticleFinger(false);

		StartExplosion();

		// Increase the knowledge
		KnowledgeArrayI HasDrawnNumber = (KnowledgeArrayI)(GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GetKnowledge ("HasDrawnNumber"));
		int val = m_Value;


		if (val > HasDrawnNumber.GetLength ()) {
			val = HasDrawnNumber.GetLength ();
		}

		HasDrawnNumber.Increase (val - 1, 1);
	}
	#endregion // Finger

	#region Explosion
	/// <summary>
	/// True once tracing is over, including the Empty state before StartTutor or after the end
	/// sequence.
	/// </summary>
	public bool PlayerHasFinishedDrawing() {
		return (m_State == State.Explosion) || (m_State == State.Empty);
	}

	/// <summary>
	/// Queues one series: a cheer sound, then the spoken number when one was set, then the trail
	/// explosion sequence. UpdateExplosion keeps the state until the action manager has drained.
	/// </summary>
	private void StartExplosion() {
		m_TimeStart = Time.time;
		m_State = State.Explosion;

		ActionSerie Serie = new ActionSerie ();
		Serie.AddAction (new ActionPlaySound ("Sound/NOOM_REACTION_YEAH_02", 1.0f, 0.0f));

		ActionDelegate SoundAction = new ActionDelegate ();
		SoundAction.StartActionEvent += delegate() {
			if(m_Value != int.MaxValue) {
				NbrSoundMgr.PlayNumber(m_Value, NbrSoundMgr.Option.WIN);
			}
		};
		Serie.AddAction (SoundAction);
		Serie.AddAction(ComputEndAction());
		m_ActMgr.Add (Serie);
	}

	private bool UpdateExplosion() {
		return (m_ActMgr.GetNbAction () > 0);
	}

	private void EndExplosion() {
		ShowParticleExplosion(false);

		m_TimeStart = Time.time;
		m_State = State.Empty;
	}

	/// <summary>
	/// Builds the end sequence: a 0.5 s wait, then at the same moment each finger trail particle is
	/// destroyed with its paired tutor particle and replaced by a self-destroying explosion copy,
	/// then a 0.3 s wait. The tutor head is hidden right away, when the sequence is built rather
	/// than when it plays.
	/// </summary>
	private ActionBase ComputEndAction() {
		ActionSerie Serie = new ActionSerie ();
		GOTutorHead.SetActive (false);
		Serie.AddAction(new ActionWait(0.5f));
		ActionParallel PA = new ActionParallel ();
		for(int i=0;i<m_LGOFingerTrail.Count;i++) {
			GameObject GoFT = m_LGOFingerTrail[i];
			// Tutor trails are paired by index; when there are fewer tutor than finger particles,
			// the extra finger particles reuse the last tutor particle.
			GameObject GoTT = m_LGOTutorTrail[Mathf.Min(m_LGOTutorTrail.Count - 1, i)];
			ActionDelegate AD = new ActionDelegate();
			AD.StartActionEvent += delegate {
				Vector3 Pos = GoFT.transform.position;
				if(GoFT != null) {
					Destroy(GoFT);
				}
				if(GoTT != null) {
					Destroy(GoTT);
				}
				GameObject GoE = (GameObject)Instantiate(GOExplosion);
				GoE.transform.position = Pos;
				GoE.GetComponent<ParticleSystem>().startColor = m_Color;
				GoE.SetActive(true);
				GoE.GetComponent<TimedAutodestroy>().enabled = true;
			};
			PA.AddAction(AD);
		}		
		Serie.AddAction (PA);

		Serie.AddAction(new ActionWait(0.3f));

		return Serie;
	}
	#endregion // Explosion
	#endregion // Methods
}
