// Stand-in for the Unity engine API used by src: Texture, Texture2D, RenderTexture, Sprite. Not the engine.
// A Texture2D really holds its pixels (y = 0 is the bottom row, as in Unity), and image files are
// decoded with StbImageSharp. Render textures hold nothing: nothing is rendered.
using System;
using System.IO;
using StbImageSharp;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    // Abstract so that asking Resources for a Texture gives a Texture2D, as in Unity.
    public abstract class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;
        TextureWrapMode m_WrapMode = TextureWrapMode.Repeat;

        protected Texture()
        {
        }

        public virtual int width
        {
            get { return m_Width; }
        }

        public virtual int height
        {
            get { return m_Height; }
        }

        public TextureWrapMode wrapMode
        {
            get { return m_WrapMode; }
            set { m_WrapMode = value; }
        }
    }

    public sealed class Texture2D : Texture
    {
        TextureFormat m_Format = TextureFormat.RGBA32;
        // width * height colours, row by row from the bottom row up.
        Color[] m_Pixels = new Color[0];

        // A blank 0 x 0 texture (the placeholder Resources answers for a missing image).
        Texture2D()
        {
        }

        // New pixels are transparent black (opaque black in RGB24, which has no alpha).
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_Width = Math.Max(0, width);
            m_Height = Math.Max(0, height);
            m_Format = textureFormat;
            m_Pixels = new Color[m_Width * m_Height];
            if (m_Format == TextureFormat.RGB24)
                Array.Fill(m_Pixels, new Color(0f, 0f, 0f, 1f));
        }

        public Color GetPixel(int x, int y)
        {
            if (m_Width == 0 || m_Height == 0)
                return new Color(0f, 0f, 0f, 0f);
            if (wrapMode == TextureWrapMode.Clamp)
            {
                x = Math.Min(Math.Max(x, 0), m_Width - 1);
                y = Math.Min(Math.Max(y, 0), m_Height - 1);
            }
            else
            {
                x = ((x % m_Width) + m_Width) % m_Width;
                y = ((y % m_Height) + m_Height) % m_Height;
            }
            return m_Pixels[y * m_Width + x];
        }

        public Color[] GetPixels()
        {
            return (Color[])m_Pixels.Clone();
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height)
                return;
            m_Pixels[y * m_Width + x] = Store(color);
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0
                || x + blockWidth > m_Width || y + blockHeight > m_Height)
            {
                Debug.LogError("Texture rectangle is out of bounds");
                return;
            }
            if (colors == null || colors.Length < blockWidth * blockHeight)
            {
                Debug.LogError("SetPixels: array is too small for the block");
                return;
            }
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    m_Pixels[(y + j) * m_Width + x + i] = Store(colors[j * blockWidth + i]);
        }

        // Nothing is rendered, so there is nothing to read back: the pixels stay as they are.
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        // Decodes a PNG or JPG image into this texture, which takes the image's size.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0)
                return false;
            ImageResult img;
            try
            {
                img = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            if (img == null || img.Data == null)
                return false;
            int w = img.Width;
            int h = img.Height;
            Color[] pixels = new Color[w * h];
            byte[] d = img.Data;
            for (int row = 0; row < h; row++)
            {
                // Decoded rows run from the top; Unity's y = 0 is the bottom row.
                int y = h - 1 - row;
                for (int x = 0; x < w; x++)
                {
                    int k = (row * w + x) * 4;
                    pixels[y * w + x] = new Color(d[k] / 255f, d[k + 1] / 255f, d[k + 2] / 255f, d[k + 3] / 255f);
                }
            }
            m_Width = w;
            m_Height = h;
            m_Format = img.SourceComp == ColorComponents.RedGreenBlueAlpha || img.SourceComp == ColorComponents.GreyAlpha
                ? TextureFormat.ARGB32 : TextureFormat.RGB24;
            m_Pixels = pixels;
            return true;
        }

        // For Resources.Load: the decoded image file, named after the file. A file that cannot be read
        // or decoded gives a blank 0 x 0 texture and an error in the log.
        internal static Texture2D FromImageFile(string path)
        {
            Texture2D tex = new Texture2D();
            tex.name = Path.GetFileNameWithoutExtension(path);
            bool loaded;
            try
            {
                loaded = tex.LoadImage(File.ReadAllBytes(path));
            }
            catch (IOException)
            {
                loaded = false;
            }
            if (!loaded)
                Debug.LogError("Could not read the image " + path);
            return tex;
        }

        // Pixels are 8 bits a channel in every format here; RGB24 has no alpha.
        Color Store(Color c)
        {
            return new Color(Q(c.r), Q(c.g), Q(c.b), m_Format == TextureFormat.RGB24 ? 1f : Q(c.a));
        }

        static float Q(float v)
        {
            if (v <= 0f || float.IsNaN(v))
                return 0f;
            if (v >= 1f)
                return 1f;
            return (float)Math.Round(v * 255f) / 255f;
        }
    }

    public class RenderTexture : Texture
    {
        static RenderTexture s_Active;

        RenderTexture()
        {
        }

        public RenderTexture(int width, int height, int depth)
        {
            m_Width = width;
            m_Height = height;
        }

        public static RenderTexture active
        {
            get { return s_Active; }
            set { s_Active = value; }
        }
    }

    public sealed class Sprite : Object
    {
        Texture2D m_Texture;
        Rect m_Rect;
        Vector2 m_Pivot;
        float m_PixelsPerUnit = 100f;

        // A blank sprite with no texture and an empty rect (the placeholder for a missing sprite).
        Sprite()
        {
        }

        // pivot is relative to the rect: (0.5, 0.5) is its centre.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            Sprite s = new Sprite();
            s.m_Texture = texture;
            s.m_Rect = rect;
            s.m_Pivot = pivot;
            s.m_PixelsPerUnit = pixelsPerUnit;
            return s;
        }

        public Texture2D texture
        {
            get { return m_Texture; }
        }

        // In local units: the rect's size over pixels per unit, around the pivot.
        public Bounds bounds
        {
            get
            {
                float w = m_Rect.width / m_PixelsPerUnit;
                float h = m_Rect.height / m_PixelsPerUnit;
                Vector3 center = new Vector3((0.5f - m_Pivot.x) * w, (0.5f - m_Pivot.y) * h, 0f);
                return new Bounds(center, new Vector3(w, h, 0.2f));
            }
        }
    }
}
