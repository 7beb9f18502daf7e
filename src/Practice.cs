/*
 * Runs practice mode as a four-state loop advanced once per frame. initHub builds the level icons,
 * hub waits for a level to be picked, initLevel hands over to PracticeAddition, and level keeps
 * calling StepUpdate until it returns true, which leads back to initHub. A level is picked when
 * LaunchLevel writes practiceAddition.m_currentLevel, so -1 there means nothing is selected. The
 * other public methods draw and clear the pieces under the deck, table, lives and level-path
 * holders, and NextStep passes a win or loss to PracticeAddition.
 */
using UnityEngine;

public class Practice : MonoBehaviour {

    public static Practice Instance = null;

    public GameObject m_deck;
    public GameObject m_table;

    public GameObject m_levelPath;

    public GameObject m_lifes;

    /// <summary>
    /// Highest unlocked levelId; initHub hides icons with a larger id.
    /// </summary>
    public int maxReachedLevel = 1;
    public int lastPlayedLevel = -1;
    public GameObject m_transition;

    private stateEnum state;
    public Font m_font;
    public Material m_fontMat;

    public PracticeAddition practiceAddition;

    private enum stateEnum
    {
        initHub,
        hub,
        initLevel,
        level,
    }

	void Start ()
    {
        Instance = this;
        state = stateEnum.initHub;
        practiceAddition = new PracticeAddition(this);
    }

	void Update ()
    {
        StateUpdate();
    }

    void StateUpdate()
    {
        switch (state)
        {
            case stateEnum.initHub:
                // After a level, the played id is remembered and the selection is reset to -1 so
                // that hub does not start it again.
                if (practiceAddition.m_currentLevel > 0)
                {
                    lastPlayedLevel = practiceAddition.m_currentLevel;
                    practiceAddition.m_currentLevel = -1;
                }
                GameObject.Find("/Map/BG2").GetComponent<Renderer>().enabled = true;
                GameObject resource = (GameObject)Resources.Load("Practice/LevelIcons/LevelIcons");
                // A fresh copy of the icon prefab is instantiated under /World every time this
                // state runs.
                Transform levelIcons = ((GameObject)Instantiate(resource, Vector3.zero, Quaternion.identity)).transform;
                levelIcons.parent = GameObject.Find("/World").transform;
                int childCount = levelIcons.childCount;
                for (int i=0;i<childCount;++i)
                {
                    // Each icon gets a back-reference so its click can set the level. With
                    // maxReachedLevel 3, icons with id 4 and up have their Renderer disabled.
                    levelIcons.GetChild(i).GetComponent<LaunchLevel>().practice = this;
                    if (maxReachedLevel < levelIcons.GetChild(i).GetComponent<LaunchLevel>().levelId)
                        levelIcons.GetChild(i).GetComponent<Renderer>().enabled = false;
                }
                state = stateEnum.hub;
                break;
            case stateEnum.hub:
                // Any value other than -1, including 0, starts a level.
                if (practiceAddition.m_currentLevel != -1)
                {
                    state = stateEnum.initLevel;
                }
                break;
            case stateEnum.initLevel:
                practiceAddition.InitLevel();
                state = stateEnum.level;
                break;
            case stateEnum.level:
                if (practiceAddition.StepUpdate())
                {
                    state = stateEnum.initHub;
                }
                break;
        }
    }

    public void NextStep(bool victory)
    {
        // Index 0 is read, so the shared static list must hold at least one receptor; it is then
        // emptied before the result is set.
        Destroy(ReceptorCardScript.m_LReceptor[0]);
        ReceptorCardScript.m_LReceptor.Clear();

        if (victory)
            practiceAddition.result = PracticeAddition.resultEnum.success;
        else
            practiceAddition.result = PracticeAddition.resultEnum.fail;

        // The return value is ignored here; the level state's own StepUpdate call decides when to
        // return to the hub.
        practiceAddition.StepUpdate();
    }

    public void ResetWorld()
    {
        // Destroy takes effect at the end of the frame, so the loop still sees every child. The
        // four holders are kept and only emptied by the Clean calls.
        foreach (Transform worldChild in GameObject.Find("World").transform)
        {
            if (worldChild.gameObject.name != "Deck" &&
                worldChild.gameObject.name != "Table" &&
                worldChild.gameObject.name != "Lifes" &&
                worldChild.gameObject.name != "LevelPath")
                Destroy(worldChild.gameObject);
        }
        CleanDeck();
        CleanTable();
        CleanLifes();
        CleanLevelPath();
    }

    /// <summary>
    /// Keeps the cards whose first child's PracticeCard value equals exceptValue; by default only
    /// cards of value 0 remain.
    /// </summary>
    public void CleanDeck(int exceptValue = 0)
    {
        foreach (Transform card in m_deck.transform)
        {
            if (card.GetChild(0).GetComponent<PracticeCard>().value != exceptValue)
                Destroy(card.gameObject);
        }
    }

    public void CleanTable()
    {
        foreach(Transform card in m_table.transform)
        {
            Destroy(card.gameObject);
        }
    }

    /// <summary>
    /// Stacks icons upward 0.5 apart. With nbStep 2 and maxNbStep 5, icons 0 and 1 are normal, icon
    /// 2 is shifted 0.5 left, and icons 3 and 4 are half size.
    /// </summary>
    public void DrawLevelPath(int nbStep, int maxNbStep)
    {
        GameObject resource = Resources.Load<GameObject>("Practice/StepLevelIcon");
        
        for (int i = 0; i < maxNbStep; ++i)
        {
            GameObject newGO = (GameObject)Instantiate(resource, m_levelPath.transform.position + new Vector3(0f, (float)i / 2f, 7f), Quaternion.identity);
            newGO.transform.parent = m_levelPath.transform;
            if (i == nbStep)
                newGO.transform.position += Vector3.left * 0.5f;
            if (i > nbStep)
                newGO.transform.localScale /= 2;
        }
    }

    public void CleanLevelPath()
    {
        foreach(Transform step in m_levelPath.transform)
        {
            Destroy(step.gameObject);
        }
    }

    public void DrawLifes(int nbLife, int maxLife)
    {
        GameObject resource = Resources.Load<GameObject>("Practice/LifeIcon/LifeIcon");
        for (int i = 0; i < nbLife; ++i)
        {
            // Each life icon sits 0.5 further left than the previous one and 7 units forward of
            // the holder.
            GameObject newGO = (GameObject)Instantiate(resource, m_lifes.transform.position + new Vector3(-1f * (float)i / 2f, 0f, 7f), Quaternion.identity);
            newGO.transform.parent = m_lifes.transform;
        }
    }

    public void CleanLifes()
    {
        foreach (Transform life in m_lifes.transform)
        {
            Destroy(life.gameObject);
        }
    }
}
