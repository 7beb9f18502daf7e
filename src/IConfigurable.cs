/// <summary>
/// A component that can be rebuilt from an IConfig and can dump its state to one.
/// </summary>
public interface IConfigurable
{
    bool CanConfig(IConfig _conf);
    void Configure(IConfig _config);
    IConfig GetConfig();
}
