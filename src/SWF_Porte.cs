/*
 * Loads the gate movie named after the object, offsets it from its parent and calls
 * ScaleForWidth(4). Each Update pins the local z of every child whose name contains 1 at -5.
 */
using UnityEngine;

/// <summary>
/// handle gate animations
/// </summary>
public class SWF_Porte : SWF_Animation
{
    public int num = 0;
    
	void Start ()
	{
		string _filename = string.Format ("{0}.swf/", name);
		
		string[] tt = _filename.Split (new char[] { '/' });
		string _filenameNoExt = tt [tt.Length - 2];
		_filenameNoExt = _filenameNoExt.Split (new char[] { '.' }) [0];
		
		
		string m_FilePath = _filename + _filenameNoExt;
		
		int m_NotBoundOffset = 3;
		
		// 140 * 5 / 2 is 350, so the offset is (-280, 350, 0.5) / 141.42, about (-1.98, 2.475,
		// 0.0035).
		Vector3 _offset = new Vector3 (-280, 140 * (m_NotBoundOffset + 2) / 2, 0.5f);
		_offset /= Mathf.Sqrt (2) * 100;
		
		Vector3 _vpos = transform.parent.position;
		transform.position = _vpos + _offset;
		
		Load (m_FilePath, _filename, "", 0, 0.001f, 0, null, null, true, false, null, null, null, null, null, null, "Particles/Alpha Blended");
		
		lwf.ScaleForWidth (4);
	}
	
	public override void Update ()
	{
		base.Update ();
		
		for(int i = 0; i < transform.childCount; i++)
		{
			if(transform.GetChild(i).name.Contains("1"))
			{
				Vector3 _p = transform.GetChild(i).localPosition;
				_p.z = -5;
				transform.GetChild(i).localPosition = _p;
			}
		}
	}
}
