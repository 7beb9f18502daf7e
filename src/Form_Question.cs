/*
 * Two-answer dialog that starts hidden in front of the main camera, is shown by OpenQuestion, and
 * passes the chosen answer index to a registered callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class Form_Question : MonoBehaviour
{
	public Text    m_TextAnswer0;
	public Text    m_TextAnswer1;
	public Text    m_Text;
	ReceiveAnswer  m_ReceiveAnswer = null;
	public Button  m_BTOk;
	public Button  m_BTCancel;

	public delegate void  ReceiveAnswer(int WhichAnswer);

	void Awake()
	{
		this.gameObject.SetActive(false);

		// Positioned only at Awake, one world unit along z from the main camera.
		transform.position = Camera.main.transform.position + new Vector3(0.0f, 0.0f, 1.0f);
	}

	public void OpenQuestion()
	{
		this.gameObject.SetActive(true);
		// Only this parameterless overload sets the touch manager's input block; Close clears it.
		MultiTouchMgr2.Instance.m_BlockInput = true;
	}

	public void OpenQuestion(string Text, string TextAnswer0, string TextAnswer1, Form_Question.ReceiveAnswer _ReceiveAnswerFunc)
	{
		m_Text.text = Text;
		m_TextAnswer0.text = TextAnswer0;
		m_TextAnswer1.text = TextAnswer1;
		m_ReceiveAnswer = _ReceiveAnswerFunc;
		this.gameObject.SetActive(true);
	}

	public void Close(bool _destroy = false)
	{
		MultiTouchMgr2.Instance.m_BlockInput = false;
		this.gameObject.SetActive(false);
		if (_destroy)
		{
			GameObject.Destroy(this.gameObject);
		}
	}

	public void OnClicButtonAnswer(int _WhichAnswer)
	{
		if (m_ReceiveAnswer != null)
		{
			m_ReceiveAnswer(_WhichAnswer);
		}
		// Hides the dialog after the callback and leaves m_BlockInput untouched; Close is what
		// clears it.
		this.gameObject.SetActive(false);
	}

    static public Form_Question Create()
    {
        GameObject go = GameObject.Instantiate(Resources.Load<GameObject>("Prefab/Form_Question"));
        return (go.GetComponent<Form_Question>());
    }
}
