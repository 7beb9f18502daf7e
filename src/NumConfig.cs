/*
 * Plain settings holder describing one number object through IConfig properties. The constructor
 * starts it with an empty SubValue list and a TenPower of 0.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fichier qui contient la configuration d'un number
/// </summary>

public class NumConfig : IConfig
{
    public NumConfig()
    {
        SubValue = new List<int>();
        TenPower = 0;
    }

    /// <summary>
    /// Static, so this one flag is shared by every NumConfig.
    /// </summary>
    public static bool m_AllowMoveOnly = false;

    public string PrefabName { get; set; }
    public string RootObject { get; set; }
    public Vector3 Position { get; set; }
    public NumFactory.NumType NumT { get; set; }
    public int Value { get; set; }
    public int TenPower { get; set; }
    public bool Fold { get; set; }
    public List<int> SubValue { get; set; }
    public int FullValue { get; set; }
}
