using UnityEngine;

public class BT_BackPzl : Touchable
{

	[SerializeField]
	private GUIAnchor m_GUIAnchor;

	[SerializeField]
	private CamOrthoSync m_CamOrtho;

	void Awake()
	{
		if(ScPuzzle.m_EditorMode)
		{
			m_GUIAnchor.enabled = true;
			m_CamOrtho.enabled = true;
			transform.parent = null;
		}
	}

	public override void OnTouchDown()
	{
		base.OnTouchDown();

		GameMgr.m_Instance.m_AnalyticsMgr.FailCurrentLevel();
		BT_LaunchPuzzle.CurrentLevel = string.Empty;

		if (!ScPuzzle.m_EditorMode)
		{
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "ScQuizz")
			{
				ScLoading.LoadLevel("ScTamagotchi");
			}
			else
			{
				ScLoading.LoadLevel("ScIntroPuzzle");
			}
		}
		else
		{
			ScLoading.LoadLevel("ScPuzzleSettings");
		}
	}


	public override void ManualUpdate()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// If the pull-tab is not up, Escape raises it first; only a later Escape acts as back.
			var isUp = BT_Tirette.Instance.m_State == BT_Tirette.State.Up;
			
			if (!isUp)
				BT_Tirette.Instance.SetState(BT_Tirette.State.Up);
			else
				OnTouchDown();
		}
	}

}
