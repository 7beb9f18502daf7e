using UnityEngine;

public partial class BT_ListPuzzle
{
	/// <summary>
	/// Thumbnail of a level of the grid, loaded from the same "Puzzle/dir/file" path as GetPtoTex,
	/// or null if the asset is missing. _outColor gets the tint VignetteAutoColor gives the
	/// thumbnail: the category's palette colour while the level is Closed, white otherwise.
	/// _index (the level's slot in the grid) is not needed for either.
	/// </summary>
	public Texture2D GetVignette(ref Color _outColor, string _directory, string _filename, int _category, int _index)
	{
		Texture2D tex = (Texture2D)Resources.Load("Puzzle/" + _directory + "/" + _filename);

		LevelStatus ls = GetStatus(_filename);
		if (ls != null && ls.m_State == LevelStatus.State.Closed)
		{
			_outColor = SWF_Ball.getColor(_category + 1);
		}
		else
		{
			_outColor = Color.white;
		}

		return tex;
	}
}
