// Stand-in for the Unity engine API used by src: TextMesh and TextAnchor. Not the engine.
// Nothing is drawn: a TextMesh keeps its text and settings.
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0,
        MiddleCenter = 4
    }

    // As in Unity, a TextMesh brings its MeshRenderer.
    [RequireComponent(typeof(MeshRenderer))]
    public sealed class TextMesh : Component
    {
        string m_Text = "";
        Color m_Color = Color.white;
        Font m_Font;
        int m_FontSize;
        float m_CharacterSize = 1f;
        TextAnchor m_Anchor = TextAnchor.UpperLeft;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public Font font
        {
            get { return m_Font; }
            set { m_Font = value; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        public float characterSize
        {
            get { return m_CharacterSize; }
            set { m_CharacterSize = value; }
        }

        public TextAnchor anchor
        {
            get { return m_Anchor; }
            set { m_Anchor = value; }
        }
    }
}
