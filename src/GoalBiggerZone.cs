/*
 * Runs the bigger-zone goal loop: a list of size targets, a restart button shown once the biggest
 * block rests at the target, NextState to clear the scene and advance, and a toolbox that bounces
 * out and back in. Update also fires fireworks as the biggest block grows past each multiple of
 * ten, and wins and steps are reported to analytics.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


public class GoalBiggerZoneStep
{
    public int m_NeededNum;
    public int m_ToolBoxReward;
    public List<GameObject> m_GOReward;

    public GoalBiggerZoneStep(int _NeededNum, int _ToolBoxReward, List<GameObject> _Prefab)
    {
        m_NeededNum = _NeededNum;
        m_ToolBoxReward = _ToolBoxReward;
		m_GOReward = _Prefab;
    }
	/// <summary>
	/// Random.Range with int bounds excludes the upper bound, so any index can be picked; an empty
	/// list gives null.
	/// </summary>
	public GameObject GetRandomReward()
	{
		int l_pCount = m_GOReward.Count;
		if(l_pCount == 0) return null;
		return m_GOReward[Random.Range(0, l_pCount)];
	}
}

public class GoalBiggerZone : MonoBehaviour
{
    static public GoalBiggerZone Instance = null;
    public BT_Toolbox_Warp m_ToolBox;
    public List<GoalBiggerZoneStep> m_LStep = new List<GoalBiggerZoneStep>();
    /// <summary>
    /// Index into m_LStep; starting at 1 makes the first target 100 rather than step 0's 10.
    /// </summary>
    public int m_CurrentStep = 1;
    public float lastNextTime = -1f;
    public float m_StartTime = -1f;
    public float duration = 2f;
    public int m_TargetSize = 100;

    float startVal;
    float endVal;

    public GameObject m_GOBT;


    public GameObject m_Fireworks1;
    public GameObject m_Fireworks2;

    public bool autorepop = true;

    public void Firework(int i)
    {
        // i is the tens mark crossed. The burst sits at the camera's x and height i*10+0.6 and
        // adds i m_Fireworks2 copies; for example, i=3 gives y 30.6, three copies and the
        // analytics level "Goto30".
        if(i == 0) return;

        Vector3 _tmp = new Vector3(Camera.main.transform.position.x, i*10+0.6f, 0f);

        Instantiate(m_Fireworks1, _tmp,Quaternion.identity);
        SoundMgr.PlaySoundOnCam("Sound/GamePlay/fuzz");

        for (int j = 0; j < i; j++)
        {
            GameObject t1 = Instantiate(m_Fireworks2,_tmp, Quaternion.identity) as GameObject;
        }

		// Analytics
		if(i>0 && i<11)
		{
			GameMgr.m_Instance.m_AnalyticsMgr.WinCurrentLevel();
			GameMgr.m_Instance.m_AnalyticsMgr.EnterALevel("SandBox",ScBiggerZone.Instance.GetCurrentChapter(),"Goto"+i*10);
		}
    }

    private int lastHeight;
    bool HasPlayOnce = false;

	/// <summary>
	/// Loads each named object from Resources under AccessoiresNooms; called with no names, it
	/// returns an empty list.
	/// </summary>
	public List<GameObject> GetLGO(params string[] tab)
	{
		List<GameObject> l=new List<GameObject>();
		for(int i=0;i<tab.Length;i++)
		{
			l.Add((GameObject)(Resources.Load("AccessoiresNooms/"+tab[i])));
		}
		return l;
	}

    // Use this for initialization
    void Start()
    {
		// Step 0 needs 10 and rewards 1. It is followed by 1000 steps that need 100, with rewards
		// cycling from 1 to 10. NextState wraps at 30, so only the first 30 entries are ever used,
		// and no step has reward prefabs.
		m_LStep.Add(new GoalBiggerZoneStep(10, 1,GetLGO()));

		for (int i = 1; i <= 100; i++)
        {

            for (int j = 1; j <= 10; j++)
            {
				m_LStep.Add(new GoalBiggerZoneStep(100,j,GetLGO()));
            }
        }

        lastNextTime = Time.time;

        Instance = this;
    }

    static public bool isSomeoneEating() { 
        List<Act_EatBlock> l_pAction = NumSceneDirectoryServices.m_Instance.m_ActionMgr.GetLActFromType<Act_EatBlock>();

        if (l_pAction.Count == 0) return false;
        return true;
    }

	// Update is called once per frame
	void Update()
	{

		// The toolbox animation runs before the scene check, so it still plays in ScIntroPuzzle,
		// where the rest of Update is skipped.
		UpdateAnim();
		if(SceneManager.GetActiveScene().name == "ScIntroPuzzle")return;



		autorepop = true;
		m_ToolBox.GetComponent<BT_ToolBox_Specific>().m_MaxTotalValue = m_TargetSize;

		if (m_GOBT)
		{
			m_GOBT.transform.position = new Vector3(-0.07f, m_TargetSize+.85f, 10f);
		}

		if (CheckEndCondition())
		{
			// The restart button appears only on step 0, once its target is met.
			if (m_CurrentStep == 0)
				ShowBTRestart();
		}

		BT_TetriBlock_Item l_pBigNoom = ScBiggerZone.getBiggerNoom();
		if (l_pBigNoom != null && !isSomeoneEating())
		{
			int value = l_pBigNoom.GetFullValue();
			// Fires once for each tens mark crossed since the last sample; for example, going from
			// 18 to 35 fires marks 2 and 3. Mark 0 never fires.
			if (value > lastHeight)
			{
				for (int i = 0; i <= 10; i++)
				{
					int dist = 10 * i;
					if (value >= dist && lastHeight < dist)
					{
						// noom has just grown past a tens mark
						Firework(i);
					}
				}
			}
			// Also updated when the value drops, so growing past a mark again fires it again.
			lastHeight = value;
		}
	}

    void ShowBTRestart()
    {

        // Holds the button back for 5 seconds after Start or the last NextState.
        if (lastNextTime != -1f && Time.time - lastNextTime < 5f) return;

        if (!HasPlayOnce)
        {
            SoundMgr.PlaySoundOnCam("Sound/yeah");
            HasPlayOnce = true;
        }

        if (m_GOBT)
        {
            m_GOBT.SetActive(true);
        }
    }

    public void CleanScene()
    {
        BT_TetriBlock_Item[] _LBlock = FindObjectsOfType(typeof(BT_TetriBlock_Item)) as BT_TetriBlock_Item[];

        for (int i = 0; i < _LBlock.Length; i++)
        {
            _LBlock[i].Destroy(false);
        }
    }

    public bool CheckEndCondition()
    {
		// Victory condition: the biggest noom is at rest and big enough
        BT_TetriBlock_Item l_pBigNoom = ScBiggerZone.getBiggerNoom();

        if (l_pBigNoom != null) if (l_pBigNoom.GetComponent<Rigidbody>())
            {
                // The block must be nearly still (speed under 0.01) and at least the current
                // step's needed value. Analytics records a win on every call that succeeds, and
                // Update calls this every frame.
                if (l_pBigNoom.GetComponent<Rigidbody>().velocity.magnitude < 0.01f && l_pBigNoom.GetFullValue() >= m_LStep[m_CurrentStep].m_NeededNum)
                {
					GameMgr.m_Instance.m_AnalyticsMgr.WinCurrentLevel();
                    return true;

                }
            }


        return false;
    }
    public void NextState()
    {
        // Step 0 keeps its blocks; every other step clears all blocks first.
        if (m_CurrentStep != 0)
            CleanScene();

        lastNextTime = Time.time;

        m_CurrentStep++;
        // Wraps, so step 29 goes back to 0.
        m_CurrentStep %= 30;
		GameMgr.m_Instance.m_AnalyticsMgr.EnterALevel("SandBox",ScBiggerZone.Instance.GetCurrentChapter(),"Goto10");

        m_TargetSize = m_LStep[m_CurrentStep].m_NeededNum;

        ScBiggerZone.Instance.m_State = ScBiggerZone.CamState.Down;

		GameObject _tmp = m_LStep[m_CurrentStep].GetRandomReward();
		if (_tmp != null)
		{
			// Any reward is dropped 10 units above the new target height.
			GameObject _Tetri = Instantiate(
				_tmp,
				new Vector3(0f, m_TargetSize + 10, 0f),
				Quaternion.identity) as GameObject;
		}
        LaunchAnimationGoOut();
        HasPlayOnce = false;
    }

    public void LaunchAnimationGoIn()
    {
        // Ignored while an animation is running, which is why UpdateAnim clears m_StartTime before
        // calling this.
        if (m_StartTime != -1) return;
        m_StartTime = Time.time;
        startVal = 1.25f;
        endVal = 1f;

        GameObject _tmp = Resources.Load("Prefab/FXNewTuyau") as GameObject;
        Instantiate(_tmp, m_ToolBox.transform.position, Quaternion.identity);
        SoundMgr.PlaySoundOnCam("Sound/japaneseGong", 1f, false);
    }

    public void LaunchAnimationGoOut()
    {
        m_StartTime = Time.time;
        startVal = 1f;
        endVal = 1.25f;
    }

    public void UpdateAnim()
    {
        if (m_StartTime == -1) return;

        float time = Time.time - m_StartTime;
        time /= duration;

        // Normalised time is elapsed time over duration; for example, 1 s of a 2 s duration gives
        // 0.5. Past 1, the animation ends without writing a final position.
        if (time > 1)
        {
            m_StartTime = -1f;
            // Only a finished go-out triggers the go-in slide and refreshes the toolbox with the
            // current step's reward.
            if (endVal == 1.25f)
            {
                if (autorepop)
                    LaunchAnimationGoIn();
                m_ToolBox.GetComponent<BT_ToolBox_Specific>().Refresh(m_LStep[m_CurrentStep].m_ToolBoxReward);
            }
        }
        else
        {
            Vector3 _pos = m_ToolBox.transform.parent.GetComponent<GUIAnchor>().m_ViewportPosition;
            // Bounces the toolbox parent's viewport y from startVal to endVal.
            float v = InterpolateFct.BounceEaseOut(time, startVal, endVal - startVal, 1f);
            _pos.y = v;

            m_ToolBox.transform.parent.GetComponent<GUIAnchor>().m_ViewportPosition = _pos;
        }
    }
}
