/*
 * Keeps four player save slots, each a SlotInfo holding profile data, progress counters, menu
 * choices and a knowledge map. Each slot is stored as JSON under the key "Slot_Infos" plus its
 * index in an IDataStorage. The constructor loads the slots. A list stored under the single
 * "Slot_Infos" key is split into per-slot keys and the single key is deleted. Missing slots are
 * filled with defaults and saved. The index set by SetCurrentSlot selects the slot for every
 * CurrentSlot_ method. Flag and choice setters save that slot when the value changes, while
 * counters, timers and money only change memory until a later save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALROVIA.Persistence;

public class SlotMgr
{
    /// <summary>
    /// This data is serialized whole for each slot. The field initializers are the values a new
    /// slot starts with; the code that creates a slot then sets the name and profile ID.
    /// </summary>
    public class SlotInfo
    {
        public String m_PlayerName = "Player_X";
        public int m_PlayerBirthMonth = 2;
        public int m_PlayerBirthYear = 2010;
        public float m_PlayerTotalTime = 0f;
        public float m_PlayerInGameTime = 0f;
        public bool m_IsTutoDone = false;
        public bool m_SlotIsOpen = false;
        public bool m_SlotWasOpenOnce = false;
        public bool m_Has1000Coins = false;
        public bool m_GooseAllOpen = false;
        public bool m_HasPlayBiggerZone = false;
        public float m_BiggerZoneTime = 0f;
        public float m_GooseTime = 0f;
        public float m_PuzzleTime = 0f;
        public float m_RunnerTime = 0f;
        public bool m_HasPlayPuzzle = false;
        public bool m_HasPlayMultitouchOnce = false;
        public string m_LastPuzzlePlayed = String.Empty;
        public string m_LastRunnerPlayed = "RunnerLvl001";
        public String m_ProfileID = String.Empty;
        public int m_PuzzleMenu_CurrentCategory = 0;
        public int m_GooseMenu_CurrentCategory = 0;
        public int m_RunnerMenu_CurrentCategory = 0;
        public int m_RunnerMenu_CurrentDifficulty = 1; //les 3 niveaux sont initialisé à 1 pour etre placé a la difficulté medium
        public int m_RunnerMenu_CurrentInputMode = 2;
        public int m_NbPuzzleStarted = 0;
        public int m_NbPuzzleWon = 0;
        public int m_NbRunnerStarted = 0;
        public int m_NbRunnerWon = 0;
        /// <summary>
        /// The arrays are indexed directly by CurrentSlot_WinRunner, so difficulty must be 0 to 3
        /// and input choice 0 to 2.
        /// </summary>
        public int[] m_NbRunnerWonPerDiff = new int[4];
        public int[] m_NbRunnerWonPerInput = new int[3];
        public int m_MaxMoneyEver = 0;

        public KnowledgeMap_Numbers m_KMap = new KnowledgeMap_Numbers();
    }

    /// <summary>
    /// After the constructor this holds exactly four slots. A slot's list index is the number in
    /// its storage key.
    /// </summary>
    private List<SlotInfo> m_LSlot = new List<SlotInfo>();
    /// <summary>
    /// -1 means no slot is selected. FixedUpdate skips the timer in that case, and CurrentSlot_
    /// methods need a valid index set first.
    /// </summary>
    private int m_CurrentSlot = -1;
    private IDataStorage m_DataStorer;
    /// <summary>
    /// Per-player keys start with "Slot_&lt;n&gt;/". Slot records such as "Slot_Infos0" do not
    /// start with "Slot_0/", so EmptyData never deletes them.
    /// </summary>
    private string m_PlayerPrefix = "Slot_";
    private string m_SlotDataPath = "Slot_Infos";

    /// <summary>
    /// Loading happens in the constructor, so the storage must be readable when the manager is
    /// built.
    /// </summary>
    public SlotMgr(IDataStorage _Storer)
    {
        m_DataStorer = _Storer;
        LoadData();
    }

    /// <summary>
    /// Adds one physics step to the selected slot's total time on every call. It does not save, so
    /// the total is stored only when that slot is saved for another reason.
    /// </summary>
    public void FixedUpdate()
    {
        if (m_CurrentSlot != -1)
        {
            m_LSlot[m_CurrentSlot].m_PlayerTotalTime += UnityEngine.Time.fixedDeltaTime;
        }
    }

    /// <summary>
    /// This takes one of two paths. If the single list key exists, its slots are converted to
    /// per-slot keys. Otherwise, each per-slot key that is present is loaded.
    /// </summary>
    private void LoadData()
    {
        if(m_DataStorer.HasKey(m_SlotDataPath))
        {
            JsonSerializor serializor = new JsonSerializor();
            string s = m_DataStorer.GetString(m_SlotDataPath, string.Empty);
            List<SlotInfo> lsSlot = serializor.Deserialize<List<SlotInfo>>(s);

            //il faut en plus patcher les knowledges bien sûr
            for (int j = 0; j < lsSlot.Count; ++j)
            {
                // Patching runs before the list is copied and saved, so the per-slot records are
                // written from patched maps.
                lsSlot[j].m_KMap.PatchChangeVersionKnowledgeMap();
            }

            //mise a jour de m_LSlot avec ce que l'on vient de récup
            m_LSlot.Clear();
            m_LSlot.AddRange(lsSlot);

            //on sauvegarde ces choses là comme séparée pour l'instant
            m_DataStorer.DeleteKey(m_SlotDataPath);
            // Runs before the trim to four, so a list longer than four still writes the keys for 0
            // to 3 from its first four entries; a shorter list is padded first.
            CompleteListWithDefaultSlot();
            // After the single key is deleted and the four per-slot keys are written, the next
            // launch takes the else branch.
            SaveData();

            // Only the first four slots are kept; extra entries are dropped from memory.
            if (m_LSlot.Count > 4)
            {
                m_LSlot.RemoveRange(4, m_LSlot.Count - 4);
            }

            //remplir avec les knowledges manquants
            for (int i = 0; i < m_LSlot.Count; ++i)
            {
                // Any knowledge entries missing from a loaded map are added with their default
                // values.
                m_LSlot[i].m_KMap.CompleteWithDefaultKMap();
            }

            //si pas assez de slot, on les ajoute
            if (m_LSlot.Count < 4)
            {
                CompleteListWithDefaultSlot();

                SaveData();
            }
        }
        else
        {
            //charger les 4 slots si il sont dispo en data
            for (int i = 0; i < 4; ++i)
            {
                // Slots are loaded by index, so a missing key leaves the default slot that
                // LoadData(i) padded in at that position.
                if (m_DataStorer.HasKey(m_SlotDataPath + i.ToString()))
                {
                    LoadData(i);
                }
            }

            //si il manque des slots, ajouter les
            if(m_LSlot.Count < 4)
            {
                // This runs only when no per-slot key exists, because LoadData(i) pads the list to
                // four. It creates and writes four default slots.
                CompleteListWithDefaultSlot();

                SaveData();
            }
        }
    }

    /// <summary>
    /// The list is padded to four before loading, so the assignment at index i is in range. The
    /// loaded slot replaces the default at that index. A deserialization error is not caught here.
    /// </summary>
    private void LoadData(int i)
    {
        if (m_LSlot == null)
        {
            m_LSlot = new List<SlotInfo>();
        }

        //on est sur qu'on a des slots par défaut presents
        CompleteListWithDefaultSlot();

        //on load seulement si la Key existe bien en data
        if (m_DataStorer.HasKey(m_SlotDataPath + i.ToString()))
        {
            JsonSerializor serializor = new JsonSerializor();
            string s = m_DataStorer.GetString(m_SlotDataPath + i.ToString(), string.Empty);
            SlotInfo t_slot = serializor.Deserialize<SlotInfo>(s); //ça pourrait lever des exceptions

            //il faut en plus patcher les knowledges bien sûr
            t_slot.m_KMap.PatchChangeVersionKnowledgeMap();

            // The knowledge map is patched before it is completed with defaults, the same order as
            // in the list path.
            m_LSlot[i] = t_slot;
            m_LSlot[i].m_KMap.CompleteWithDefaultKMap();
            // A loaded slot without a profile ID gets a new one and is saved at once, so the ID
            // stays the same on later loads.
            if (m_LSlot[i].m_ProfileID == string.Empty)
            {
                // The "N" format gives 32 hexadecimal digits with no hyphens.
                m_LSlot[i].m_ProfileID = System.Guid.NewGuid().ToString("N");
                //on peut faire cette bidouille sans inconvenient car 
                //le player n'a jamais bougé de son slot,et donc forcement le profileID est inchangé si il etait insicrit dans le leaderboard
                SaveData(i);
            }
        }
    }

    /// <summary>
    /// Writes slots 0 to 3, so the list must already hold four entries.
    /// </summary>
    public void SaveData()
    {
        for (int i = 0; i < 4; ++i)
        {
            SaveData(i);
        }
    }

    /// <summary>
    /// Requires a selected slot; with m_CurrentSlot at -1 the list index throws.
    /// </summary>
    public void SaveDataCurrentSlot()
    {
        SaveData(m_CurrentSlot);
    }

    /// <summary>
    /// Overwrites the whole record for slot i. For example, slot 2 is written to the key
    /// "Slot_Infos2".
    /// </summary>
    public void SaveData(int i)
    {
        JsonSerializor serializor = new JsonSerializor();
        string s = serializor.Serialize(m_LSlot[i]);
        m_DataStorer.SetString(m_SlotDataPath + i.ToString(), s);
    }

    /// <summary>
    /// Replaces every slot with four defaults and saves them. CompleteListWithDefaultSlot, by
    /// contrast, keeps existing entries and does not save.
    /// </summary>
    private void CreateDefaultListSlot()
    {
        m_LSlot.Clear();

        for (int i = 0; i < 4; ++i)
        {
            SlotInfo t_info = new SlotInfo();
            t_info.m_PlayerName = "Player" + (i + 1).ToString();
            t_info.m_KMap.CompleteWithDefaultKMap();
            t_info.m_ProfileID = System.Guid.NewGuid().ToString("N");
            m_LSlot.Add(t_info);
        }
        SaveData();
    }

    /// <summary>
    /// Pads from the current count up to four, naming each new slot after its index. With two slots
    /// it adds "Player3" and "Player4". It does nothing at four or more and does not save, so
    /// callers must save afterwards.
    /// </summary>
    private void CompleteListWithDefaultSlot()
    {
        for (int i = m_LSlot.Count; i < 4; ++i)
        {
            SlotInfo t_info = new SlotInfo();
            t_info.m_PlayerName = "Player" + (i + 1).ToString();
            t_info.m_KMap.CompleteWithDefaultKMap();
            t_info.m_ProfileID = System.Guid.NewGuid().ToString("N");
            m_LSlot.Add(t_info);
        }
    }

    public int GetNbSlot()
    {
        return m_LSlot.Count;
    }

    /// <summary>
    /// An index past the end returns an empty name rather than throwing.
    /// </summary>
    public String GetSlotPlayerName(int i)
    {
        if (i >= m_LSlot.Count)
            return String.Empty;
        return m_LSlot[i].m_PlayerName;
    }

    public bool IsSlotOpen(int i)
    {
        if (i >= m_LSlot.Count)
            return false;
        return m_LSlot[i].m_SlotIsOpen;
    }

    /// <summary>
    /// Lists every storage key, keeps only those starting with "Slot_&lt;id&gt;/" and deletes them.
    /// For slot 1 the prefix is "Slot_1/". The slot's own "Slot_Infos1" record stays in place and
    /// is overwritten by the caller's SaveData.
    /// </summary>
    private void EmptyData(int _SlotID)
    {
        //Delete all key that start by _Player_Prefix
        List<string> lAllKeys = m_DataStorer.GetAllKeys();
        string PlayerPath = GetPlayerPath(_SlotID);
        lAllKeys.RemoveAll((Sz) => !Sz.StartsWith(PlayerPath));
        for (int i = 0; i < lAllKeys.Count; ++i)
        {
            m_DataStorer.DeleteKey(lAllKeys[i]);
        }
    }

    /// <summary>
    /// The player's name and birth date are kept, while progress, flags, counters and the knowledge
    /// map go back to defaults. A new profile ID is generated.
    /// </summary>
    public void RestartSlot(int _SlotID)
    {
        //Empty data and then create a default SlotInfo
        EmptyData(_SlotID);
        SlotInfo t_Info = new SlotInfo();
        t_Info.m_PlayerName = m_LSlot[_SlotID].m_PlayerName;
        t_Info.m_PlayerBirthMonth = m_LSlot[_SlotID].m_PlayerBirthMonth;
        t_Info.m_PlayerBirthYear = m_LSlot[_SlotID].m_PlayerBirthYear;
        t_Info.m_KMap.CompleteWithDefaultKMap();
        t_Info.m_ProfileID = System.Guid.NewGuid().ToString("N");
        m_LSlot[_SlotID] = t_Info;
        SaveData(_SlotID);

    }

    /// <summary>
    /// The analytics event is sent only for a slot that was open. The slot then gets the default
    /// name for its index, a closed state and a new profile ID.
    /// </summary>
    public void ResetSlot(int _SlotID)
    {
        if (m_LSlot[_SlotID].m_SlotIsOpen)
        {
            GameMgr.m_Instance.m_AnalyticsMgr.SendEvent("Slot:ResetSlot");
        }

        EmptyData(_SlotID);
        SlotInfo sloti = new SlotInfo();
        sloti.m_PlayerName = "Player" + (_SlotID + 1).ToString();
        sloti.m_KMap.CompleteWithDefaultKMap();
        sloti.m_SlotIsOpen = false;
        sloti.m_ProfileID = System.Guid.NewGuid().ToString("N");
        m_LSlot[_SlotID] = sloti;
        SaveData(_SlotID);
   }

    /// <summary>
    /// Returns false for an empty list; otherwise true as soon as any slot is open, though every
    /// slot is still checked.
    /// </summary>
    public bool OneSlotOpen()
    {
        bool b1 = false;
        for (int i = 0; i < m_LSlot.Count; i++)
        {
            b1 |= IsSlotOpen(i);
        }
        return b1;
    }

    public int GetNbOpenSlot()
    {
        int resultat = 0;

        for (int i = 0; i < m_LSlot.Count; i++)
        {
            if (IsSlotOpen(i))
            {
                resultat++;
            }
        }
        return resultat;
    }

    /// <summary>
    /// Each slot is reset in turn, so one ResetSlot event is sent for every open slot.
    /// </summary>
    public void ResetAllSlot()
    {
        for (int i = 0; i < m_LSlot.Count; i++)
        {
            ResetSlot(i);
        }
    }

    public int GetCurrentPlayerIndex()
    {
        return m_CurrentSlot;
    }

    /// <summary>
    /// The index is not range-checked here. When the app info manager exists, the selected slot's
    /// name is read at once, so an invalid index throws at that point.
    /// </summary>
    public void SetCurrentSlot(int _SlotID)
    {
        m_CurrentSlot = _SlotID;

        if (GameMgr.m_Instance.m_AppInfoMgr != null)
        {
            GameMgr.m_Instance.m_AppInfoMgr.SetLastPlayerName(CurrentSlot_GetPlayerName());
        }
    }

    public void CurrentSlot_SetTutoDone(bool _b)
    {
        if (m_LSlot[m_CurrentSlot].m_IsTutoDone != _b)
        {
            m_LSlot[m_CurrentSlot].m_IsTutoDone = _b;
            SaveData(m_CurrentSlot);
        }
    }

    public void CurrentSlot_SetHas1000Coins(bool _b)
    {
        if (m_LSlot[m_CurrentSlot].m_Has1000Coins != _b)
        {
            m_LSlot[m_CurrentSlot].m_Has1000Coins = _b;
            SaveData(m_CurrentSlot);
        }
    }

    public void CurrentSlot_SetGooseAllOpen(bool _b)
    {
        if (m_LSlot[m_CurrentSlot].m_GooseAllOpen != _b)
        {
            m_LSlot[m_CurrentSlot].m_GooseAllOpen = _b;
            SaveData(m_CurrentSlot);
        }
    }

    /// <summary>
    /// Returns whatever entry the knowledge map holds under that name; callers cast it to the
    /// concrete knowledge type they expect.
    /// </summary>
    public KnowledgeBase CurrentSlot_GetKnowledge(string _b)
    {
        var va = m_LSlot[m_CurrentSlot].m_KMap.GetKnowledge(_b);
        return va;
    }

    /// <summary>
    /// A null entry is ignored. An entry of another knowledge type makes the direct cast throw. The
    /// increase is not saved here.
    /// </summary>
    public void CurrentSlot_IncreaseKnowledge(string _b)
    {
        KnowledgeValueI va = (KnowledgeValueI)m_LSlot[m_CurrentSlot].m_KMap.GetKnowledge(_b);
        if (va != null)
            va.Increase(1);
    }

    public bool CurrentSlot_IsTutoDone()
    {
        return m_LSlot[m_CurrentSlot].m_IsTutoDone;
    }

    public bool CurrentSlot_Has1000Coins()
    {
        return m_LSlot[m_CurrentSlot].m_Has1000Coins;
    }

    public bool CurrentSlot_IsGooseAllOpen()
    {
        return m_LSlot[m_CurrentSlot].m_GooseAllOpen;
    }
    public bool CurrentSlot_HasPlayBiggerZone()
    {
        return m_LSlot[m_CurrentSlot].m_HasPlayBiggerZone;
    }
    public bool CurrentSlot_HasPlayPuzzle()
    {
        return m_LSlot[m_CurrentSlot].m_HasPlayPuzzle;
    }

    public bool CurrentSlot_HasPlayMultitouchOnce()
    {
        return m_LSlot[m_CurrentSlot].m_HasPlayMultitouchOnce;
    }

    public int CurrentSlot_PuzzleMenu_CurrentCategory()
    {
        return m_LSlot[m_CurrentSlot].m_PuzzleMenu_CurrentCategory;
    }

    public int CurrentSlot_GooseMenu_CurrentCategory()
    {
        return m_LSlot[m_CurrentSlot].m_GooseMenu_CurrentCategory;
    }

    public int CurrentSlot_Runner_CurrentCategory()
    {
        return m_LSlot[m_CurrentSlot].m_RunnerMenu_CurrentCategory;
    }

    public int CurrentSlot_Runner_CurrentDifficulty()
    {
        return m_LSlot[m_CurrentSlot].m_RunnerMenu_CurrentDifficulty;
    }

    public int CurrentSlot_Runner_CurrentInputMode()
    {
        return m_LSlot[m_CurrentSlot].m_RunnerMenu_CurrentInputMode;
    }

    public string CurrentSlot_LastPuzzlePlayed()
    {
        return m_LSlot[m_CurrentSlot].m_LastPuzzlePlayed;
    }

    public string CurrentSlot_LastRunnerPlayed()
    {
        return m_LSlot[m_CurrentSlot].m_LastRunnerPlayed;
    }

    /// <summary>
    /// An unchanged name does nothing, even if it is one of the two special names. When either
    /// special name is given, compared after ToUpper, several progress flags are set. Each flag
    /// setter saves on its own before the name is saved and sent to the app info manager.
    /// </summary>
    public void CurrentSlot_SetPlayerName(string _Name)
    {
        if (m_LSlot[m_CurrentSlot].m_PlayerName != _Name)
        {
            if(_Name.ToUpper() == "ALLOPEN" || _Name.ToUpper() == "VALROVIA")
            {
                CurrentSlot_SetHas1000Coins(true);
                CurrentSlot_SetGooseAllOpen(true);
                CurrentSlot_SetTutoDone(true);
                CurrentSlot_SetHasPlayPuzzle(true);
                CurrentSlot_SetHasPlayBiggerZone(true);
            }
            m_LSlot[m_CurrentSlot].m_PlayerName = _Name;
            SaveData(m_CurrentSlot);
            GameMgr.m_Instance.m_AppInfoMgr.SetLastPlayerName(_Name);
        }
    }

    public void CurrentSlot_SetLastPuzzlePlayed(string _pzlName)
    {
        if (m_LSlot[m_CurrentSlot].m_LastPuzzlePlayed != _pzlName)
        {
            m_LSlot[m_CurrentSlot].m_LastPuzzlePlayed = _pzlName;
            SaveData(m_CurrentSlot);
        }
    }


    public void CurrentSlot_SetLastRunnerPlayed(string _pzlName)
    {
        if (m_LSlot[m_CurrentSlot].m_LastRunnerPlayed != _pzlName)
        {
            m_LSlot[m_CurrentSlot].m_LastRunnerPlayed = _pzlName;
            SaveData(m_CurrentSlot);
        }
    }

    /// <summary>
    /// Opening a closed slot sends an OpenSlot event with the slot index. The first opening ever
    /// also marks the slot as once-opened and sends SlotWasOpenOnce. That once-opened flag is saved
    /// only when the open state actually changes. Closing a slot sends no event.
    /// </summary>
    public void CurrentSlot_SetOpen(bool _b)
    {
        if(_b ==true)
        {
            if (m_LSlot[m_CurrentSlot].m_SlotIsOpen == false)
            {
                GameMgr.m_Instance.m_AnalyticsMgr.SendEvent("Slot:OpenSlot"+ m_CurrentSlot);
            }
            if (m_LSlot[m_CurrentSlot].m_SlotWasOpenOnce ==false)
            {
                m_LSlot[m_CurrentSlot].m_SlotWasOpenOnce = true;
                GameMgr.m_Instance.m_AnalyticsMgr.SendEvent("Slot:SlotWasOpenOnce" + m_CurrentSlot);
            }
        }
        if(m_LSlot[m_CurrentSlot].m_SlotIsOpen != _b)
        {
            m_LSlot[m_CurrentSlot].m_SlotIsOpen = _b;
            SaveData(m_CurrentSlot);
        }
    }
    /// <summary>
    /// Saves even when the values are unchanged.
    /// </summary>
    public void CurrentSlot_SetPlayerBirth(int _Month, int _Year)
    {
        m_LSlot[m_CurrentSlot].m_PlayerBirthMonth = _Month;
        m_LSlot[m_CurrentSlot].m_PlayerBirthYear = _Year;
        SaveData(m_CurrentSlot);
    }

    /// <summary>
    /// Unlike most flag setters, this one saves even when the value is unchanged.
    /// </summary>
    public void CurrentSlot_SetHasPlayBiggerZone(bool _value)
    {
        m_LSlot[m_CurrentSlot].m_HasPlayBiggerZone = _value;
        SaveData(m_CurrentSlot);
    }

    /// <summary>
    /// This and the other time accumulators below change memory only and are saved later with the
    /// slot.
    /// </summary>
    public void CurrentSlot_AddBiggerZoneTime(float _value)
    {
        m_LSlot[m_CurrentSlot].m_BiggerZoneTime += _value;
    }
    public void CurrentSlot_AddGooseTime(float _value)
    {
        m_LSlot[m_CurrentSlot].m_GooseTime += _value;
    }
    public void CurrentSlot_AddPuzzleTime(float _value)
    {
        m_LSlot[m_CurrentSlot].m_PuzzleTime += _value;
    }
    public void CurrentSlot_AddRunnerTime(float _value)
    {
        m_LSlot[m_CurrentSlot].m_RunnerTime += _value;
    }
    public void CurrentSlot_AddPlayerInGameTime(float _value)
    {
        m_LSlot[m_CurrentSlot].m_PlayerInGameTime += _value;
    }

    public void CurrentSlot_SetHasPlayPuzzle(bool _value)
    {
        if (m_LSlot[m_CurrentSlot].m_HasPlayPuzzle != _value)
        {
            m_LSlot[m_CurrentSlot].m_HasPlayPuzzle = _value;
            SaveData(m_CurrentSlot);
        }
    }
    public void CurrentSlot_SetHasPlayMultitouchOnce(bool _value)
    {
        if (m_LSlot[m_CurrentSlot].m_HasPlayMultitouchOnce != _value)
        {
            m_LSlot[m_CurrentSlot].m_HasPlayMultitouchOnce = _value;
            SaveData(m_CurrentSlot);
        }
    }

    public void CurrentSlot_SetPuzzleMenu_CurrentCategory(int _value)
    {
        if (m_LSlot[m_CurrentSlot].m_PuzzleMenu_CurrentCategory != _value)
        {
            m_LSlot[m_CurrentSlot].m_PuzzleMenu_CurrentCategory = _value;
            SaveData(m_CurrentSlot);
        }
    }

    public void CurrentSlot_SetGooseMenu_CurrentCategory(int _value)
    {
        if (m_LSlot[m_CurrentSlot].m_GooseMenu_CurrentCategory != _value)
        {
            m_LSlot[m_CurrentSlot].m_GooseMenu_CurrentCategory = _value;
            SaveData(m_CurrentSlot);
        }
    }

    public void CurrentSlot_SetRunnerMenu_CurrentCategory(int _value)
    {
        if (m_LSlot[m_CurrentSlot].m_RunnerMenu_CurrentCategory != _value)
        {
            m_LSlot[m_CurrentSlot].m_RunnerMenu_CurrentCategory = _value;
            SaveData(m_CurrentSlot);
        }
    }
    
    public void CurrentSlot_SetRunner_CurrentDifficulty(int _value)
    {
        if (m_LSlot[m_CurrentSlot].m_RunnerMenu_CurrentDifficulty != _value)
        {
            m_LSlot[m_CurrentSlot].m_RunnerMenu_CurrentDifficulty = _value;
            SaveData(m_CurrentSlot);
        }
    }

    public void CurrentSlot_SetRunner_CurrentInputMode(int _value)
    {
        if (m_LSlot[m_CurrentSlot].m_RunnerMenu_CurrentInputMode != _value)
        {
            m_LSlot[m_CurrentSlot].m_RunnerMenu_CurrentInputMode = _value;
            SaveData(m_CurrentSlot);
        }
    }

    public String CurrentSlot_GetPlayerName()
    {
        return m_LSlot[m_CurrentSlot].m_PlayerName;
    }

    public int CurrentSlot_GetPlayerBirthMonth()
    {
        return m_LSlot[m_CurrentSlot].m_PlayerBirthMonth;
    }

    public int CurrentSlot_GetPlayerBirthYear()
    {
        return m_LSlot[m_CurrentSlot].m_PlayerBirthYear;
    }

    public bool CurrentSlot_IsOpen()
    {
        return m_LSlot[m_CurrentSlot].m_SlotIsOpen;
    }

    /// <summary>
    /// The start and win counters change memory only and are stored with the slot's next save.
    /// </summary>
    public void CurrentSlot_StartPuzzle()
    {
        m_LSlot[m_CurrentSlot].m_NbPuzzleStarted++;
    }

    public int CurrentSlot_GetNbPuzzleStarted()
    {
        return m_LSlot[m_CurrentSlot].m_NbPuzzleStarted;
    }

    /// <summary>
    /// Sums over all four slots, closed or open.
    /// </summary>
    public int AllSlot_GetNbPuzzleStarted()
    {
        int res = 0;
        for (int i = 0; i < m_LSlot.Count; ++i)
        {
            res += m_LSlot[i].m_NbPuzzleStarted;
        }

        return res;
    }

    public void CurrentSlot_WinPuzzle()
    {
        m_LSlot[m_CurrentSlot].m_NbPuzzleWon++;
    }

    public int CurrentSlot_GetNbPuzzleWon()
    {
        return m_LSlot[m_CurrentSlot].m_NbPuzzleWon;
    }

    public int AllSlot_GetNbPuzzleWon()
    {
        int res = 0;
        for (int i = 0; i < m_LSlot.Count; ++i)
        {
            res += m_LSlot[i].m_NbPuzzleWon;
        }

        return res;
    }

    public void CurrentSlot_StartRunner()
    {
        m_LSlot[m_CurrentSlot].m_NbRunnerStarted++;
    }

    public int CurrentSlot_GetNbRunnerStarted()
    {
        return m_LSlot[m_CurrentSlot].m_NbRunnerStarted;
    }

    public int AllSlot_GetNbRunnerStarted()
    {
        int res = 0;
        for (int i = 0; i < m_LSlot.Count; ++i)
        {
            res += m_LSlot[i].m_NbRunnerStarted;
        }

        return res;
    }

    /// <summary>
    /// Difficulty indexes a four-entry array and InputChoice a three-entry array; out-of-range
    /// values throw after the total has already been incremented.
    /// </summary>
    public void CurrentSlot_WinRunner(int Difficulty, int InputChoice)
    {
        m_LSlot[m_CurrentSlot].m_NbRunnerWon++;
        m_LSlot[m_CurrentSlot].m_NbRunnerWonPerDiff[Difficulty]++;
        m_LSlot[m_CurrentSlot].m_NbRunnerWonPerInput[InputChoice]++;
    }

    public int CurrentSlot_GetNbRunnerWon()
    {
        return m_LSlot[m_CurrentSlot].m_NbRunnerWon;
    }

    public int AllSlot_GetNbRunnerWon()
    {
        int res = 0;
        for (int i = 0; i < m_LSlot.Count; ++i)
        {
            res += m_LSlot[i].m_NbRunnerWon;
        }

        return res;
    }

    /// <summary>
    /// Keeps only the highest value seen. With a maximum of 500, SetMoney(300) leaves 500 and
    /// SetMoney(800) stores 800. Nothing is saved here.
    /// </summary>
    public void CurrentSlot_SetMoney(int _Money)
    {
        if (_Money > m_LSlot[m_CurrentSlot].m_MaxMoneyEver)
        {
            m_LSlot[m_CurrentSlot].m_MaxMoneyEver = _Money;
        }
    }

    public int CurrentSlot_GetMaxMoneyEver()
    {
        return m_LSlot[m_CurrentSlot].m_MaxMoneyEver;
    }

    /// <summary>
    /// The knowledge entry is expected to be an integer array with nine cells per category. For
    /// example, category 2, level 4 gives index 22. A cell is written only while it still holds -1,
    /// so the first money value recorded for a level stays.
    /// </summary>
    public void CurrentSlot_SetMaxMoneyAtStartLevel(String _MapName, int Categorie, int level, int _MaxMoney)
    {
        KnowledgeArrayI cell = null;

        cell = (KnowledgeArrayI)GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GetKnowledge(_MapName);

        int x = Categorie * 9 + level;
        int[] tab = cell.GetData();
        if (tab[x] == -1)
        {
            tab[x] = _MaxMoney;
        }
    }

    //utilisé dans le menu player pour le restart popup
    public void CurrentSlot_Restart()
    {
        RestartSlot(m_CurrentSlot);
    }

    /// <summary>
    /// Builds the per-player key prefix. For example, slot 3 gives "Slot_3/", which EmptyData
    /// matches with StartsWith.
    /// </summary>
    public string GetPlayerPath(int _slotID)
    {
        string path = m_PlayerPrefix + _slotID.ToString() + "/";
        return path;
    }

    /// <summary>
    /// With no slot selected this returns "Slot_-1/".
    /// </summary>
    public string GetCurrentPlayerPath()
    {
        string path = GetPlayerPath(m_CurrentSlot);
        return path;
    }
}
