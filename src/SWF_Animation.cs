using UnityEngine;
using System.Collections.Generic;

public class SWF_Animation: LWFObject {
	/// <summary>
	/// is this ball being held ?
	/// </summary>
	public bool ishold = false;
	public bool isOpeningMouth = false;
	public bool isAppearing = false;
	public bool isHead = false;
	
	/// <summary>
	/// Frame ranges for the animations; subclasses look them up by index, so the order in which
	/// they are added matters.
	/// </summary>
	public List<AnimData> m_LAnim = new List<AnimData>();
	/// <summary>
	/// When false the LWF movie is not advanced, which keeps it on its frame.
	/// </summary>
	public bool UpdatePlugin = true;
	
	public class AnimData
	{
		public int Start = 0;
		public int End = 0;
		public string Name = "";
		public AnimData(int _start, int _end, string _name)
		{
			Start = _start;
			End = _end;
			Name = _name;
		}
	}
	
	/// <summary>
	/// Gets the <c>AnimData</c>.<c>Name</c> if current frame of the animation is contained
	/// </summary>
	public string GetCurrentAnim()
	{
		int _cframe = lwf.rootMovie.currentFrame;
		for(int i=0; i<m_LAnim.Count; i++)
		{
			// Start is included and End is left out; a range with Start equal to End never
			// matches.
			if(_cframe >= m_LAnim[i].Start && _cframe < m_LAnim[i].End)
			{
				return m_LAnim[i].Name;
			}
		}
		// Returned when the frame falls in no range.
		return "EMPTY";
	}
	
	public override void Update ()
	{
		if (UpdatePlugin) base.Update();
	}
}
