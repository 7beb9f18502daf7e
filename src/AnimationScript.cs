/*
 * Swaps a renderer's main texture through LTexture at DeltaTime seconds per frame, timed from the
 * Time.time that Play records. Stop puts back the -1 sentinel, which makes Update skip.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationScript : MonoBehaviour 
{
	public List<Texture2D> LTexture = new List<Texture2D>();
	public float DeltaTime = 1.0f;
	public bool isLooping = true;
	public bool AutoPlay = true;

	private float StartTime = -1.0f;

	void Start () 
	{
		if (AutoPlay) 
		{
			Play();

		}
	}
	
	// Update is called once per frame
	void Update () 
	{

		if (StartTime == -1)
		{
			return ;
		}

		Texture2D _text = null;
		float _DeltaTime = Time.time - StartTime;
		float fullScale = LTexture.Count * DeltaTime;
		// Four textures at 0.5 s make a 2 s cycle, so at 2.7 s the looped time 0.7 picks index 1;
		// past the cycle, that frame is assigned only when isLooping is set.
		float _loopedTime = _DeltaTime % fullScale;

		_text = LTexture[(int)(_loopedTime / DeltaTime)];
	
		if (_DeltaTime < fullScale)
		{
			GetComponent<Renderer>().material.mainTexture = _text;
		}
		else if (isLooping)
		{
			GetComponent<Renderer>().material.mainTexture = _text; 
		}
	}

	public void Play()
	{
		StartTime = Time.time;
	}

	public void Stop()
	{
		StartTime = -1.0f;
	}
}
