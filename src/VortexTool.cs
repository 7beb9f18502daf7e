/*
 * Trigger zone that swallows items dropped into it. A held item entering becomes
 * m_CurrentTouchable and opens the vortex: it grows, turns cyan and plays a looping sound.
 * Releasing that item inside eats it. A number block has its root config recorded in
 * m_LRequestConfig, its chain destroyed and its value shown in an animation. When that animation
 * ends, or when another number is eaten first, CreateBox asks the reward book for a reward
 * matching the recorded config. m_ActMgr, ticked in Update, runs the scale tweens.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class VortexTool : MonoBehaviour {

  [SerializeField]
  GameObject m_Render;
  [SerializeField]
  AnimDisplayValue m_PrefabAnimNum;
  AnimDisplayValue m_CurrentAnim;
  PreSchoolDirectoryServices m_PSDS;
  bool m_EatEnable = false;
  List<IConfig> m_LRequestConfig = new List<IConfig>();
  ActionMgr m_ActMgr;
  AudioSource m_SoudnEle;
  Touchable m_CurrentTouchable = null;

  void Start ()
  {
    m_PSDS = FindObjectOfType<PreSchoolDirectoryServices>();
    m_ActMgr = new ActionMgr();
    m_ActMgr.Start();
  }
  
  void Update ()
  {
    m_ActMgr.Update();
    UpdateCurrentNumbAnim();
  }

  void OnTriggerEnter(Collider _col)
  {
    // While one item is tracked, other colliders cannot open the vortex.
    if (m_CurrentTouchable != null)
    {
      return;
    }

    if (_col.gameObject.IsTypeOf<BT_Generic_Item>())
    {
      // Only a held item qualifies, and the test also stores it as m_CurrentTouchable.
      m_EatEnable = ComputeNumTest(_col.GetComponent<BT_Generic_Item>());
    }
    else if (_col.gameObject.IsTypeOf<Touchable>())
    {
      m_EatEnable = ComputeTouchableTest(_col.GetComponent<Touchable>());
    }
    if (m_EatEnable)
    {
      OpenVortex();
    }
  }

  void OnTriggerStay(Collider _col)
  {
    if (!m_EatEnable)
    {
      return;
    }
    Touchable itm = _col.GetComponent<Touchable>();
    // Eats only the tracked item, and only once it is released while still inside.
    if (itm != null && itm == m_CurrentTouchable && !itm.IsHold)
    {
      EatCurrentItem(itm);
    }
  }

  void OnTriggerExit(Collider _col)
  {
    // Any collider leaving closes the vortex and disables eating. The tracking is dropped only if
    // the tracked item is the one leaving.
    if (m_CurrentTouchable != null && _col.gameObject.IsTypeOf<Touchable>())
    {
      Touchable itm = _col.GetComponent<Touchable>();
      if (itm == m_CurrentTouchable)
      {
        m_CurrentTouchable = null;
      }
    }
    CloseVortex();
    m_EatEnable = false;
  }

  void SetSize(float _Size)
  {
    // Tweens from the current x scale to _Size over 0.35 s with BackEaseOut, applying the value to
    // x and y while z stays 1.
    ActionInterpolate ACtI = new ActionInterpolate(InterpolateFct.Equations.BackEaseOut
                                                 , transform.localScale.x, _Size
                                                 ,0.35f);
    ACtI.m_UpdateValue += new ActionInterpolate.Fct(() => { transform.localScale = new Vector3(ACtI.GetValue(), ACtI.GetValue(), 1); });
    m_ActMgr.Add(ACtI);
  }

  void SetColor(Color _col)
  {
    m_Render.GetComponent<Renderer>().material.color = _col;
  }

  void OpenVortex()
  {
    SetSize(1.5f);
    m_SoudnEle = SoundMgr.PlaySoundOnCam("Sound/etincelles2", 0.3f, true);
    SetColor(Color.cyan);
  }

  void CloseVortex()
  {
    SetSize(1.0f);
    if (m_SoudnEle != null)
    {
      // Destroys the object carrying the looping sound, which stops it.
      Destroy(m_SoudnEle.gameObject);
    }
    SetColor(Color.white);
  }

  void PlayNumbAnim(int _value)
  {
    GameObject tmp = Instantiate(m_PrefabAnimNum.gameObject) as GameObject;
    AnimDisplayValue itm = tmp.GetComponent<AnimDisplayValue>();

    // Places the animation 10 units in front of the camera.
    itm.transform.position = Camera.main.transform.position + new Vector3(0,0,10);
    itm.SetValue(_value);
    m_CurrentAnim = itm;
  }

  void EatNumber(BT_Generic_Item _Itm)
  {
    // A previous animation still running is cut short, but its reward is granted first, before the
    // request list is replaced.
    if (m_CurrentAnim != null)
    {
      CreateBox();
      Destroy(m_CurrentAnim.gameObject);
      m_CurrentAnim = null;
    }
    m_LRequestConfig.Clear();
    // The chain's root config is captured before DestroyAllChain removes the chain.
    m_LRequestConfig.Add(_Itm.GetGenericRoot().GetConfig());
    _Itm.DestroyAllChain();
    PlayNumbAnim(_Itm.GetFullValue());
    m_CurrentTouchable = null;
  }

  void EatTouchable(Touchable _tch)
  {
    Destroy(_tch.gameObject);
    SoundMgr.PlaySoundOnCam("Sound/rot3", 1, false);

    m_CurrentTouchable = null;
  }

  void CreateBox()
  {
    Reward rwd = m_PSDS.m_RwdBk.GetReward(m_LRequestConfig);
    BoxCadeau box = null;
    if (rwd != null)
    {
      SoundMgr.PlaySoundOnCam("Sound/ploinc", 1, false);
      box = BoxCadeau.CreateBox(rwd, m_PSDS.m_Factory);
      // The box drops from y 15 at a random whole x from -6 to 5, since the integer Range excludes
      // its upper bound. No reward means no box.
      box.transform.position = new Vector3(UnityEngine.Random.Range(-6, 6), 15, 0);
    }
  }

  void PukeNumber()
  {

  }

  bool ComputeNumTest(BT_Generic_Item _item)
  {
    if (_item.IsHold)
    {
      m_CurrentTouchable = _item;
      return true;
    }
    return false;
  }
  
  bool ComputeTouchableTest(Touchable _item)
  {
    if (_item.IsHold)
    {
      m_CurrentTouchable = _item;
      return true;
    }
    return false;
  }

  void EatCurrentItem(Touchable _tch)
  {
    if (_tch.gameObject.IsTypeOf<BT_Generic_Item>())
    {
      EatNumber(_tch.gameObject.GetComponent<BT_Generic_Item>());
    }
    else
    {
      EatTouchable(_tch);
    }
    CloseVortex();
    m_EatEnable = false;
  }

  void UpdateCurrentNumbAnim()
  {
    // Once the value animation finishes, this grants the reward, removes the animation and empties
    // the request list.
    if (m_CurrentAnim != null && m_CurrentAnim.AnimIsFinished())
    {
      CreateBox();
      Destroy(m_CurrentAnim.gameObject);
      m_CurrentAnim = null;
      m_LRequestConfig.Clear();
    }
  }
}
