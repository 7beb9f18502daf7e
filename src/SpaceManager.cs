/*
 * Controls a vertical graduated scale. Each frame it applies the pending zoom request and
 * arrow-key scrolling, clamps both, and places the main camera. It also keeps numbered text labels
 * for the visible band, stored in index under their value. ActiveGoodPart derives that band and a
 * label spacing from the zoom. SetPortionState then destroys labels that are out of band or off
 * the spacing before creating the missing ones. SubTextScript, SpacePointDisplayer and
 * SubSpaceManager read the zoom value.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class SpaceManager : MonoBehaviour {
	#region singleton	
	public static SpaceManager Instance = null;

	void Start () {
		Instance = this;
		InitTxt();
		
		Application.targetFrameRate = 60;
		
		
		float coeff = 1;
		MinScale = 6;
		// Rederives the limits from the inspector values. With MinScroll 0 and MaxScroll 100,
		// MaxScale becomes 50, MaxScroll stays 100 and MinScroll stays 0. MaxScale must be
		// computed before MaxScroll is overwritten.
		MaxScale = (coeff *(MaxScroll-MinScroll)/2f);
		MaxScroll = (coeff*(MaxScroll-MinScroll));
		MinScroll = (coeff * MinScroll);
	}
	#endregion
	

	
	//data		
	public float m_ZoomCoeff = 0;//[6-100 *100]
	public float m_ZoomCenter = 0; // [0-53 *100]
	public bool m_AllowNegative = false;
	
	/// <summary>
	/// Zoom change set by the input scripts, where a negative value zooms in. Update adds it every
	/// frame and clamps the result to [MinScale, MaxScale], but leaves clearing it to the input
	/// side.
	/// </summary>
	public float m_AskedZoomCoeff = 0;

	public float MinScale;
	public float MaxScale;
	public float MaxScroll;
	public float MinScroll;
	
	public float min;
	public float max;
	public float range;
	
	public List<GameObject> m_TextGO = new List<GameObject>();
	public List<bool> m_LState = new List<bool>();

	
	void Update () {
		ActiveGoodPart();
		/* MANAGE ZOOM */
		if (m_AskedZoomCoeff < 0)
		{
			if (m_ZoomCoeff + m_AskedZoomCoeff > MinScale)
				m_ZoomCoeff += m_AskedZoomCoeff;
			else m_ZoomCoeff = MinScale;
		}
		if (m_AskedZoomCoeff > 0)
		{
			if (m_ZoomCoeff + m_AskedZoomCoeff < MaxScale)
				m_ZoomCoeff += m_AskedZoomCoeff;
			else m_ZoomCoeff = MaxScale;
		}
		
		Vector3 vMouseFromCenter = Vector3.zero;
		float vDown = 0;
		vMouseFromCenter = Camera.main.ScreenToViewportPoint(Input.mousePosition); //up = 1 , center = 0 , bottom = -1
		vMouseFromCenter -= new Vector3(0.5f,0.5f,0);
		// While zooming and not pinned at a limit, scrolls by the pointer's vertical offset from
		// the viewport centre times the request, so the area under the pointer stays roughly in
		// place.
		if (m_AskedZoomCoeff != 0 && m_ZoomCoeff != MinScale && m_ZoomCoeff != MaxScale)
		{
			vDown -= vMouseFromCenter.y * m_AskedZoomCoeff; //scroll with zoom alternativly to keep cam relatif to focus
		}
		
		/* MANAGE SCROLL */
		vDown += (Input.GetKey(KeyCode.UpArrow)? 1 : 0);
		vDown -= (Input.GetKey(KeyCode.DownArrow)? 1 : 0);
		if (m_ZoomCenter + vDown > MinScroll)
			m_ZoomCenter += vDown;
		else m_ZoomCenter = MinScroll;
		
		if (m_ZoomCenter > MaxScroll)
			m_ZoomCenter = MaxScroll;
		
		// Keeps the centre at least m_ZoomCoeff away from each scroll limit, which with an
		// orthographic size of m_ZoomCoeff+1 keeps the view on the scale.
		if (m_ZoomCenter < MinScroll + m_ZoomCoeff)
			m_ZoomCenter = MinScroll + m_ZoomCoeff;
		if (m_ZoomCenter > MaxScroll - m_ZoomCoeff)
			m_ZoomCenter = MaxScroll - m_ZoomCoeff;
		
		/* CALC */
		
		Camera.main.orthographicSize = m_ZoomCoeff+1;
		Camera.main.transform.position = new Vector3(0,m_ZoomCenter-1,-100);
		
		
		// Shared label sizing factor: 0 at the minimum zoom of 6, and 1 at zoom 106.
		SubTextScript.coeff = (m_ZoomCoeff-6) / 100f;
	}
	public int spaceUnit = 1;
	public MultiTouchMgr2 m_TouchMgr = new MultiTouchMgr2();
	public int m_LastStep = 1;
	public int m_Step = 1;
	
	public void ActiveGoodPart() {
		
		range = Camera.main.orthographicSize*2 / spaceUnit; 
		min = (Camera.main.transform.position.y - Camera.main.orthographicSize) / spaceUnit;
		max = min + range;
		
		float nstep = 1;
		
		float zoom = m_ZoomCoeff;
		
		nstep = 1; 
		// Label spacing grows tenfold each time the zoom passes five times a power of ten: zoom 60
		// gives 10, and zoom 600 gives 100.
		if (zoom > 50)
		{
			nstep = 10;
		}
		
		if (zoom > 500)
		{
			nstep = 100;
		}
		
		if (zoom > 5000)
		{
			nstep = 1000;
		}
		if (zoom > 50000)
		{
			nstep = 10000;
		}
		if (zoom > 500000)
		{
			nstep = 100000;
		}
		
		if (zoom > 5000000)
		{
			nstep = 1000000;
		}
		if (zoom > 50000000)
		{
			nstep = 10000000;
		}
		if (zoom > 500000000)
		{
			nstep = 100000000;
		}
		
		if (zoom > 5000000000)
		{
			nstep = 1000000000;
		}
		
		if (zoom > 50000000000)
		{
			nstep = 10000000000;
		}
		
		if (zoom > 500000000000)
		{
			nstep = 100000000000;
		}
		
		if (zoom > 5000000000000)
		{
			nstep = 1000000000000;
		}
    
		if (zoom > 50000000000000)
		{
			nstep = 10000000000000;
		}
		
		// Pads the visible band by ten units on each side, then clamps it to the scroll limits.
		int iMin = (int)(Mathf.FloorToInt(min-10));
		int iMax = (int)(Mathf.CeilToInt(max+10));
		
		iMin = (int)Mathf.Max(iMin, MinScroll);
		iMax = (int)Mathf.Min(iMax, MaxScroll);
		
		// remove old not needed textes Add new one 
		SetPortionState(iMin , iMax, (int) nstep);
	}
	
	public IEnumerable<KeyValuePair<int, GameObject>> getNeededToBeRemoved(int _min, int _max, int modulo)
	{
		// Picks labels outside the band or whose key is not a multiple of the spacing. ToArray
		// snapshots them so that del can remove entries from index while iterating.
		var itemsToRemove = index.Where(f=>   (f.Key < _min || f.Key > _max) || f.Key % modulo != 0).ToArray();
		return itemsToRemove;
	}
	
	public void del(IEnumerable<KeyValuePair<int, GameObject>> itemsToRemove)
	{
		foreach (var item in itemsToRemove)
		{
			GameObject.Destroy(item.Value);
			index.Remove(item.Key);
		}
	}
	
	public void add(int _min, int _max, int modulo)
	{
		// Rounds the start toward zero to a multiple of modulo. For example, min 23 and max 35
		// with modulo 10 creates 20 and 30, and max itself is excluded.
		_min -= _min%modulo;
		for (int i = (int)(_min) ; i < (int)(_max) ; i+= modulo)
		{
			if ( ! index.ContainsKey(i))
			{
				CreateTXT(i);
			}
			
		}
	}
	
	
	/// <summary>
	/// The field nstep is not changed in this class, so CreateTXT uses i directly as the label's
	/// value, key and height.
	/// </summary>
	private int nstep = 1;
	
	/*** Fonction de gestion d'apparition disparition de texte ***/
	
	public void SetPortionState(int _min, int _max, int modulo)
	{
		var itemsToRemove = getNeededToBeRemoved(_min, _max, modulo);
		del(itemsToRemove);
		add(_min, _max, modulo);
	}
	public Dictionary<int, GameObject> index = new Dictionary<int, GameObject>();
	
	/*** Creation de texte dans chaque temps pour le ;moment que j'ecris test ***/
	
	private UnityEngine.GameObject prefab_txt;
	
	
	public void InitTxt() {
		prefab_txt = ((GameObject)Resources.Load("Zoom/Sub_Text"));
		
		Transform t = transform.FindChild("SpaceText");   
		
		GraduationPositionner gp = t.gameObject.AddComponent<GraduationPositionner>();
		gp.m_Cam = Camera.main;
		gp.m_ViewportPosition = new Vector3(0.38f,0,0); //location
	}
	
	public void CreateTXT(int i) {
		
		int coeff = spaceUnit*nstep;
		Transform t = transform.FindChild("SpaceText");   
		
		int text = i * nstep;
		
		GameObject tmp = ((GameObject)(UnityEngine.Object.Instantiate(prefab_txt, Vector3.zero, Quaternion.identity)));
		tmp.GetComponent<TextMesh>().text = text.ToString(); // value displaye
		tmp.GetComponent<SubTextScript>().Init(text); //value of the text 
		tmp.transform.parent = t;
		
		// Places the label at height i*spaceUnit*nstep under SpaceText and stores it under its
		// displayed value. A duplicate value only logs, and that object is not added to index.
		tmp.transform.localPosition = new Vector3 (0,i * coeff, 125);  //position
		
		if ( ! index.ContainsKey(text))
		{
			index [text] = tmp;
		}
		else
		{
			Debug.Log("Error "+text+" aldready exist");
		}
	}
}
