using UnityEngine;
using System.Collections.Generic;

public class PuzzleBonus : MonoBehaviour
{
    [SerializeField]
    private BonusStar m_BonusStarPrefab;

    // Référence au BonusMgr, le manager de bonus
    public BonusMgr     m_BonuMgr;

    // Référence au puzzleManager;
    // Référence au puzzlePiece qui gère le bonus

    public Puzzle m_Pzl;
    public PuzzlePiece m_PzlPce;

    /// <summary>
    /// Ensures Apply runs only once, on the first frame the piece is seen filled.
    /// </summary>
    private bool m_Applied = false;

    // Référence à l'affichage du bonus
    private GameObject m_Displayer;
    public GameObject m_DisplayerPrefabRod;
    public GameObject m_DisplayerPrefabFish;

    // Matériel de l'étoile, pour pouvoir changer son aspect dynamiquement
    public Material m_StarsMat;

    // Référence à chaque petite étoile
    private GameObject m_RootStar;
    private ActionMgr m_ActMgr = new ActionMgr();
    private List<BonusStar> m_LStrBonus = new List<BonusStar>();

    /// <summary>
    /// A positive value fixes the star count; zero or less picks it at random.
    /// </summary>
    public int m_NbrSubBonus = -1;

    /// <summary>
    /// Création des étoiles.
    /// </summary>
    /// <param name="_count">Count.</param>
    private void CreateStars(int _count)
    {
        m_RootStar = new GameObject("RootStar");
        m_RootStar.transform.parent = transform;
        m_RootStar.transform.localPosition = Vector3.zero;
        m_RootStar.transform.localScale = Vector3.one;

        // On génère le nombre d'étoiles

        for (int i = 0; i < _count; ++i)
        {
            GameObject go = Instantiate<GameObject>(m_BonusStarPrefab.gameObject);
            go.transform.parent = m_RootStar.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            m_LStrBonus.Add(go.GetComponent<BonusStar>());
        }
    }

    /// <summary>
    /// Joue un son aléatoirement.
    /// </summary>
    public void PlayRandomSound()
    {
        string[] tabSoundName = new string[]
        {
            "Sweet",
            "Tasty",
            "Delicious",
            "Divine"
        };

        SoundMgr.PlaySoundOnCam("Sound/" + tabSoundName[Random.Range(0, tabSoundName.Length)]);
    }
        
    /// <summary>
    /// Calcul la position des étoiles.
    /// </summary>
    /// <returns>The bonus start start position.</returns>
    /// <param name="_count">Count.</param>
    private List<Vector3> GetBonusStartStartPos(int _count)
    {
        List<Vector3> LBonsPos = new List<Vector3>();

        // Stars sit on a circle whose radius grows with the count: 4 stars with orthographic size
        // 7 give 0.75; a single star stays at the centre.
        float distance = (((float)(_count - 1) / (float)_count) * (Camera.main.orthographicSize / 7.0f));
        float dAngle = (Mathf.PI * 2.0f) / (float)_count;

        for (int i = 0; i < _count; i++)
        {
            float angle = dAngle * i;
            Vector3 pos = new Vector3(Mathf.Cos(angle) * distance, Mathf.Sin(angle) * distance, 0);
            LBonsPos.Add(pos);
        }
        return LBonsPos;
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        m_ActMgr.Start();

        // Création du bonus.        
        if(m_PzlPce.GetDisplayType() == PuzzlePiece.DisplayType.None || m_PzlPce.GetDisplayType() == PuzzlePiece.DisplayType.PtValue)
        {
            m_Displayer = (GameObject)GameObject.Instantiate(m_DisplayerPrefabRod);
        }
        else
        {            
            m_Displayer = (GameObject)GameObject.Instantiate(m_DisplayerPrefabFish);
        }

        m_Displayer.transform.parent = transform;
        m_Displayer.transform.localPosition = Vector3.zero;

        Fit();
    }

    /// <summary>
    /// Applique le bonus.
    /// </summary>
    virtual public void Apply()
    {
        SoundMgr.PlaySoundOnCam("Sound/INGAME_Bonus_Stars_appear");

        if(m_Displayer != null)
        {
            m_Displayer.SetActive(false);
        }
        
        // The upper bound is exclusive and equals piece count divided by 6, so a puzzle needs 18
        // or more pieces for more than 2 stars; below that the result is 2.
        int rdNum = Random.Range(2, (int)((float)m_Pzl.LPieces.Count / 6.0f));
        
        if(m_NbrSubBonus > 0)
        {
            rdNum = m_NbrSubBonus;
        }
        
        // S'il reste des pièces libres, on met des étoiles
        rdNum = Mathf.Min(m_BonuMgr.CountFreePiece(0, true), rdNum);

        ActionSerie act = new ActionSerie();

        if (rdNum > 0)
        {
            // Création des étoiles.
            CreateStars(rdNum);

            // Ensemble des positions de spauwn.
            List<Vector3> LBonsPos = GetBonusStartStartPos(rdNum);

            for (int i = 0; i < m_LStrBonus.Count; i++)
            {
                // The appear action reads the rendered scale before it is zeroed, so stars grow
                // back to their prefab size.
                act.AddAction(m_LStrBonus[i].ComputeActAppears(LBonsPos[i], m_LStrBonus[i].m_RootRender.transform.localScale.x));
                m_LStrBonus[i].m_RootRender.transform.localScale = Vector3.zero;

                // On prend une des pièces libres, aléatoire
                m_LStrBonus[i].m_PzlePiece = m_BonuMgr.GetFreePieces(0, true);

                // On indique à la piece qu'une star a été placée sur elle
                m_BonuMgr.AddOccupied(m_LStrBonus[i].m_PzlePiece);
            }

            act.AddAction(new ActionWait(0.6f));

            // Désapparition des étoiles.
            for (int i = 0; i < m_LStrBonus.Count; i++)
            {                
                act.AddAction(new ActionInsertAction(m_LStrBonus[i].ComputeActGo));
            }
        }

        // Suprimme le point d'interrogation
        ActionDelegate actDel = new ActionDelegate();
        // Removal and destruction run only after every star action has finished.
        actDel.StartActionEvent += () =>
        {
            if (m_BonuMgr != null)
            {
                m_BonuMgr.RemoveBonus(this);
            }

            // On suprime ensuite tous les objets.
            for (int i = 0; i < m_LStrBonus.Count; i++)
            {
                Destroy(m_LStrBonus[i].gameObject);
            }
            Destroy(gameObject);
        };

        act.AddAction(actDel);

        m_ActMgr.Add(act);
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        m_ActMgr.Update();

        if (m_RootStar != null)
        {
            m_RootStar.transform.localRotation = Quaternion.Euler(0, 0, Time.time * 100);
        }

        // Si la puzzlePiece est occupée.
        if (m_PzlPce.IsFilled == true && m_Applied == false)
        {
            m_Applied = true;
            Apply();
        }
    }

    /// <summary>
    /// Calage du bonus sur le puzzlePieces.
    /// </summary>
    private void Fit()
    {
        // localValue.
        PuzzlePiece.DisplayType dt = m_PzlPce.GetDisplayType();

        // Place à sa position la racine.
        transform.position = m_PzlPce.transform.position;

        // Calcul les valeurs en fonction de l'orientation pour le point d'interrogation.
        if (dt == PuzzlePiece.DisplayType.None || dt == PuzzlePiece.DisplayType.PtValue)
        {
            // Resize le raté en fonction de l'échelle.
            m_Displayer.transform.localScale = new Vector3(1.0f, m_PzlPce.Value, 1.0f);

            // Fixe la rotation correspondante de la pièce à sa valeur.
            Vector3 rot = transform.rotation.eulerAngles;
            rot.z = m_PzlPce.GetRotation();
            m_Displayer.transform.rotation = Quaternion.Euler(rot);
        }

        Vector3 pos = transform.position;
        // The bonus is placed at z 3.
        pos.z = 3.0f;
        transform.position = pos;
    }
}
