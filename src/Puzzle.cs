using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Haunter de puzzle.
/// </summary>
public class Puzzle : MonoBehaviour, IConfigurable
{
    public GameObject m_Particles;      // Prefab de particule lors de la destruction du puzzle.

    [SerializeField]
    protected TouchableRetention m_TchRet;  // Cause: modif de l'architecture des touchables. Obligation de créer une instance locale pour récupérer les BTouchables.
    private bool m_Finished;                // Terminé ?
    private BT_Generic_Item m_CurrentNum;   // Item(bonhomme) double-clické.
    private GameObject m_Link;              // Particule de liaison.
    private AudioSource m_SndEnd;           // T fini !
    private AudioSource m_SndBoucle;        // Sélection de pièce libre !
    private PuzzlePiece m_CurrentPzp;       // Piece active liée au bonhomme.

    private ToolBox[] tab;


    /// <summary>
    /// Obtient la valeur f inished.
    /// </summary>
    /// <returns>The f inished.</returns>
    public bool Finished
    {
        get { return m_Finished; }
    }


    /// <summary>
    /// Gets the L pieces.
    /// </summary>
    /// <value>The L pieces.</value>
    public List<PuzzlePiece> LPieces
    {
        get { return m_LPieces; }
    }

    /// <summary>
    /// Enables the inputs.
    /// </summary>
    /// <param name="_value">If set to <c>true</c> value.</param>
    public void PiecesInputResponsive(bool _value)
    {
        // IsResponsive also gates Update and LateUpdate, so turning it off freezes drag handling
        // and the link particle while queued actions keep running.
        IsResponsive = _value;

        for (int i = 0; i < m_LPieces.Count; i++)
        {
            m_LPieces[i].GetComponent<Collider>().enabled = _value;
        }

        if (_value == false)
        {
            // The ToolBox objects found here are kept in tab so the same objects can be
            // reactivated later; a FindObjectsOfType call after hiding would not return inactive
            // objects.
            tab = GameObject.FindObjectsOfType<ToolBox>();

            for (int i = 0; i < tab.Length; i++)
            {
                tab[i].gameObject.SetActive(false);
            }
        }
        else if (tab != null)
        {
            for (int i = 0; i < tab.Length; i++)
            {
                tab[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Computes the end action.
    /// </summary>
    public void ComputeEndAction()
    {
        for (int i = 0; i < LPieces.Count; i++)
        {
            // Each piece gets a zoom of power 2 with sound off, so the end burst is silent apart
            // from what AnimNoomWin plays.
            m_ActMgr.Add(ActionZoomPiece(LPieces[i], 2, false));
        }

        AnimNoomWin.Instance.ComputeEndAction();
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        // Any serialized m_TchRet is replaced by a fresh component at start, and its follow time
        // is forced to zero.
        m_TchRet = gameObject.AddComponent<TouchableRetention>();
        m_TchRet.m_FollowTime = 0f;

        m_Link = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>("Prefab/PuzzleLink"));
        // The link particle exists for the puzzle's whole life but stays hidden until an item is
        // near a free piece.
        m_Link.GetComponent<Renderer>().enabled = false;

        m_ActMgr.Start();

        // Neighbourhoods are computed once here from the registered pieces; pieces registered
        // later have no entry and would throw in ComputeAction_LL.
        ComputeNeighborhood();

        // Récupération de la mini pièce indiquant la direction pour les pièces.
        GameObject MiniPicto = Resources.Load<GameObject>("Prefab/CenterPicto");

        // Parcours de la liste des pièces.
        for(int i = 0; i < m_LPieces.Count; i++)
        {
            // Pz is a per-iteration local so each FilledEvent handler captures its own piece
            // rather than the loop index.
            PuzzlePiece Pz = m_LPieces[i];

            // Déclaration des fonctions de callback.
            Pz.m_FilledEvent += () =>
            {
                ComputeAction(Pz);
            };

            // Si la pièce est déjà remplie.
            if (m_LPieces[i].IsFilled)
            {
                // Pieces already filled in the scene are filled again with both flags false,
                // before the picto is created.
                m_LPieces[i].Filled_LL(false, false);
            }

            // Création du picto central de la pièce, invisible au départ.
            GameObject Picto = (GameObject)GameObject.Instantiate(MiniPicto);
            Picto.transform.parent = Pz.transform;
            Picto.transform.localPosition = new Vector3(0, 0, -0.5f);
            SetCenterAlpha(Picto, 0f);
            // The dictionary rejects duplicate keys, so a piece listed twice in m_LPieces throws
            // here.
            m_DPictoCenter.Add(Pz, Picto);
        }
    }

    /// <summary>
    /// Fixe la transparence du picto central.
    /// </summary>
    /// <param name="_go">Picto.</param>
    /// <param name="_alpha">Alpha.</param>
    private void SetCenterAlpha(GameObject _go, float _alpha)
    {
        // _TintColor must exist on the picto shader; material creates a per-renderer copy, so only
        // this picto changes.
        Color col = _go.GetComponent<Renderer>().material.GetColor("_TintColor");
        col.a = _alpha;
        _go.GetComponent<Renderer>().material.SetColor("_TintColor", col);
    }

    /// <summary>
    /// Calcul les pièces libres restantes.
    /// </summary>
    /// <returns>The free piece.</returns>
    public List<PuzzlePiece> GetFreePiece()
    {
        List<PuzzlePiece> LPiVide = new List<PuzzlePiece>();
        LPiVide.AddRange(m_LPieces);

        // Supprime toutes les pièces déjà utilisées.
        LPiVide.RemoveAll(p => true == p.IsFilled);

        return LPiVide;
    }

    /// <summary>
    /// Returns the closest piece from the puzzle.
    /// </summary>
    /// <param name="_pos">Point of reference.</param>
    /// <returns>PuzzlePiece.</returns>
    private PuzzlePiece GetPzP(Vector3 _pos, int _Value, float _min)
    {
        PuzzlePiece pzp = null;
        float dMin = _min;

        for (int i = 0; i < m_LPieces.Count; i++)
        {
            // On ne prend pas en compte les puzzlePieces déjà occupées.
            if (m_LPieces[i].IsFilled == false)
            {
                if (m_LPieces[i].Value == _Value)
                {
                    Vector3 Pos = m_LPieces[i].transform.position;
                    Pos.z = _pos.z;

                    float d = Vector3.Distance(_pos, Pos);

                    if (d < dMin)
                    {
                        dMin = d;
                        pzp = m_LPieces[i];
                    }
                }
            }
        }

        return pzp;
    }

    /// <summary>
    /// Calcul la plus courte pièce.
    /// </summary>
    private void ComputeShortestPzp()
    {
        if (m_Finished == true)
        {
            return;
        }

        // A free piece within 3 units is a candidate; a piece that contains the point wins
        // outright and stops the search.
        float maxDistance = 3.0f;
        float minDistance = float.PositiveInfinity;

        // Détection d'un bonhomme.
        if (null != m_CurrentNum)
        {
            // Récupération de sa position.
            Vector3 onPos = m_CurrentNum.transform.position;

            if(m_CurrentNum is BT_TetriBlock_Item)
            {
                onPos = ((BT_TetriBlock_Item)m_CurrentNum).ComputeCenterPosition();
            }

            // Coordonnée à zero sur la profondeur.
            onPos.z = 0.0f;

            PuzzlePiece m_Piece = null;

            // On parcourt l'ensemble des pièces.
            for (int i = 0; i < m_LPieces.Count; i++)
            {
                // On ne prend pas en compte les puzzlePieces déjà occupées.
                if (m_LPieces[i].IsFilled == false)
                {
                    // Si le bonhomme ne rentre pas dans la pièce.
                    // On compare les distances.
                    float fDist = m_LPieces[i].GetDistance(onPos);
                    // The distance check runs before ContainPoint, so a containing piece found
                    // later still overrides a closer earlier candidate.
                    if ((fDist <= maxDistance) && (fDist < minDistance))
                    {
                        minDistance = fDist;
                        m_Piece = m_LPieces[i];
                    }

                    // Sinon, la pièce cible est directement la pièce.
                    if (m_LPieces[i].ContainPoint(onPos))
                    {
                        m_Piece = m_LPieces[i];
                        break;
                    }
                }
            }

            // Si deux puzzlePieces sont détectées.
            if (m_CurrentPzp != null && m_CurrentPzp != m_Piece)
            {
                m_CurrentPzp.ParticleStop();
            }

            if (null != m_Piece)
            {
                // The eat rule is only added or removed once per frame at most, according to this
                // three-state flag.
                int dataSlotStatus = 0; // Indique que l'état de l'Item doit changer: 0 => Pas de changement. 1 => On active les murs. -1 => On désactive les murs.
                bool status = m_Piece.NumFit(m_CurrentNum);

                if (m_CurrentPzp != m_Piece)
                {
                    // While the item is in its eat state, the current piece is not switched, so
                    // the link stays on the old one.
                    RlEat	m_condEat = m_CurrentNum.m_RlMgr.m_Current as RlEat;
                    if (m_condEat == null)
                    {
                        if (m_CurrentPzp != null)
                        {
                            m_CurrentPzp.UnLink();
                        }

                        m_CurrentPzp = m_Piece;
                        m_CurrentPzp.Link();
                        m_CurrentPzp.PlayParticle();
                    }
                }


                // Si on a mis un bonhomme dans la puzzlePiece.
                if (status == true)
                {
                    // On desactive les murs.			
                    if (m_CurrentNum.GetFullValue() == m_Piece.Value && m_CurrentNum.m_RlMgr.GetRule<RlEat>() != null)
                    {
                        dataSlotStatus = -1;
                    }
                }
                // Sinon, on le sort de la puzzlePieces.
                else
                {
                    // On active les murs.
                    if (m_CurrentNum.m_RlMgr.GetRule<RlEat>() == null)
                    {
                        dataSlotStatus = 1;
                    }
                }

                if (dataSlotStatus == 1)
                {
                    m_CurrentNum.m_RlMgr.Add(new RlEat(), 0);
                }
                else if (dataSlotStatus == -1)
                {
                    m_CurrentNum.m_RlMgr.RemoveRule<RlEat>();
                }

                // Calcul de la rotation lié à l'Item asservit à la puzzlePieces.
                if (m_CurrentNum is BT_TetriBlock_Item)
                {
                    ((BT_TetriBlock_Item)m_CurrentNum).InitRotInterpol(m_Piece.transform.rotation.eulerAngles.z, false);
                }

                // Création de l'axe/échelle pour la particule de liaison.
                Vector3 soldPos = m_Piece.transform.position;
                soldPos.z = onPos.z;
                m_Link.GetComponent<Renderer>().enabled = true;
                // Length is 1.5 times the item-to-piece distance divided by the puzzle scale,
                // clamped at 0.1 to avoid dividing by zero; with distance 2 and scale 1 the x
                // scale is 3.
                m_Link.transform.localScale = new Vector3(Vector3.Distance(onPos, soldPos) * 1.5f / Mathf.Max(0.1f, transform.lossyScale.x), 0.85f, 1);  // Mise à l'échelle de la particule
                Vector3 particulePos = (onPos + soldPos) / 2;                                                                           // Calcul de la position médiane du captor
                // The link sits 5 units behind the piece along z.
                particulePos.z = soldPos.z + 5f;                                                                                        // La position obtenue se base sur le particle.
                m_Link.transform.position = particulePos;                                                                              // Application de la poisiton
                // Angle points from the piece towards the item, converted to degrees for the z
                // rotation.
                float angle = Mathf.Atan2(onPos.y - soldPos.y, onPos.x - soldPos.x);                                                    // Calcul de rotation
                m_Link.transform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Rad2Deg * angle));                                 // Application de la rotation
            }
            else if (m_CurrentPzp != null)
            {
                // On remet l'item a sa rotation correct.
                if (m_CurrentNum is BT_TetriBlock_Item)
                {
                    ((BT_TetriBlock_Item)m_CurrentNum).InitRotInterpol(0f, false);
                }

                // On arrete la gestion visuelle.
                m_CurrentPzp.ParticleStop();
                m_CurrentPzp.UnLink();
                m_CurrentPzp = null;

                // On suprimme la particule de liaison.
                m_Link.GetComponent<Renderer>().enabled = false;

                // Leaving every piece restores the eat rule so the item behaves physically again.
                if (m_CurrentNum.m_RlMgr.GetRule<RlEat>() == null)
                {
                    m_CurrentNum.m_RlMgr.Add(new RlEat(), 0);
                }
            }

            if (m_CurrentNum != null)
            {
                // Runs after the checks above, so an item in its eat state always ends the frame
                // with no current piece and the link hidden.
                RlEat m_condEat = m_CurrentNum.m_RlMgr.m_Current as RlEat;
                if (m_condEat != null)
                {
                    if (m_CurrentPzp != null)
                    {
                        m_CurrentPzp.ParticleStop();
                        m_CurrentPzp.UnLink();
                        m_CurrentPzp = null;
                    }

                    m_Link.GetComponent<Renderer>().enabled = false;
                }
            }

        }
        // Pas de bonhomme.
        else
        {
            // On suprime la particule de liaison.
            m_Link.GetComponent<Renderer>().enabled = false;

            // On arrete la particule affiché par chaque pièce.
            for (int i = 0; i < m_LPieces.Count; i++)
            {
                m_LPieces[i].ParticleStop();
            }

            // On remet à null la pièce courante.
            if (m_CurrentPzp != null)
            {
                m_CurrentPzp.UnLink();
                m_CurrentPzp = null;
            }
        }
    }

    /// <summary>
    /// Dernière exécution de la frame.
    /// </summary>
    void LateUpdate()
    {
        // Item tracking runs in LateUpdate, after Update has refreshed m_CurrentNum, so the link
        // follows the item's final position.
        if (IsResponsive == false)
        {
            return;
        }

        ComputeShortestPzp();
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        // Actions keep advancing even when input is disabled, so animations finish while the
        // puzzle is frozen.
        m_ActMgr.Update();

        if (IsResponsive == false)
        {
            return;
        }

        m_CurrentNum = m_TchRet.GetTouchableAs<BT_Generic_Item>();

        // Si l'Item n'est plus pris en compte
        if (null != m_CurrentNum && false == m_CurrentNum.isHold)
        {
            RlEat m_condEat = m_CurrentNum.m_RlMgr.m_Current as RlEat;

            // On remet l'item a sa rotation correct.
            if (m_CurrentNum is BT_TetriBlock_Item)
            {
                ((BT_TetriBlock_Item)m_CurrentNum).InitRotInterpol(0f, true);
            }

            // Si l'Item PRIS est valide dans la pièce courante.
            // On remplie la pièce.			
            if (null == m_condEat)
            {
                // Dropping on the linked piece fills it only on an exact value match; otherwise
                // the closest matching free piece within 1.5 units is tried.
                if (m_CurrentPzp != null && m_CurrentNum.GetFullValue() == m_CurrentPzp.Value)
                {
                    // Filling raises FilledEvent, which queues the ripple animation through
                    // ComputeAction.
                    m_CurrentPzp.Filled_LL(true, true);
                    DeclareKnowledgeMapFillSlot(m_CurrentPzp.GetDisplayType(), m_CurrentPzp.Value);
                    m_CurrentPzp.UnLink();
                    m_CurrentPzp = null;
                    // The item is destroyed and cleared so the eat-rule restore below is skipped.
                    m_CurrentNum.DestroyAllChain();
                    m_CurrentNum = null;
                }
                else
                {
                    // On compare avec toutes les pièces.
                    Vector3 pNum = m_CurrentNum.transform.position;
                    if (m_CurrentNum is BT_TetriBlock_Item)
                    {
                        pNum = ((BT_TetriBlock_Item)m_CurrentNum).ComputeCenterPosition();
                    }
                    pNum.z = 0.0f;

                    // Piece courante.
                    PuzzlePiece m_Piece = GetPzP(pNum, m_CurrentNum.GetFullValue(), 1.5f);

                    if (null != m_Piece)
                    {
                        m_CurrentNum.DestroyAllChain();
                        m_CurrentNum = null;
                        m_Piece.Filled_LL(true, true);
                        DeclareKnowledgeMapFillSlot(m_Piece.GetDisplayType(), m_Piece.Value);
                    }
                }
            }

            // On réactive le comportement physique.
            if (m_CurrentNum != null && m_CurrentNum.m_RlMgr.GetRule<RlEat>() == null)
            {
                m_CurrentNum.m_RlMgr.Add(new RlEat(), 0);
            }
            // Cleared in any case so a released item is handled once only.
            m_CurrentNum = null;
        }

        // Test de fin de puzzle.
        if (IsComplete() == true && m_Finished == false)
        {
            if (m_Link != null)
            {
                Destroy(m_Link);
            }

            m_Finished = true;
        }
    }

    /// <summary>
    /// Déclare que l'on a remplie un slot(size).
    /// </summary>
    /// <param name="_DT">Puzzle Type.</param>
    private void DeclareKnowledgeMapFillSlot(PuzzlePiece.DisplayType _DT, int _Value)
    {
        // Display types without a case keep an empty slot name, passed on as is to the knowledge
        // lookup.
        string Slot = string.Empty;

        switch (_DT)
        {
            case PuzzlePiece.DisplayType.None:
                {
                    Slot = "FillSlotSize";
                    break;
                }

            case PuzzlePiece.DisplayType.PtFace:
                {
                    Slot = "FillSlotSizeFace";
                    break;
                }

            case PuzzlePiece.DisplayType.PtValue:
                {
                    Slot = "FillSlotSizeValue";
                    break;
                }

            case PuzzlePiece.DisplayType.Face:
                {
                    Slot = "FillSlotFace";
                    break;
                }

            case PuzzlePiece.DisplayType.Value:
            case PuzzlePiece.DisplayType.ValueColor:
                {
                    Slot = "FillSlotValue";
                    break;
                }
        }

        KnowledgeArrayI slotEvo = null;
        slotEvo = (KnowledgeArrayI)GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GetKnowledge(Slot);

        // Cas ou l'on dépasse le min ou max autorisé dans la Knowledge.
        if (_Value > slotEvo.GetLength())
        {
            _Value = slotEvo.GetLength();
        }

        // Index + 1.
        slotEvo.Increase(_Value - 1, 1);
    }

    /// <summary>
    /// Fixeds the update.
    /// </summary>
    void FixedUpdate()
    {
        m_ActMgr.FixedUpdate();
    }

    /// <summary>
    /// Teste si toutes les pièces sont affectés d'un nombre.
    /// </summary>
    /// <returns><c>true</c>, if complete was issued, <c>false</c> otherwise.</returns>
    public bool IsComplete()
    {
        for (int i = 0; i < m_LPieces.Count; i++)
        {
            if (m_LPieces[i].IsFilled == false)
            {
                return (false);
            }
        }
        return true;
    }

    /// <summary>
    /// Enregistre une puzzlePiece.
    /// </summary>
    /// <param name="_piece">TEcran piece.</param>
    public void RegisterPieces(PuzzlePiece _piece)
    {
        // Duplicates are ignored; m_LPieces is a list, so this check is linear.
        if (!m_LPieces.Contains(_piece))
        {
            m_LPieces.Add(_piece);
        }
    }

    [SerializeField]
    private List<PuzzlePiece> m_LPieces = new List<PuzzlePiece>();

    private Dictionary<PuzzlePiece, List<PuzzlePiece>> m_DNeighborhood = new Dictionary<PuzzlePiece, List<PuzzlePiece>>();
    private List<PuzzlePiece> m_LPiecesTmp = new List<PuzzlePiece>();
    private Dictionary<PuzzlePiece, GameObject> m_DPictoCenter = new Dictionary<PuzzlePiece, GameObject>();

    private void ComputeNeighborhood()
    {
        m_DNeighborhood.Clear();

        // Parcours de la liste des pièces.
        for (int i = 0; i < m_LPieces.Count; i++)
        {
            // OBB de la pièce.
            VALROVIA.Geometry.OBB2D obb1 = m_LPieces[i].GetOBB(1.2f);
            List<PuzzlePiece> tmpVal = new List<PuzzlePiece>();

            // 2ème boucle.
            for (int j = 0; j < m_LPieces.Count; j++)
            {
                if (i != j)
                {
                    // OBB de la pièce 2.
                    VALROVIA.Geometry.OBB2D obb2 = m_LPieces[j].GetOBB(1.2f);

                    if (obb1.Overlaps(obb2) == true)
                    {
                        tmpVal.Add(m_LPieces[j]);
                    }
                }
            }

            m_DNeighborhood.Add(m_LPieces[i], tmpVal);
        }
    }

    /// <summary>
    /// Calcul l'action, puis l'ajoute à la liste d'actions.
    /// </summary>
    /// <param name="_piece">Piece.</param>
    /// <param name="_power">Power from depart.</param>
    /// <param name="_wait">Wait between turn.</param>
    private void ComputeAction(PuzzlePiece _piece, float _power = 2, float _wait = 0.1f)
    {
        // The visited set is shared across the whole ripple and reset only here, so a new fill
        // during a running ripple restarts it.
        m_LPiecesTmp.Clear();

        ActionSerie act = new ActionSerie();
        act.AddAction(new ActionWait(0.2f));
        act.AddAction(ComputeAction_LL(_piece, 1, _power, _wait));

        m_ActMgr.Add(ActionZoomPiece(_piece, _power));
        m_ActMgr.Add(act);
    }

    /// <summary>
    /// Récursion de l'action.
    /// </summary>
    /// <param name="_piece">Piece.</param>
    /// <param name="_generation">Depth.</param>
    /// <param name="_power">Power from depart.</param>
    /// <param name="_wait">Wait between turn.</param>
    /// <returns>The action: return the reference to add to the action manager.</returns>
    private ActionBase ComputeAction_LL(PuzzlePiece _piece, int _generation = 0, float _power = 2, float _wait = 0.1f)
    {
        // L'action a effectué à la fin la récursion sur les pièces du voisinage.
        ActionSerie actLL = new ActionSerie();

        // Liste des pièces dans le voisinage non traités.
        List<PuzzlePiece> tmp = new List<PuzzlePiece>();
        // Unvisited filled neighbours only; marking them visited before recursing keeps a piece
        // from being zoomed twice in one ripple.
        tmp = m_DNeighborhood[_piece].Except(m_LPiecesTmp).ToList();

        // Supprime toutes les pièces non remplies.
        tmp.RemoveAll(Pz => false == Pz.IsFilled);

        ActionParallel act = new ActionParallel();

        // On marque les pièces comme visité.
        for (int j = 0; j < tmp.Count; j++)
        {
            if (!m_LPiecesTmp.Contains(tmp[j]))
            {
                m_LPiecesTmp.Add(tmp[j]);
            }
        }

        if (!m_LPiecesTmp.Contains(_piece))
        {
            m_LPiecesTmp.Add(_piece);
        }

        // Parcours de la liste de pièces dans le voisiange.
        for (int j = 0; j < tmp.Count; j++)
        {
            PuzzlePiece Pz = tmp[j];

            // Action conteneur pour la récursion.
            ActionSerie actCnt = new ActionSerie();

            // Couple d'action pour la récursion.
            ActionDelegate m_DelegLL = new ActionDelegate();

            // Ajout de la fonction à appeler.
            m_DelegLL.StartActionEvent += () =>
            {
                m_ActMgr.Add(ComputeAction_LL(Pz, _generation + 1, _power, _wait));
            };

            // Delay grows with depth: with wait 0.1, generation 2 waits 0.025 s before spreading.
            actCnt.AddAction(new ActionWait(_wait * (_generation * 0.125f)));
            actCnt.AddAction(m_DelegLL);

            // Zoom de la pièce.
            float power = _power / (_generation + 1);

            // Generations 6 and 9 play the triangle sound at power 1 instead of the usual decaying
            // zoom.
            if(_generation == 6 || _generation == 9)
            {
                act.AddAction(ActionZoomPiece(Pz, 1, true, "Sound/triangle17"));
            }
            else
            {
                act.AddAction(ActionZoomPiece(Pz, power));
            }

            act.AddAction(actCnt);
        }

        // Ajout de l'action dans la liste.
        if (tmp.Count > 0)
        {
            actLL.AddAction(act);
        }
        return actLL;
    }


    /// <summary>
    /// Action qui déclenche le zoom d'une pièce.
    /// </summary>
    /// <returns>The zoom piece.</returns>
    /// <param name="_piece">Piece.</param>
    /// <param name="_power">Power from depart.</param>
    private ActionBase ActionZoomPiece(PuzzlePiece _piece, float _power = 1, bool _sound = true, string _soundName = "Sound/toc")
    {
        ActionSerie act = new ActionSerie();

        // Action 1: zoomIn.
        ActionInterpolate ActIntIn = new ActionInterpolate(InterpolateFct.Equations.ExpoEaseIn, 1, 1 + 2 * _power, 0.25f);
        ActIntIn.m_UpdateValue += () =>
        {
            if (_piece != null)
            {
                _piece.transform.localScale = Vector3.one * ActIntIn.GetValue();

                Vector3 val = _piece.transform.localPosition;
                val.z = -ActIntIn.GetValue();
                _piece.transform.localPosition = val;
            }
        };

        // Action 2: zoomOut.
        ActionInterpolate ActIntOut = new ActionInterpolate(InterpolateFct.Equations.BounceEaseOut, 1 + 2 * _power, 1, 0.35f);
        ActIntOut.m_UpdateValue += () =>
        {
            if (_piece != null)
            {
                _piece.transform.localScale = Vector3.one * ActIntOut.GetValue();

                Vector3 val = _piece.transform.localPosition;
                val.z = -ActIntOut.GetValue();
                _piece.transform.localPosition = val;
            }
        };

        // Couple d'action.
        ActionDelegate m_Deleg = new ActionDelegate();
        m_Deleg.StartActionEvent += () =>
        {
            if (_piece != null)
            {
                // On remet l'élément au premier plan.
                Vector3 val = _piece.transform.localPosition;
                val.z = 0;
                _piece.transform.localPosition = val;
            }
        };

        // ActionParallel.
        ActionParallel act1 = new ActionParallel();
        ActionDelegate delegParticule = new ActionDelegate();
        // Returns true to keep waiting; sound and particles fire once, when the bounce-out has
        // brought z above -1, then the delegate ends.
        delegParticule.DoActionEvent += () =>
        {
            if (_piece == null)
            {
                return (false);
            }

            // Particule de fin.        
            Vector3 val = _piece.transform.localPosition;
            if (val.z < 1)
            {
                if (_sound == true)
                {
                    // The default sound volume grows with the square root of power: power 2 gives
                    // about 0.032; any other sound uses 0.15.
                    float m_Vol = Mathf.Sqrt(_power * 0.0005f);
                    if(_soundName != "Sound/toc")
                    {
                        m_Vol = 0.15f;
                    }
                    SoundMgr.PlaySoundOnCam(_soundName, m_Vol);
                }

                if (m_Particles != null)
                {
                    GameObject particle = (GameObject)GameObject.Instantiate(m_Particles, _piece.transform.position, Quaternion.identity);
                    particle.GetComponent<ParticleSystem>().startSize = _power;
                }
                return (false);
            }

            return (true);
        };

        // Ajout des atomes dans les actions parallèles.
        act1.AddAction(ActIntOut);      // Le zoom.
        act1.AddAction(delegParticule); // Couple d'action permettant de déclancher le son pendant le zoom.

        act.AddAction(ActIntIn);
        act.AddAction(act1);
        // Runs last to put z back to 0 after the zoom.
        act.AddAction(m_Deleg);
        return act;
    }  

    /// <summary>
    /// Calcul la boite englobante des pièces appartenant à ce puzzle.
    /// </summary>
    /// <returns>The bound puzzle.</returns>
    public Bounds ComputeBoundPuzzle()
    {
        Bounds m_BPuz = new Bounds();
        // Bounds start as a zero-size box at the puzzle origin, so the origin is always included.
        m_BPuz.center = transform.position;

        for (int i = 0; i < m_LPieces.Count; i++)
        {
            m_BPuz.Encapsulate(m_LPieces[i].GetOBB(1.0f).GetBounds());
        }

        return m_BPuz;
    }

    /// <summary>
    /// The manager of action.
    /// </summary>
    public ActionMgr m_ActMgr = new ActionMgr();

    /// <summary>
    /// Called when [destroy].
    /// </summary>
    void OnDestroy()
    {
        // On supprime toutes les actions existantes.
        m_ActMgr.Clear();

        // AnimNoomWin is a shared singleton, killed when any puzzle is destroyed.
        AnimNoomWin.Instance.Kill();
    }

    #region IConfigurable implementation

    /// <summary>
    /// Indicates whether this instance is responsive.
    /// </summary>
    public bool IsResponsive = true;

    /// <summary>
    /// Determines whether this instance can config the specified _conf.
    /// </summary>
    /// <returns><c>true</c> if this instance can config the specified _conf; otherwise, <c>false</c>.</returns>
    /// <param name="_conf">_conf.</param>
    public bool CanConfig(IConfig _conf)
    {
        return (_conf is PuzzleConfig);
    }

    /// <summary>
    /// Configure the specified _config.
    /// </summary>
    /// <param name="_config">_config.</param>
    public void Configure(IConfig _config)
    {
        PuzzleConfig config = _config as PuzzleConfig;

        // Reset de toutes les pièces.
        for (int i = 0; i < m_LPieces.Count; i++)
        {
            // A piece is refilled when it contains a saved local position converted back to world
            // space; filled pieces are only added, never cleared here.
            for (int j = 0; j < config.LPieceFilled.Count; j++)
            {
                if (m_LPieces[i].ContainPoint(transform.TransformPoint(config.LPieceFilled[j])) == true)
                {
                    m_LPieces[i].Filled_LL(false, false);
                }
            }
        }
    }

    /// <summary>
    /// Gets the config.
    /// </summary>
    /// <returns>The config.</returns>
    public IConfig GetConfig()
    {
        PuzzleConfig config = new PuzzleConfig();
        for (int i = 0; i < m_LPieces.Count; i++)
        {
            if (m_LPieces[i].IsFilled == true)
            {
                // Local positions are stored so the save still matches if the puzzle root moves.
                config.LPieceFilled.Add(m_LPieces[i].transform.localPosition);
            }
        }

        return config;
    }

    #endregion
}
