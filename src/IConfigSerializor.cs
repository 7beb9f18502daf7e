/// <summary>
/// Nothing is called through this interface; NumSceneDirectoryServices only holds ConfigSerializor
/// instances under it.
/// </summary>
public interface IConfigSerializor
{
}
