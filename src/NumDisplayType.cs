/// <summary>
/// How a requested number is drawn in the dragon's bubble.
/// </summary>
public enum NumDisplayType
{
    MINI,
    HEAD,
    WRITE,
    FULLROD,
    OSMOSE
}
