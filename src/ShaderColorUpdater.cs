/*
 * Tints renderers with m_Color. Start gives each listed renderer its own copy of its material, and
 * OnManualUpdate, which OnValidate also runs on inspector edits, then writes the colour's RGB into
 * each material.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShaderColorUpdater : MonoBehaviour {

    public void OnManualUpdate()
    {
        for( int i = 0; i < m_TargetToChange.Count; ++i )
        {
            if( m_TargetToChange[i] == null )
                continue;

            // Alpha is kept from the material. Only RGB is taken from m_Color, and only for the
            // three shader names checked below.
            Color TempColor = m_TargetToChange[i].sharedMaterial.color;
            TempColor.r = m_Color.r;
            TempColor.g = m_Color.g;
            TempColor.b = m_Color.b;
            if( m_TargetToChange[i].sharedMaterial.shader.name == "Sprites/Default" )
            {
                m_TargetToChange[i].sharedMaterial.color = TempColor;
            }
            else if( m_TargetToChange[i].sharedMaterial.shader.name == "Custom/Teinte" )
            {
                m_TargetToChange[i].sharedMaterial.color = TempColor;
            }
            else if( m_TargetToChange[i].sharedMaterial.shader.name == "Custom/Produit" )
            {
                m_TargetToChange[i].sharedMaterial.color = TempColor;
            }

        }
    }

    public Color m_Color;
    public List<Renderer> m_TargetToChange = new List<Renderer>();

    void Start()
    {
        for( int i = 0; i < m_TargetToChange.Count; ++i )
        {
            if( m_TargetToChange[i] == null )
                continue;

            // Copying first means that later colour writes to sharedMaterial touch only this
            // renderer, not others using the same material.
            m_TargetToChange[i].sharedMaterial = new Material( m_TargetToChange[i].sharedMaterial );
        }
    }



    void OnValidate()
    {
        OnManualUpdate();
    }
}
