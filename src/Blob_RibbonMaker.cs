/*
 * Builds a ribbon material from texture "Blob/bando" plus n as two digits (n 3 loads bando03),
 * tinted with SWF_Ball's colour for n, and widens it to 0.1 * (n + 2).
 */
using UnityEngine;

public class Blob_RibbonMaker : MonoBehaviour 
{
	public void Setup(int n)
	{
		Material mat = new Material (Shader.Find ("Particles/Alpha Blended"));
		Texture2D tex = Resources.Load<Texture2D> ("Blob/bando" + n.ToString("00"));
		mat.mainTexture = tex;
		mat.SetColor ("_TintColor", SWF_Ball.getColor (n));
		GetComponent<Renderer> ().sharedMaterial = mat;
		transform.localScale = new Vector3 (0.1f * (n + 2),1,0.3f);
	}
}
