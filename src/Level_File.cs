/*
 * Saves and restores a level layout as JSON through DataPersistence. GetWorld scans the live scene
 * for blocks, accessories and movable props and rebuilds the static m_Level from them, and
 * Sauvegarder serializes that m_Level under a file name. Charger loads and replaces m_Level, and
 * SetWorld then instantiates a Resources prefab for each stored entry at its saved position. A
 * save is GetWorld then Sauvegarder, and a load is Charger then SetWorld. SetWorld only adds
 * objects and removes nothing already in the scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using VALROVIA.Persistence;
using Newtonsoft.Json;

public class Level_File  {
    /// <summary>
    /// Shared by every method here: Charger replaces it outright, and GetWorld empties and refills
    /// its element list.
    /// </summary>
    static public File_Level m_Level = new File_Level();

	void Update () {
	}

    public static void Sauvegarder(string filename )  {
        string Json = Serialize( m_Level );

        DataPersistence.SaveData(filename , Json );
    }

    public static File_Level Charger( string filename )  {
        var Json2  = DataPersistence.LoadData(filename);
        m_Level = Deserialize( Json2 );
        return m_Level;
    }

    static private string Serialize( File_Level _Object)
     {

        // Auto writes the concrete Data_* type of list entries when it differs from the declared
        // one, so Deserialize can rebuild them and the OfType filters in SetWorld still find them.
        var _Settings = new JsonSerializerSettings
        { 
            TypeNameHandling = TypeNameHandling.Auto
        };

        return JsonConvert.SerializeObject(_Object, Newtonsoft.Json.Formatting.None, _Settings);
     }

     private static File_Level Deserialize(string _LevelJson)
     {
        var _Settings = new JsonSerializerSettings

        { 
             
            TypeNameHandling = TypeNameHandling.Auto
        };

        return JsonConvert.DeserializeObject<File_Level>(_LevelJson, _Settings);
     }



     static public void GetWorld()  {
        // Cleared first so that repeated captures replace the list instead of appending
        // duplicates.
        Level_File.m_Level.m_LElement.Clear();
        BT_TetriBlock_Item[] LBlock = GameObject.FindObjectsOfType<BT_TetriBlock_Item>();
        for (int i = 0; i < LBlock.Length; i++)
        {
            Data_Tetriblock _Data = new Data_Tetriblock();
            _Data.m_Position = LBlock[i].transform.position;
            _Data.m_TenPow = LBlock[i].m_TenPow;
            _Data.m_Value = LBlock[i].m_Value;
            _Data.m_Type = "Tetriblock";
            Level_File.m_Level.m_LElement.Add(_Data);
        }

        Accessoire[] LAcc = GameObject.FindObjectsOfType<Accessoire>();
        for (int i = 0; i < LAcc.Length; i++)
        {
            Data_Accessoire _Data = new Data_Accessoire();
            _Data.m_Position = LAcc[i].transform.position;
            // Unity appends "(Clone)" to instantiated names, and stripping it gives back the
            // prefab name that SetWorld loads from Accessoires/.
            _Data.m_PrefabName = LAcc[i].name.Replace("(Clone)", string.Empty);
            _Data.m_Type = "Accessoire";
            Level_File.m_Level.m_LElement.Add(_Data);
        }

        MovableProps[] Props = GameObject.FindObjectsOfType<MovableProps>();
        for (int i = 0; i < Props.Length; i++)
        {
            Data_Item _Data = new Data_Item();
            // The position comes from the m_Movable part, not the prop root, and SetWorld restores
            // it onto the first child of the new instance.
            _Data.m_Position = Props[i].m_Movable.transform.position;
            _Data.m_PrefabName = Props[i].transform.name.Replace("(Clone)", string.Empty);
            _Data.m_Type = "Item";
            Level_File.m_Level.m_LElement.Add(_Data);
        }

     }

     static public void SetWorld()  {
         List < Data_Tetriblock > LData = new List<Data_Tetriblock>( m_Level.m_LElement.OfType<Data_Tetriblock>().ToList() );
        
         for (int i = 0; i < LData.Count; i++)
         {
            // The folder is 10 raised to m_TenPow, so m_TenPow 2 with m_Value 3 gives
            // Prefab/Block/100/Block3.
            string Path = "Prefab/Block/" + Mathf.Pow(10,LData[i].m_TenPow) + "/" + "Block" + LData[i].m_Value;
            GameObject Block = ( GameObject ) Resources.Load(Path);
            GameObject Instance = GameObject.Instantiate( Block );
            Instance.transform.position = LData[i].m_Position;
         }


         List < Data_Accessoire > LAcc = new List<Data_Accessoire>(m_Level.m_LElement.OfType<Data_Accessoire>().ToList());

         for (int i = 0; i < LAcc.Count; i++)
         {
             string Path = "Accessoires/" + LAcc[i].m_PrefabName;
             GameObject Block = (GameObject)Resources.Load(Path);
             GameObject Instance = GameObject.Instantiate( Block );
             Instance.transform.position = LAcc[i].m_Position;
         }

         List < Data_Item > LProps = new List<Data_Item>(m_Level.m_LElement.OfType<Data_Item>().ToList());

         for (int i = 0; i < LProps.Count; i++)
         {
             string Path = "Prefab/Item/" + LProps[i].m_PrefabName;
             GameObject Block = (GameObject)Resources.Load(Path);
             GameObject Instance = GameObject.Instantiate( Block );

             Instance.transform.GetChild( 0 ).position = LProps[i].m_Position;
         }
     }
}
