/*
 * Drives one progression slot button. SetCurrentItem loads the slot's prefab from Resources, picks
 * a preview texture from its renderers, scales the preview to the texture's aspect and sets the
 * locked state. Clicking an unlocked slot spawns a gift box from the prefab's config and closes
 * the panel 5 s later. LaunchUnlockAnim starts a grow animation in Update that clears the static
 * LTexture list and closes the panel. AnimUnlock reads the last entry of LTexture.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class BT_Inventory_Item : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance and read by AnimUnlock.
    /// </summary>
    static public List<Texture> LTexture = new List<Texture>();

    /// <summary>
    /// Loads the prefab at _item.m_Item and stores it in m_ToPop, which SetCurrentItem and Pop
    /// depend on. It checks, in order: the material texture of Renders/Back or Renders/Front, then
    /// that transform's first child (sprite or mesh), then the first SpriteRenderer in the prefab.
    /// </summary>
    public Texture GetTexture(ProgressionSlot _item)
    {
        Texture LRet = null;

        GameObject LToPop = (GameObject)Resources.Load(_item.m_Item);
        m_ToPop = LToPop;

        Transform RendNameTr = null;
        if (LToPop)
        {
            if (LToPop.transform.FindChild("Renders"))
            {
                // Back is used only if it has children; otherwise Front is tried.
                if ((LToPop.transform.FindChild("Renders").FindChild("Back")) && (LToPop.transform.FindChild("Renders").FindChild("Back").childCount != 0))
                {
                    RendNameTr = LToPop.transform.FindChild("Renders").FindChild("Back");
                }

                if (RendNameTr == null)
                {
                    if (LToPop.transform.FindChild("Renders").FindChild("Front"))
                    {
                        RendNameTr = LToPop.transform.FindChild("Renders").FindChild("Front");
                    }
                }
            }
        }
        Renderer RendName = null;
        if (RendNameTr != null)
        {
            RendName = RendNameTr.GetComponent<Renderer>();
        }

        Renderer RendNameP = null;
        if ((RendNameTr != null) && (RendNameTr.childCount >= 1) && (RendNameTr.GetChild(0)))
        {
            RendNameP = RendNameTr.GetChild(0).GetComponent<Renderer>();
        }

        Renderer RendNameA = null;
        if (LToPop)
        {
            RendNameA = LToPop.transform.GetComponentInChildren<SpriteRenderer>();
        }
        if ((RendNameA == null) && (LToPop) && (LToPop.transform.childCount != 0))
        {
            RendNameA = LToPop.transform.GetChild(0).GetComponent<SpriteRenderer>();
        }


        Renderer RendAny = null;

        if ((LToPop))
        {
            RendAny = LToPop.transform.GetComponentInChildren<Renderer>();
        }


        if (RendName)
        {
            LRet = RendName.sharedMaterial.mainTexture;
        }
        else if (RendNameP)
        {
            if (RendNameP is SpriteRenderer)
            {
                LRet = (RendNameP as SpriteRenderer).sprite.texture;
            }
            else if (RendNameP is MeshRenderer)
            {
                LRet = RendNameP.sharedMaterial.mainTexture;
            }
        }
        else if (RendNameA)
        {
            LRet = (RendNameA as SpriteRenderer).sprite.texture;
        }
        else
        {
            // With no usable renderer, a warning naming the item is logged and null is returned.
            try
            {
                LRet = RendName.sharedMaterial.mainTexture;
            }
            catch
            {
                Debug.LogWarning("Progression : Ne pas mettre " + _item.m_Item);
            }
        }

        return LRet;
    }
    /// <summary>
    /// Keeps the larger of x and z at 1 and the other in proportion. For 200x100, r=2 gives
    /// (1,1,0.5); for 100x200, r=0.5 gives (0.5,1,1).
    /// </summary>
    static public Vector3 GetScale(Texture t)
    {
        float r = (float)t.width / (float)t.height;
        float Val = 1f;
        if (r > 1)
        {
            Val /= r;
        }

        return new Vector3(Val * r, 1f, Val);
    }

    /// <summary>
    /// Creates a fresh material for the preview on every call. The slot is unlocked only if the
    /// prefab loaded and the slot is not locked; otherwise the tint is set to black at alpha 0.25.
    /// </summary>
    public void SetCurrentItem(ProgressionSlot _item)
    {
        m_ItemRender.GetComponent<Renderer>().material = new Material(Shader.Find("Particles/Alpha Blended"));
        m_ItemRender.GetComponent<Renderer>().material.mainTexture = GetTexture(_item);
        if (m_ItemRender.GetComponent<Renderer>().material.mainTexture)
        {
            // Scales the first child, at 0.16 of the aspect-fitted size.
            transform.GetChild(0).localScale = GetScale(m_ItemRender.GetComponent<Renderer>().material.mainTexture) * 0.16f;
        }
        if ((m_ToPop != null) && (!_item.m_IsLocked))
        {
            IsLocked = false;
        }
        else
        {
            Color Col = Color.black;
            Col.a = 0.25f;
            m_ItemRender.GetComponent<Renderer>().material.SetColor("_TintColor", Col);
            IsLocked = true;
        }
    }
    public GameObject m_ItemRender;
    public Material m_EmptyMat;

    private GameObject m_ToPop;
    private float TimeStart = 0;
    private bool IsLocked = true;
    private float TimeDuration = 1;
    /// <summary>
    /// Builds a one-config Reward from the stored prefab and spawns a gift box at this button's x
    /// and y. The box keeps its own z.
    /// </summary>
    public void Pop()
    {
        IConfig cfg = m_ToPop.GetConfig();

        NumSceneDirectoryServices Nsf = GameObject.Find("NumSceneDirectoryServices").GetComponent<NumSceneDirectoryServices>();
        BoxCadeau go = BoxCadeau.CreateBox(new Reward(new List<IConfig>() { cfg }), Nsf.m_DesignFactory);


        Vector3 LPos = transform.position;
        LPos.z = go.transform.position.z;
        go.transform.position = LPos;

        // Started by name, so WaitAndClose closes the panel 5 s later.
        StartCoroutine("WaitAndClose");

    }

    public IEnumerator WaitAndClose()
    {
        yield return new WaitForSeconds(5f);
        BT_Progression.Instance.Close();
    }

    void OnMouseDown()
    {
        if (!IsLocked)
        {
            Pop();
        }
    }


    /// <summary>
    /// A TimeStart of 0 means idle. Scale grows linearly to full size at TimeDuration (1 s) and
    /// then holds; at 0.5 s it is 0.5×0.16.
    /// </summary>
    void Update()
    {
        if (TimeStart != 0)
        {
            Transform tempTr = transform.GetChild(0);
            float lD = Time.time - TimeStart;
            lD /= TimeDuration;
            // At twice TimeDuration the animation stops, LTexture is cleared and the panel closes;
            // that frame still applies full scale.
            if (lD >= 2)
            {
                TimeStart = 0;
                lD = 1;
                LTexture.Clear();
                BT_Progression.Instance.Close();
            }
            if (lD >= 1)
            {
                lD = 1;
            }
            Vector3 Val = GetScale(tempTr.GetComponent<Renderer>().material.mainTexture);
            tempTr.localScale = Val * lD * 0.16f;
        }
    }

    public void LaunchUnlockAnim()
    {
        TimeStart = Time.time;
    }
}
