/*
 * On click, sets Clic on the animator and moves the enabled collider to the paired Tuto_ColClosed.
 */
using UnityEngine;

public class Tuto_ColOpened : MonoBehaviour
{
    public Animator m_Animator;
    public Tuto_ColClosed Other;

    void OnMouseDown()
    {
        m_Animator.SetBool("Clic", true);
        Other.GetComponent<Collider>().enabled = true;
        GetComponent<Collider>().enabled = false;
    }
}
