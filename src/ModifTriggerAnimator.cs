/*
 * Ticking trig fires the animator trigger named nom once on the next frame, and then the flag
 * clears itself.
 */
using UnityEngine;

public class ModifTriggerAnimator : MonoBehaviour
{
    Animator animator;
    public bool trig;
    public string nom = "monParametre";

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        if (trig)
        {
            animator.SetTrigger(nom);
        }
        trig = false;
    }
}
