/*
 * Loads through LWFObject.Load in Start using the game object's name: an object named Hero loads
 * 'Hero.swf/Hero' with 'Hero.swf/' as its base path.
 */
using UnityEngine;
using System.Collections.Generic;

public class SWFTest:LWFObject {
			
	public int num;
	public bool ishold = false;

	public class AnimData{
		public AnimData(int _start, int _end, string _name)
		{
			Start = _start; End = _end; Name = _name;
		}

		public int Start;
		public int End;
		public string Name;
	}

	public List<AnimData> m_LAnim = new List<AnimData>();

	void Start()
	{
		string _path = string.Format("{0}.swf/", name);
		string filepath = _path + name;

		Load(filepath, 	_path);	
	}

	public override void Update ()
	{
		base.Update ();
	}
}
