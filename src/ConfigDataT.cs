using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;

/// <summary>
/// Base of a config row class T. dataMap (id to row) is read once from the XML resource named by
/// T's static fileName: each &lt;Item .../&gt; is a row, each attribute the property of that name.
/// Lists are written 1,2,3 and dictionaries key:value,key:value.
/// </summary>
public class ConfigDataT<T> where T : new()
{
    private static System.Object mLock = new System.Object();
    private static Dictionary<int, T> mDataMap = null;

    public static Dictionary<int, T> dataMap
    {
        get
        {
            lock (mLock)
            {
                if (mDataMap == null)
                {
                    mDataMap = LoadData();
                }
                return mDataMap;
            }
        }
    }

    private static Dictionary<int, T> LoadData()
    {
        Dictionary<int, T> map = new Dictionary<int, T>();
        string path = (string)typeof(T).GetField("fileName", BindingFlags.Public | BindingFlags.Static).GetValue(null);
        ResTextAsset res = ObjectLoader.LoadTextAsset(path);
        if (res == null)
        {
            Logger.Error("Config Load Failed!!!! path=" + path);
            return map;
        }

        foreach (XElement item in XDocument.Parse(res.pText.text).Root.Elements("Item"))
        {
            T row = new T();
            ReadRow(row, item);
            map.Add((int)typeof(T).GetProperty("id").GetValue(row), row);
        }
        res.Destroy();
        return map;
    }

    /// <summary>
    /// Sets each attribute of the &lt;Item .../&gt; on the row's property of that name.
    /// </summary>
    public static void ReadRow(T row, XElement item)
    {
        foreach (XAttribute attr in item.Attributes())
        {
            PropertyInfo prop = typeof(T).GetProperty(attr.Name.LocalName);
            if (prop != null)
            {
                prop.SetValue(row, ParseValue(attr.Value, prop.PropertyType));
            }
        }
    }

    private static object ParseValue(string text, Type type)
    {
        if (type.IsEnum)
        {
            return Enum.Parse(type, text);
        }
        if (!type.IsGenericType)
        {
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        Type[] args = type.GetGenericArguments();
        object value = Activator.CreateInstance(type);
        foreach (string part in text.Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            if (args.Length == 1)
            {
                ((IList)value).Add(ParseValue(part.Trim(), args[0]));
            }
            else
            {
                string[] kv = part.Split(':');
                ((IDictionary)value).Add(ParseValue(kv[0].Trim(), args[0]), ParseValue(kv[1].Trim(), args[1]));
            }
        }
        return value;
    }
}
