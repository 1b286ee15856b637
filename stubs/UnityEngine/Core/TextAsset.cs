// Stand-in for the Unity engine (UnityEngine): TextAsset, a text or binary file shipped with the
// game (what Resources.Load<TextAsset> returns). Holds the text and the bytes.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        readonly string m_Text;

        public TextAsset() : this("") { }

        public TextAsset(string text)
        {
            m_Text = text ?? "";
            m_Bytes = Encoding.UTF8.GetBytes(m_Text);
        }

        /// <summary>For the start program: an asset from a file's raw bytes (text decoded as UTF-8/BOM).</summary>
        public TextAsset(byte[] bytes)
        {
            m_Bytes = bytes ?? new byte[0];
            using (var reader = new System.IO.StreamReader(new System.IO.MemoryStream(m_Bytes), Encoding.UTF8, true))
                m_Text = reader.ReadToEnd();
        }

        public string text => m_Text;

        public byte[] bytes => m_Bytes;

        public override string ToString() => m_Text;
    }
}
