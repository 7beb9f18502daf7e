/*
 * Shows the progression shelf. A static list of ProgressionSlot entries, each an item path with a
 * lock flag, becomes one prefab item per slot laid out in a grid. m_LBTProgression keeps those
 * items in slot order, so one index addresses both lists. Unlock flips a slot and refreshes its
 * item, and UnlockWork plays the unlock animation for the newest name queued in AnimUnlock.
 * GetConfig and Configure save and restore the slot list, and Configure rebuilds the shelf from
 * it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One shelf entry: an item path plus whether it is still locked. m_Index stays -1 until SetSlot
/// gives the entry its position in the list.
/// </summary>
public class ProgressionSlot
{

  public string m_Item;
  public bool m_IsLocked = true;
  public int m_Index = -1;

  
  public ProgressionSlot(string aBase, bool islocked)
  {
    this.m_Item = aBase;
    this.m_IsLocked = islocked;
  }
}

public class ProgressionDisplayer : MonoBehaviour, IConfigurable {
  public GameObject m_Item_Prefab;
  public bool IsHold;
  public  List<BT_Inventory_Item> m_LBTProgression = new List<BT_Inventory_Item>();

  public Vector3 m_Lastpos = new Vector3();

  public static ProgressionDisplayer Instance = null;

  /// <summary>
  /// Static, so the slot states outlive any one displayer. Start only seeds it when it is empty,
  /// and Configure swaps in the configured list.
  /// </summary>
  public static List<ProgressionSlot> m_LSlot = new List<ProgressionSlot>();

  public void UnlockWork()
  {
    // Only the last queued name is matched. The whole queue is then cleared, so earlier entries
    // get no animation.
    if(AnimUnlock.m_LToShow.Count>=1){
      string latest = AnimUnlock.m_LToShow[AnimUnlock.m_LToShow.Count-1];
      for (int i = 0; i < m_LBTProgression.Count; i++)
      {
        // Items are matched by the name of their renderer's main texture, and every item whose
        // texture name equals the queued name plays the animation.
        string mytex = m_LBTProgression[i].m_ItemRender.GetComponent<Renderer>().material.mainTexture.name;
        if(mytex == latest){
          m_LBTProgression[i].LaunchUnlockAnim();
        }
      }
      AnimUnlock.m_LToShow.Clear();
    }
  }

  void Start()
  {
    ProgressionDisplayer.Instance = this;
    // Resets the shared texture list and unlock queue so nothing from an earlier run is replayed.
    BT_Inventory_Item.LTexture.Clear();
    AnimUnlock.m_LToShow.Clear();

    // Seeds the 40 slots, all locked, only on first use. A list already filled earlier or by
    // Configure keeps its lock states.
    if(m_LSlot.Count == 0){

      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/CaskChevalier",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/Chaussette Rouge",true) );
      m_LSlot.Add( new ProgressionSlot("Accessoires/porte_Movable",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/Epee",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/Chaussette Verte",true) );
      m_LSlot.Add( new ProgressionSlot("Accessoires/fenetre_Movable",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/Sorcier",true) );
      m_LSlot.Add( new ProgressionSlot("Accessoires/Flacon",true) );
      m_LSlot.Add( new ProgressionSlot("Accessoires/Chapiteau",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/Bouclier",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/DragonQueue",true) );
      m_LSlot.Add( new ProgressionSlot("Accessoires/Fontaine",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/Boulet",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/VoileDeMariee",true) );
      m_LSlot.Add( new ProgressionSlot("Accessoires/tuileGauche_Movable",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/Couronne",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/Dragon",true) );
      m_LSlot.Add( new ProgressionSlot("Accessoires/Trone",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/JuponViking",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/RobeDeMariee",true) );
      m_LSlot.Add( new ProgressionSlot("Accessoires/tapis1_Movable",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/Pirate",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/Ventilateur",true) );
      m_LSlot.Add( new ProgressionSlot("Accessoires/Table",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/Medaille",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/Poule",true) );
      m_LSlot.Add( new ProgressionSlot("Accessoires/Chaise",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/Journal",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/Plume",true) );
      m_LSlot.Add( new ProgressionSlot("Accessoires/tapis2_Movable",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/Squelette",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/Champi2",true) );
      m_LSlot.Add( new ProgressionSlot("Accessoires/tuileHautGauche_Movable",true) );
      m_LSlot.Add( new ProgressionSlot("Accessoires/plantF01_Movable",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/Orange",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/Pacman",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/Zorro",true) );
      m_LSlot.Add( new ProgressionSlot("Accessoires/Bouteille",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/Sun",true) );
      m_LSlot.Add( new ProgressionSlot("AccessoiresNooms/Tesla",true) );
     }

    SetSlot();
    gameObject.SetActive(true);
  }

    /// <summary>
    /// Creates one item per slot, parents it here and appends it to m_LBTProgression. That list
    /// must be empty beforehand, as Configure ensures, or its indexes stop matching the slots.
    /// </summary>
    public void SetSlot()
  {
    for (int i = 0; i < m_LSlot.Count; i++)
    {

      float ItemPerLine = 8f;
      ProgressionSlot newSlot = m_LSlot[i]; 
      newSlot.m_Index = i;

      // Eight items per row. The column is i%8 and the row is i/8 rounded down, then the row is
      // centred by subtracting 3.5 and everything is doubled for spacing. For example, i=9 gives
      // (1,1), then (-2.5,1), then (-5,2,0).
      Vector3 target = new Vector3(i%ItemPerLine,(int)(i/ItemPerLine),0);
      target.x-=(ItemPerLine-1f)/2f;
      target *=2;
 
      GameObject tmp = (GameObject)Instantiate(m_Item_Prefab, transform.position, Quaternion.identity);
      tmp.transform.parent = transform;
      tmp.transform.localPosition = target;
      // The item receives the slot object itself, lock flag included.
      tmp.GetComponent<BT_Inventory_Item>().SetCurrentItem(newSlot); 
      m_LBTProgression.Add(tmp.GetComponent<BT_Inventory_Item>());
    }
  }


  /// <summary>
  /// Returns true only when i is in range and that slot was locked. In that case it unlocks the
  /// slot, refreshes the item at the same index and adds that item's texture to
  /// BT_Inventory_Item.LTexture. An already unlocked slot returns false and changes nothing.
  /// </summary>
  public bool Unlock(int i)
  {
    
    if(i<m_LSlot.Count){
      if(!m_LSlot[i].m_IsLocked)return false;
      
      m_LSlot[i].m_IsLocked = false;
      m_LBTProgression[i].SetCurrentItem(m_LSlot[i]);
      BT_Inventory_Item.LTexture.Add(m_LBTProgression[i].GetTexture(m_LSlot[i]));
      return true;
    }
    return false;
  }

  void Update()
  {
    // Follows the camera along x only, keeping this object's own height and depth.
    Vector3 vec = Camera.main.transform.position;
    vec.y = this.transform.position.y;
    vec.z = this.transform.position.z;
    this.transform.position = vec;
  }
 

  /// <summary>
  /// Marks the shelf as held and stores the mouse position at the press in m_Lastpos. OnMouseUp
  /// clears the held flag.
  /// </summary>
  public void OnMouseDown(){
    IsHold = true;
    m_Lastpos = Input.mousePosition;
  }
  public void OnMouseUp(){
    IsHold = false;
  }


  public bool CanConfig(IConfig _conf)
  {
      // Only a ProgressionDisplayerConfig is accepted.
      return _conf is ProgressionDisplayerConfig ? true : false;
  }

  public void Configure(IConfig _config)
  {
    // Replaces the list with the configured one, which may be the live list itself, and removes
    // the old shelf items.
    for (int i = 0; i < m_LBTProgression.Count; i++)
    {
      if (m_LBTProgression[i] != null) Destroy(m_LBTProgression[i].gameObject);
    }
    m_LBTProgression.Clear();
    // _config must be a ProgressionDisplayerConfig, as CanConfig checks. The list is taken by
    // reference, so later unlocks also change the configured list.
    m_LSlot = (_config as ProgressionDisplayerConfig).LState;
    SetSlot();
  }

  public IConfig GetConfig()
  {
    
    ProgressionDisplayerConfig res = new ProgressionDisplayerConfig();
    // The live static list is handed out rather than a copy, so the returned config reflects
    // unlocks made after this call.
    res.LState = m_LSlot;
    return res;
  }
}

/// <summary>
/// Saved shelf state: LState carries the slots with their lock flags.
/// </summary>
public class ProgressionDisplayerConfig : IConfig
{
  public List<ProgressionSlot> LState = new List<ProgressionSlot>();

  public string PrefabName { get; set; }

  public string RootObject { get; set; }

  public Vector3 Position { get; set; }
}
