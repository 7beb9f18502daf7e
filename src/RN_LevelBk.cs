/*
 * Keeps a bank of level textures keyed by name, loaded from Resources under RunnerLevels/ or
 * downloaded, and turns one into an RN_Level on request. AddLevel makes names unique. GetIndex and
 * GetName walk the dictionary keys in enumeration order, so they agree only while the bank is
 * unchanged. CreateLevelFromTexture reads the level's bottom row from the number after the last
 * underscore of the texture name. Downloads run as coroutines on a caller's MonoBehaviour and add
 * their textures through the bank held by GameMgr.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RN_LevelBk
{
    /// <summary>
    /// Full URLs from the most recent listing.
    /// </summary>
    private List<string> m_LNameOnFtp; 
	private Dictionary<string, Texture2D> m_LLevels = new Dictionary<string, Texture2D>();

    string m_LocalDir = "RunnerLevels/";
    string m_FtpDir   = "web/Runner/";

    public int GetNbrLevel()
    {
        return m_LLevels.Count;
    }
    /// <summary>
    /// Returns -1 when the name is not in the bank.
    /// </summary>
    public int GetIndex( string _level)
    {
        int index = 0;
        foreach (string name in m_LLevels.Keys)
        {
            if(name == _level  )
            { return index; }
            index++;
        }
        return -1;
    }

    public string GetName(int _index)
    {
        // A negative index passes this test but never matches, so it also returns string.Empty.
        if (_index < m_LLevels.Count)
        {
            int index = 0;
            foreach (string name in m_LLevels.Keys)
            {
                if (_index == index)
                { return name; }
                index++;
            }
        }
        return string.Empty;
    }

    public RN_Level GetLevel( string _name )
    {
        if ( m_LLevels.ContainsKey(_name) )
        {
            // Each call parses the texture again and returns a new RN_Level.
            return CreateLevelFromTexture( m_LLevels[_name]);
        }
        return null;
    }

    private void AddLevel( string _name, Texture2D _lvl)
    {        
        string NameTmp = _name;
        int j = 1;
        // Duplicates get a counter: a second "a" becomes "a(1)", a third "a(2)".
        while ( m_LLevels.ContainsKey(NameTmp) )
        {
            NameTmp = _name + "(" + j.ToString() +")";
            j++;
        }

        m_LLevels.Add(NameTmp, _lvl);
    }

    public RN_Level CreateLevelFromTexture(Texture2D _Tex)
    {
        Color[] RowData = _Tex.GetPixels();
        RN_Level lvl = new RN_Level();
        int Bottom = 0;
        string[] weNeedthebottom = _Tex.name.Split( new char[]{'_'} );
        if( weNeedthebottom.Length > 1 )
        {
            // "lvl_3" gives bottom 3 and "my_lvl_-2" gives -2; a name without '_' keeps 0; a
            // non-numeric last part makes int.Parse throw.
            Bottom = int.Parse( weNeedthebottom[weNeedthebottom.Length - 1] );
        }
        lvl.LoadData_LL(RowData, _Tex.width, _Tex.height, Bottom);
        lvl.m_TexLevel = _Tex;
        return lvl;
    }

    public void LoadData()
    {
        // Clearing here also drops any downloaded levels.
        m_LLevels.Clear();
        Texture2D[] LTex = UnityEngine.Resources.LoadAll<Texture2D>(m_LocalDir);
        for (int i = 0; i < LTex.Length; i++)
        {
            AddLevel(LTex[i].name, LTex[i]);
        }
    }

    /// <summary>
    /// Returns one full URL for each file the manager lists in m_FtpDir, built from the key and
    /// host that the manager returns.
    /// </summary>
    public List<string> ListFtpName()
    {
        List<string> ltmp = new List<string>();
        List<string> l2 = GameMgr.m_Instance.m_FtpMgr.GetFileList(m_FtpDir);
        string temp = GameMgr.m_Instance.m_FtpMgr.GetFtpWeb_Adresse();
        string temp1 = GameMgr.m_Instance.m_FtpMgr.GetPassKey();
        for (int i = 0; i < l2.Count; i++)
        {
            ltmp.Add("Ftp://" + temp1 + "@"+temp+"/"+ m_FtpDir + l2[i]);
        }
        return ltmp;
    }

    public void DownloadFtpFiles(MonoBehaviour _root)
    {
        m_LNameOnFtp = ListFtpName();
        for (int i = 0; i < m_LNameOnFtp.Count; i++)
        {           
            // Only names containing ".png" are fetched.
            if( m_LNameOnFtp[i].Contains(".png"))
            {
                _root.StartCoroutine(Download(m_LNameOnFtp[i]));
            }
        }
    }

    IEnumerator Download(string url)
    {
        WWW w = new WWW(url);
        // Yielding the WWW suspends the coroutine until the download finishes.
        yield return w;

        // Only the part after '@' is logged, so the key is not printed.
        Debug.Log("file: "+ url.Substring(url.IndexOf('@') + 1));
        // The 16x16 size is a starting point. LoadImageIntoTexture resizes it to the image. The
        // full URL becomes the bank's key; the texture is named after the file, as the levels of
        // Resources are, for the speed lookup and the bottom suffix.
        var t = new Texture2D(16, 16, TextureFormat.ARGB32, false);
        w.LoadImageIntoTexture(t); 
        t.name = System.IO.Path.GetFileNameWithoutExtension(url);
        var Bk = GameMgr.m_Instance.m_LvlBk;
        Bk.AddLevel(url, t);       
    }

    /// <summary>
    /// Lists the bank's keys, one per line.
    /// </summary>
    public override string ToString()
    {
        string res =  string.Empty ;
        foreach (string name in m_LLevels.Keys)
        {
            res += name +"\n";
        }
        return res;
    }
}
