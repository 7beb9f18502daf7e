/// <summary>
/// Generic contract that returns a T for a given IConfig.
/// </summary>
public interface IFactory<T>
{
    T FindOrInstantiate(IConfig _config);
}
