/*
 * Dispatches object creation to a factory chosen by the runtime type of an IConfig, falling back
 * to a factory registered for a base type.
 */
using System;
using System.Collections.Generic;

public class FactoryRegister<U>
{
    private Dictionary<Type, IFactory<U>> m_DFactories = new Dictionary<Type, IFactory<U>>();

    public FactoryRegister()
    { }

    public void RegisterFactory(Type _t, IFactory<U> _factory)
    {
        // The first factory registered for a type wins and later registrations are ignored.
        if (!m_DFactories.ContainsKey(_t))
            m_DFactories.Add(_t, _factory);
    }

    /// <summary>
    /// Forwards the call to the corresponding factory according to the type of the IConfig
    /// </summary>
    public U FindOrInstantiate(IConfig _config)
    {
        U o = default(U);

        Type t = _config.GetType();
        IFactory<U> v = GetFactoty(t);

        // With no matching factory, the default of U is returned.
        if (v != null)
            o = v.FindOrInstantiate(_config);


        return o;
    }

    /// <summary>
    /// Find or instantiate an object and configure it from the given IConfig
    /// </summary>
    public T FindOrInstantiate<T>(IConfig _config) where T : U
    {
        T o = default(T);

        U o1 = FindOrInstantiate(_config);

        // Returns the default of T when nothing was built or the result is not a T.
        if (o1 != null && o1 is T)
            o = (T)o1;

        return o;
    }

    /// <summary>
    /// An exact type match is preferred; failing that, it uses the first registered base class the
    /// dictionary yields.
    /// </summary>
    private IFactory<U> GetFactoty(Type _type)
    {
        IFactory<U> v = null;

        foreach (Type key in m_DFactories.Keys)
        {
            if (_type == key)
            {
                v = m_DFactories[key];
                break;
            }
        }

        if (v == null)
        {
            foreach (Type key in m_DFactories.Keys)
            {
                if (_type == key || _type.IsSubclassOf(key))
                {
                    v = m_DFactories[key];
                    break;
                }
            }
        }

        return v;
    }
}
