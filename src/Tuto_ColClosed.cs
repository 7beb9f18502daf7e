/*
 * On click, sets Clic on the animator and moves the enabled collider to the paired Tuto_ColOpened.
 */
using UnityEngine;

public class Tuto_ColClosed : MonoBehaviour
{
    public Animator m_Animator;
    public Tuto_ColOpened Other;

    void OnMouseDown()
    {
        m_Animator.SetBool("Clic", true);
        Other.GetComponent<Collider>().enabled = true;
        GetComponent<Collider>().enabled = false;
    }
}
