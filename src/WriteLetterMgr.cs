/*
 * Adds a number-writing bonus to puzzles of more than 15 pieces. Filling pieces advances a
 * counter, and at a random threshold a value-weighted chance decides whether to interrupt. When it
 * does, the piece's number is spoken, puzzle input is disabled and an action series runs: a
 * backing flies from the piece to the screen centre, the drawing area opens for tracing, and after
 * the tracing is complete the backing flies back and ComputeBonus restores input and creates the
 * bonus. LateUpdate ticks m_ActMgr, which runs these series.
 */
using UnityEngine;

public class WriteLetterMgr : MonoBehaviour
{
  Puzzle m_Pzl;
  [SerializeField]
  KoLetterAreaDraw m_KLAD;
  [SerializeField]
  BonusMgr m_BonusMgr;
  [SerializeField]
  GameObject m_Back;

  int m_Count;

  PuzzlePiece m_CurrentPiece;

  /// <summary>
  /// The threshold is Random.Range(m_Range, m_Range+1+m_RandStep), which with integers is 5 or 6.
  /// </summary>
  int m_Range = 5;
  int m_RandStep = 1;

  ActionMgr m_ActMgr = new ActionMgr();
  /// <summary>
  /// Chance to interrupt for values 1 to 4, indexed by value minus one. Higher values always pass
  /// this check.
  /// </summary>
  float[] m_NbrRatio = new float[] {0.2f,0.25f,0.4f,0.7f};

  void Start ()
  {
    m_ActMgr.Start();
  }

  public void SetPuzzle(Puzzle _pzl)
  {
    m_Count = 0;
    m_Pzl = _pzl;
    // Smaller puzzles never subscribe, so they never get the bonus.
    if (m_Pzl.LPieces.Count > 15)
    {
      for (int i = 0; i < m_Pzl.LPieces.Count; i++)
      {
        m_Pzl.LPieces[i].m_FilledEventTyped += DrawNumber;
      }
    }
  }

  void DrawNumber(PuzzlePiece _pzl)
  {
    m_Count++;
    // Needs a free bonus piece and enough fills since the last interruption.
    if (m_BonusMgr.GetFreeLPieces().Count > 0 && m_Count >= UnityEngine.Random.Range(m_Range, m_Range + 1 + m_RandStep))
    {
      if (_pzl.Value <= m_NbrRatio.Length)
      {
        float tmp = UnityEngine.Random.Range(0.0f, 1.0f);
        // For example, value 2 with a roll of 0.3 exceeds 0.25 and returns. m_Count is not reset,
        // so the next fill tries again.
        if (tmp > m_NbrRatio[_pzl.Value - 1])
        {
          return;
        }
      }
      m_Count = 0;
      NbrSoundMgr.PlayNumber(_pzl.Value);
      m_Pzl.PiecesInputResponsive(false);
      ActionSerie ACtS = new ActionSerie();
      ActionDelegate ACtD = new ActionDelegate();
      // Returns false after hiding the drawing area, and only when that area is active and
      // complete. Otherwise it returns true.
      ACtD.DoActionEvent += () => 
      {
        if (m_KLAD.gameObject.activeInHierarchy && m_KLAD.IsComplete)
        {
          m_KLAD.gameObject.SetActive(false);
          return false;
        }
        return true;
      };
      ACtS.AddAction(ComputeActAppears(_pzl));
      ACtS.AddAction(ACtD);
      // ComputeActDisappear is passed as a method rather than called here. It reads
      // m_CurrentPiece, which only DrawNumber_LL sets, at the end of the appear sequence.
      ACtS.AddAction(new ActionInsertAction(ComputeActDisappear));

      m_ActMgr.Add(ACtS);
    }
  }

  Color GetNumberColor(int _NumberUnderTen)
  {
    // Colour for a single digit; 0 is forced to black.
    Color col = SWF_Ball.getColor(_NumberUnderTen);
    if (_NumberUnderTen == 0)
      col = Color.black;

    return col;
  }

  void DrawNumber_LL(PuzzlePiece _pzl)
  {
    KoLetterDraw letter = KoLetterDrawBk.GetLetter(_pzl.Value);
    m_KLAD.gameObject.SetActive(true);
    m_KLAD.SetLetter(letter, _pzl.Value);
    Color col = Color.black;
    // The colour follows the tens digit. Values 10 to 19 are black, 34 takes colour 3, and values
    // under 10 take their own colour, with 0 black.
    int dizain = _pzl.Value / 10;
    if (dizain == 1)
    {
      col = Color.black;
    }
    else if (dizain > 0)
    {
      col = GetNumberColor(dizain);
    }
    else
    {
      col = GetNumberColor(_pzl.Value);
    }
    
    m_KLAD.SetColor(col);
    m_KLAD.StartTutor();
    m_CurrentPiece = _pzl;
  }

  void LateUpdate ()
  {
    m_ActMgr.Update();
  }

  void ComputeBonus()
  {
    // Re-enables input, awards a bonus for the traced piece, clears it and stops the music started
    // when tracing began.
    if (m_Pzl != null)
    {
      m_Pzl.PiecesInputResponsive(true);
      m_BonusMgr.CreateBonus(m_CurrentPiece, 2);
      m_CurrentPiece = null;

      SoundMgr.StopMusic();
    }
  }

  ActionBase ComputeActAppears(PuzzlePiece _pzp)
  {
    ActionSerie A = new ActionSerie();

    Vector3 PosStart = _pzp.transform.position;
    // Both ends of the flight are placed at z 8.
    PosStart.z = 8;
    Vector3 PosEnd = Camera.main.transform.position;
    PosEnd.z = 8;

    ActionDelegate ACtd = new ActionDelegate();
    ACtd.StartActionEvent += () => 
    {
      m_Back.GetComponent<Renderer>().enabled = true;
      m_Back.transform.localScale = Vector3.zero;
      m_Back.transform.position = PosStart;
      SoundMgr.PlaySoundOnCam("Sound/INGAME_Bonus_Writing_appear", 1);
    };
    ActionInterpolateVec ActIntPos = new ActionInterpolateVec(InterpolateFct.Equations.QuadEaseIn
                                                            , PosStart, PosEnd
                                                            , 0.75f);
    ActIntPos.m_UpdateValue += () => 
    {
      m_Back.transform.position = ActIntPos.GetValue();
    };
    // Final size scales with the orthographic size; size 7 gives 9 * 7 / 7 * 0.7 = 6.3 per axis.
    Vector3 Scalend = Vector3.one * 9 * Camera.main.orthographicSize / 7 * 0.7f;

    ActionInterpolateVec ActIntScl = new ActionInterpolateVec(InterpolateFct.Equations.QuadEaseIn
                                                            , Vector3.zero, Scalend
                                                            , 0.75f);
    ActIntScl.m_UpdateValue += () => 
    {
      m_Back.transform.localScale = ActIntScl.GetValue();
    };
    // Two full turns during the 0.75 s flight.
    ActionInterpolate ActIntRot = new ActionInterpolate(InterpolateFct.Equations.QuadEaseIn
                                                            , 0, 720
                                                            , 0.75f);
    ActIntRot.m_UpdateValue += () => 
    {
      m_Back.transform.rotation = Quaternion.Euler(0, 0, ActIntRot.GetValue());
    };
    ActionParallel AP = new ActionParallel();
    AP.AddAction(ActIntPos);
    AP.AddAction(ActIntScl);
    AP.AddAction(ActIntRot);

    ActionDelegate ACtds = new ActionDelegate();
    ACtds.StartActionEvent += () => 
    {
      m_Back.GetComponent<Renderer>().enabled = false;
      // Hides the backing and opens the drawing area for this piece, which also sets
      // m_CurrentPiece.
      DrawNumber_LL(_pzp);
      SoundMgr.PlayMusic("Sound/boucleGen", 1);

    };
    A.AddAction(ACtd);
    A.AddAction(AP);
    A.AddAction(ACtds);
    return A;
  }

  ActionBase ComputeActDisappear()
  {
    ActionSerie A = new ActionSerie();

    // Starts at 0.5 of the same formula, smaller than the appear end size; size 7 gives 4.5.
    Vector3 ScaleStart = Vector3.one * 9 * Camera.main.orthographicSize / 7 * 0.5f;
    // Positions are read when the series is built, so the backing returns to where the piece was
    // at that moment.
    Vector3 PosEnd = m_CurrentPiece.transform.position;
    PosEnd.z = 8;
    Vector3 PosStart = Camera.main.transform.position;
    PosStart.z = 8;

    ActionDelegate ACtd = new ActionDelegate();
    ACtd.StartActionEvent += () => 
    {
      m_Back.GetComponent<Renderer>().enabled = true;
      m_Back.transform.localScale = ScaleStart;
      m_Back.transform.position = PosStart;
    };
    ActionInterpolateVec ActIntPos = new ActionInterpolateVec(InterpolateFct.Equations.QuadEaseIn
                                                            , PosStart, PosEnd
                                                            , 0.5f);
    ActIntPos.m_UpdateValue += () => 
    {
      m_Back.transform.position = ActIntPos.GetValue();
    };

    ActionInterpolateVec ActIntScl = new ActionInterpolateVec(InterpolateFct.Equations.QuadEaseIn
                                                            , ScaleStart, Vector3.zero
                                                            , 0.5f);
    ActIntScl.m_UpdateValue += () => 
    {
      m_Back.transform.localScale = ActIntScl.GetValue();
    };
    // One turn with a bounce while shrinking back over 0.5 s.
    ActionInterpolate ActIntRot = new ActionInterpolate(InterpolateFct.Equations.BounceEaseOut
                                                            , 0, 360
                                                            , 0.5f);
    
    ActIntRot.m_UpdateValue += () => 
    {
      m_Back.transform.rotation = Quaternion.Euler(0, 0, ActIntRot.GetValue());
    };
    ActionParallel AP = new ActionParallel();
    AP.AddAction(ActIntPos);
    AP.AddAction(ActIntScl);
    AP.AddAction(ActIntRot);

    ActionDelegate ACtds = new ActionDelegate();
    ACtds.StartActionEvent += () => 
    {
      m_Back.GetComponent<Renderer>().enabled = false;
      ComputeBonus();
    };
    A.AddAction(ACtd);
    A.AddAction(AP);
    A.AddAction(ACtds);

    return A;
  }
}
