/*
 * Builds and drives one puzzle slot in a Unity scene. Init and SetValue size the frame parts,
 * text, rod sprite, circle, particle and collider from m_Value and m_DisplayType. Callers then use
 * NumFit, ContainPoint and GetDistance to test items against the slot, and Link or UnLink to play
 * scale animations. Filled_LL switches the slot to its result display and raises the filled
 * events. The field m_Particle is swapped by SetParticle and destroyed by Filled_LL, and the start
 * scales captured in Start are the base that both animations multiply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VALROVIA.Geometry;

public class PuzzlePiece : MonoBehaviour
{
    /// <summary>
    /// Selects which visuals ComputeRender shows and which collider shape ComputeCollider builds.
    /// </summary>
    public enum DisplayType
    {
        None,
        Value,
        ValueColor,
        Face,
        Area,
        PtValue,
        /// <summary>
        /// ComputeRender turns this into Value before it checks any branch.
        /// </summary>
        Fish, // Case for spawning fish
        PtFace
    }

    [SerializeField]
    protected int m_Value;

    [SerializeField]
    private DisplayType m_DisplayType = DisplayType.None;

    [SerializeField]
    protected GameObject m_Up;

    [SerializeField]
    protected GameObject m_Mid1;

    [SerializeField]
    protected GameObject m_Mid2;

    [SerializeField]
    protected GameObject m_Circle;

    [SerializeField]
    protected GameObject m_Down;

    [SerializeField]
    protected BoxCollider m_Collider;

    [SerializeField]
    protected Material m_MidMat;

    [SerializeField]
    protected ParticleSystem m_Particle;

    [SerializeField]
    protected GameObject m_GoParticle;

    [SerializeField]
    protected ValueDisplayer m_ResultDisplay;

    [SerializeField]
    protected TextMesh m_TextValue;

    [SerializeField]
    protected RodSprite m_RodSprt;

    [SerializeField]
    protected List<Color> m_NumsColor;

    [SerializeField]
    protected TouchableRetention m_TchRet;
    
    /// <summary>
    /// Only set by Filled_LL and never cleared here, so once a slot is filled it stays filled.
    /// </summary>
    private bool m_IsFilled;

    /// <summary>
    /// Runs the Link and UnLink animations; each of those methods clears it before adding, so only
    /// the newest animation stays queued.
    /// </summary>
    private ActionMgr m_ActMgr = new ActionMgr();
    private BT_Generic_Item m_CurrentBloc;

    public System.Action m_FilledEvent; // Old, event with no param
    public System.Action<PuzzlePiece> m_FilledEventTyped; // New, event with the puzzleObject into the param

    // Variables for animating
    Vector3 m_TxtStartScl = Vector3.zero;
    Vector3 m_CircleStartScl = Vector3.zero;
    Vector3 m_RodStartScl = Vector3.zero;

    //------ Disappear management

    private bool m_EatRemoved = false;

    /// <summary>
    /// Change display type
    /// </summary>
    /// <param name="_type">Type of display</param>
    public void SetDisplayType(DisplayType _type)
    {
        m_DisplayType = _type;
    }

    /// <summary>
    /// Get the type of Display
    /// </summary>
    /// <returns>return the type of Display</returns>
    public DisplayType GetDisplayType()
    {
        return m_DisplayType;
    }

    /// <summary>
    /// Check if the piece is filled or not
    /// </summary>
    /// <returns> True if the piece is filled </returns>
    public bool IsFilled
    {
        get { return m_IsFilled; }
    }


    /// <summary>
    /// Return the value of the piece
    /// </summary>
    public int Value
    {
        get { return m_Value; }
    }

    /// <summary>
    /// Init runs before the start scales are read, so m_TxtStartScl holds the 0.125 scale that
    /// ComputeRender gives value text.
    /// </summary>
    void Start()
    {
        m_ActMgr.Start();
        Init();
        
        // True here only if Filled was called before Start, because m_IsFilled is not serialized;
        // it then redoes the filled visuals without raising events.
        if (IsFilled)
        {
            Filled_LL(false, false);
        }
        
        m_TxtStartScl = m_TextValue.transform.localScale;
        m_RodStartScl = m_RodSprt.transform.localScale;
        m_CircleStartScl = m_Circle.transform.localScale;
    }

    /// <summary>
    /// Each frame side gets its own copy of m_MidMat, so the texture scale set in ComputeRender
    /// does not change the shared asset or the other side.
    /// </summary>
    protected virtual void Init()
    {
        m_Mid1.GetComponent<Renderer>().material = (Material)Instantiate(m_MidMat);
        m_Mid1.GetComponent<Renderer>().enabled = true;
        m_Mid2.GetComponent<Renderer>().material = (Material)Instantiate(m_MidMat);
        m_Mid2.GetComponent<Renderer>().enabled = true;

        ComputeRender(m_Value);
        ComputeCollider(m_Value);
    }

    /// <summary>
    /// Lays out a frame _Value units tall centred on the pivot, with caps at ±(_Value/2) and sides
    /// at x = ±0.5, then shows the parts that suit the display type. For example, _Value 3 puts
    /// m_Up at y 1.5, m_Down at y -1.5 and stretches both sides to height 3.
    /// </summary>
    private void ComputeRender(int _Value)
    {
		if (m_DisplayType == DisplayType.Fish)
		{
			m_DisplayType = DisplayType.Value;
		}
        ShowBase(true);

		float _UpDownValueFull = (float)(_Value);

        float _MidScale = _Value;

        // Converts a line width in screen pixels into world units, so the frame keeps a constant
        // on-screen thickness.
        float _ScreenHeight = Screen.height;
        float _OrthoHeight = (Camera.main.orthographicSize) * 2;
        
        float _WReference = 768.0f;
        float _ZReference = Camera.main.orthographicSize / 15.0f;
        float _NewWidth = Screen.width;
        float _FactorWidth = _NewWidth / _WReference;
        // On a 768-pixel-wide screen with orthographic size 15, the factor and reference are both
        // 1, giving 3 pixels. At 1024 pixels high that becomes 30/1024*3 ≈ 0.088 world units of
        // thickness. The value never drops below 1 pixel.
        int _MinOffsetPixel = Mathf.Max(1, (int)((3 * _FactorWidth / _ZReference)));
        float _OffsetX = (_OrthoHeight / _ScreenHeight) * _MinOffsetPixel;

        m_Up.transform.localPosition = new Vector3(0, (_Value - 1) * 0.5f + 0.5f, 0);
        m_Down.transform.localPosition = new Vector3(0, -(_Value - 1) * 0.5f - 0.5f, 0);
        m_Up.transform.localScale = new Vector3(1, _OffsetX, 1);
        m_Down.transform.localScale = new Vector3(1, _OffsetX, 1);

        m_Mid1.transform.localPosition = new Vector3(-0.5f, 0f, 0);
        m_Mid1.transform.localScale = new Vector3(_OffsetX, _MidScale, 1);
        m_Mid2.transform.localPosition = new Vector3(0.5f, 0f, 0);
        m_Mid2.transform.localScale = new Vector3(_OffsetX, _MidScale, 1);
        if (Application.isPlaying)
        {
            // The side texture tiles once per unit of height, so the pattern keeps its proportions
            // as the value grows.
            m_Mid1.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1, _UpDownValueFull);
            m_Mid2.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1, _UpDownValueFull);
        }
        else
        {
            m_Mid1.GetComponent<Renderer>().enabled = false;
            m_Mid2.GetComponent<Renderer>().enabled = false;
        }
        
        // Text and rod start hidden, and only the matching branch below turns one of them back on.
        m_TextValue.GetComponent<Renderer>().enabled = false;
        m_RodSprt.gameObject.SetActive(false);
        
        if (m_DisplayType == DisplayType.PtValue
            || m_DisplayType == DisplayType.Value
            || m_DisplayType == DisplayType.ValueColor)
        {
            m_TextValue.GetComponent<Renderer>().enabled = true;
            m_TextValue.text = m_Value.ToString();
            m_TextValue.transform.localScale = Vector3.one*0.125f;
			m_TextValue.transform.rotation = Quaternion.identity;
            
            // Index (value+9)%10 maps value 1 to colour 0 and value 10 to colour 9, so m_NumsColor
            // needs ten entries.
            m_TextValue.color = (m_DisplayType == DisplayType.ValueColor) ? m_NumsColor[(m_Value+9) % 10] : Color.black;

            m_Circle.SetActive(true);
            
            // Value and ValueColor show only the number and circle; PtValue keeps the frame
            // visible behind the text.
            if (m_DisplayType != DisplayType.PtValue)
            {
                ShowBase(false);
            }
            else
            {
                Color _col = m_TextValue.color;
                _col.a = 0.5f;
                m_TextValue.color = _col;
            }
            
            // For PtValue and ValueColor the text ends fully opaque and is replaced by
            // SubTextScript.CustomizedColorText's result.
            if (m_DisplayType == DisplayType.PtValue
                || m_DisplayType == DisplayType.ValueColor)
            {
                Color _col = m_TextValue.color;
                _col.a = 1.0f;
                m_TextValue.color = _col;
                m_TextValue.text = SubTextScript.CustomizedColorText(m_Value);

                m_Circle.SetActive(true);
            }
        }
        else if (m_DisplayType == DisplayType.Face
            || m_DisplayType == DisplayType.PtFace)
        {
            m_RodSprt.gameObject.SetActive(true);
            m_RodSprt.Value = m_Value;
            m_RodSprt.Alpha = 1;

            m_Circle.SetActive(true);
            
            if (m_DisplayType == DisplayType.Face)
            {
                ShowBase(false);
            }
            else
            {
                ShowBase(true);
            }
            
            // Values above 10 shift the rod sprite up half a unit, keeping its z.
            if (m_Value > 10)
            {
                float _ZpositionSprite = m_RodSprt.transform.localPosition.z;
                m_RodSprt.transform.localPosition = new Vector3(0f, 0.5f, _ZpositionSprite);
            }
        }
        else if (m_DisplayType == DisplayType.Fish)
        {
        }
        else if (m_DisplayType == DisplayType.Area)
        {
            ShowBase(false);
            m_Circle.SetActive(true);
        }

        // Any z rotation of the piece moves the text to a fixed offset.
        if (GetRotation() != 0)
        {
            float _ZpositionText = m_TextValue.transform.localPosition.z;
            m_TextValue.transform.localPosition = new Vector3(0.09f, -0.04f, _ZpositionText);
        }
        
        // Remove the circle
        if (m_DisplayType == DisplayType.None)
        {
            m_Circle.SetActive(false);
        }

        SetParticle();
    }

    /// <summary>
    /// Replaces the particle child on every render. Rod particles are stretched along y by the
    /// value to cover the slot, and fish particles keep unit scale. m_Particle is pointed at the
    /// new instance so later stop and destroy calls reach it.
    /// </summary>
    private void SetParticle()
    {
        // Destroy the old particle
        GameObjectExtension.ClearAllChild(m_GoParticle);

        // Create the new particle
        string _particlePath = string.Empty;
        if (m_DisplayType == DisplayType.None || m_DisplayType == DisplayType.PtValue)
        {
            m_GoParticle.transform.localScale = new Vector3(1, m_Value, 1);
            _particlePath = "Prefab/PuzzlePieceParticleRod";
        }
        else {
            _particlePath = "Prefab/PuzzlePieceParticleFish";
            m_GoParticle.transform.localScale = Vector3.one;
        }

        GameObject _goParticle = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>(_particlePath));
        _goParticle.transform.parent = m_GoParticle.transform;
        _goParticle.transform.localPosition = Vector3.zero;
        _goParticle.transform.localScale = Vector3.one;
        m_Particle = _goParticle.GetComponent<ParticleSystem>();
    }

	/// <summary>
	/// None, PtValue and PtFace take the full frame height for hit tests; every other type uses a
	/// 1x1 square. The depth of 15 lets the Bound linecast cross it.
	/// </summary>
	protected virtual void ComputeCollider(int _Value)
    {
        if (m_DisplayType == DisplayType.None || m_DisplayType == DisplayType.PtValue || m_DisplayType == DisplayType.PtFace)
        {
            m_Collider.size = new Vector3(1, _Value, 15);
        }
        else
        {
            m_Collider.size = new Vector3(1, 1, 15);
        }

        // Area slots are never hit by Bound, because their collider is switched off.
        if (m_DisplayType == DisplayType.Area)
        {
            m_Collider.enabled = false;
        }
    }

    
    /// <summary>
    /// Rebuilds visuals and collider for the new value, which also replaces the particle.
    /// </summary>
    public void SetValue(int _value)
    {
        m_Value = _value;
        ComputeRender(m_Value);
        ComputeCollider(m_Value);
    }

    void DrawCross(Vector3 v)
    {
        Debug.DrawLine(v + new Vector3(-1, 0, 0), v + new Vector3(1, 0, 0));
        Debug.DrawLine(v + new Vector3(0, -1, 0), v + new Vector3(0, 1, 0));
    }

	protected virtual void Match()
    {

    }

  

    /// <summary>
    /// Set this object filled, and call the right event
    /// </summary>
    /// <param name="_filledEvent">True to call m_FilledEvent</param>
    /// <param name="_filledEventType">True to call m_FilledEventTyped</param>
    public void Filled(bool _filledEvent, bool _filledEventType)
    {
        Filled_LL(_filledEvent, _filledEventType);
    }
    
    /// <summary>
    /// Set this object filled, and call all events
    /// </summary>
    public void Filled()
    {
        Filled_LL(true, true);
    }


    /// <summary>
    /// Management of the end of the puzzle piece ... 
    /// </summary>
    public void Filled_LL(bool _filledEvent=true, bool _filledEventType = true)
    {
        ShowBase(false);
        m_TextValue.GetComponent<Renderer>().enabled = false;
        m_RodSprt.gameObject.SetActive(false);

        if(m_ResultDisplay != null)
		{
			m_ResultDisplay.gameObject.SetActive(true);
			m_ResultDisplay.SetValue(m_Value);
        }

        m_IsFilled = true;
        m_Collider.enabled = false;
        
        if (_filledEvent && m_FilledEvent != null)
        {
            m_FilledEvent();
        }

        if (_filledEventType && m_FilledEventTyped != null)
        {
            m_FilledEventTyped(this);
        }

        if (m_Particle!=null)
        {
            ParticleStop();
            Destroy(m_Particle.gameObject);
            m_Particle = null;
        }

        m_Circle.SetActive(false);
    }

    /// <summary>
    /// Starts only if a particle exists and is not already playing, so repeated calls do not
    /// restart it.
    /// </summary>
    public void PlayParticle()
    {
        if (m_Particle!=null && !m_Particle.isPlaying)
        {
            m_Particle.Play();
        }
    }

    public void ParticleStop()
    {
        if (m_Particle!=null)
        {
            m_Particle.Stop();
            m_Particle.Clear();
        }
    }


    /// <summary>
    /// Show or hide the textures of base
    /// </summary>
    private void ShowBase(bool _value)
    {
        m_Up.SetActive(_value);
        m_Mid1.SetActive(_value);
        m_Mid2.SetActive(_value);
        m_Down.SetActive(_value);
    }


    /// <summary>
    /// Change alpha Value of base
    /// </summary>
    private void StBaseAlpha(float _value)
    {
        Color _colUp = m_Up.GetComponent<Renderer>().material.GetColor("_TintColor");
        _colUp.a = _value;
        m_Up.GetComponent<Renderer>().material.SetColor("_TintColor", _colUp);

        Color _colM1 = m_Mid1.GetComponent<Renderer>().material.GetColor("_TintColor");
        _colM1.a = _value;
        m_Mid1.GetComponent<Renderer>().material.SetColor("_TintColor", _colM1);

        Color _colM2 = m_Mid2.GetComponent<Renderer>().material.GetColor("_TintColor");
        _colM2.a = _value;
        m_Mid2.GetComponent<Renderer>().material.SetColor("_TintColor", _colM2);

        Color _colD = m_Down.GetComponent<Renderer>().material.GetColor("_TintColor");
        _colD.a = _value;
        m_Down.GetComponent<Renderer>().material.SetColor("_TintColor", _colD);
    }

    /// <summary>
    /// Return true if _Itm fits the puzzlepiece
    /// </summary>
    public bool NumFit(BT_Generic_Item _itm)
    {
        bool _value = false;

        Vector3 _pos = _itm.transform.position;

        _value = Bound(_pos);

        return _value;
    }

    /// <summary>
    /// Return true if the point is bound
    /// </summary>
    private bool Bound(Vector3 _Pos)
    {
        bool _value = false;

        RaycastHit hit;
        Vector3 _ptSecond = _Pos;
        _ptSecond.z = Camera.main.transform.position.z;

        Vector3 _ptReference = _Pos;
        _ptReference.z = this.transform.position.z;

        int layerMask = 1 << LayerMask.NameToLayer("Puzzle");

        if (Physics.Linecast(_ptSecond, _ptReference, out hit, layerMask) && hit.collider == m_Collider)
        {
           _value = true;
        }

        return _value;
    }



    /// <summary>
    /// Return true if the point is contain
    /// </summary>
    public virtual bool ContainPoint(Vector3 _pt)
    {
        OBB2D _OBB = GetOBB(1f);
        return _OBB.ContainPnt(_pt); 
    }


    public float GetRotation()
    {
        return this.transform.rotation.eulerAngles.z;
    }

    public virtual float GetDistance(Vector3 _pnt)
    {
        OBB2D _OBB = GetOBB(1f); 
        return _OBB.GetDstFromPoint(_pnt);
    }

    /// <summary>
    /// Builds a 2D box from the collider's local size, which ignores transform scale, centred at
    /// the world x,y and turned by the z angle in radians. The default factor 1.2 widens it by 20%,
    /// so a 1x3 collider gives 1.2x3.6.
    /// </summary>
    public virtual OBB2D GetOBB(float _factor = 1.2f)
    { 
        Vector2 _center = new Vector2(this.transform.position.x, this.transform.position.y);

        float _width = ((BoxCollider)GetComponent<Collider>()).size.x;
        float _height = ((BoxCollider)GetComponent<Collider>()).size.y;


        float _angle = this.transform.rotation.eulerAngles.z * Mathf.PI / 180;

        OBB2D _OBB = new OBB2D(_center, _width * _factor, _height *_factor, _angle);

        return _OBB;
    }


    /// <summary>
    /// Only runs when the circle is visible. It replaces any running animation with three parallel
    /// BounceEaseOut interpolations, each multiplying the start scale captured in Start by values
    /// between 1 and 2.
    /// </summary>
    public virtual void Link()
    {
        if (m_Circle.activeInHierarchy)
        {
            m_ActMgr.Clear();

            ActionSerie _ActScl = new ActionSerie();

            ActionParallel _LstAct = new ActionParallel();
            ActionInterpolate ActSclC = new ActionInterpolate(InterpolateFct.Equations.BounceEaseOut, 1.0f, 2.0f, .25f);
            ActSclC.m_UpdateValue += () => { m_Circle.transform.localScale     = m_CircleStartScl * ActSclC.GetValue(); };

            ActionInterpolate ActSclT = new ActionInterpolate(InterpolateFct.Equations.BounceEaseOut, 1.0f, 2.0f, .25f);
            ActSclT.m_UpdateValue += () => { m_TextValue.transform.localScale   = m_TxtStartScl * ActSclT.GetValue(); };

            ActionInterpolate ActSclR = new ActionInterpolate(InterpolateFct.Equations.BounceEaseOut, 1.0f, 2.0f, .25f);
            ActSclR.m_UpdateValue += () => { m_RodSprt.transform.localScale    = m_RodStartScl * ActSclR.GetValue(); };
            
            _LstAct.AddAction(ActSclC);
            _LstAct.AddAction(ActSclR);
            _LstAct.AddAction(ActSclT);

            _ActScl.AddAction(_LstAct);
            m_ActMgr.Add(_ActScl);
        }
    }

    /// <summary>
    /// Same animation with the value arguments reversed and a longer duration, taking circle, text
    /// and rod back toward their start scales.
    /// </summary>
    public virtual void UnLink()
    {
        if (m_Circle.activeInHierarchy)
        {
            ActionSerie _ActScl = new ActionSerie();
            ActionParallel _LstAct = new ActionParallel();
            
            m_ActMgr.Clear();

            ActionInterpolate ActSclC = new ActionInterpolate(InterpolateFct.Equations.BounceEaseOut, 2.0f, 1.0f, .5f);
            ActSclC.m_UpdateValue += () => { m_Circle.transform.localScale    = m_CircleStartScl * ActSclC.GetValue(); };

            ActionInterpolate ActSclT = new ActionInterpolate(InterpolateFct.Equations.BounceEaseOut, 2.0f, 1.0f, .5f);
            ActSclT.m_UpdateValue += () => { m_TextValue.transform.localScale   = m_TxtStartScl * ActSclT.GetValue(); };

            ActionInterpolate ActSclR = new ActionInterpolate(InterpolateFct.Equations.BounceEaseOut, 2.0f, 1.0f, .5f);
            ActSclR.m_UpdateValue += () => { m_RodSprt.transform.localScale    = m_RodStartScl * ActSclR.GetValue(); };
            
            _LstAct.AddAction(ActSclC);
            _LstAct.AddAction(ActSclR);
            _LstAct.AddAction(ActSclT);

            _ActScl.AddAction(_LstAct);
            m_ActMgr.Add(_ActScl);
        }
    }

   

    ActionBase m_ActLink;
    ActionBase m_ActUnLink;
}
