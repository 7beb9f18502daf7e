/*
 * Number animation whose offset and frame ranges depend on the number parsed from the object's
 * name, as in Le3. ManualInit parses it, positions the object, registers the Idle, Hold and
 * GoingToEat ranges in that order (plus Appear for 10), and loads the movie. Update then chooses a
 * range from the state flags. When idle, it replays Idle only every 15 to 34 seconds and freezes
 * the movie in between.
 */
using UnityEngine;

/// <summary>
/// handle numbers animations
/// </summary>
public class SWF_Numb : SWF_Animation
{
	public int num = 0;
	public bool rot = false;
	Vector3 vpos;

	public float m_Scale = 1;
	float TimerNextIdle = float.MaxValue;

	public int loop = -1;

	public string forcefinish = string.Empty;
	
	void Start ()
	{
		ManualInit();
	}
	
	public Vector3 GetOffset(float _scale)
	{
		Vector3 _offset;
		if(rot)
		{
			// Rotated numbers swap the axes, so the offset grows along x instead of y.
			_offset = new Vector3 (140 * (num + 2) / 2,
			                   210, 0.5f);
		}
		else
		{
			// For num 3, 140 * 5 / 2 is 350, so the offset is (-210, 350, 0.5) / 141.42, about
			// (-1.485, 2.475, 0.0035), before scaling.
			_offset = new Vector3 (-210, 140 * (num + 2) / 2, 0.5f);
		}
		
		_offset /= Mathf.Sqrt (2) * 100;

		_offset *= _scale;

		return _offset;
	}
	
	public void ManualInit()
	{
		string _filename = string.Format ("{0}.swf/", name);
		
		string[] tt = _filename.Split (new char[] { '/' });
		string _filenameNoExt = tt [tt.Length - 2];
		_filenameNoExt = _filenameNoExt.Split (new char[] { '.' }) [0];

		string m_FilePath = _filename + _filenameNoExt;
		num = int.Parse(_filenameNoExt.Replace("Le", ""));
		
		vpos = transform.parent.position;
		transform.position = vpos + GetOffset(1F);
		
		if(num == 1)
		{
			m_LAnim.Add(new AnimData(1, 65, "Idle"));
			m_LAnim.Add(new AnimData(72, 102, "Hold"));
			m_LAnim.Add(new AnimData(125, 131,"GoingToEat"));
		}
		else if(num == 2)
		{
			m_LAnim.Add(new AnimData(1, 64, "Idle"));
			m_LAnim.Add(new AnimData(69, 117, "Hold"));
			m_LAnim.Add(new AnimData(130, 137,"GoingToEat"));
		}
		else if(num == 3)
		{
			m_LAnim.Add(new AnimData(1, 28, "Idle"));
			m_LAnim.Add(new AnimData(32, 74, "Hold"));
			m_LAnim.Add(new AnimData(78, 95, "GoingToEat"));	
		}
		else if(num == 4)
		{
			m_LAnim.Add(new AnimData(1, 50, "Idle"));
			m_LAnim.Add(new AnimData(55, 85, "Hold"));
			m_LAnim.Add(new AnimData(90, 98, "GoingToEat"));	
		}
		else if(num == 5)
		{
			m_LAnim.Add(new AnimData(1, 45, "Idle"));
			m_LAnim.Add(new AnimData(53, 88, "Hold"));
			m_LAnim.Add(new AnimData(100, 115, "GoingToEat"));	
		}
		else if(num == 6)
		{
			m_LAnim.Add(new AnimData(1, 58, "Idle"));
			m_LAnim.Add(new AnimData(66, 106, "Hold"));
			m_LAnim.Add(new AnimData(113, 145, "GoingToEat"));
		}
		else if(num == 7)
		{
			m_LAnim.Add(new AnimData(1, 58, "Idle"));
			m_LAnim.Add(new AnimData(68, 94, "Hold"));
			m_LAnim.Add(new AnimData(100, 102, "GoingToEat"));
		}
		else if(num == 8)
		{
			m_LAnim.Add(new AnimData(1, 58, "Idle"));
			m_LAnim.Add(new AnimData(59, 67, "Hold"));
			m_LAnim.Add(new AnimData(100, 103, "GoingToEat"));	
		}
		else if(num == 9)
		{
			m_LAnim.Add(new AnimData(1, 58, "Idle"));
			m_LAnim.Add(new AnimData(68, 94, "Hold"));
			m_LAnim.Add(new AnimData(100, 103, "GoingToEat"));			
		}
		else if(num == 10)
		{
			m_LAnim.Add(new AnimData(1, 58, "Idle"));
			m_LAnim.Add(new AnimData(68, 94, "Hold"));
			m_LAnim.Add(new AnimData(100, 103, "GoingToEat"));
			m_LAnim.Add(new AnimData(177, 200, "Appear"));
		}
		
		Load(m_FilePath, _filename, "", 0, 0.001f, 0, null, null, true, false, null, null, null, null, null, null, "Particles/Alpha Blended");
		
		lwf.ScaleForWidth (3);
		
		if (rot){
			lwf.rootMovie.rotation=90;
		}
	}
	
	public override void Update ()
	{
		base.Update ();

	
		string _currAnim = GetCurrentAnim();

		if(num==1)
		{
			// Only number 1 is rescaled each frame from m_Scale, keeping its local z. With num 1,
			// both scale axes equal m_Scale.
			Vector3 ofs = GetOffset(m_Scale);
			float orgZ = transform.localPosition.z;
			ofs.z = orgZ;
			transform.localPosition = ofs;
			transform.localScale = new Vector3(m_Scale, m_Scale / num, 1);
		}
		
		// While the forcefinish range, set to Appear below, is playing, no flag can change the
		// animation.
		if(forcefinish == _currAnim) return;

		if (isAppearing) {
			if (_currAnim != "Appear") {
				LWF.Movie _mov = lwf.rootMovie.GotoFrame (m_LAnim[3].Start); //Appear
				_mov.Play ();
				UpdatePlugin = true;
				isAppearing = false;
				// Clearing isAppearing after one trigger makes Appear play once, and forcefinish
				// keeps it from being cut off.
				forcefinish = "Appear";
				TimerNextIdle = float.MaxValue;
			}
		}
		else if (isOpeningMouth) {
			if (_currAnim != "GoingToEat") {
				LWF.Movie _mov = lwf.rootMovie.GotoFrame (m_LAnim[2].Start); //GoingToEat
				_mov.Play ();
				UpdatePlugin = true;
				TimerNextIdle = float.MaxValue;
			}
		}
		else if (ishold) {
			if (_currAnim != "Hold") {
				LWF.Movie _mov = lwf.rootMovie.GotoFrame (m_LAnim[1].Start); //"Hold"
				_mov.Play ();
				UpdatePlugin = true;
				TimerNextIdle = float.MaxValue;
			}
		} else {
			if (_currAnim != "Idle") {
				// MaxValue means no idle is scheduled, so the first return to idle plays at once.
				// Random.Range with ints excludes 35, so the next replay comes 15 to 34 seconds
				// later.
				if(TimerNextIdle < Time.time || TimerNextIdle == float.MaxValue)
				{
					LWF.Movie _mov = lwf.rootMovie.GotoFrame (m_LAnim[0].Start); //"Idle"
					_mov.Play ();
					UpdatePlugin = true;
					TimerNextIdle = Time.time+Random.Range(15, 35);
				}
				else
				{
					lwf.rootMovie.Stop();
					// With UpdatePlugin false the base Update skips the movie, so it stays frozen
					// until the timer runs out.
					UpdatePlugin = false;
				}
			}
		}
	}
}
