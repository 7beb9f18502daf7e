/*
 * Number ball animation. Start parses the number from the object's name, offsets the object from
 * its parent, registers frame ranges and loads the movie. Each Update picks the range to play from
 * the state flags in SWF_Animation, reading m_LAnim by index (0 Idle, 1 Hold, 2 GoingToEat, 4
 * Idle2), so the order of the Add calls matters.
 */
using UnityEngine;

/// <summary>
/// handle numbers animations
/// </summary>
public class SWF_Ball: SWF_Animation {
	public int m_num = 0;
	public int loop = -1;

	public string forcefinish = "";
	
	// primary color  245 245 245
	//
	//secondary color 110 85 148
	//
	//secondary color 255 153 0
	//
	//secondary color 255 3 0
	//
	//	secondary color 122 148 0
	//
	//	secondary color 150 146 142
	//
	//	secondary color 255 79 0
	//
	//	secondary color 0 140 230

	public string CurrentAnim = "";
	
    void Start () {
        string _filename = string.Format ("{0}.swf/", name);

        string[] tt = _filename.Split(new char[] { '/' });
        string _filenameNoExt = tt[tt.Length - 2];
        _filenameNoExt = _filenameNoExt.Split(new char[] { '.' })[0];

        // A name such as Le3 becomes Le3.swf/, then Le3, then 3. A name that is not Le followed by
        // digits makes int.Parse throw.
        int num = int.Parse(_filenameNoExt.Replace("Le", ""));
        m_num = num;
        
        int m_NotBoundOffset = 1;
        
        // 140 * 3 / 2 is 210, so the offset is (-210, 210, 0.5) divided by about 141.42, roughly
        // (-1.485, 1.485, 0.0035). It is added to the parent position with z set to 0.
        Vector3 _offset = new Vector3 (-210, 140 * (m_NotBoundOffset + 2) / 2, 0.5f);
        _offset /= Mathf.Sqrt (2) * 100;
        
        Vector3 _vpos = transform.parent.position;
        _vpos.z = 0;
        transform.position = _vpos + _offset;
        
        
        m_LAnim.Add(new AnimData(1, 19, "Idle"));//Idle
        m_LAnim.Add(new AnimData(0, 0, "Hold"));//Hold
        m_LAnim.Add(new AnimData(22, 25,"GoingToEat"));//GoingToEat
        m_LAnim.Add(new AnimData(0, 0, "Appear"));//Appear
        m_LAnim.Add(new AnimData(35, 50, "Idle2"));//Idle2
        
		//i am getting hack-y here
		if(_filename.Contains("Le0"))
		{
			// Any name containing Le0 loads the Le0 movie path, while m_num keeps the parsed
			// number.
			_filenameNoExt = "Le0";
		}

        string m_FilePath = _filename + _filenameNoExt;
        Load(m_FilePath, _filename, "", 0, 0.001f, 0, null, null, true, false, null, null, null, null, null, null, "Particles/Alpha Blended");
        lwf.ScaleForWidth (3);
    }

    public static Color ConvertToColor(float r, float g, float b, float a) {
		// Channels are scaled from 0-255 to 0-1, and the alpha is always 0.5. getColor maps
		// indices 0 to 10 and returns black for any other value.
		return new Color(r / 255, g / 255, b / 255, 0.5f);
    }

    public static Color getColor(int i) {
        switch (i) {
        case 0:
            return ConvertToColor (245, 245, 245, 128);
        case 1:
            return ConvertToColor (110, 85, 148, 128);
        case 2:
            return ConvertToColor (255, 153, 0, 128);
        case 3:
            return ConvertToColor (255, 3, 0, 128);
        case 4:
            return ConvertToColor (122, 148, 0, 128);
        case 5:
            return ConvertToColor (150, 146, 142, 128);
        case 6:
            return ConvertToColor (255, 79, 0, 128);
        case 7:
            return ConvertToColor (0, 140, 230, 128);
        case 8:
            return ConvertToColor (255, 103, 182, 128);
        case 9:
            return ConvertToColor (118, 69, 63, 128);
        case 10:
            return ConvertToColor (44, 49, 32, 128);
        }
        return Color.black;
    }
    
    public override void Update ()
    {
        base.Update ();

		string _currAnim = GetCurrentAnim();
		CurrentAnim = _currAnim;

		// When forcefinish names the range now playing, the flags are ignored until the frame
		// leaves that range.
		if (_currAnim != "" && forcefinish == _currAnim)
			return;

		// Priority is mouth opening, then hold, then head, then idle. A range is restarted only
		// when the current frame is outside it, so a range that is already playing is not reset
		// each frame.
		if (isOpeningMouth) {
			if (_currAnim != "GoingToEat") {
				LWF.Movie _mov = lwf.rootMovie.GotoFrame (m_LAnim[2].Start); //GoingToEat
				_mov.Play ();
			}
		}
		else if (ishold) {
			if (_currAnim != "Hold") {
				LWF.Movie _mov = lwf.rootMovie.GotoFrame (m_LAnim[1].Start); //"Hold"
				_mov.Play ();		
			}
		}
		else if (isHead) {
			if (_currAnim != "Idle2") {
				LWF.Movie _mov = lwf.rootMovie.GotoFrame (m_LAnim [4].Start); //"Idle2"
				_mov.Play ();
			}
		} else {
		    if (_currAnim != "Idle") {
                LWF.Movie _mov = lwf.rootMovie.GotoFrame (m_LAnim[0].Start); //"Idle"
                _mov.Play ();
            }
		}
    }
}
