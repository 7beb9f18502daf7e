/*
 * Restricts the screen to a given set of orientations.
 */
using UnityEngine;
using System;

public class ScUtil  {
	public static void SetAllowedOrientations(ScreenOrientation[] _Orientations)
	{
		// A null or empty array changes nothing, and a single entry locks the screen to that
		// orientation.
		if (_Orientations == null)
		{
			return;
		}

		// With several entries, the screen first switches to the first entry if the current
		// orientation is not allowed. Autorotation is then enabled only for the listed
		// orientations.
		if (_Orientations.Length > 1)
		{
			if (Array.IndexOf(_Orientations, Screen.orientation) == -1)
			{
				Screen.orientation = _Orientations[0];
			}
			Screen.autorotateToLandscapeLeft       = Array.IndexOf(_Orientations, ScreenOrientation.LandscapeLeft) > -1;
			Screen.autorotateToLandscapeRight      = Array.IndexOf(_Orientations, ScreenOrientation.LandscapeRight) > -1;
			Screen.autorotateToPortrait            = Array.IndexOf(_Orientations, ScreenOrientation.Portrait) > -1;
			Screen.autorotateToPortraitUpsideDown  = Array.IndexOf(_Orientations, ScreenOrientation.PortraitUpsideDown) > -1;
			Screen.orientation = ScreenOrientation.AutoRotation;
		}
		else if (_Orientations.Length == 1)
		{
			Screen.orientation = _Orientations[0];
		}
	}
}
