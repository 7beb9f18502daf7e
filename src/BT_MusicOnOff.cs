/*
 * Music volume slider knob: its local x, kept between XMin and XMax, maps linearly to 0 through
 * 1.5 times the default volume. Dragging moves the knob and applies the volume live, passing false
 * to PrefMgr; releasing reapplies it, passing true.
 */
using UnityEngine;

public class BT_MusicOnOff : Touchable
{
    float XMax = 1.8f;
    float XMin = -0.62f;

    /// <summary>
    /// Maps a volume onto the slider's x range, the inverse of MusicVolFromX. Volume is clamped to
    /// 0..1.5×default, which spans XMin..XMax.
    /// </summary>
    float XFromMusicVol (float vol)
    {
        vol = Mathf.Max(0, Mathf.Min(PrefMgr.m_MusicDefaultVolume * 1.5f, vol));
        return XMin + (XMax - XMin) * vol / (PrefMgr.m_MusicDefaultVolume * 1.5f);
    }

    float MusicVolFromX (float X)
    {
        // Example: X = 0.59 lies halfway across the 2.42-wide range, giving 0.75 times the default
        // volume.
        return ((X - XMin) / (XMax - XMin)) * PrefMgr.m_MusicDefaultVolume * 1.5f;
    }
	// Use this for initialization
	void Start ()
    {
        Vector3 P = this.transform.localPosition;
        P.x = XFromMusicVol(PrefMgr.m_MusicVolume);
        this.transform.localPosition = P;
    }

    public override void OnDrag()
    {
        base.OnDrag();
        Vector3 P = Camera.main.ScreenToWorldPoint(GetMyTouchPosition());

        // Converts the touch into the parent's space, where localPosition, XMin and XMax are
        // measured.
        Vector3 PP = this.transform.parent.InverseTransformPoint(P);

        Debug.Log("Global: " + P + "    Local: " + PP);

       Vector3 PParent = this.transform.localPosition;

        if (PP.x < XMin)
        {
            PP.x = XMin;
        }
        if ( PP.x > XMax)
        {
            PP.x = XMax;
        }

        PParent.x = PP.x;
        this.transform.localPosition = PParent;
        PrefMgr.SetMusicVolume(MusicVolFromX(PParent.x),false);
        SoundMgr.MusicVolumeHasChanged();

    }

    public override void OnTouchUp()
    {
        PrefMgr.SetMusicVolume(PrefMgr.m_MusicVolume,true);
    }
}
