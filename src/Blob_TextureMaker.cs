/*
 * Assembles a blob texture at runtime from edge, corner and centre tiles, in a grid two tiles
 * larger than the requested size, tints it, and then sets up the sibling ribbon with the same x
 * count. Setup needs a parent that has a Blob_RibbonMaker child.
 */
using UnityEngine;
using System.Collections.Generic;

public class Blob_TextureMaker : MonoBehaviour 
{
	public int m_XCoeff = 4;
	public int m_YCoeff = 4;
	public int TileSizeRead = 100;

	/// <summary>
	/// Pixel cache shared by every instance and keyed by texture name, so textures with the same
	/// name reuse the first pixels read.
	/// </summary>
	public static Dictionary<string, Color[]> d = new Dictionary<string, Color[]> ();

	public void Setup(int x, int y)
	{
		m_XCoeff = x;
		m_YCoeff = y;

		CreateTexture (m_XCoeff, m_YCoeff);
		transform.localScale = new Vector3 (0.1f * (m_XCoeff + 1.35f),1,0.1f * (m_YCoeff + 1.35f));

		transform.parent.GetComponentInChildren<Blob_RibbonMaker> ().Setup (m_XCoeff);
	}

	//Copy the pixel of one texture into another
	public Texture2D CopyTextureIntoTexture (Texture2D _from, Texture2D _to,  Vector2 _pos)
	{
		if (!d.ContainsKey (_from.name)) 
		{
			d [_from.name] = _from.GetPixels ();
		}
		Color[] copyPixels = d [_from.name];
		//Set the pixels from _from in _to
		_to.SetPixels ((int)_pos.x, (int)_pos.y, _from.width, _from.height, copyPixels);
		return _to;
	}

	private void CreateTexture(int nx, int ny)
	{
		// nx 2 and ny 3 give a 4 by 5 grid of TileSizeRead-pixel tiles, which is 400 by 500 pixels
		// at 100.
		Vector2 scale = new Vector2(nx + 2, ny + 2);
		
		Material mat = new Material (Shader.Find ("Particles/Alpha Blended"));
		
		Texture2D tex = new Texture2D ((int)scale.x * TileSizeRead, (int)scale.y * TileSizeRead, TextureFormat.RGBA32, false);

		Texture2D tex2 = null;
		//Place the tiles
		for (int i = 0; i < scale.x; i++)
		{
			for (int j = 0; j < scale.y; j++)
			{
				//Give the name of the tile
				string HorizontalAttribute = string.Empty;
				string VerticalAttribute = string.Empty;
				if (i == 0)
				{
					HorizontalAttribute = "Left";
				}
				else if(i == scale.x - 1f)
				{
					HorizontalAttribute = "Right";
				}
				else 
				{
					HorizontalAttribute = "Center";
				}
				if (j == 0)
				{
					VerticalAttribute = "Down";
				}
				else if(j == scale.y - 1f)
				{
					VerticalAttribute = "Up";
				}
				else 
				{
					VerticalAttribute = "Center";
				}

				string d = string.Empty;
				if (HorizontalAttribute == "Center" && VerticalAttribute != "Center")
				{
					// The top and bottom edges between the corners pick a random variant from 1 to
					// 3.
					int k = Random.Range(1, 4);
					d = "_" + k.ToString("00");
				}
				if (VerticalAttribute == "Center" && HorizontalAttribute != "Center")
				{
					// The left and right edges load a variant named after ny and draw it only in
					// row 1, skipping the other middle rows.
					d = "_" + ny.ToString("00");
					if (j != 1)
					{
						continue;
					}
				}

				tex2 = Resources.Load<Texture2D> ("Blob/Tile_" + HorizontalAttribute + "_" + VerticalAttribute + d);
				// Tile names with no matching resource are skipped, leaving those pixels as they
				// are.
				if (tex2 != null)
				{
					tex = CopyTextureIntoTexture (tex2, tex, new Vector2 (i * TileSizeRead, j * TileSizeRead));
				}
			}
		}
		tex.Apply ();
		mat.mainTexture = tex;
		mat.SetColor ("_TintColor", SWF_Ball.getColor (ny));
		GetComponent<Renderer> ().sharedMaterial = mat;
	}
}
