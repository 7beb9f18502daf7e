/*
 * Keeps objects at a constant on-screen size while the main camera's orthographic size changes, by
 * scaling from the size and scale recorded in Start. CamOrthoSync can also shrink its reference
 * scale when the bounds of m_GOTOBounds stop fitting the camera view. CamOrthoSyncParticle applies
 * the same ratio to a particle system's start size.
 */
using UnityEngine;

public class CamOrthoSync : MonoBehaviour
{
	public bool m_Scale = true;
	public bool m_X = true;
	public bool m_Y = true;
	public bool m_Z = false;
    public bool m_AdapToScreen = false;
    public bool m_RecursBounds = true;
    public bool m_Colliderbounds = true;

	public float m_ForcedOri = 0f;
	float m_OrthoSizeOri = 0f;
	public Vector3 m_ScaleOri = Vector3.zero;
	public Vector3 m_ForceScaleOri = Vector3.zero;

	public GameObject m_GOTOBounds = null;

	void Start()
	{

        if (m_GOTOBounds == null)
        {
            m_GOTOBounds = this.gameObject;
        }
		// A zero m_ForceScaleOri means the object's own starting scale becomes the reference.
		if (m_ForceScaleOri == Vector3.zero) 
		{
			m_ScaleOri = transform.localScale;
		} else
		{
			m_ScaleOri = m_ForceScaleOri;
		}


        

        m_OrthoSizeOri = Camera.main.orthographicSize;

		// A nonzero m_ForcedOri replaces the camera size as the reference the ratio is taken
		// against.
		if (m_ForcedOri != 0f)
		{
			m_OrthoSizeOri = m_ForcedOri;
		}
        
	}
	
	void Update()
	{
		if (m_Scale)
			UpdateScale();
        if (m_AdapToScreen)
            AdaptToScreen();
        
	}

    void UpdateScale()
    {
        // For example, a reference size of 5 and a camera size of 10 give f = 2, so a scale of
        // (1,1,1) with m_X and m_Y set and m_Z unset becomes (2,2,1).
        float f = Camera.main.orthographicSize / m_OrthoSizeOri;

        Vector3 scale_wanted = f * m_ScaleOri;

        scale_wanted.x = m_X ? (f * m_ScaleOri.x) : m_ScaleOri.x;
        scale_wanted.y = m_Y ? (f * m_ScaleOri.y) : m_ScaleOri.y;
        scale_wanted.z = m_Z ? (f * m_ScaleOri.z) : m_ScaleOri.z;

        if (scale_wanted != transform.localScale){
        
            transform.localScale = scale_wanted;
        }
    }

    
    void AdaptToScreen()
    {
        float k = 1f;
        Bounds b =new Bounds();
        if (m_Colliderbounds)
        {
            b = GameObjectExtension.BoundsCollider(m_GOTOBounds, m_RecursBounds);
        }
        else
        {
            b = GameObjectExtension.BoundsRender(m_GOTOBounds, m_RecursBounds);

        }
    



        // k comes back by reference from the containment test. When the bounds do not fit, the
        // reference scale is multiplied by k, and if m_Scale is set, UpdateScale applies the
        // change on the next frame because it runs earlier in Update.
        bool fits = BoundsExtension.BoundsContainsBounds(CameraExtensions.OrthographicBounds(Camera.main), b, ref k, m_X, m_Y, m_Z);

        if (!fits)
        {//scale to font
            m_ScaleOri *= k;
        }



    }
   
}

public class CamOrthoSyncParticle : MonoBehaviour
{
    public float m_ForcedOri = 0f;
    float m_OrthoSizeOri = 0f;
    float m_Size1Ori = 1f;

    void Start()
    {
        m_Size1Ori = GetComponent<ParticleSystem>().startSize;

        m_OrthoSizeOri = Camera.main.orthographicSize;

        if (m_ForcedOri != 0f)
        {
            m_OrthoSizeOri = m_ForcedOri;
        }

        // Running Update once here sizes the particles before the first frame.
        Update();
    }

    void Update()
    {
        float f = Camera.main.orthographicSize / m_OrthoSizeOri;

        GetComponent<ParticleSystem>().startSize = m_Size1Ori * f;
    }
}
