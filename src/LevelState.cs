/// <summary>
/// Lock state of a puzzle level in the grid.
/// </summary>
public enum LevelState
{
    Close,
    Open,
    Done
}
