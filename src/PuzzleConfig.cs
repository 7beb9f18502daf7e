using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Puzzle config.
/// </summary>
public class PuzzleConfig : IConfig
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PuzzleConfig"/> class.
    /// </summary>
    public PuzzleConfig()
    {
        PrefabName      = string.Empty;
        RootObject      = string.Empty;
        Position        = Vector3.zero;
        // Starts empty so a fresh config restores no filled pieces.
        LPieceFilled    = new List<Vector3>();
    }

    /// <summary>
    /// Gets or sets the name of the prefab.
    /// </summary>
    /// <value>The name of the prefab.</value>
    public string   PrefabName { get; set; }

    /// <summary>
    /// Gets or sets the root object.
    /// </summary>
    /// <value>The root object.</value>
    public string   RootObject { get; set; }

    /// <summary>
    /// Gets or sets the position.
    /// </summary>
    /// <value>The position.</value>
    public Vector3  Position { get; set; }

    /// <summary>
    /// Gets or sets the l pieces filled.
    /// </summary>
    /// <value>The l pieces filled.</value>
    public List<Vector3>    LPieceFilled { get; set; }
}
