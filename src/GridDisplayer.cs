/*
 * Builds menu pages as child buttons. List mode shows one button per category texture; grid mode
 * shows a 3 × 2 page of one category's puzzle textures. The static m_Progression remembers each
 * level's state across instances, and ShowGrid opens the level that follows a finished one.
 * Thumbnails are locked unless the level is Done. After building the grid it spawns combo effects
 * for each finished column and row, and a one-time explosion on the level named in JustUnlock.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GridDisplayer : MonoBehaviour
{
    public enum GridMode
    {
        Grid,
        List,
    }

    public GameObject m_BTPrefab;
    public GridMode m_Grid;
    public int ScreenNumber;
    /// <summary>
    /// Indexed [column i, row j]; true when that slot's level is Done. ShowGrid fills it and
    /// CheckCombo reads it.
    /// </summary>
    public bool[,] m_ComboState = new bool[3, 2];


    public static PuzzleProgression m_Progression = new PuzzleProgression();

    /// <summary>
    /// Level to celebrate on the next grid build; cleared once its explosion has spawned.
    /// </summary>
    public static string JustUnlock = string.Empty;

    // Use this for initialization
    void Start()
    {
        Refresh();
    }

    public void Refresh()
    {
        gameObject.ClearAllChild();

        if (m_Grid == GridMode.Grid)
        {
            ShowGrid();
        }

        if (m_Grid == GridMode.List)
        {
            ShowList();
        }
    }

    public void ShowList()
    {
        Vector3 Start = new Vector3(0.0f, -1.0f, 0.0f);

        Texture2D[] textures = Resources.LoadAll<Texture2D>("PuzzleCategory/");


        for (int i = 0; i < textures.Length; ++i)
        {
            // Buttons are 2.5 units apart going down: button 2 sits at y = -1 - 5 = -6.
            Vector3 Offset = new Vector3(0.0f, -i * 2.5f, 0.0f);
            Offset += Start;

            GameObject go = (GameObject)Instantiate(m_BTPrefab, Offset, Quaternion.identity);
            go.transform.parent = transform;
            go.transform.localPosition = Offset;

            // Registers every category here; ShowGrid indexes m_Level[Category] directly, so the
            // list must have been built before a grid is.
            if (!m_Progression.m_Level.ContainsKey(textures[i].name))
            {
                m_Progression.m_Level.Add(textures[i].name, new PuzzleProgressionLevel());
            }

            if (i < textures.Length)
            {
                go.GetComponentInChildren<ThumbnailScript>().SetPicture(textures[i], false);

                go.GetComponentInChildren<BT_ShowLevel>().m_Category = textures[i].name;
            }
        }
    }

    public void CheckCombo()
    {
        CheckColumn();
        CheckRow();
    }


    public void CheckColumn()
    {
        // A column needs both rows Done. The effect x is -4 + 4i: column 2 gives (4, -0.5).
        for (int i = 0; i < 3; ++i)
        {
            bool bValid = true;
            for (int j = 0; j < 2; ++j)
            {
                if (!m_ComboState[i, j])
                {
                    bValid = false;
                }
            }

            if (bValid)
            {
                Vector3 Start2 = new Vector3(-4.0f, 1.5f, 0.0f);
                Vector3 Offset2 = new Vector3(i * 4, -2.0f, 0.0f);
                Offset2 += Start2;
                GameObject go2 = (GameObject)Resources.Load("Puzzle/Fx/ComboVertical");
                Instantiate(go2, Offset2, Quaternion.identity);
            }


        }

    }
    public void CheckRow()
    {
        // A row needs all three columns Done. The effect is placed at x = 0, above the middle
        // column, with y = 1.5 - 4j.
        for (int j = 0; j < 2; ++j)
        {
            bool bValid = true;

            for (int i = 0; i < 3; ++i)
            {
                if (!m_ComboState[i, j])
                {
                    bValid = false;
                }
            }

            if (bValid)
            {
                Vector3 Start2 = new Vector3(-4.0f, 1.5f, 0.0f);
                Vector3 Offset2 = new Vector3(4, -j * 4.0f, 0.0f);
                Offset2 += Start2;
                GameObject go2 = (GameObject)Resources.Load("Puzzle/Fx/ComboHorizontal");
                Instantiate(go2, Offset2, Quaternion.identity);
            }
        }
    }

    public void ShowGrid()
    {
        string SelectedCategory = BT_ShowLevel.SelectedCategory;


        Texture2D[] textures = Resources.LoadAll<Texture2D>("Puzzle/" + SelectedCategory);



        // Six slots per screen: screen 2 starts at texture 12.
        int Start = ScreenNumber * 6;


        // Holds the state of the slot visited before. Starting at Open, not Done, means the first
        // slot of a screen is never opened by it.
        LevelState stateLevel = LevelState.Open;

        Vector3 Start2 = new Vector3(-4.0f, 1.5f, 0.0f);


        // Create a Grid of 3*2 slot
        for (int i = 0; i < 3; ++i)
        {

            for (int j = 0; j < 2; ++j)
            {
                // i = 1, j = 1 gives (-4 + 4, 1.5 - 4) = (0, -2.5).
                Vector3 Offset = new Vector3(i * 4, -j * 4.0f, 0.0f);
                Offset += Start2;
                GameObject go = (GameObject)Instantiate(m_BTPrefab, Offset, Quaternion.identity);

                go.transform.parent = transform;
                go.transform.localPosition = Offset;

                // Slot texture index is Start + j * 3 + i, so the top row holds textures 0-2. The
                // loops visit them in the order 0, 3, 1, 4, 2, 5.
                if (Start + j * 3 + i < textures.Length)
                {

                    bool bLocked = true;

                    // Only the first slot of screen 0 is registered Open on first sight; all
                    // others start Close.
                    if (ScreenNumber == 0 && i == 0 && j == 0)
                    {
                        bLocked = false;
                    }


                    // Progression
                    string Category = BT_ShowLevel.SelectedCategory;
                    string LevelName = textures[Start + j * 3 + i].name;

                    // Sets a state only the first time a level is seen; later builds keep the
                    // stored state.
                    if (!m_Progression.m_Level[Category].m_LLevelState.ContainsKey(LevelName))
                    {
                        if (bLocked == true)
                        {
                            m_Progression.m_Level[Category].m_LLevelState.Add(LevelName, LevelState.Close);

                        }

                        else
                        {
                            m_Progression.m_Level[Category].m_LLevelState.Add(LevelName, LevelState.Open);
                        }
                    }


                    // A level visited right after a Done one in loop order is opened. For example,
                    // if texture 0 is Done, texture 3 becomes Open.
                    if (stateLevel == LevelState.Done && m_Progression.m_Level[Category].m_LLevelState[LevelName] != LevelState.Done)
                    {
                        m_Progression.m_Level[Category].m_LLevelState[LevelName] = LevelState.Open;
                    }

                    stateLevel = m_Progression.m_Level[Category].m_LLevelState[LevelName];


                    // Recomputed from the stored state: Open levels are also drawn locked, and
                    // only Done ones are unlocked.
                    bLocked = true;

                    if (stateLevel == LevelState.Done)
                    {
                        bLocked = false;
                    }

                    m_ComboState[i, j] = !bLocked;

                    if (JustUnlock == textures[Start + j * 3 + i].name)
                    {
                        GameObject go2 = (GameObject)Resources.Load("RecoNumber/Fx/Explosion");

                        GameObject Explosion = (GameObject)Instantiate(go2, go.transform.position, Quaternion.identity);
                        Explosion.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                        Explosion.transform.position = go.transform.position;
                        JustUnlock = string.Empty;

                    }


                    go.GetComponentInChildren<ThumbnailScript>().SetPicture(textures[Start + j * 3 + i], bLocked);



                    go.GetComponentInChildren<BT_LaunchPuzzle>().m_PuzzleName = LevelName;

                }

                else
                {
                    // Slots with no texture on this screen stay hidden.
                    go.SetActive(false);
                }
            }


        }

        CheckCombo();
    }








}
