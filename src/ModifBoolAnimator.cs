/*
 * Every frame, copies the inspector bool into the animator bool parameter named by nom.
 */
using UnityEngine;

public class ModifBoolAnimator : MonoBehaviour
{
    Animator animator;
    public bool jaimtrotonbool;
    public string nom = "monParametre";

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        animator.SetBool(nom, jaimtrotonbool);
    }
}
