using UnityEngine;

public class SetColorCategory : MonoBehaviour {

	private Color        m_CurrentColor;
	public BT_ParseCategories m_BTCategories;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		Color newColor = m_BTCategories.GetCurrentColor();

		if (newColor != m_CurrentColor)
		{
			// Stores the halved colour, so it rarely equals the new one and the material is set
			// again on most frames.
			m_CurrentColor = newColor * 0.5f;
			// Alpha is fixed at 0.15625.
			m_CurrentColor.a = 0.15625f;
			GetComponent<Renderer>().material.SetColor("_TintColor", m_CurrentColor);
		}
	}
}
