/*
 * On touch, hides the QuadDecor quad by disabling its renderer and deactivates the Graduation
 * object.
 */
using UnityEngine;


public class HideDecor : Touchable
{

    public override void OnTouchDown()
    {
        GameObject DecorSheet = GameObject.Find("QuadDecor");
        MeshRenderer mr = DecorSheet.GetComponent<MeshRenderer>();
        mr.enabled = false;


        DecorSheet = GameObject.Find("Graduation");
        DecorSheet.SetActive(false);

    }
}
