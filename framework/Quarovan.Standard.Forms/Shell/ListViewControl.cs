using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Quarovan.Standard.EventPublisher;

namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// A list of items by name, each with a swatch of the colour its colour member gives; clicking an
    /// item selects it.
    /// </summary>
    public class ListViewControl : UserControl
    {
        private readonly ListView listView = new ListView { Dock = DockStyle.Fill, View = View.List, MultiSelect = false };
        private readonly ImageList swatches = new ImageList { ImageSize = new Size(16, 16) };

        public ListViewControl()
        {
            listView.SmallImageList = swatches;
            listView.ItemSelectionChanged += (s, e) =>
            {
                if (e.IsSelected)
                {
                    DataEventPublisher.SelectionChanged(e.Item.Tag);
                }
            };
            Controls.Add(listView);
        }

        /// <summary>
        /// Shows the items; the colour member names a Color property of the items, or is null.
        /// </summary>
        internal void SetItems(IList items, string colorMember)
        {
            listView.BeginUpdate();
            listView.Items.Clear();
            swatches.Images.Clear();
            foreach (object item in items ?? new object[0])
            {
                var listItem = new ListViewItem(item.ToString()) { Tag = item };
                var color = colorMember != null ? item.GetType().GetProperty(colorMember)?.GetValue(item, null) as Color? : null;
                if (color.HasValue)
                {
                    var swatch = new Bitmap(16, 16);
                    using (Graphics graphics = Graphics.FromImage(swatch))
                    {
                        graphics.Clear(color.Value);
                    }
                    swatches.Images.Add(swatch);
                    listItem.ImageIndex = swatches.Images.Count - 1;
                }
                listView.Items.Add(listItem);
            }
            listView.EndUpdate();
        }
    }
}
