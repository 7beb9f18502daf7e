/*
 * getCleanedString strips from the InputField's text every character that is not an ASCII letter,
 * an ASCII digit or whitespace, and writes the result back to the field.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Text.RegularExpressions;

public class InputFieldASCIIFilter : MonoBehaviour {

    InputField m_IField;

	// Use this for initialization
	void Start ()
    {
        m_IField = GetComponent<InputField>();
	}


    public void getCleanedString()
    {
        // Fetches the field here if this runs before Start.
        if (m_IField == null)
        {
            m_IField = GetComponent<InputField>();
        }

        string rawText = m_IField.text;

        // .NET's \s also keeps Unicode whitespace. For example, "Café 1!" becomes "Caf 1".
        Regex rgx = new Regex("[^a-zA-Z0-9\\s]");  // For ASCII only
        rawText = rgx.Replace(rawText, string.Empty);

        m_IField.text = rawText;
    }
}
