/*
 * Editor screen that turns UI sliders and toggles into a fresh ScPuzzleConfig and hands it, with
 * the selected puzzle, to ScPuzzle's static fields. It then loads the ScPuzzle scene in editor
 * mode. It runs its own MultiTouchMgr2, started in Awake and pumped every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScPuzzleSettings : MonoBehaviour
{
	MultiTouchMgr2  m_TouchMgr      = null;
	ScPuzzleConfig  m_Config        = null;

	public UItoolBoxConf m_Tbx1;
	public UItoolBoxConf m_Tbx2;
	
	public Slider   m_WrittenNbrs;
	public Slider   m_ColoredNbrs;
	public Slider   m_FaceNbrs;
	public Slider   m_PtValue;
	public Slider   m_Vortex;
	public Slider   m_Firework;

	public Toggle   m_IsArea;
	public Toggle   m_CamFit;
	public Slider   m_MaxSize;

	public UIPuzzleSelection m_PzlSelec;

	
	void            Awake()
	{
		m_TouchMgr = new MultiTouchMgr2();
		m_TouchMgr.ManualStart();
	}

	void            Update()
	{
		m_TouchMgr.ManualUpdate();
	}

	public void     LoadPuzzle()
	{
		m_Config = new ScPuzzleConfig();

		m_Config.Tlbx   = m_Tbx1.GetToolBoxConfig();
		m_Config.Tlbx2   = m_Tbx2.GetToolBoxConfig();

		// Sliders are read as percentages, so a value of 40 becomes 0.4.
		m_Config.WrittenNmbr   = m_WrittenNbrs.value / 100.0f;
		m_Config.FaceNmbr      = m_FaceNbrs.value / 100.0f;
		m_Config.PtNmbr        = m_PtValue.value / 100.0f;
		m_Config.ColoredNmbr   = m_ColoredNbrs.value / 100.0f;

		m_Config.Area          = m_IsArea.isOn;

		// Without area mode, MaxSize is capped at 9, so a slider at 15 gives 9. Area mode keeps
		// 15.
		m_Config.MaxSize       = m_IsArea.isOn ? m_MaxSize.value : Mathf.Min(m_MaxSize.value, 9.0f);

		m_Config.CamFit        = m_CamFit.isOn;

		ScPuzzle.m_PuzzleConf      = m_Config;
		ScPuzzle.m_PuzzleToCompute = m_PzlSelec.m_Currenttext;
		ScPuzzle.PuzzleName        = m_PzlSelec.m_Currenttext.name;
		ScPuzzle.m_EditorMode      = true;

		ScLoading.LoadLevel("ScPuzzle");
	}
}
