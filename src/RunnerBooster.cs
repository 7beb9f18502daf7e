/*
 * Speed boost while touched: OnTouchOver sets bonus to 1.7, and each ManualUpdate copies bonus
 * into m_Coeff and resets it to 1.
 */
#region

using UnityEngine;

#endregion

public class RunnerBooster : Touchable
{
    public static RunnerBooster Instance = null;
    public bool isHold;
    public float m_Coeff = 1f;
    public float bonus = 1f;

    private void Start()
    {
        Instance = this;
    }

    public override void ManualUpdate()
    {
        base.ManualUpdate();
        // Copy before reset: a boost lasts exactly one ManualUpdate unless a touch sets it again.
        m_Coeff = bonus;
        bonus = 1f;
        isHold = false;
    }

    public override void OnTouchOver()
    {
        base.OnTouchOver();
        isHold = true;
        bonus = 1.7f;
    }
}
