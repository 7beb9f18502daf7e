/*
 * On touch, disables every MeshRenderer under the MAP object so the whole map disappears.
 */
using UnityEngine;


public class HideMap : Touchable
{

    public override void OnTouchDown()
    {
        GameObject decorPrefab = GameObject.Find("MAP");
        MeshRenderer[] mr = decorPrefab.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < mr.Length; ++i)
        {
            mr[i].enabled = false;
        }
    }
}
