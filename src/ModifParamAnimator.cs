/*
 * Every frame, sets the animator integer parameter named nom to the rounded float, so 2.6 gives 3.
 */
using UnityEngine;

public class ModifParamAnimator : MonoBehaviour
{
    Animator animator;
    public float param;
    public string nom = "monParametre";

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        animator.SetInteger(nom, Mathf.RoundToInt(param));
    }
}
