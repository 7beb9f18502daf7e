/*
 * Displays a number rod using one sprite picked by value from one of two sets, depending on
 * whether the head is square. It also shows a second rod for values above 10 and a power sprite
 * for a power of ten from 0 to 3, placed above the rod and tinted by value. The properties route
 * through SetValue, SetPow and SetAlpha, which update the renderers immediately, and OnValidate
 * reapplies all three in the editor. The rod can be set up from a NumConfig or a RodConfig and
 * reports its state as a RodConfig.
 */
using UnityEngine;
using System.Collections.Generic;

public class RodSprite : MonoBehaviour, IConfigurable {
    [SerializeField] List<Sprite> m_LRodSprite = new List<Sprite>();
    [SerializeField] List<Sprite> m_LRodSprite2 = new List<Sprite>();

    [SerializeField] List<Sprite> m_LPowSprite = new List<Sprite>();

    [SerializeField] bool m_SquareHead;
    [SerializeField] int m_TenPow;
    [SerializeField] int m_Value;
    [SerializeField] float m_Alpha = 1;

    [SerializeField] SpriteRenderer m_RodSpriteRenderer;
    [SerializeField] SpriteRenderer m_Rod10SpriteRenderer;
    [SerializeField] SpriteRenderer m_PowSpriteRenderer;

    [SerializeField] List<Color> m_LColor;
    #region property

    public int Value {
        get { return m_Value; }
        set { SetValue(value); }
    }

    /// <summary>
    /// Changing the head style reapplies the current value so the rod sprite switches sets.
    /// </summary>
    public bool SquareHead {
        get { return m_SquareHead; }
        set {
            m_SquareHead = value;
            SetValue(m_Value);
        }
    }

    public int TenPow {
        get { return m_TenPow; }
        set { SetPow(value); }
    }

    public float Alpha {
        get { return m_Alpha; }
        set { SetAlpha(value); }
    }

    #endregion

    void SetPow(int _val) {
        // The power is clamped to 0..3: 0 clears the sprite, and powers 1 to 3 use
        // m_LPowSprite[0..2].
        m_TenPow = Mathf.Clamp(_val, 0, 3);
        if(m_TenPow == 0) {
            m_PowSpriteRenderer.sprite = null;
        }
        else {
            m_PowSpriteRenderer.sprite = m_LPowSprite[m_TenPow - 1];
        }
    }

    void SetValue(int _val) {
        // Values below 1 are stored as 1. The second rod appears only when the raw argument
        // exceeds 10, so 10 hides it and 11 shows it.
        m_Value = Mathf.Max(1,_val);
        if(m_Rod10SpriteRenderer != null) {
            m_Rod10SpriteRenderer.gameObject.SetActive(_val > 10 ? true : false);
        }

        // The sprite index cycles every ten: 1 uses index 0, 10 uses 9 and 13 uses 2.
        var valClamp = ((m_Value -1) % 10);
        if(m_SquareHead) {
            m_RodSpriteRenderer.sprite = m_LRodSprite[valClamp];
        }
        else {
            m_RodSpriteRenderer.sprite = m_LRodSprite2[valClamp];
        }
        // The power sprite's position and colour depend on m_Value, so both are recomputed after
        // each value change.
        ComputeFlammePos();
        ComputePowColor();
    }

    void ComputeFlammePos() {
        var val = m_Value;
        if(m_SquareHead) {
            val = 1;
        }
        // Value 4 places the power sprite at y 2.2; with a square head it stays at 0.7 whatever
        // the value.
        m_PowSpriteRenderer.transform.localPosition = new Vector3(0, val * 0.5f + 0.2f, 0);
    }

    void ComputePowColor() {
        // The colour uses the same cycling index as the sprite, and the power sprite keeps its
        // current alpha.
        var col = m_LColor[(m_Value - 1) % 10];
        col.a = m_PowSpriteRenderer.color.a;
        m_PowSpriteRenderer.color = col;
    }

    /// <summary>
    /// Applies the alpha to the rod and the second rod, and forces the power sprite to full
    /// opacity.
    /// </summary>
    void SetAlpha(float _alpha) {
        m_Alpha = Mathf.Clamp(_alpha, 0, 1);

        Color col = m_RodSpriteRenderer.color;
        col.a = _alpha;
        m_RodSpriteRenderer.color = col;
        if(m_Rod10SpriteRenderer != null) {
            m_Rod10SpriteRenderer.color = col;
        }
        var pColor = m_PowSpriteRenderer.color;
        pColor.a = 1;
        m_PowSpriteRenderer.color = pColor;
    }

    void OnValidate() {
        SetValue(m_Value);
        SetPow(m_TenPow);
        SetAlpha(m_Alpha);

    }

    #region IConfig

    public bool CanConfig(IConfig _conf) {
        return _conf is NumConfig ||
               _conf is RodConfig;
    }

    public void Configure(IConfig _config) {
        if(_config is NumConfig) {
            ConfigureFromNumCf(_config as NumConfig);
        }
        if(_config is RodConfig) {
            ConfigureFromRodCf(_config as RodConfig);
        }
    }

    /// <summary>
    /// A NumConfig sets value, power and position, leaving alpha and head style as they are.
    /// </summary>
    private void ConfigureFromNumCf(NumConfig _conf) {
        var numConfig = _conf as NumConfig;
        Value = numConfig.Value;
        TenPow = numConfig.TenPower;

        transform.position = _conf.Position;
    }

    /// <summary>
    /// SquareHead is set last because its setter reruns SetValue, so the sprite, power position and
    /// colour all use the new head style.
    /// </summary>
    private void ConfigureFromRodCf(RodConfig _conf) {
        var rodConfig = _conf as RodConfig;
        Value = rodConfig.Value;
        TenPow = rodConfig.TenPow;
        Alpha = rodConfig.Alpha;

        transform.position = _conf.Position;
        SquareHead = _conf.SquareHead;
    }


    /// <summary>
    /// The returned config carries no position.
    /// </summary>
    public IConfig GetConfig() {
        return new RodConfig() {
            Value = m_Value,
            TenPow = m_TenPow,
            Alpha = m_Alpha,
            SquareHead = m_SquareHead,
        };
    }
    #endregion
}
