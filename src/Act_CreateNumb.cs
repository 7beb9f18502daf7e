/*
 * Instantiates one numbered block prefab under the World object, choosing the prefab by value and
 * by power of ten. The constructor defers the work to StartActionEvent and drops the returned
 * block. Call Action directly to get the block.
 */
using UnityEngine;

//******************************************************************
//XXXXXXXX Act_CreateNumb    Definition XXX
//******************************************************************
public class Act_CreateNumb : ActionDelegate
{
	//------------------------------------------------------------------
	// Cree un bloc numerote.
	//------------------------------------------------------------------
	public Act_CreateNumb(int _Ninja, Vector3 p, int glow)
	{
		StartActionEvent += 
			delegate()
			{
				Action(_Ninja, p, glow);
			};
	}
	//------------------------------------------------------------------
//Les parametres actuel sont pourris !!!!
	//------------------------------------------------------------------
	public static BT_TetriBlock_Item Action(int _Ninja, Vector3 p, int glow)
	{
		// Values above 10 produce no block, only a sound, and return null.
		if (_Ninja > 10)
		{
			SoundMgr.PlaySoundOnCam("Sound/explosionSourde",0.4f,false);
			return null;
		}
		// Glow 2 with value 7 loads Prefab/Block/100/Block7, and the same glow is recorded on the
		// block as m_TenPow.
		string t = Mathf.Pow(10, glow).ToString();
		string s = "Prefab/Block/"+t+"/Block" + _Ninja;
		GameObject go = Resources.Load<GameObject>(s);
		
		GameObject ret = (GameObject)GameObject.Instantiate(go, p,Quaternion.identity);
		GameObject world = GameObject.Find("World");
		ret.transform.parent = world.transform;
		
		ret.GetComponentInChildren<BT_TetriBlock_Item>().m_TenPow=glow;
		return(ret.GetComponentInChildren<BT_TetriBlock_Item>());
	}
	//------------------------------------------------------------------
}
//******************************************************************
//XXXXXXXX Act_CreateNumb    Definition  XXX
//******************************************************************
