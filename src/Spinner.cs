/*
 * Loading overlay. Active shows or hides the background and the spinner together and invokes the
 * matching start or end event.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Spinner : MonoBehaviour
{
    [SerializeField]
    private GameObject  m_BackGround;
    [SerializeField]
    private GameObject  m_Spinner;

    public UnityEvent m_CallBackStart;
    public UnityEvent m_CallBackEnd;

    private bool m_IsActive;


    public void Active( Boolean _value )
    {
        m_IsActive = _value;
        m_BackGround.gameObject.SetActive( _value );
        m_Spinner.gameObject.SetActive( _value );

        if ( _value && m_CallBackStart != null)
        {
            m_CallBackStart.Invoke();
        }
        else if( !_value && m_CallBackEnd != null )
        {
            m_CallBackEnd.Invoke();
        }
    }

    private void FixedUpdate()
    {
        // Turns 30 degrees per physics step, whatever m_IsActive holds. At a 0.02 s fixed step
        // that comes to 1500 degrees a second.
        m_Spinner.transform.rotation = Quaternion.Euler( 0f , 0f , m_Spinner.transform.rotation.eulerAngles.z + 30f );
    }

}
