/*
 * Settings for spawning a Rod prefab. The defaults are an empty root object, origin position,
 * value 1, ten-power 0 and alpha 1, and SquareHead is left false.
 */
using UnityEngine;

public class RodConfig : IConfig {
    public RodConfig() {
        Position = Vector3.zero;
        RootObject = string.Empty;
        PrefabName = "Rod";
        Value = 1;
        TenPow = 0;
        Alpha = 1;
    }
    public string PrefabName { get; set; }
    public string RootObject { get; set; }
    public Vector3 Position { get; set; }
    public int Value { get; set; }
    public int TenPow { get; set; }
    public float Alpha { get; set; }
    public bool SquareHead { get; set; }
}
