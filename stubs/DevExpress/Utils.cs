// Stands in for the DevExpress.Utils types: appearances, formats, tooltips and the shared enums.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>
    /// Three-state flag: the owner's default, or an explicit true or false.
    /// </summary>
    public enum DefaultBoolean
    {
        Default,
        True,
        False
    }

    /// <summary>
    /// Whether text breaks over lines.
    /// </summary>
    public enum WordWrap
    {
        Default,
        Wrap,
        NoWrap
    }

    /// <summary>
    /// Horizontal text alignment.
    /// </summary>
    public enum HorzAlignment
    {
        Default,
        Near,
        Center,
        Far
    }

    /// <summary>
    /// The kind of value a format string applies to.
    /// </summary>
    public enum FormatType
    {
        None,
        Numeric
    }

    /// <summary>
    /// A format string and the kind of value it formats.
    /// </summary>
    public class FormatInfo
    {
        private FormatType formatType;
        private string formatString = string.Empty;

        internal event EventHandler Changed;

        public FormatType FormatType
        {
            get { return formatType; }
            set { formatType = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public string FormatString
        {
            get { return formatString; }
            set { formatString = value ?? string.Empty; Changed?.Invoke(this, EventArgs.Empty); }
        }

        internal string Format(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            var formattable = value as IFormattable;
            if (formatType == FormatType.Numeric && formattable != null && formatString.Length > 0)
            {
                return formattable.ToString(formatString, null);
            }
            return value.ToString();
        }

        /// <summary>
        /// The number of decimals a numeric format such as "F3", "N2" or "d" asks for, or -1.
        /// </summary>
        internal static int Decimals(string format)
        {
            if (string.IsNullOrEmpty(format) || "FfNnDd".IndexOf(format[0]) < 0)
            {
                return -1;
            }
            if (char.ToUpperInvariant(format[0]) == 'D')
            {
                return 0;
            }
            int decimals;
            return format.Length == 1 ? 2 : int.TryParse(format.Substring(1), out decimals) ? decimals : -1;
        }
    }

    /// <summary>
    /// Text layout of an appearance.
    /// </summary>
    public class TextOptions
    {
        private readonly AppearanceObject owner;
        private WordWrap wordWrap;
        private HorzAlignment hAlignment;

        internal TextOptions(AppearanceObject owner)
        {
            this.owner = owner;
        }

        public WordWrap WordWrap
        {
            get { return wordWrap; }
            set { wordWrap = value; owner.OnChanged(); }
        }

        public HorzAlignment HAlignment
        {
            get { return hAlignment; }
            set { hAlignment = value; owner.OnChanged(); }
        }
    }

    /// <summary>
    /// Which settings of an appearance override the owner's defaults.
    /// </summary>
    public class AppearanceOptions
    {
        private readonly AppearanceObject owner;
        private bool useTextOptions;

        internal AppearanceOptions(AppearanceObject owner)
        {
            this.owner = owner;
        }

        public bool UseTextOptions
        {
            get { return useTextOptions; }
            set { useTextOptions = value; owner.OnChanged(); }
        }
    }

    /// <summary>
    /// Font, colours and text layout of a visual element; owners redraw when it changes.
    /// </summary>
    public class AppearanceObject
    {
        private Font font;
        private Color foreColor = Color.Empty;
        private Color backColor = Color.Empty;

        public AppearanceObject()
        {
            TextOptions = new TextOptions(this);
            Options = new AppearanceOptions(this);
        }

        internal event EventHandler Changed;

        /// <summary>
        /// The font set on this appearance, or the default control font.
        /// </summary>
        public Font Font
        {
            get { return font ?? Control.DefaultFont; }
            set { font = value; OnChanged(); }
        }

        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; OnChanged(); }
        }

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; OnChanged(); }
        }

        public TextOptions TextOptions { get; }

        public AppearanceOptions Options { get; }

        internal bool HasFont
        {
            get { return font != null; }
        }

        internal bool Wraps
        {
            get { return !Options.UseTextOptions || TextOptions.WordWrap != WordWrap.NoWrap; }
        }

        internal HorizontalAlignment Alignment
        {
            get
            {
                if (!Options.UseTextOptions)
                {
                    return HorizontalAlignment.Left;
                }
                switch (TextOptions.HAlignment)
                {
                    case HorzAlignment.Center:
                        return HorizontalAlignment.Center;
                    case HorzAlignment.Far:
                        return HorizontalAlignment.Right;
                    default:
                        return HorizontalAlignment.Left;
                }
            }
        }

        public StringFormat GetStringFormat()
        {
            var format = new StringFormat();
            format.Alignment = Alignment == HorizontalAlignment.Center ? StringAlignment.Center
                : Alignment == HorizontalAlignment.Right ? StringAlignment.Far : StringAlignment.Near;
            if (!Wraps)
            {
                format.FormatFlags |= StringFormatFlags.NoWrap;
                format.Trimming = StringTrimming.EllipsisCharacter;
            }
            return format;
        }

        public SizeF CalcTextSize(Graphics g, StringFormat format, string text, int width)
        {
            return g.MeasureString(text ?? string.Empty, Font, width, format);
        }

        public SizeF CalcTextSize(GraphicsCache cache, string text, int width)
        {
            using (StringFormat format = GetStringFormat())
            {
                return CalcTextSize(cache.Graphics, format, text, width);
            }
        }

        internal TextFormatFlags TextFlags(bool singleLine)
        {
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis;
            flags |= singleLine || !Wraps ? TextFormatFlags.SingleLine : TextFormatFlags.WordBreak;
            if (Alignment == HorizontalAlignment.Center)
            {
                flags |= TextFormatFlags.HorizontalCenter;
            }
            else if (Alignment == HorizontalAlignment.Right)
            {
                flags |= TextFormatFlags.Right;
            }
            return flags;
        }

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// An appearance that the designer writes out in full, e.g. for an editor button.
    /// </summary>
    public class SerializableAppearanceObject : AppearanceObject
    {
    }

    /// <summary>
    /// The default font and colours that a skin element gives its owner.
    /// </summary>
    public class AppearanceDefault
    {
        internal AppearanceDefault(Color foreColor, Color backColor, Font font)
        {
            ForeColor = foreColor;
            BackColor = backColor;
            Font = font;
        }

        internal Color ForeColor { get; }

        internal Color BackColor { get; }

        public Font Font { get; }
    }

    /// <summary>
    /// The graphics an element is measured or drawn with.
    /// </summary>
    public class GraphicsCache
    {
        internal GraphicsCache(Graphics graphics)
        {
            Graphics = graphics;
        }

        internal Graphics Graphics { get; }
    }

    /// <summary>
    /// A key combination that triggers an editor button.
    /// </summary>
    public class KeyShortcut
    {
        public KeyShortcut(Keys key)
        {
            Key = key;
        }

        internal Keys Key { get; }
    }

    /// <summary>
    /// A rich tooltip of an editor button; the designer passes none, so buttons show their plain tooltip.
    /// </summary>
    public class SuperToolTip
    {
    }

    /// <summary>
    /// Shows and hides hints at the mouse position of the active window.
    /// </summary>
    public class ToolTipController
    {
        private readonly ToolTip toolTip = new ToolTip();
        private IWin32Window shownOn;

        public void ShowHint(string text)
        {
            Form form = Form.ActiveForm;
            if (form == null || string.IsNullOrEmpty(text))
            {
                return;
            }
            Point position = form.PointToClient(Cursor.Position);
            position.Offset(12, 18);
            toolTip.Show(text, form, position);
            shownOn = form;
        }

        public void HideHint()
        {
            if (shownOn != null)
            {
                toolTip.Hide(shownOn);
                shownOn = null;
            }
        }
    }
}
