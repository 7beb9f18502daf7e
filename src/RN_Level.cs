/*
 * Builds a level description from either a comma-separated text asset or a level texture, filling
 * typed config lists plus the combined list m_LConf. The text path splits the text into lines and
 * drops lines that start with //. It then hands each line's fields to ComputeConf, which
 * dispatches on the second field. The texture path scans each pixel column from row 0 upward in
 * three passes. Runs of red pixels become walls, runs of full red 2x2 squares become half-offset
 * walls, and single pixels of other colours become stars, coins, markers, breakables, tutorials or
 * the flag. GetHeight and GetFloor then query the wall and item lists within a window around an x
 * position.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class RN_Level
{
    /// <summary>
    /// Texture the level was built from; set by RN_LevelBk after loading, never by this class.
    /// </summary>
    public Texture2D m_TexLevel;
    /// <summary>
    /// Each texture-built config and each text-parsed config sits both in its typed list and in
    /// m_LConf, so the same object appears in two lists.
    /// </summary>
    public List<RN_WallConfig> m_LWallConf = new List<RN_WallConfig>();
    public List<RN_WindowsConfig> m_LWindConf = new List<RN_WindowsConfig>();
    public List<RN_PlatformConfig> m_LPlatformConf = new List<RN_PlatformConfig>();
    /// <summary>
    /// Besides stars, the texture path also puts coins, breakables, height markers and both
    /// tutorial markers here, and GetHeight reads all of them.
    /// </summary>
    public List<RN_ItmConfig> m_LBonusConf = new List<RN_ItmConfig>();
    /// <summary>
    /// Filled only by "nums" lines of the text format.
    /// </summary>
    public List<RodConfig> m_LNumsConf = new List<RodConfig>();
    public List<IConfig> m_LConf = new List<IConfig>();

    // Data to read the texture for the level
    private Color m_ColorBlock = new Color(1.0f, 0.0f, 0.0f);
    /// <summary>
    /// Wall blocks and plain stars are matched with Color ==, which also compares alpha; the other
    /// colours go through IsSameColor, which ignores alpha.
    /// </summary>
    private Color m_ColorFlag = new Color(0.0f, 1.0f, 0.0f);
    private Color m_ColorHeight = new Color(0.5f, 0.5f, 0.5f);
    private Color m_ColorBonus = new Color(0.0f, 1.0f, 1.0f);
    private Color m_ColorBonusHeight = new Color(0.0f, 0.0f, 1.0f);
    private Color m_ColorCoin = new Color(1.0f, 0.5f, 0.0f);
    private Color m_ColorCoinHeight = new Color(1.0f, 1.0f, 0.0f);
    private Color m_ColorBreakable = new Color(0.0f, 0.0f, 0.0f);
    private Color m_ColorTuto = new Color(1.0f, 0f, 1.0f);
    private Color m_ColorTuto2 = new Color(1.0f, 0.25f, 1.0f);

    /// <summary>
    /// Set by each flag pixel found, so with several flag pixels the last scanned one (highest x,
    /// then highest y in that column) wins.
    /// </summary>
    public Vector2 m_PosFlag;

    /// <summary>
    /// Added to every texture row to get a world y; RN_LevelBk reads it from the texture name.
    /// </summary>
    public int m_LevelBottom;
    /// <summary>
    /// Counts stars declared from the texture; only the texture load resets it.
    /// </summary>
    private int m_MaxBonus = 0;

    private int i;
    private int x;
    private int y;

    /// <summary>
    /// Window, in cells, around an x position that GetHeight and GetFloor search: from x -
    /// lookbackward to x + lookforward inclusive.
    /// </summary>
    public float lookforward = 10f;
    public float lookbackward = 1f;

    public void LoadDataFromLocalFile(string _file)
    {
        // Resources.Load takes a path under a Resources folder without the file extension.
        var _data = Resources.Load<TextAsset>(_file);
        string rowData = _data.text;
        LoadData_LL(rowData);
    }

    public void LoadData_LL(string _rowData)
    {
        // All lists are cleared, so no entries from an earlier load stay.
        m_LWallConf.Clear();
        m_LWindConf.Clear();
        m_LPlatformConf.Clear();
        m_LBonusConf.Clear();
        m_LNumsConf.Clear();
        m_LConf.Clear();

        string str = _rowData;

        List<string> _lines = new List<string>();
        // Splitting on both '\n' and '\r' with RemoveEmptyEntries handles "\r\n" endings without
        // producing empty lines.
        _lines = str.Split(new char[] { '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
        // Only lines starting exactly with // are dropped; leading spaces are not trimmed first.
        _lines.RemoveAll(Sz => Sz.StartsWith("//"));

        for (int i = 0; i < _lines.Count; i++)
        {
            List<string> _datas = new List<string>();
            // For example "3,wall,2,4" gives ["3","wall","2","4"]: x, type, y, then type-specific
            // values.
            _datas = _lines[i].Split(new char[] { ',', ';' }).ToList();
            ComputeConf(_datas);
        }
    }

    /// <summary>
    /// GetPixels data is row-major, so pixel (x, y) sits at x + y * width; _height is unused and is
    /// there only to match TestBlock.
    /// </summary>
    private bool IsAWallBlock(Color[] _RowData, int _width, int _height, int _x, int _y)
    {
        Color col = _RowData[_x + _y * _width];
        return col == m_ColorBlock;
    }
    private bool IsAWallHole(Color[] _RowData, int _width, int _height, int _x, int _y)
    {
        // A 2x2 square needs a neighbour to the right and above, so the last column and last row
        // always return false, which keeps the reads below in bounds.
        if (_x >= _width - 1 || _y >= _height - 1)
        { return false; }

        Color col = _RowData[_x + _y * _width];
        if (col != m_ColorBlock)
        { return false; }
        Color col1 = _RowData[_x + 1 + _y * _width];
        if (col1 != m_ColorBlock)
        { return false; }
        Color col2 = _RowData[_x + (_y+1) * _width];
        if (col2 != m_ColorBlock)
        { return false; }
        Color col3 = _RowData[_x + 1 + (_y + 1) * _width];
        if (col3 != m_ColorBlock)
        { return false; }

        return true;
    }

    // https://docs.unity3d.com/ScriptReference/Texture2D.html
    private int ComputeOneWall(Color[] _RowData, int _width, int _height, int _x, int _y, int _LevelBottom, TestBlock _TestBlock, float _Decal)
    {
        // Scans column _x upward from _y for the first pixel passing _TestBlock, then to the end
        // of that run, and declares one wall per run. It returns the row after the run so the
        // caller resumes there. Example: rows 3 to 5 red, bottom 0, gives i = 3, the second loop
        // stops at y = 6, the wall starts at y 2 with height 3, and 6 is returned.
        bool IsAIsBlock = false;
        int i = -1;
        for (; _y < _height; _y++)
        {
            if (_TestBlock(_RowData, _width, _height, _x, _y))
            {
                IsAIsBlock = true;
                i = _y;
                break;
            }
        }
        // did not find a block/hole
        if (!IsAIsBlock) { return _y;}

        // Find the end of the block/hole
        for (; _y < _height; _y++)
        {
            if (!_TestBlock(_RowData, _width, _height, _x, _y))
            {
                DeclareAWall(_x, i - 1 + m_LevelBottom, _y - i, _Decal);
                return _y;
            }
        }

        // The run reached the top of the texture, so _y is _height and the run length is _height -
        // i.
        DeclareAWall(_x, i - 1 + m_LevelBottom, _y - i, _Decal);
        return _y;
    }

    /// <summary>
    /// _Decal shifts both x and y; the hole pass uses 0.5 so its wall is centred on the 2x2 square
    /// rather than on its corner pixel.
    /// </summary>
    private void DeclareAWall(int _x, int _Starty, int _NbY, float _Decal)
    {
        RN_WallConfig wallconf = new RN_WallConfig();
        wallconf.m_PosX = _x + _Decal;
        wallconf.m_PosY = _Starty + _Decal;
        wallconf.m_Height = _NbY;

        m_LWallConf.Add(wallconf);
        m_LConf.Add(wallconf);
    }

    /// <summary>
    /// Each pixel is tested against each item colour. Positions use the same i - 1 + bottom row
    /// rule as walls, so items line up with walls from the same texture.
    /// </summary>
    private void ComputeBonus(Color[] _RowData, int _width, int _height, int _x, int _LevelBottom)
    {
        for (int i = 0; i < _height; i++)
        {
            Color col = _RowData[_x + i * _width];
            if (col == m_ColorBonus)
            { DeclareABonus(_x, i - 1 + m_LevelBottom, false); }

            if (IsSameColor(col, m_ColorCoin))

            { DeclareACoin(_x, i - 1 + m_LevelBottom, false); }

            if (IsSameColor(col, m_ColorBonusHeight))
            { DeclareABonus(_x, i - 1 + m_LevelBottom, true); }

            if (IsSameColor(col, m_ColorCoinHeight))
            { DeclareACoin(_x, i - 1 + m_LevelBottom, true); }
            if (IsSameColor(col, m_ColorHeight))
            { DeclareAHeight(_x, i - 1 + m_LevelBottom); }
            if (IsSameColor(col, m_ColorFlag))
            { DeclareAFlag(_x, i - 1 + m_LevelBottom); }

            if (IsSameColor(col, m_ColorBreakable))
            { DeclareABreakable(_x, i - 1 + m_LevelBottom); }

            if (IsSameColor(col, m_ColorTuto))
            { DeclareATuto(_x, i - 1 + m_LevelBottom); }
            if (IsSameColor(col, m_ColorTuto2))
            { DeclareATuto2(_x, i - 1 + m_LevelBottom); }
        }
    }

    /// <summary>
    /// Matches when each RGB channel is strictly within 0.01 of the target; alpha is not checked.
    /// Example: (0.995, 0.5, 0) matches the coin colour, while (0.98, 0.5, 0) does not.
    /// </summary>
    public bool IsSameColor( Color col, Color c2)
    {
        float err = 0.01f;
        if( col.r > c2.r - err && col.r < c2.r + err &&
            col.g > c2.g - err && col.g < c2.g + err &&
            col.b > c2.b - err && col.b < c2.b + err )
        {
            return true;
        }
        return false;
    }
    private void DeclareABreakable(int _x, int _y)
    {
        RN_BreakableConfig breakableconf = new RN_BreakableConfig();
        breakableconf.m_PosX = _x;
        breakableconf.m_PosY = _y;
        m_LBonusConf.Add(breakableconf);
        m_LConf.Add(breakableconf);
    }
    private void DeclareATuto(int _x, int _y)
    {
        RN_TutoConfig tutoconf = new RN_TutoConfig();
        tutoconf.m_PosX = _x;
        tutoconf.m_PosY = _y;
        m_LBonusConf.Add(tutoconf);
        m_LConf.Add(tutoconf);
    }
    private void DeclareATuto2(int _x, int _y)
    {
        RN_Tuto2Config tutoconf = new RN_Tuto2Config();
        tutoconf.m_PosX = _x;
        tutoconf.m_PosY = _y;
        m_LBonusConf.Add(tutoconf);
        m_LConf.Add(tutoconf);
    }

    private void DeclareAHeight(int _x, int _y)
    {
        RN_HeightConfig heightconf = new RN_HeightConfig();
        heightconf.m_PosX = _x;
        heightconf.m_PosY = _y;
        m_LBonusConf.Add(heightconf);
        m_LConf.Add(heightconf);
    }

    private void DeclareACoin(int _x, int _y, bool b)
    {
        RN_CoinConfig itmconf = new RN_CoinConfig();
        itmconf.m_PosX = _x;
        itmconf.m_PosY = _y;
        itmconf.m_ShowHeight = b;

        m_LBonusConf.Add(itmconf);
        m_LConf.Add(itmconf);
    }
    private void DeclareABonus(int _x, int _y, bool b)
    {
        RN_StarsConfig itmconf = new RN_StarsConfig();
        itmconf.m_PosX = _x;
        itmconf.m_PosY = _y;
        itmconf.m_ShowHeight = b;

        m_LBonusConf.Add(itmconf);
        m_LConf.Add(itmconf);

        // Only stars are counted; coins are not.
        m_MaxBonus++;
    }

    public int GetMaxBonus()
    {
        return m_MaxBonus;
    }

    private void DeclareAFlag(int _x, int _y)
    {
        m_PosFlag.x = _x;
        m_PosFlag.y = _y;
    }

    // https://docs.unity3d.com/ScriptReference/Texture2D.html
    public void LoadData_LL(Color[] _rowData, int _width, int _height, int _LevelBottom)
    {
        // The lists and counter are reset, and m_LevelBottom is stored before scanning, because
        // ComputeOneWall and ComputeBonus read the field rather than their bottom parameter.
        m_LWallConf.Clear();
        m_LWindConf.Clear();
        m_LPlatformConf.Clear();
        m_LBonusConf.Clear();
        m_LConf.Clear();
        m_MaxBonus = 0;
        m_LevelBottom = _LevelBottom;

        // Each column gets three passes: solid runs, 2x2 runs, then items.
        for (int x = 0; x < _width; x++)
        {
            for (int y = 0; y < _height;)
            {
                // The loop advances only through the return value; each call consumes one run or
                // the rest of the column.
                y = ComputeOneWall(_rowData, _width,_height,x, y, m_LevelBottom, IsAWallBlock, 0.0f);
            }

            for (int y = 0; y < _height;)
            {
                // This pass overlaps the solid one, so a red area at least 2x2 gives both its
                // solid walls and extra walls shifted by half a cell.
                y = ComputeOneWall(_rowData, _width,_height, x, y, m_LevelBottom, IsAWallHole, 0.5f);
            }

            ComputeBonus(_rowData, _width, _height, x, m_LevelBottom);
        }
    }

    public delegate bool TestBlock(Color[] _RowData, int _width, int _height, int x, int y);

    /// <summary>
    /// Lines with fewer than three fields are skipped. Field 1 picks the type and unknown types add
    /// nothing. The helpers add to their typed list, and this method adds to m_LConf.
    /// </summary>
    private void ComputeConf(List<string> _dt)
    {
        if (_dt.Count > 2)
        {
            string _Conf = _dt[1].ToString();
            IConfig _conf = null;
            switch (_Conf)
            {
                case "wall":
                    _conf = ComputeWallConf_LL(_dt);
                    break;
                case "window":
                    _conf = ComputeWindConf_LL(_dt);
                    break;
                case "platform":
                    _conf = ComputePlatformConf_LL(_dt);
                    break;
                case "bonus":
                    _conf = ComputeBonusConf_LL(_dt);
                    break;
                case "nums":
                    _conf = ComputeRodConf_LL(_dt);
                    break;
            }
            if(_conf != null)
            {m_LConf.Add( _conf );}
        }
    }

    /// <summary>
    /// Compares each enum member's name exactly and case-sensitively; an unmatched name returns
    /// default(T), the value 0.
    /// </summary>
    private T EnumParse<T>(string _v)
    {
        foreach (T value in System.Enum.GetValues(typeof(T)))
        {
            if (value.ToString() == _v)
            { return value; }
        }
        return default(T);
    }

    /// <summary>
    /// Needs four fields; a shorter line makes the indexer throw, and non-numeric text makes
    /// float.Parse throw FormatException.
    /// </summary>
    private RN_WallConfig ComputeWallConf_LL(List<string> _dt)
    {
        RN_WallConfig wallconf = new RN_WallConfig();
        wallconf.m_PosX = float.Parse(_dt[0], CultureInfo.InvariantCulture);
        wallconf.m_PosY = float.Parse(_dt[2], CultureInfo.InvariantCulture);
        // The one-row drop matches the i - 1 used for texture-built walls.
        wallconf.m_PosY -= 1f;
        wallconf.m_Height = float.Parse(_dt[3], CultureInfo.InvariantCulture);

        m_LWallConf.Add(wallconf);

        return wallconf;
    }

    private RN_WindowsConfig ComputeWindConf_LL(List<string> _dt)
    {
        RN_WindowsConfig Windconf = new RN_WindowsConfig();
        Windconf.m_PosX = float.Parse(_dt[0], CultureInfo.InvariantCulture);
        Windconf.m_PosY = float.Parse(_dt[2], CultureInfo.InvariantCulture);
        Windconf.m_Height = float.Parse(_dt[3], CultureInfo.InvariantCulture);

        // Window lines need a fifth field naming the window type.
        Windconf.m_Type = EnumParse<RN_Windows.WindowsType>(_dt[4].ToString());

        m_LWindConf.Add(Windconf);

        return Windconf;
    }

    private RN_StarsConfig ComputeBonusConf_LL(List<string> _dt)
    {
        RN_StarsConfig itemconf = new RN_StarsConfig();
        itemconf.m_PosX = float.Parse(_dt[0], CultureInfo.InvariantCulture);
        itemconf.m_PosY = float.Parse(_dt[2], CultureInfo.InvariantCulture);

        m_LBonusConf.Add(itemconf);
        return itemconf;
    }


    private RodConfig ComputeRodConf_LL(List<string> _dt)
    {
        RodConfig rodconf = new RodConfig();
        // The rod is placed half a cell up from the given y, at depth 0.5.
        rodconf.Position = new Vector3(float.Parse(_dt[0], CultureInfo.InvariantCulture), float.Parse(_dt[2], CultureInfo.InvariantCulture) + 0.5f, 0.5f);
        rodconf.Value = int.Parse(_dt[3]);

        rodconf.SquareHead = false;

        m_LNumsConf.Add(rodconf);
        return rodconf;
    }

    private RN_PlatformConfig ComputePlatformConf_LL(List<string> _dt)
    {
        RN_PlatformConfig platformconf = new RN_PlatformConfig();
        platformconf.m_PosX = float.Parse(_dt[0], CultureInfo.InvariantCulture);
        platformconf.m_PosY = float.Parse(_dt[2], CultureInfo.InvariantCulture);
        platformconf.m_Lenght = float.Parse(_dt[3], CultureInfo.InvariantCulture);

        m_LPlatformConf.Add(platformconf);

        return platformconf;
    }

    //Allows to know the height that par player can reach.
    public int GetHeight(int j) 
    {
        // Starts from a minimum of 8 and raises it to one above the top of each wall, and one
        // above each item, whose x lies in the window. Example: a wall at y 2 with height 9 gives
        // 2 + 9 + 1 = 12.
        int result = 8;

        int tempfixliftingheight = 1;

        for (int i = 0; i < m_LWallConf.Count; i++) 
        {
            //PROJECTIONS ON THE X AXIS + look forward and look backward distances
            if (m_LWallConf[i].m_PosX >= j - lookbackward && m_LWallConf[i].m_PosX <= j + lookforward) 
            {
                // Only PosY is truncated, so a half-offset wall at 2.5 with height 3 counts as 2 +
                // 3 = 5.
                float WallHeight = (int)m_LWallConf[i].m_PosY + m_LWallConf[i].m_Height;

                result = (int)Mathf.Max(result, WallHeight + tempfixliftingheight); 
            }
        }

        for (int i = 0; i < m_LBonusConf.Count; i++) {
            if (m_LBonusConf[i].m_PosX >= j - lookbackward && m_LBonusConf[i].m_PosX <= j + lookforward) {
                int BonusHeight = (int)m_LBonusConf[i].m_PosY;
                result = Mathf.Max(result, BonusHeight + tempfixliftingheight);
            }
        }

        return result;
    }

    //Allows to know the height of the platform according to x POSITION OF PLAYER and level level data
    public int GetFloor(int j)
    {
        // Takes the lowest wall start in the window and returns one above it. Example: walls at y
        // 3 and -1 give min -1, so 0 is returned.
        int result = int.MaxValue;

        for (int i = 0; i < m_LWallConf.Count; i++)
        {
            if (m_LWallConf[i].m_PosX >= j  - lookbackward && m_LWallConf[i].m_PosX <= j + lookforward )
            {   
                int WallHeight = (int)m_LWallConf[i].m_PosY;
                result = Mathf.Min(result, WallHeight); 
            }
        }
        // No wall in the window (a wide pit): the floor is the level's bottom row.
        if (result == int.MaxValue) result = m_LevelBottom - 1;

        // With no wall, result is m_LevelBottom - 1, so the returned floor is m_LevelBottom.
        return result + 1;
    }
}
