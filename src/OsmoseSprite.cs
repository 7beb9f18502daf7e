/*
 * Builds a number display from fish-like sprite segments, one per decimal digit. OsmoseSprite
 * splits the absolute value into digits and creates an OsmoseSpriteBase prefab for each, giving
 * the first a head and the last a tail. It spaces the segments 0.8 units apart and applies a
 * shared alpha to all of them. Each OsmoseSpriteBase rebuilds its child sprites from scratch on
 * every SetValue, tints them by digit from a colour list and shows the digit as text. The display
 * can be set up from a NumConfig or an OsmoseConfig.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class OsmoseConfig : IConfig {
    /// <summary>
    /// The defaults are value 1, full opacity and the Osmose prefab name.
    /// </summary>
    public OsmoseConfig() {
        Position = Vector3.zero;

        RootObject = string.Empty;
        PrefabName = "Osmose";
        Value = 1;
        Alpha = 1;
    }

    public string PrefabName { get; set; }

    public string RootObject { get; set; }

    public Vector3 Position { get; set; }

    public int Value { get; set; }

    public float Alpha { get; set; }
}

public class OsmoseSpriteBase : MonoBehaviour {
    public enum OsmosePart {
        BODY,
        HEAD,
        TAIL
    }

    [SerializeField] int m_Value;
    [SerializeField] Sprite m_OsmoseBody;
    [SerializeField] Sprite m_OsmoseTail;
    [SerializeField] Sprite m_OsmoseNageoire;
    [SerializeField] Sprite m_OsmoseBouche;
    [SerializeField] Sprite m_OsmoseEye;

    [SerializeField] TextMesh m_TextValue;

    [SerializeField] GameObject m_RootBody;

    [SerializeField] float m_Alpha;

    [SerializeField] List<Color> m_LColor;

    [SerializeField] List<OsmosePart> m_LOsmosePart = new List<OsmosePart>();
    /// <summary>
    /// Replaces the stored part list; the sprites are rebuilt only when Compute runs.
    /// </summary>
    public void SetStyle(params OsmosePart[] _part) {
        m_LOsmosePart.Clear();
        m_LOsmosePart.AddRange(_part.ToList());
    }

    /// <summary>
    /// Applies the alpha to every child sprite and to the black value text.
    /// </summary>
    public void SetApla(float _alpha) {
        m_Alpha = _alpha;
        SetAlpha_LL(m_RootBody, m_Alpha);
        m_TextValue.color = new Color(0, 0, 0, m_Alpha);
    }

    /// <summary>
    /// The parts are stored before Compute so that the rebuild uses them.
    /// </summary>
    public void SetValue(int _val, params OsmosePart[] _part) {
        SetStyle(_part);
        m_Value = _val;
        Compute(m_Value);
    }

    /// <summary>
    /// Adds head and tail sprites when they are listed. BODY calls AddBodyStyle, which adds
    /// nothing, because the body sprite comes from AddBodyBase.
    /// </summary>
    void SetStyle_LL(params OsmosePart[] _part) {
        if(_part.Contains(OsmosePart.BODY)) {
            AddBodyStyle();
        }
        if(_part.Contains(OsmosePart.HEAD)) {
            AddHeadStyle();
        }
        if(_part.Contains(OsmosePart.TAIL)) {
            AddTailStyle();
        }
    }

    /// <summary>
    /// The eye renderer is kept so that SetColor can restore the eye to white after tinting.
    /// </summary>
    SpriteRenderer m_Eye;
    void AddHeadStyle() {
        var go = CreateGoSprite(m_OsmoseEye);
        // Head pieces sit at the left end, in front at z -0.1, while the tail goes to the right,
        // behind at z 0.1.
        go.transform.localPosition = new Vector3(-0.7f, 0.2f, -0.1f);
        m_Eye = go.GetComponent<SpriteRenderer>();
        go = CreateGoSprite(m_OsmoseBouche);
        go.transform.localPosition = new Vector3(-0.75f, -0.21f, -0.1f);
    }

    void AddTailStyle() {
        var go = CreateGoSprite(m_OsmoseTail);
        go.transform.localPosition = new Vector3(1.1f, 0, 0.1f);
    }

    void AddBodyStyle() {

    }

    void AddBodyBase() {
        CreateGoSprite(m_OsmoseBody);
    }

    /// <summary>
    /// Creates a child of m_RootBody named after the sprite, at the local origin with an optional z
    /// offset and unit scale.
    /// </summary>
    GameObject CreateGoSprite(Sprite _sptr, float _z = 0) {
        var go = new GameObject(_sptr.name);
        go.AddComponent<SpriteRenderer>().sprite = _sptr;
        go.transform.parent = m_RootBody.transform;
        go.transform.localPosition = new Vector3(0, 0, _z);
        go.transform.localScale = Vector3.one;
        return go;
    }

    Color GetColor(int _value) {
        var val = Mathf.Clamp(_value, 0, 9);
        var res = m_LColor[_value];
        return res;
    }

    /// <summary>
    /// Tints every sprite under the object, then sets the eye back to white.
    /// </summary>
    void SetColor(GameObject _go, Color _col) {
        var listSptRender = _go.GetComponentsInChildren<SpriteRenderer>();
        foreach(var item in listSptRender) {
            item.color = _col;

        }
        if(m_Eye != null) {
            m_Eye.color = Color.white;
        }
    }

    void SetAlpha_LL(GameObject _go, float _alpha) {
        var listSptRender = _go.GetComponentsInChildren<SpriteRenderer>();
        foreach(var item in listSptRender) {
            Color col = item.color;
            col.a = _alpha;
            item.color = col;

        }
    }

    /// <summary>
    /// The steps run in a fixed order: Clean removes old children, the body comes first, style
    /// parts next, then colour, and alpha last, because SetColor overwrites the alpha that SetApla
    /// restores. The shown digit is clamped to 0..9, so 12 displays as 9.
    /// </summary>
    void Compute(int _value) {
        var val = Mathf.Clamp(_value, 0, 9);

        Clean();

        AddBodyBase();

        m_TextValue.text = val.ToString();
        SetStyle_LL(m_LOsmosePart.ToArray());
        SetColor(m_RootBody, GetColor(val));

        SetApla(m_Alpha);
    }

    void Clean() {
        m_RootBody.ClearAllChild();
    }
}

public class OsmoseSprite : MonoBehaviour, IConfigurable {
    [SerializeField] GameObject m_OsmoseSpritePrefab;
    [SerializeField] GameObject m_RootOsmose;
    [SerializeField] int m_Value;
    [SerializeField] float m_Alpha;
    List<OsmoseSpriteBase> m_LOsmose = new List<OsmoseSpriteBase>();
    /// <summary>
    /// The sign is dropped. For 305, the digits become three segments: 3 with body and head, 0 with
    /// body, and 5 with body and tail; a single digit gets both head and tail.
    /// </summary>
    public void SetValue(int _value) {
        m_Value = Mathf.Abs(_value);
        Clean();
        var strings = m_Value.ToString();
        for(int i = 0; i < strings.Length; i++) {
            var lPart = new List<OsmoseSpriteBase.OsmosePart>();
            lPart.Add(OsmoseSpriteBase.OsmosePart.BODY);
            if(i == 0) {
                lPart.Add(OsmoseSpriteBase.OsmosePart.HEAD);
            }
            if(i == strings.Length-1) {
                lPart.Add(OsmoseSpriteBase.OsmosePart.TAIL);
            }
            AddOsmose(int.Parse(strings[i].ToString()), lPart.ToArray());
        }
        ComputePos();
        SetAlpha(m_Alpha);
    }

    public void SetAlpha(float _alpha) {
        m_Alpha = _alpha;
        for(int i = 0; i < m_LOsmose.Count; i++) {
            m_LOsmose[i].SetApla(m_Alpha);
        }
    }

    void AddOsmose(int _value, params OsmoseSpriteBase.OsmosePart[] _part) {
        // The segment is configured before it is parented under m_RootOsmose, and ComputePos sets
        // its local position afterwards.
        var go = (GameObject)Instantiate(m_OsmoseSpritePrefab, Vector3.zero, Quaternion.identity);
        var shar = go.GetComponent<OsmoseSpriteBase>();
        m_LOsmose.Add(shar);
        shar.SetValue(_value, _part);

        go.transform.parent = m_RootOsmose.transform;
    }

    /// <summary>
    /// Clears the list and removes the old segments under the root.
    /// </summary>
    void Clean() {
        m_LOsmose.Clear();
        m_RootOsmose.ClearAllChild();
    }

    void ComputePos() {
        for(int i = 0; i < m_LOsmose.Count; i++) {
            // Segments run left to right from local x 0 in steps of 0.8, so the head digit is
            // leftmost.
            m_LOsmose[i].transform.localPosition = new Vector3(i * 0.8f, 0, 0);

        }
    }

    #region IConfig

    public bool CanConfig(IConfig _conf) {
        return _conf is NumConfig ||
               _conf is OsmoseConfig;
    }

    /// <summary>
    /// A NumConfig supplies FullValue, while an OsmoseConfig supplies value and alpha; neither
    /// applies a position.
    /// </summary>
    public void Configure(IConfig _config) {
        if(_config is NumConfig) {
            ConfigureFromNumCf(_config as NumConfig);
        }
        if(_config is OsmoseConfig) {
            ConfigureFromOsmoseCf(_config as OsmoseConfig);
        }
    }

    private void ConfigureFromNumCf(NumConfig _conf) {
        var numConfig = _conf as NumConfig;
        SetValue(numConfig.FullValue);

    }

    private void ConfigureFromOsmoseCf(OsmoseConfig _conf) {
        var rodConfig = _conf as OsmoseConfig;
        SetValue(rodConfig.Value);
        SetAlpha(rodConfig.Alpha);
    }


    /// <summary>
    /// Only alpha and value are filled in; everything else keeps the OsmoseConfig defaults,
    /// including a zero Position.
    /// </summary>
    public IConfig GetConfig() {
        return new OsmoseConfig() {
            Alpha = m_Alpha,

            Value = m_Value,
        };
    }
    #endregion
}
