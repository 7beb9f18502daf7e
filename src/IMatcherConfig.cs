/// <summary>
/// Contract deciding, as a bool, whether two IConfig descriptions match.
/// </summary>
public interface IMatcherConfig
{
    bool Match(IConfig _conf1, IConfig _conf2);
}
