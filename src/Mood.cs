using UnityEngine;

public class Mood : MonoBehaviour
{

    public bool Pluie;
    
    private Animator animator;
	// Use this for initialization
	void Awake ()
    {

        animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {

        // Copied every frame so that changing Pluie in the inspector or from code takes effect at
        // once.
        animator.SetBool("Pluie", Pluie);
	}
}
