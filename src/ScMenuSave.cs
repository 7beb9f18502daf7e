/*
 * Manages save slots. Slot metadata (number, image path, name, timestamp) is serialized to one
 * string under a single storage key, loaded into m_LSaveInfo in Start, and paired with a texture
 * per entry in m_LSlotImages. m_CurrentSaveShown indexes both lists, and the value equal to their
 * count stands for the new-game view; MoveToTarget shows either that view or the current slot's
 * name and timestamp. Creating or deleting a slot rewrites the stored string, and deleting also
 * removes every storage key under that slot's prefix. Buttons reach the instance through Inst,
 * which Start sets.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using VALROVIA.Persistence;


public class ScMenuSave : MonoBehaviour
{
    public class SaveInfo
    {
        public int m_Slot;
        /// <summary>
        /// A Resources path; GenerateSlotImages and CreateNewSlot load it as the slot's texture.
        /// </summary>
        public string m_Image = "Numbs/Full/01";
        public string m_Name = "Save";
        public string m_TimeStamp = "000000";
    }

    [SerializeField]
    private TextMesh m_TextInfo;

    /// <summary>
    /// Static, so the chosen slot number survives the scene load that OpenSave starts; Start resets
    /// it to 0.
    /// </summary>
    public static int m_CurrentSaveTarget = -1;
    public static string m_SlotPrefix = "SaveSlot_";


    public static ScMenuSave Inst = null;
    public int m_CurrentSaveShown = 0;
    public List<SaveInfo> m_LSaveInfo = new List<SaveInfo>();
    /// <summary>
    /// Must stay index-aligned with m_LSaveInfo: CreateNewSlot appends to both, and deletion
    /// rebuilds this list.
    /// </summary>
    public List<Texture2D> m_LSlotImages = new List<Texture2D>();

    private GameObject m_GOSave1;
    private GameObject m_GOSave2;
    private GameObject m_GONewGame;

    private MultiTouchMgr2 m_MultiTouchMgr2 = new MultiTouchMgr2();

    private ISerializor<string> m_Serializor;
    private IDataStorage m_Storer;
    private string m_PathSaveInfo = "Slot_SaveInfo";


    #region Event based

    private void Start()
    {
        // We reset the Force for the Map here
        BT_MapMain.m_ForceOpenMap = true;


        // On the first hit we create the storer and deserializor, to load the data
        m_Storer = new DataPersistence("VALROVIA_DATA/");
        m_Serializor = new JsonSerializor();
        // LoadData uses m_Storer and m_Serializor, so both are created before it runs.
        LoadData();


        // Because there is no save menu anymore...
        m_CurrentSaveTarget = 0;
        m_CurrentSaveShown = 0;

        Inst = this;

        // MoveToTarget indexes m_LSlotImages, so the images are generated before it is called.
        GenerateSlotImages();


        // Found by name in the scene; MoveToTarget uses all three without a null check, so these
        // objects must exist.
        m_GOSave1 = GameObject.Find("Save1");
        m_GOSave2 = GameObject.Find("Save2");
        m_GONewGame = GameObject.Find("NewGameButton");

        MoveToTarget();
    }

    private void GenerateSlotImages()
    {
        m_LSlotImages.Clear();
        for (int i = 0; i < m_LSaveInfo.Count; ++i)
            m_LSlotImages.Add(Resources.Load<Texture2D>(m_LSaveInfo[i].m_Image));
    }

    private void LoadData()
    {
        // Load
        m_LSaveInfo.Clear();
        // With no stored key the list stays empty, so only the new-game view can be shown.
        if (m_Storer.HasKey(m_PathSaveInfo))
        {
            string mFile = m_Storer.GetString(m_PathSaveInfo, string.Empty);
            m_LSaveInfo = m_Serializor.Deserialize<List<SaveInfo>>(mFile);
        }
    }

    private void SaveData()
    {
        // Save
        string mFile = m_Serializor.Serialize(m_LSaveInfo);
        m_Storer.SetString(m_PathSaveInfo, mFile);
    }

    public void MoveToTarget()
    {
        m_GOSave2.SetActive(false);

        // Index Count is the new-game view; there is no check for larger values, and BT_SaveNext
        // keeps the index within 0 to Count by hiding itself at the edges.
        if (m_CurrentSaveShown == m_LSaveInfo.Count)
        {
            m_GOSave1.SetActive(false);
            m_GONewGame.SetActive(true);
        }
        else
        {
            SpriteRenderer mSR = m_GOSave1.GetComponent<SpriteRenderer>();
            Texture2D mTex = m_LSlotImages[m_CurrentSaveShown];
            // Creates a new Sprite from the slot texture on every call, with its pivot at the
            // centre.
            mSR.sprite = Sprite.Create(mTex, new Rect(0, 0, mTex.width, mTex.height), new Vector2(0.5f, 0.5f));
            m_GOSave1.SetActive(true);
            mSR.enabled = false;

            m_GONewGame.SetActive(false);

            SaveInfo mSi = m_LSaveInfo[m_CurrentSaveShown];
            m_TextInfo.text = mSi.m_Name + "\n" + mSi.m_TimeStamp;
        }
    }

    private void Update()
    {
    }

    #endregion

    public void OpenSave()
    {
        // Stores the slot number, not the list index, for the loaded scene to use.
        m_CurrentSaveTarget = m_LSaveInfo[m_CurrentSaveShown].m_Slot;
        ScLoading.LoadLevel("ScPreSchool_Dragon");

        // Clear the Environment
        ProgressionDisplayer.m_LSlot.Clear();

        Debug.Log("Open the save : " + m_LSaveInfo[m_CurrentSaveShown].m_Name);
    }

    public void CreateNewSlot()
    {
        int mNext = GetNextSmallestSlot();
        // -1 means all 100 slot numbers are taken, and then nothing is created.
        if (mNext >= 0)
        {
            SaveInfo mSI = new SaveInfo();

            // Create base
            mSI.m_Slot = mNext;
            // Example: slot 7 is named Save07.
            mSI.m_Name = "Save" + mNext.ToString("00");
            mSI.m_TimeStamp = DateTime.Now.ToString();
            // The integer Random.Range excludes its upper bound, so this picks image 01 to 09.
            mSI.m_Image = "Numbs/Full/" + UnityEngine.Random.Range(1, 10).ToString("00");

            // Add the save
            m_LSaveInfo.Add(mSI);
            m_LSlotImages.Add(Resources.Load<Texture2D>(mSI.m_Image));


            // Save
            SaveData();

            // Set next as main
            m_CurrentSaveShown = m_LSaveInfo.Count - 1;
        }
    }

    /// <summary>
    /// Return the save info from the right Slot
    /// </summary>
    private SaveInfo GetSaveInfoFromSlot(int _slot)
    {
        // Returns null when no entry has that slot number; with duplicates the first match wins.
        SaveInfo mSI = null;
        for (int i = 0; i < m_LSaveInfo.Count; ++i)
        {
            if (m_LSaveInfo[i].m_Slot == _slot)
            {
                mSI = m_LSaveInfo[i];
                break;
            }
        }
        return mSI;
    }

    public void DeleteCurrentSlot()
    {
        if (m_CurrentSaveShown < m_LSaveInfo.Count)
            DeleteSlot_LL(m_LSaveInfo[m_CurrentSaveShown].m_Slot);
    }

    private void DeleteSlot_LL(int _slot)
    {
        SaveInfo mSI = GetSaveInfoFromSlot(_slot);
        if (mSI != null)
        {
            // Example: slot 3 gives the prefix SaveSlot_03/, and any storage key starting with it
            // is deleted.
            string mWorkString = m_SlotPrefix + mSI.m_Slot.ToString("00") + "/";

            var mKeys = m_Storer.GetAllKeys();
            for (int i = 0; i < mKeys.Count; ++i)
            {
                if (mKeys[i].StartsWith(mWorkString))
                    m_Storer.DeleteKey(mKeys[i]);
            }

            m_LSaveInfo.Remove(mSI);
            // Images are rebuilt from scratch so they stay aligned with the shortened list.
            GenerateSlotImages();
            SaveData();

            // Steps back one entry but not below 0. Example: deleting index 2 of 3 shows index 1,
            // while deleting index 0 stays at 0, which shows the next slot or, if the list is now
            // empty, the new-game view.
            m_CurrentSaveShown = Mathf.Max(0, m_CurrentSaveShown - 1);
            MoveToTarget();
        }
    }

    /// <summary>
    /// From 0 to 99
    /// </summary>
    public int GetNextSmallestSlot()
    {
        // Returns the lowest number from 0 to 99 that no entry uses, or -1 if all are used; for
        // example, slots 0, 1 and 3 give 2.
        int mRes = -1;

        List<int> mSlots = new List<int>();
        for (int i = 0; i < m_LSaveInfo.Count; ++i)
            mSlots.Add(m_LSaveInfo[i].m_Slot);

        for (int i = 0; i < 100; ++i)
        {
            if (!mSlots.Contains(i))
            {
                mRes = i;
                break;
            }
        }

        return mRes;
    }
}
