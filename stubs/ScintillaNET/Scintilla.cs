// Stand-in for the ScintillaNET editor control (not served; the real one wraps the native Windows
// Scintilla library). A plain multi-line text box with only the members Web99 calls: the lexer,
// styles and keyword lists are kept as settings, and the default style's font is applied to the
// text on StyleClearAll. There is no syntax colouring.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ScintillaNET
{
    public enum Lexer
    {
        BlitzBasic,
        Json
    }

    public class Style
    {
        public const int Default = 32;

        public string Font;
        public float Size;
        public Color ForeColor;
        public Color BackColor;
    }

    public class StyleCollection
    {
        private readonly Dictionary<int, Style> _styles = new Dictionary<int, Style>();

        public Style this[int index]
        {
            get
            {
                Style style;
                if (!_styles.TryGetValue(index, out style))
                {
                    style = new Style();
                    _styles[index] = style;
                }
                return style;
            }
        }

        internal void Clear()
        {
            _styles.Clear();
        }

        internal void CopyDefaultToAll()
        {
            var standard = this[Style.Default];
            foreach (var style in _styles.Values)
            {
                style.Font = standard.Font;
                style.Size = standard.Size;
                style.ForeColor = standard.ForeColor;
                style.BackColor = standard.BackColor;
            }
        }
    }

    public class Scintilla : TextBox
    {
        private readonly Dictionary<int, string> _keywords = new Dictionary<int, string>();

        public Scintilla()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Both;
            WordWrap = false;
            Styles = new StyleCollection();
        }

        public Lexer Lexer { get; set; }

        public StyleCollection Styles { get; private set; }

        public Color AdditionalCaretForeColor { get; set; }

        public int ScrollWidth { get; set; }

        public bool UseTabs { get; set; }

        public void StyleResetDefault()
        {
            Styles.Clear();
        }

        public void StyleClearAll()
        {
            Styles.CopyDefaultToAll();
            var standard = Styles[Style.Default];
            if (!string.IsNullOrEmpty(standard.Font) && standard.Size > 0)
            {
                Font = new Font(standard.Font, standard.Size);
            }
        }

        public void SetKeywords(int set, string keywords)
        {
            _keywords[set] = keywords;
        }

        public void ClearAll()
        {
            Clear();
        }
    }
}
