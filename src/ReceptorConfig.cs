/*
 * A plain record of a receptor's saved settings, filled by ReceptorBase.GetConfig and applied by
 * Configure. By default it uses root "World", target 1, power 0, a shown shadow, group "Main" and
 * a rod type.
 */
using UnityEngine;

public class ReceptorConfig : IConfig {
	public ReceptorConfig() : base() {
		PrefabName	= string.Empty;
		RootObject	= "World";

		Position = Vector3.zero;
		NeededNumb = 1;
		TenPow = 0;
		ShowShadow = true;
		ShowNumber = false;
		ShowHead = false;
		ShowSpeaker = false;
		Group = "Main";
		RType = ReceptorBase.ReceptorType.ROD;

	}

	public string PrefabName { get; set; }

	public string RootObject { get; set; }

	public Vector3 Position { get; set; }

	public int NeededNumb { get; set; }

	public int TenPow { get; set; }

	public bool ShowShadow { get; set; }

	public bool ShowNumber { get; set; }

	public bool ShowHead { get; set; }

	public bool ShowSpeaker { get; set; }

	public string Group { get; set; }

	public ReceptorBase.ReceptorType RType { get; set; }

}
