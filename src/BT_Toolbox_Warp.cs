/*
 * Spawns number items when touched, in one of several modes. UNIT creates a one-unit item per
 * touch while the scene total stays under a cap. MULTI and BRICKMULTI count touches, and
 * ManualUpdate turns the count into one item or brick after a second without touches. SPECIALUNIT
 * creates an item of m_ForcedValue at once. Create builds either a block or a ball scaled by a
 * power of ten and gives it a random downward push. While m_Bouchon is active, a touch only plays
 * a sound. TotalValue is recounted from every item in the scene unless GooseBoard.Instance exists,
 * in which case Create adds to it instead.
 */
using System;
using System.Xml.Serialization;

using UnityEngine;
using math = UnityEngine.Mathf;

public class BT_Toolbox_Warp : Touchable {
	public enum CreateMode { UNIT, MULTI, SPECIALUNIT, BRICKMULTI }
	public enum WarpType { Block, Ball }

	//  TouchDown parameters
	protected float m_LastClickTime = 0f;
	protected int m_CurrentCounter = 0;
	//  
	public bool m_Compressed;
	public WarpType m_Type;
	//  Allow to accumulate clicks before spawning a Num
	public CreateMode m_Mode;
	public int m_TenPow;
	BT_Generic_Item m_NumCreated;
	public GameObject m_Bouchon;
	public GameObject m_SpawnPos;
	public int m_MaxTotalValue = 40;
	public int m_ForcedValue = -1;
	public bool m_PlaySoundValue = false;
	int m_SoundID = -1;
	//=========================================
	public float LastClickTime;
	public int TotalValue;

	public int GetCurrentValue(){
		return m_CurrentCounter;
	}

	public int GetFullValue(){
		// Scales the counter by ten to the power m_TenPow, cast from the float result of Pow; a
		// counter of 3 with m_TenPow 2 gives 300.
		return (m_CurrentCounter * (int)Mathf.Pow(10,m_TenPow));
	}
		
	void Start(){
		TotalValue = 0;
	}

	/// <summary>
	/// Returns all items found in the scene. Without a GooseBoard, TotalValue is rebuilt as the sum
	/// of their m_Value; with one, TotalValue is left as Create keeps it.
	/// </summary>
	BT_Generic_Item[] UpdateCounter(){
		//  Acknowledge values used by actual tiems
		var Items = FindObjectsOfType<BT_Generic_Item>();
		if(!GooseBoard.Instance){
			TotalValue = 0;
			for(int i=0;i<Items.Length;i++){
				TotalValue += Items[i].m_Value;
			}
		}
		return Items;
	}

	public override void OnTouchDown(){
		if(m_Bouchon!= null && m_Bouchon.activeInHierarchy == true){
			PlayBouchonSound();
			return;
		}

		switch(m_Mode){
		case CreateMode.UNIT:
			UpdateCounter();
			// Creation is allowed only while the scene value minus BoardPartAdd.m_TotalAdded is
			// below m_MaxTotalValue; otherwise a "hot" particle appears two units below the warp.
			if(TotalValue - BoardPartAdd.m_TotalAdded < m_MaxTotalValue){
				Create(1);
				PlayTocSound();
			}
			else{
				GameObject part_hot = (GameObject)Resources.Load("Prefab/ParticleWarpHot");
				GameObject.Instantiate(part_hot,transform.position+ new Vector3(0,-2,0),Quaternion.Euler(90,0,0));
			}
			break;

		case CreateMode.MULTI:
		case CreateMode.BRICKMULTI:
			m_LastClickTime = Time.time;
			m_CurrentCounter ++;
			// Only counts 1 to 10 are spoken, and the previous number voice is aborted first so
			// each new click replaces it.
			if(m_CurrentCounter < 11 && m_PlaySoundValue){
				if(m_SoundID > 0)
					NbrSoundMgr.Abort(m_SoundID);
				if(GetFullValue() != 0)
					m_SoundID = NbrSoundMgr.PlayNumber(GetFullValue(),NbrSoundMgr.Option.BASE);
			}
			break;
		case CreateMode.SPECIALUNIT:
			m_LastClickTime = Time.time;
			// Each touch overwrites the counter with m_ForcedValue rather than adding to it.
			m_CurrentCounter = m_ForcedValue;
			UpdateCounter();
			if(TotalValue - BoardPartAdd.m_TotalAdded < m_MaxTotalValue){
				if(m_CurrentCounter<11){
					if(m_SoundID > 0)
						NbrSoundMgr.Abort(m_SoundID);
					string sound = RlDragNDrop.RandomFileNameVoice(GetFullValue());
					SoundMgr.PlaySoundOnCam(sound,0.4f);
				}
					// Runs whenever the cap test passes, even if the counter is 11 or more; only
					// the voice is skipped then.
					Create(m_CurrentCounter);
					PlayTocSound();
			}
			else{
				GameObject part_hot = (GameObject)Resources.Load("Prefab/ParticleWarpHot");
				GameObject.Instantiate(part_hot,transform.position+ new Vector3(0,-2,0),Quaternion.Euler(90,0,0));
				PlayVoidPipeSound();
			}
			break;
		}
					
		
	}

	/// <summary>
	/// Builds the prefab path from the brick key ("Wood" unless this is a BT_ToolBox_Brick) and the
	/// value padded to two digits: key Wood and value 7 give "Accessoires/WoodRod_07_Movable". The
	/// rod spawns one unit below the spawn point at z 5, and TotalValue is not changed.
	/// </summary>
	void CreateBrick(int _value){
		LastClickTime = Time.time;

		//  Create the gameobject somewhere under the RedButton
		Vector3 loc = (m_SpawnPos!=null?m_SpawnPos.transform.position:transform.position);
		loc.y += -1;   loc.x += 0;   loc.z = 5;
		String brickKey = "Wood";
		if(this is BT_ToolBox_Brick){
			BT_ToolBox_Brick _box = this as BT_ToolBox_Brick;
			brickKey = _box.m_BrickKey;
		}
		string brickPath = "Accessoires/" + brickKey + "Rod_" + _value.ToString("00") + "_Movable";
		GameObject _gob = (GameObject)Resources.Load(brickPath);
		GameObject rod = (GameObject)Instantiate(_gob,loc,Quaternion.identity);
		ToolBoxBlocInfo loc_toolbox_bloc_info = GetComponentInChildren<ToolBoxBlocInfo>();
		loc_toolbox_bloc_info.UnActiveHead();
	}

	/// <summary>
	/// Blocks receive the value and m_TenPow separately, while balls receive the product, e.g.
	/// value 3 with m_TenPow 1 gives a ball of 30. Returns null if m_Type matches neither kind. The
	/// push is between -50 and 50 on x and between -300 and -600 on y.
	/// </summary>
	public BT_Generic_Item Create(int _value){
		if(GooseBoard.Instance){
			TotalValue += _value;
		}
		LastClickTime = Time.time;

		//  Create the gameobject somewhere under the RedButton
		Vector3 loc = (m_SpawnPos!=null?m_SpawnPos.transform.position:transform.position);
		loc.z = 0;
		loc.y += -1;   


		//  For blocks
		if((int)m_Type == (int)WarpType.Block){
			m_NumCreated = NumFactory.Instance.Create_Teriblock_LLL(_value,m_TenPow,loc);
			//  Initial Velocity
			m_NumCreated.GetComponent<Rigidbody>().AddForce( new Vector3 ( (UnityEngine.Random.value -0.5f) * 100 , -UnityEngine.Random.Range(300, 600), 0) );
			//  Stamp time
			m_NumCreated.TouchUpTime = Time.time;
			return m_NumCreated;
		}
		//  For Balls
		if(m_Type == WarpType.Ball){
			BT_Ball_Item obj = NumFactory.Instance.Create<BT_Ball_Item>((int)Mathf.Pow(10,m_TenPow) * _value,loc,true);
			// Unless m_Compressed is set, the unfolded ball replaces the created one and is the
			// object returned and stored.
			if(!m_Compressed)
				obj = obj.UnFold() as BT_Ball_Item;
			//  Initial Velocity
			obj.GetComponent<Rigidbody>().AddForce( new Vector3 ( (UnityEngine.Random.value -0.5f) * 100 , -UnityEngine.Random.Range(300, 600), 0) );  
			m_NumCreated = obj;
			return m_NumCreated;
		}
		return null;
	}

	//  Called from mono behaviors
	public override void ManualUpdate(){
		// SPECIALUNIT creates its item inside OnTouchDown, so it never waits for a timeout here.
		if(m_Mode != CreateMode.SPECIALUNIT){
			// A zero m_LastClickTime means no clicks are pending. One second after the last click
			// the count is spent, and a count of 11 or more is dropped without creating anything.
			// The counter is reset in both cases.
			if(m_LastClickTime!=0 && Time.time > m_LastClickTime + 1.0f){
				if(m_CurrentCounter<11){
					PlayFinalSound();
					if(m_Mode != CreateMode.BRICKMULTI)
						Create(m_CurrentCounter);
					else
						CreateBrick(m_CurrentCounter);
				}
				m_LastClickTime = 0;
				m_CurrentCounter = 0;
			}
		}
	}

	//  Play SOunds
	private void PlayBouchonSound(){
		SoundMgr.PlaySoundOnCam("Sound/ploinc",0.4f);
	}
	private void PlayTocSound(){
		SoundMgr.PlaySoundOnCam("Sound/metalHit5",0.04f);
	}
	void PlayVoidPipeSound(){
		SoundMgr.PlaySoundOnCam("Sound/GamePlay/INGAME_Pipe_Empty",0.4f);
	}
	private void PlayFinalSound(){
		SoundMgr.PlaySoundOnCam("Sound/feeClochette",0.4f);
	}

	public BT_Generic_Item GetNumCreated(){
		return m_NumCreated;
	}
}
