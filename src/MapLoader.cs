/*
 * Builds a map scene on start and handles leaving it. On the first visit, a Sub1, Sub4 or "_Map"
 * scene is generated procedurally, while a Sub3 scene is only counted. Each later visit to these
 * scenes loads the world saved in an XML file named after the scene. Pyramid, Moss and Ice scenes
 * instead call the generator stored at the current Z/Y/X cell. ExitScene moves the map coordinates
 * and starts a fade whose callback saves the world and loads NextScene.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapLoader : MonoBehaviour
{
    /// <summary>
    /// This is static, so the visit counts survive scene loads. A name that is absent means the
    /// scene has not been built since the app started.
    /// </summary>
    public static Dictionary<string, int> m_Dico = new Dictionary<string, int>();
    public static string NextScene = string.Empty;

    void Start()
    {
        // This equals 56/3 ≈ 18.67. "_Map" scenes pass half of it, about 9.33, and the others pass
        // 0.
        float srcalecoef = (4f / 3f) * 14;

        LevelGenerator.Instance.rY = 1.9f;
        LevelGenerator.Instance.m_NSDS = FindObjectOfType<NumSceneDirectoryServices>();

        string name = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

        // The checks run in this order, so a name matching several patterns takes the first
        // branch.
        if (name.Contains("Sub3"))
        {
            // The first visit only records the count; nothing is generated for Sub3.
            if (m_Dico.ContainsKey(name) == false)
            {
                m_Dico.Add(name, 1);
            }
            else
            {
                m_Dico[name]++;
                // This reads the XML that XmlLoad saved when this scene was last left.
                Level_File.Charger(name + ".xml");
                Level_File.SetWorld();
            }
        }
        else if (name.Contains("Sub1"))
        {
            if (m_Dico.ContainsKey(name) == false)
            {
                LevelGenerator.Instance.Lvl_Sandbox_Props(0 * srcalecoef);
                m_Dico.Add(name, 1);
            }
            else
            {
                m_Dico[name]++;
                Level_File.Charger(name + ".xml");
                Level_File.SetWorld();
            }
        }
        else if (name.Contains("Sub4"))
        {
            if (m_Dico.ContainsKey(name) == false)
            {
                LevelGenerator.Instance.Lvl_World_Trampoline(0 * srcalecoef);
                m_Dico.Add(name, 1);
            }
            else
            {
                m_Dico[name]++;
                Level_File.Charger(name + ".xml");
                Level_File.SetWorld();
            }
        }
        else if (name.Contains("Pyramid") 
            || name.Contains("Moss")
            || name.Contains("Ice"))
        {
            // These scenes are rebuilt from the map cell on every visit and never read saved XML.
            LevelGenerator.Instance.m_LevelMap[LevelGenerator.CurrentMapZ][LevelGenerator.CurrentMapY][LevelGenerator.CurrentMapX](0);
            Camera.main.orthographicSize = 7f;
        }
        else if (name.Contains("_Map"))
        {
            if (m_Dico.ContainsKey(name) == false)
            {
                LevelGenerator.Instance.Lvl_World_Test00(0.5f * srcalecoef);
                m_Dico.Add(name, 1);
            }
            else
            {

                m_Dico[name]++;
                Level_File.Charger(name + ".xml");
                Level_File.SetWorld();
            }
        }
    }

    

    void Update()
    {

    }

    public static void ExitScene(int _progression = 1)
    {
        // The call is ignored while a fade-out is already running.
        if (Fade.Instance.m_FadeType == Fade.FadeType.Out)
            return;

        ClickToEarn.All();

        Debug.Log("ExitScene");
        
        ScTetriBlock.IntroCameraDirection = _progression;
        // XmlLoad is handed to the fade as its callback. It saves the active scene's world and
        // loads NextScene, which ExitScene does not set.
        Fade.Instance.StartOut(XmlLoad);
        BuildingManager.Instance.m_LShop.Clear();
        ClickToEarn.m_LInstance.Clear();
        
        // Only 1 and -1 move the map position; any other value just fades out and saves.
        if (_progression == 1) NextLevel();
        else if (_progression == -1) PreviousLevel();

        Debug.Log("Opening : " + LevelGenerator.CurrentMapX + string.Empty + LevelGenerator.CurrentMapY);
    }
    public static void XmlLoad()
    {
        string name = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        // GetWorld is called before Sauvegarder so the save holds the scene as it stands. The file
        // name matches the one Start reads on the next visit.
        Level_File.GetWorld();
        Level_File.Sauvegarder(name + ".xml");
        Basket.LeaveScene();
        ScLoading.LoadLevel(NextScene);
    }

    public static void NextLevel()
    {
        string name = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        if (name.Contains("_Pyramid")
            || name.Contains("Moss")
            || name.Contains("Ice"))
        {
            // Advances X along the current row, then wraps to the next row, then to the next Z
            // layer; past the last layer Z stays on the last one.
            if (LevelGenerator.CurrentMapX < LevelGenerator.Instance.m_LevelMap[LevelGenerator.CurrentMapZ][LevelGenerator.CurrentMapY].Count - 1)
            {
                LevelGenerator.CurrentMapX++;
            }
            else
            {
                LevelGenerator.CurrentMapX = 0;
                LevelGenerator.CurrentMapY++;

                // Take a Z layer with rows of 3 and 2 cells. X = 2, Y = 0 moves to X = 0, Y = 1;
                // from X = 1, Y = 1 it moves to X = 0, Y = 0 and Z + 1.
                if (LevelGenerator.CurrentMapY > LevelGenerator.Instance.m_LevelMap[LevelGenerator.CurrentMapZ].Count - 1)
                {
                    LevelGenerator.CurrentMapZ++;
                    LevelGenerator.CurrentMapY = 0;
                    if (LevelGenerator.CurrentMapZ > LevelGenerator.Instance.m_LevelMap.Count - 1)
                        LevelGenerator.CurrentMapZ = LevelGenerator.Instance.m_LevelMap.Count - 1;

                    Debug.Log("NewPlanet");
                }
            }
        }
    }

    public static void PreviousLevel()
    {
       
        // Only X steps back, and at X = 0 nothing changes; Y and Z never decrease.
        if (LevelGenerator.CurrentMapX > 0)
        {
       
            LevelGenerator.CurrentMapX--;
        }
    }
}
