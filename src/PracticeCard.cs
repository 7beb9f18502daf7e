/*
 * Drag behaviour for a practice piece: while the mouse is held on it, its parent follows the
 * cursor in the z = 0 plane; on release the parent snaps back to where it stood at Start unless
 * isAttracted is true.
 */
using UnityEngine;

public class PracticeCard : MonoBehaviour {

    private bool _isHold;
    private Vector3 initialPos;

    public int value = 5;
    public bool isAttracted = false;

    public bool isHold
    {
		get
		{
			return _isHold;
		}
    }

	// Use this for initialization
	void Start () {
        initialPos = transform.parent.transform.position;
	}
	
	// Update is called once per frame
	void Update () {

        if(isHold)
            transform.parent.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0);
    }

    void OnMouseDown()
    {
        _isHold = true;
    }

    void OnMouseUp()
    {
        _isHold = false;

        if(!isAttracted)
            transform.parent.transform.position=initialPos;
    }
}
