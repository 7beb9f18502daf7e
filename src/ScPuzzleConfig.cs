/*
 * Holds the settings for a puzzle scene as auto-properties of IConfig, and the constructor
 * supplies the defaults. These are empty names, camera size 10 at (0, 10, -10), and two toolbox
 * configs anchored at x 0.92 and 0.78. All number ratios start at 0, MaxSize at 19, and area and
 * camera fit are off. ScPuzzleSettings replaces several of these from its UI before loading the
 * puzzle scene.
 */
using UnityEngine;

public class ScPuzzleConfig : IConfig
{
	/// <summary>
	/// Not set by the constructor, so it starts at 0.
	/// </summary>
	public float m_Speed;

	public ScPuzzleConfig()
	{
		PrefabName = string.Empty;
		RootObject = string.Empty;
		Position   = Vector3.zero;

		CamSize = 10.0f;
		CamPos  = new Vector3(0.0f, 10.0f, -10.0f);

		PuzzleName = string.Empty;
		PuzzlePos = new Vector3(-8.0f, 3.0f, 0.0f);

		Tlbx = new ToolBoxConfig();
		Tlbx.GUIAnchor = new Vector3(0.92f, 1.0f, 10.0f);

		Tlbx2 = new ToolBoxConfig();
		Tlbx2.GUIAnchor = new Vector3(0.78f, 1.0f, 10.0f);

		WrittenNmbr = 0.0f;
		ColoredNmbr = 0.0f;
		FaceNmbr = 0.0f;
		FishNmbr = 0.0f;

		PtNmbr = 0.0f;
		PtFace = 0.0f;

		Area = false;
		MaxSize = 19.0f;

		CamFit = false;
	}

	public string          PrefabName
	{
		get;
		set;
	}

	public string          RootObject
	{
		get;
		set;
	}

	public Vector3         Position
	{
		get;
		set;
	}

	public ToolBoxConfig   Tlbx
	{
		get;
		set;
	}
	public ToolBoxConfig   Tlbx2
	{
		get;
		set;
	}

	public float           CamSize
	{
		get;
		set;
	}
	public Vector3  CamPos
	{
		get;
		set;
	}

	public string          PuzzleName
	{
		get;
		set;
	}

	public Vector3         PuzzlePos
	{
		get;
		set;
	}

	public float           WrittenNmbr
	{
		get;
		set;
	}

	public float           ColoredNmbr
	{
		get;
		set;
	}
	public float           PtNmbr
	{
		get;
		set;
	}
	public float           PtFace
	{
		get;
		set;
	}

	public float           FaceNmbr
	{
		get;
		set;
	}

	public float           FishNmbr
	{
		get;
		set;
	}

	public bool            Area
	{
		get;
		set;
	}

	public float           MaxSize
	{
		get;
		set;
	}

	public bool            CamFit
	{
		get;
		set;
	}
}
