// Stand-in for the Unity engine API used by src: renderers, meshes, materials, shaders, fonts. Not the engine.
// Nothing is drawn: these keep the state src sets and reads back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        Shader()
        {
        }

        // Every shader name is found.
        public static Shader Find(string name)
        {
            Shader s = new Shader();
            s.name = name;
            return s;
        }
    }

    public class Material : Object
    {
        Shader m_Shader;
        Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        Dictionary<string, Vector2> m_TextureScales = new Dictionary<string, Vector2>();

        // The renderer whose own copy this is (see Renderer.material).
        internal Renderer m_InstanceOwner;

        Material()
        {
        }

        public Material(Shader shader)
        {
            m_Shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            m_Shader = source.m_Shader;
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
            m_Floats = new Dictionary<string, float>(source.m_Floats);
            m_Textures = new Dictionary<string, Texture>(source.m_Textures);
            m_TextureScales = new Dictionary<string, Vector2>(source.m_TextureScales);
        }

        public Shader shader
        {
            get { return m_Shader; }
            set { m_Shader = value; }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Vector2 mainTextureScale
        {
            get
            {
                Vector2 v;
                return m_TextureScales.TryGetValue("_MainTex", out v) ? v : new Vector2(1f, 1f);
            }
            set { m_TextureScales["_MainTex"] = value; }
        }

        public void SetColor(string name, Color color)
        {
            m_Colors[name] = color;
        }

        // A colour never set reads as white (the usual shader default for tints).
        public Color GetColor(string name)
        {
            Color c;
            return m_Colors.TryGetValue(name, out c) ? c : Color.white;
        }

        public void SetFloat(string name, float value)
        {
            m_Floats[name] = value;
        }

        public void SetTexture(string name, Texture value)
        {
            m_Textures[name] = value;
        }

        Texture GetTexture(string name)
        {
            Texture t;
            return m_Textures.TryGetValue(name, out t) ? t : null;
        }
    }

    public class Renderer : Component
    {
        bool m_Enabled = true;
        Material m_Material;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Material sharedMaterial
        {
            get { return m_Material; }
            set { m_Material = value; }
        }

        // As in Unity, reading material gives this renderer its own copy of the shared material
        // (once), so changes to it do not reach other renderers; with none it makes a blank one.
        public Material material
        {
            get
            {
                if (m_Material == null)
                {
                    m_Material = new Material((Shader)null);
                    m_Material.name = "Default-Material (Instance)";
                    m_Material.m_InstanceOwner = this;
                }
                else if (!ReferenceEquals(m_Material.m_InstanceOwner, this))
                {
                    Material copy = new Material(m_Material);
                    copy.name = m_Material.name + " (Instance)";
                    copy.m_InstanceOwner = this;
                    m_Material = copy;
                }
                return m_Material;
            }
            set { m_Material = value; }
        }

        // A unit box at the object's position, scaled by its world scale (rotation ignored).
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        Sprite m_Sprite;
        Color m_Color = Color.white;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[0];

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0)
                return;
            if (index >= m_Positions.Length)
                Array.Resize(ref m_Positions, index + 1);
            m_Positions[index] = position;
        }
    }

    public sealed class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        int[] m_Triangles = new int[0];
        Vector2[] m_Uv = new Vector2[0];
        Color[] m_Colors = new Color[0];

        // The MeshFilter whose own copy this is (see MeshFilter.mesh).
        internal MeshFilter m_InstanceOwner;

        public Mesh()
        {
        }

        // Arrays are copied in and out, as in Unity.
        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }

        public int[] triangles
        {
            get { return (int[])m_Triangles.Clone(); }
            set { m_Triangles = value == null ? new int[0] : (int[])value.Clone(); }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])m_Uv.Clone(); }
            set { m_Uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }

        public Color[] colors
        {
            get { return (Color[])m_Colors.Clone(); }
            set { m_Colors = value == null ? new Color[0] : (Color[])value.Clone(); }
        }

        public void Clear()
        {
            m_Vertices = new Vector3[0];
            m_Triangles = new int[0];
            m_Uv = new Vector2[0];
            m_Colors = new Color[0];
        }

        public void Optimize()
        {
        }

        public void RecalculateBounds()
        {
        }

        public void RecalculateNormals()
        {
        }

        internal Mesh CopyFor(MeshFilter owner)
        {
            Mesh m = new Mesh();
            m.name = name + " Instance";
            m.m_Vertices = m_Vertices;
            m.m_Triangles = m_Triangles;
            m.m_Uv = m_Uv;
            m.m_Colors = m_Colors;
            m.m_InstanceOwner = owner;
            return m;
        }
    }

    public sealed class MeshFilter : Component
    {
        Mesh m_Mesh;

        public Mesh sharedMesh
        {
            get { return m_Mesh; }
            set { m_Mesh = value; }
        }

        // As in Unity, reading mesh gives this filter its own copy of the shared mesh (once), and a
        // new empty mesh if it has none.
        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null)
                {
                    m_Mesh = new Mesh();
                    m_Mesh.m_InstanceOwner = this;
                }
                else if (!ReferenceEquals(m_Mesh.m_InstanceOwner, this))
                {
                    m_Mesh = m_Mesh.CopyFor(this);
                }
                return m_Mesh;
            }
            set { m_Mesh = value; }
        }
    }

    public sealed class Font : Object
    {
        Material m_Material;

        public Font()
        {
        }

        public Material material
        {
            get
            {
                if (m_Material == null)
                {
                    m_Material = new Material((Shader)null);
                    m_Material.name = "Font Material";
                }
                return m_Material;
            }
            set { m_Material = value; }
        }
    }
}
