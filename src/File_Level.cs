/*
 * Plain data classes describing a level: a camera size plus a list of elements, each tagged with a
 * type string. Every subclass shown carries a position and adds either a prefab name or a value
 * with a power of ten. Receptors also carry four display flags, which their constructor sets to
 * show the shadow and number and to hide the head and speaker.
 */
using UnityEngine;
using System.Collections.Generic;

public class Data_Element
{
    public string m_Type { get; set; }
}

public class Data_Position : Data_Element
{
    public Vector3 m_Position { get; set; }
}

public class Data_Accessoire : Data_Position
{
    public string m_PrefabName { get; set; }
}

public class Data_Item : Data_Position
{
    public string m_PrefabName { get; set; }
}

public class Data_Tetriblock : Data_Position
{
    public int m_Value { get; set; }

    public int m_TenPow { get; set; }
}

public class Data_Receptor : Data_Position
{
    public Data_Receptor()
    {
        showShadow = true;
        showNumber = true;
        showHead = false;
        showSpeaker = false;
    }

    public int m_Value { get; set; }

    public int m_TenPow { get; set; }
    public bool showShadow { get; set; }

    public bool showNumber { get; set; }

    public bool showHead { get; set; }

    public bool showSpeaker { get; set; }
}

public class File_Level
{
    public File_Level()
    {
        m_LElement = new List<Data_Element>();
    }

    public float CameraSize { get; set; }

    public List<Data_Element> m_LElement { get; set; }
}
