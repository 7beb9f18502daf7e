/*
 * Shows a target construction map as a textured picture and checks it every frame: each opaque
 * pixel maps to a half-unit cell from this object's position, is tested with the stone manager's
 * PositionIsFree and recoloured by the result, and the Win object is enabled once no cell reports
 * free.
 */
using UnityEngine;

public class ConstructionLoader : MonoBehaviour {

	public Texture2D m_Map;
	public GameObject m_Picture;

	// Use this for initialization
	void Start () {
		m_Picture = transform.FindChild( "Ground" ).FindChild( "Picture" ).gameObject;

		m_Picture.GetComponent<Renderer>().material = new Material( Shader.Find( "Allalor/Incrustation2" ) );
		m_Picture.GetComponent<Renderer>().material.mainTexture = m_Map;
        // Picture scaled to half the texture size and offset by a quarter, matching the half-unit
        // cells; an 8x4 map gives scale 4x2 at local (2,1).
        m_Picture.transform.localScale		 = new Vector3( m_Map.width/2.0f , m_Map.height/2.0f , 0.0f );
		m_Picture.transform.localPosition	 = new Vector3( m_Map.width/4.0f , m_Map.height/4.0f , -11.0f );
	}

	public bool IsPositionFilledByStone( Vector3 p )
	{
		// Tests the cell's center, a quarter unit in.
		return NumSceneDirectoryServices.m_Instance.m_StoneMgr.PositionIsFree( p+new Vector3( 0.25f , 0.25f , 0.0f ), 1, false, null );
	}

	public bool IsConstructionDone()
	{
		bool ret = false;
		for( int x=0; x<m_Map.width; ++x )
		{
			for( int y=0; y<m_Map.height; ++y )
			{
				Color c = m_Map.GetPixel( x , y );
				Vector3 p = transform.position;
				p += new Vector3( ((float)x)/2.0f , ((float)y)/2.0f , 0.0f );
				if( c.a != 0.0f )
				{
					// A cell reported free sets ret, which makes the result false.
					if( IsPositionFilledByStone( p ) )
					{
						m_Map.SetPixel( x , y , new Color( 1 , 1 , 1 , 0.101960786f ) );
						ret = true;
					}else{
						m_Map.SetPixel( x , y , new Color( 1 , 1 , 0.3764706f , 0.28235295f ) );
					}
				}
			}
		}

		// Apply uploads the SetPixel changes; this runs every frame.
		m_Map.Apply();
		if( ret )
			return false;
		return true;
	}

	void Update( )
	{
		if( IsConstructionDone() )
		{
			if( GameObject.Find( "Win" ) != null )
			{
                GameObject.Find( "Win").GetComponent<Renderer>().enabled = true;
                GameObject.Find( "Win").GetComponent<Collider>().enabled = true;
			}
		}
	}
}
