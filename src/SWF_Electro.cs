/*
 * Loads the electro movie named after the object and offsets it from its parent at start. Update
 * only forwards to the base.
 */
using UnityEngine;

/// <summary>
/// handle electro animations
/// </summary>
public class SWF_Electro : SWF_Animation
{
	
    public int num = 0;
	void Start ()
	{
		string _filename = string.Format ("{0}.swf/", name);
		
		string[] tt = _filename.Split (new char[] { '/' });
		string _filenameNoExt = tt [tt.Length - 2];
		_filenameNoExt = _filenameNoExt.Split (new char[] { '.' }) [0];
		
		string m_FilePath = _filename + _filenameNoExt;
		
		int m_NotBoundOffset = 1;
		
		// 140 * 3 / 2 is 210, giving (-210, 210, 0.5) / 141.42, about (-1.485, 1.485, 0.0035).
		// Unlike SWF_Ball, the parent z is kept.
		Vector3 _offset = new Vector3 (-210, 140 * (m_NotBoundOffset + 2) / 2, 0.5f);
		_offset /= Mathf.Sqrt (2) * 100;
		
		Vector3 _vpos = transform.parent.position;
		transform.position = _vpos + _offset;
		
		Load (m_FilePath, _filename, "", 0, 0.001f, 0, null, null, true, false, null, null, null, null, null, null, "Particles/Alpha Blended");
		lwf.ScaleForWidth (3);
	}
	
	public override void Update ()
	{
		base.Update ();
	}
}
