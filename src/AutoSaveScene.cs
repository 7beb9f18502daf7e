/*
 * Writes the scene's serializable state to the current save slot, both periodically and on level
 * exit. Start subscribes SaveScene to ScLoading.m_OnLevelExit, takes the shared data storer from
 * GameMgr and reads the slot from ScMenuSave. A save gathers the active MonoBehaviours that
 * implement IConfigurable, filters them by type name and serializes them into one string. That
 * string is stored under slot prefix + two-digit slot + "/" + file name, the same key
 * AutoLoadScene reads.
 */
using UnityEngine;
using System.Collections.Generic;
using VALROVIA.SimpleLog;
using VALROVIA.Persistence;

/// <summary>
/// Déclenche la sauvegarde de la scene
/// </summary>
public class AutoSaveScene : MonoBehaviour {
    
	[SerializeField] private string m_FileName;
	[SerializeField] private int m_CurrentSlot;
	[SerializeField] private float m_IntervalSaveTime;
	
	[SerializeField] 
	private List<string> m_LDoNotSerielize;
	
	[SerializeField] 
	private List<string> m_LOnlySerielize;
	
	private float m_TimeStart;

    private ConfigSerializor m_ConfigSerializor;

    private IDataStorage m_SlotStorage;

    void Start () 
	{
        // Hooked to the level-exit event so a last save happens on leaving. The handler is
        // removed in OnDestroy.
        ScLoading.m_OnLevelExit += SaveScene;
        m_SlotStorage = GameMgr.m_Instance.m_DataStorer;
        m_ConfigSerializor = new ConfigSerializor(new FactoryRPS());
        m_CurrentSlot = ScMenuSave.m_CurrentSaveTarget;
        m_TimeStart = Time.time;
	}
	
	void UpdateAutoSave()
	{
		// An interval of 0 or less turns periodic saving off, while the level-exit save still
		// happens. Example: with interval 30 and the last save at t=100, the next save fires on
		// the first frame after t=130 and resets the timer.
		if ((m_IntervalSaveTime > 0) && ((Time.time - m_TimeStart) > m_IntervalSaveTime))
		{		
			SaveScene();
			m_TimeStart = Time.time;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		UpdateAutoSave();
	}

	void OnDestroy()
	{
		ScLoading.m_OnLevelExit -= SaveScene;
	}

	public void SaveScene()
	{
		if ( m_CurrentSlot != -1)
		{
            //On récupère tous les Configurable de la scène
		    List<IConfigurable> SceneConfigurables = GetSceneConfigurable(m_LOnlySerielize , m_LDoNotSerielize);
            string content = m_ConfigSerializor.Serialize(SceneConfigurables);
            string key = ScMenuSave.m_SlotPrefix + m_CurrentSlot.ToString("00") + "/" + m_FileName;

	        m_SlotStorage.SetString(key, content);
			WKDebug.LogInfo( "Save scene on the slot : {0}", m_CurrentSlot);
		}
	}

    /// <summary>
    /// Types are compared by GetType().ToString(), the full type name. A null or empty include list
    /// accepts every type, and the exclude list is applied afterwards, so a type named in both
    /// lists is left out.
    /// </summary>
    private List<IConfigurable> GetSceneConfigurable(List<string> _OnlyTypes = null, List<string> _NoTypes = null)
    {
        List<IConfigurable> LConfigurable = new List<IConfigurable>();

        MonoBehaviour[] LMonoBevaviour = FindObjectsOfType<MonoBehaviour>();

        for (int j = 0; j < LMonoBevaviour.Length; j++)
        {
            // Uniquement les Save ok
            if (LMonoBevaviour[j] is IConfigurable)
            {
                // A filtrer.
                if (_OnlyTypes == null || _OnlyTypes.Count == 0 || _OnlyTypes.Contains(LMonoBevaviour[j].GetType().ToString()))
                {
                    // A filtrer.
                    if (_NoTypes == null || _NoTypes.Count == 0 || !_NoTypes.Contains(LMonoBevaviour[j].GetType().ToString()))
                    {
                        LConfigurable.Add(LMonoBevaviour[j] as IConfigurable);
                    }
                }
            }
        }

        return LConfigurable;
    }
}
