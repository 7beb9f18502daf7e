using UnityEngine;

public class GetColorFromSpriteRenderer : MonoBehaviour {
    public SpriteRenderer sRenderer;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Accessing material gives this renderer its own material instance, and the colour is
        // copied every frame to follow the sprite.
        GetComponent<Renderer>().material.color = sRenderer.color;
	}
}
