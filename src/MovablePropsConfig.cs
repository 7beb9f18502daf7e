/*
 * Data holder for IConfig. The constructor starts Position at (0, 5, 0) and leaves the other
 * properties at their defaults.
 */
using UnityEngine;

public class MovablePropsConfig : IConfig
{
    public MovablePropsConfig()
    {
        Position = new Vector3(0.0f, 5.0f, 0.0f);
    }

    public string  PrefabName      { get; set; }
    public string  RootObject      { get; set; }
    public Vector3 Position        { get; set; }
    public Vector3 MovPosition     { get; set; }
}
