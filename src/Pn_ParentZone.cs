using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pn_parent zone.
/// Script principal de la zone de "privé parent"
/// 
/// Gère un transform de content pour les sous-panneaux. (de façon inactive)
/// 
/// Le résizing en mode pad est alors très simple
/// 
/// </summary>
public class Pn_ParentZone : MonoBehaviour {
	
	/// <summary>
	/// Corner tab buttons are assigned in the inspector.
	/// </summary>
	public List<BT_OngletParentCorner> m_lBT = new List<BT_OngletParentCorner>();
	
	public static Pn_ParentZone Instance = null;
	
	// Use this for initialization
	void Start () {
		
		// Only the last Pn_ParentZone to start is kept in Instance.
		Instance = this;

		// Scales x and y relative to a 4:3 screen held upright (768x1024), where the scale is 1.0;
		// on a 9:16 portrait screen it is 0.75.
		float scale = 1.3333334f * (float)Screen.width / (float)Screen.height;
		
		Vector3 newscale = transform.localScale;
		newscale.x = newscale.y = scale;
		transform.localScale = newscale;
	}
}
