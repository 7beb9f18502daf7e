/*
 * Reflection helpers that read and write a config's public properties by name. GetAttribute and
 * GetAttributes read values and return null for names that don't exist. SetAttributes takes
 * alternating name and value arguments and passes the pairs to SetAttributes_LL. That method sets
 * each property, and logs a warning instead of throwing when a name is unknown or the assignment
 * fails. Merge copies properties from one config onto another through the same setter.
 */
using System;

using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class IConfigExtensions
{
    public static IConfig Merge(this IConfig _conf, IConfig _merge, params string[] _attributtes)
    {
        var type = _merge.GetType();

        // Properties are taken from _merge's runtime type, and an empty name list copies all of
        // them. A property that _conf lacks is logged and skipped. The same _conf object is
        // returned.
        PropertyInfo[] lProps = type.GetProperties();
        for (int i = 0; i < lProps.Length; i++)
        {
            if (_attributtes.Length == 0 || _attributtes.Contains(lProps[i].Name))
                SetAttributes(_conf, lProps[i].Name, lProps[i].GetValue(_merge, null));
        }

        return _conf;
    }


    public static List<object> GetAttributes(this IConfig _conf, params string[] _attributes)
    {
        List<object> lValues = new List<object>();

        for (int i = 0; i < _attributes.Length; i++)
        {
            lValues.Add(_conf.GetAttribute(_attributes[i]));
        }

        return lValues;
    }

    public static T GetAttribute<T>(this IConfig _conf, string _attribute)
    {
        var val = _conf.GetAttribute(_attribute);

        // A missing property or a value of another type gives default(T). For example, reading an
        // int property as float returns 0, because a boxed int is not a float.
        if (val is T)
            return (T)val;

        return default(T);
    }

    public static object GetAttribute(this IConfig _conf, string _attribute)
    {
        Type myType = _conf.GetType();
        // GetProperty matches the exact, case-sensitive public property name.
        PropertyInfo myPropInfo = myType.GetProperty(_attribute);
        if (myPropInfo != null)
        {
            return myPropInfo.GetValue(_conf, null);
        }

        return null;
    }

    public static IConfig SetAttributes(this IConfig _conf, params object[] _obj)
    {
        List< KeyValuePair<string, object>> lAttribValuePair = new List< KeyValuePair<string, object>>();

        int nbArg = _obj.Length;

        // An odd argument count sets nothing at all. For example, ("Position", v, "PrefabName")
        // has 3 arguments and produces no pairs. A pair whose name is not a string is skipped.
        if (nbArg % 2 == 0)
        {
            for (int i = 0; i < _obj.Length; i += 2)
            {
                if (_obj[i] is string)
                {
                    lAttribValuePair.Add(new KeyValuePair<string,object>((string)_obj[i], _obj[i + 1]));
                }
            }
        }

        return  _conf.SetAttributes_LL(lAttribValuePair.ToArray());
    }

    public static IConfig SetAttributes_LL(this IConfig _conf, params KeyValuePair<string, object>[] _attributes)
    {
        Type myType = _conf.GetType();

        for (int i = 0; i < _attributes.Length; i++)
        {
            string attrib = _attributes[i].Key;
            object val    = _attributes[i].Value;

            PropertyInfo myPropInfo = myType.GetProperty(attrib);
            if (myPropInfo == null)
            {
                Debug.LogWarning("Config " + myType.ToString() + " : does not contain property -> " + attrib);
            }
            else
            {
                try
                {
                    // SetValue throws for a value of the wrong type or a property without a
                    // setter. The catch turns that into a warning and goes on with the next pair.
                    myPropInfo.SetValue(_conf, val, null);
                }
                catch
                {
                    Debug.LogWarning("Config " + myType.ToString() + " : " + attrib + " property type is " + myPropInfo.PropertyType.ToString() 
                        + ", cannot convert into " + (val == null ? "null" : val.GetType().ToString()));
                }
            }
        }

        return _conf;
    }
}
