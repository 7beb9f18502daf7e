/*
 * Closes the basket when the scene starts and toggles it on each mouse click on this object.
 */
using UnityEngine;

public class BasketCommand : MonoBehaviour
{
    void Start()
    {
        if (Basket.m_IsOpen)
        {
            Basket.Toggle();
        }
    }

    public void OnMouseDown()
    {
        Basket.Toggle();

    }
}
