using System.Drawing;

namespace Quarovan.Standard.Forms
{
    /// <summary>
    /// One line of a drawing legend; a transparent colour makes it a title line.
    /// </summary>
    public class LegendItem
    {
        public LegendItem(Color color, string text)
        {
            Color = color;
            Text = text;
        }

        public Color Color { get; private set; }

        public string Text { get; private set; }
    }
}
