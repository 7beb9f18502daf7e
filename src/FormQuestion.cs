/*
 * Spawns the Form_Question prefab from Resources and returns its FormQuestion component with the
 * message and button references.
 */
using UnityEngine;
using UnityEngine.UI;

public class FormQuestion : MonoBehaviour 
{
	public Text m_Message;
	public Button m_BTOk;
	public Button m_BTCancel;

	public static FormQuestion Create( string _mes = "" )
	{
		GameObject obj = Instantiate( Resources.Load<GameObject>( "Prefab/Form_Question" ) );
		return obj.GetComponent<FormQuestion>();
	}
}
