/*
 * Scene controller for a block level. Start sets up the scene from its name and the LevelGenerator
 * position, and Update checks whether the level is solved and runs the exit sequence. Solving
 * happens once, guarded by m_IsLevelFinished, and starts StepSuccess, which opens the exit. Once
 * the exit is active and no star remains, StepExit scrolls the camera out, guarded by m_IsExiting.
 * IntroCameraDirection is static, so its value persists across scene loads and picks the intro
 * scroll.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class ScTetriBlock : ScBase {
	public static int IntroCameraDirection=0;
	public GameObject Rocher;
	public GameObject Sortie;
	public bool m_IsLevelFinished=false;
	bool m_IsExiting=false;

	NumSceneDirectoryServices m_NSDS=null;
	// Use this for initialization
	void Start () 
	{
		m_NSDS = NumSceneDirectoryServices.m_Instance;
		BaseStart();
		gameObject.AddComponent<AudioSource>();

		if(SceneManager.GetActiveScene().name.Contains("_Pyramid")
			|| SceneManager.GetActiveScene().name.Contains("_Moss")
			|| SceneManager.GetActiveScene().name.Contains("_Ice"))
		{
			// Outside the first map column, the rock and the hidden exit are looked up. In the
			// first column, the previous-scene button is hidden instead.
			if(LevelGenerator.CurrentMapX != 0)
			{
				Rocher=GameObject.Find("rocher");
				Sortie=GameObject.Find("sortie");
				Sortie.SetActive(false);
			}
			else
			{
				GameObject.Find("BT_PreviousScene").SetActive(false);
			}

			if(IntroCameraDirection==1)
			{
				if(LevelGenerator.CurrentMapX==0)
				{
					Camera.main.GetComponent<IntroScroll>().FromCenterToRightExit(1);
				}
				else
				{
					Camera.main.GetComponent<IntroScroll>().FromLeftToCenter();
				}
			}
			if(IntroCameraDirection==-1)
			{
				Camera.main.GetComponent<IntroScroll>().FromRightToCenter();
			}
		}


		// The basket is kept only on the last level of the current row (X equals the last index of
		// m_LevelMap[Z][Y]) or on map scenes; otherwise it is destroyed.
		if(LevelGenerator.Instance.m_LevelMap[LevelGenerator.CurrentMapZ][LevelGenerator.CurrentMapY].Count-1==LevelGenerator.CurrentMapX
			|| SceneManager.GetActiveScene().name.Contains("_Map"))
		{
			Basket.StartScene();
		}
		else
		{
			Destroy(GameObject.Find("Basket"));
		}


		if(SceneManager.GetActiveScene().name.Contains("_Map"))
		{
			GameObject go=GameObject.Find("/PermaLevel");
			if(go!=null)
			{
				Destroy(go);
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		BaseUpdate();
		bool iscompleted=true;
		// Completion normally comes from m_RcptMgr, but the zombie wave check below can force it
		// to true.
		iscompleted=m_NSDS.m_RcptMgr.AllIsValid();
		

		if(ZombieWaveManager.Instance!=null)
		{
			int nbEntity=0;
			nbEntity+=ZombieWaveManager.Instance.m_Current.m_LElement.Count;
			nbEntity+=ZombieWaveManager.Instance.m_Current.m_Instanciated.Count;
			// A started wave (start time not -1) with no pending or spawned entities is marked
			// finished by resetting its start time, so this fires once per wave.
			if(ZombieWaveManager.Instance.m_Current.m_StartTime!=-1 && nbEntity == 0)
			{
				ZombieWaveManager.Instance.m_Current.m_StartTime = -1;
				iscompleted=true;
			}
		}            

		if (!m_IsLevelFinished && iscompleted)
		{
			m_IsLevelFinished = true;
			SoundMgr.PlaySoundOnCam("Sound/Doors/doorStone",0.4f,false);
			StartCoroutine(StepSuccess());
		}

		// Once the exit is open and no star remains, the exit scroll is started, once.
		if(!m_IsExiting && Sortie!=null && Sortie.activeSelf && GameObject.Find("/World/Star(Clone)")==null)
		{
			m_IsExiting = true;
			StartCoroutine(StepExit());
		}
	}

	void FixedUpdate()
	{
		BaseFixedUpdate();
	}

	IEnumerator StepSuccess()
	{
		yield return new WaitForSeconds(1.2f);
		if(SceneManager.GetActiveScene().name.Contains("Pyramid")
			|| SceneManager.GetActiveScene().name.Contains("Moss")
			|| SceneManager.GetActiveScene().name.Contains("Ice"))
		{
			Rocher.SetActive(false);
			Sortie.SetActive(true);

			// Swaps the positions of the Max and Max2 objects.
			Vector3 v1=GameObject.Find("Max").transform.position;
			Vector3 v2=GameObject.Find("Max2").transform.position;
			GameObject.Find("Max").transform.position=v2;
			GameObject.Find("Max2").transform.position=v1;
		}
	}

	IEnumerator StepExit()
	{
		yield return new WaitForSeconds(1f);
		Camera.main.GetComponent<IntroScroll>().FromCenterToRightExit(0.6f);
	}
}
