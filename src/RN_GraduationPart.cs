/*
 * Label of one ruler tick. Each frame it compares its height with NewPerso's reported height. On
 * the matching tick it shows NewPerso's text, enlarged and red, and it returns to its number once
 * the heights differ.
 */
using UnityEngine;

public class RN_GraduationPart : MonoBehaviour {
  public int m_Height;
  TextMesh m_TextMesh;
  private bool m_WasShowingPerso = false;

  TextMesh[] m_TxtMesh = null;

  private bool m_TextIsRed = false;
  private float m_TextScale = 1;

  // Use this for initialization
  void Start () {
    // Zero and negative heights get no prefix, since negatives already carry a minus. So 3 shows
    // as "+3" and -3 as "-3".
    string s = "+";
    if(m_Height == 0)
      s = string.Empty;
    if(m_Height < 0)
      s = string.Empty;

    m_TextMesh = GetComponentInChildren<TextMesh>( );
    m_TextMesh.text = s + m_Height;
    if(m_TxtMesh == null)
    {
      m_TxtMesh = transform.GetComponentsInChildren<TextMesh>();
      for (int i = 0; i < m_TxtMesh.Length; i++)
      {
        m_TxtMesh[i].color = Color.black;
      }
      m_TextIsRed = false;
      if(m_TxtMesh.Length > 0)
        m_TextScale = m_TxtMesh[0].transform.localScale.x;
    }
  }
	
	// Update is called once per frame
	void Update () {
    int iPersoHeight = NewPerso.Instance.PrintGraduation_GetHeight();
    if(iPersoHeight != m_Height)
    {
      if(m_WasShowingPerso)
      {
        m_TextMesh.text = m_Height.ToString();
        m_WasShowingPerso = false;
      }
      SetScale(1.0f, false);
    }
    else
    {
        m_TextMesh.text = NewPerso.Instance.PrintGraduation_GetText();
      // Scale grows with the square root of the orthographic size: size 5 gives 1.5, and size 20
      // gives 3.
      SetScale(1.5f * Mathf.Sqrt(Camera.main.orthographicSize/5), true);
      m_WasShowingPerso = true;
    }
	}

  /// <summary>
  /// Writes scale and colour only when they differ from the cached values, so the per-frame calls
  /// from Update are cheap.
  /// </summary>
  public void SetScale(float f, bool IsRed)
  {
    for (int i = 0; i < m_TxtMesh.Length; i++)
    {
      if(f != m_TextScale)
      {
        m_TxtMesh[i].transform.localScale = new Vector3(f, f, f);
        m_TextScale = f;
      }
      if(IsRed != m_TextIsRed)
      {
        if(IsRed)
          m_TxtMesh[i].color = Color.red;
        else
          m_TxtMesh[i].color = Color.black;
        m_TextIsRed = IsRed;
      }
    }
  }
}
