/*
 * Holds the texture assigned to a level's decor.
 */
using UnityEngine;

public class DecorsSheet : MonoBehaviour
{

    public Texture m_TextureLevel;
}
