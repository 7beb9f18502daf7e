using UnityEngine;

/// <summary>
/// Describes an object to spawn: prefab name, name of the parent object and position, plus the
/// type-specific properties of each implementer.
/// </summary>
public interface IConfig
{
    string PrefabName { get; }
    string RootObject { get; set; }
    Vector3 Position { get; set; }
}
