/*
 * Restores saved scene state from the current save slot. Start reads the slot index from
 * ScMenuSave, and when auto-load is on and a slot is selected (not -1) it loads each listed file.
 * Each file's stored string is handed to a ConfigSerializor built with FactoryRPS, which populates
 * the scene from it. Before loading, the children of the listed objects are cleared, but only when
 * every file exists in storage, so an incomplete save leaves the scene as it is.
 */
using UnityEngine;
using System.Collections.Generic;
using VALROVIA.Persistence;
using VALROVIA.SimpleLog;

public class AutoLoadScene : MonoBehaviour 
{
    [SerializeField] private List<string> m_FilesName;
	[SerializeField] private bool m_CleanScene = true;
	[SerializeField] private List<GameObject> m_LGoToClean;

	[SerializeField] private bool m_AutoLoad = false;
	
	[SerializeField] private int m_CurrentSlot;

    private ConfigSerializor m_ConfigSerializor;

    private IDataStorage m_DataStorer;

	// Use this for initialization
	void Start () 
	{
		m_CurrentSlot = ScMenuSave.m_CurrentSaveTarget;

        m_DataStorer = GameMgr.m_Instance.m_DataStorer;
        m_ConfigSerializor = new ConfigSerializor(new FactoryRPS());

        if (m_AutoLoad && m_CurrentSlot != -1)
			LoadData();
	}
	
	void CleanScene()
	{
		if (m_LGoToClean !=null)
		{
			for ( int i=0; i<m_LGoToClean.Count; i++)
				m_LGoToClean[i].ClearAllChild();
		}
	}
	
	public void LoadData()
	{
		if (m_CleanScene && AllFilesArePresent())
			CleanScene();

		for (int i = 0; i< m_FilesName.Count;i++)
			LoadData_LL(m_FilesName[i]);
	}

    #region Utils
    private bool AllFilesArePresent()
    {
        bool allpresent = true;

        for (int i = 0; i < m_FilesName.Count; i++)
        {
            if (!m_DataStorer.HasKey(ComputePath(m_FilesName[i])))
            {
                allpresent = false;
                break;
            }
        }
        return allpresent;
    }

    private string ComputePath(string _file)
    {
        // Example: slot 3 and file "World" give the slot prefix + "03/World". ToString("00") pads
        // the slot to two digits, matching the key AutoSaveScene writes.
        string key = ScMenuSave.m_SlotPrefix + m_CurrentSlot.ToString("00") + "/" + _file;
        return key;
    }

    private void LoadData_LL ( string _file)
	{
		// LoadData is public and can be called with no slot selected, so each file load checks for
		// -1 again. Files missing from storage are skipped without error.
		if (m_CurrentSlot!=-1)
		{
            string key = ComputePath(_file);

            if (m_DataStorer.HasKey(key))
            {
                string content = m_DataStorer.GetString(key, string.Empty);
                m_ConfigSerializor.Populate( content);

                WKDebug.LogInfo( "Load file {0}, with slot : {1}", _file, m_CurrentSlot );
            }
		}
	}
	#endregion
}
