/*
 * Shows a texture with a new alpha-blended particle material, scaling the object to twice the size
 * BT_Inventory_Item.GetScale gives.
 */
using UnityEngine;

public class ThumbnailScript : MonoBehaviour
{
    public bool m_Locked = false;

    public void SetPicture(Texture2D t2d, bool locked = false)
    {
        m_Locked = locked;

        Vector3 size = BT_Inventory_Item.GetScale(t2d);

        transform.localScale = size * 2.0f;

        GetComponent<Renderer>().material = new Material(Shader.Find("Particles/Alpha Blended"));
        GetComponent<Renderer>().material.mainTexture = t2d;
    }
}
