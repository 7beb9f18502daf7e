/*
 * Settings record filled by CardiScript.GetConfig and read by Configure, which leave PrefabName
 * untouched; AcceptBall maps to m_AcceptOsmose.
 */
using UnityEngine;

public class CardinetteConfig : IConfig
{
	public CardinetteConfig() {	}

	public string	PrefabName { get; set; }
	public string	RootObject { get; set; }
	public Vector3	Position { get; set; }
	public Vector3	Scale { get; set; }
	public bool	ModeRod { get; set; }
	public bool	ModeBall { get; set; }
	public bool	AcceptRod { get; set; }
	public bool	AcceptBall { get; set; }
	public bool	AcceptBlob { get; set; }
}
