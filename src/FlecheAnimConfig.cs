/*
 * Carries a FlecheAnim's prefab name, root, world position and side; the defaults are the
 * "FlecheAnim" prefab, an empty root, the left side and the origin.
 */
using UnityEngine;

public class FlecheAnimConfig : IConfig
{
    public FlecheAnimConfig()
    {
        RootObject = string.Empty;
        PrefabName = "FlecheAnim";
        IsRight = false;
        Position = Vector3.zero;
    }
    public string PrefabName { get; set; }
    public string RootObject { get; set; }
    public Vector3 Position { get; set; }
    public bool IsRight { get; set; }
}
