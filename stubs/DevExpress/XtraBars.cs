// Stands in for the DevExpress.XtraBars types: bars, sub-menus and their button, static and editor items, on tool strips.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// The side of a bar an item's link stands on.
    /// </summary>
    public enum BarItemLinkAlignment
    {
        Default,
        Left,
        Right
    }

    /// <summary>
    /// The appearance of an item's links.
    /// </summary>
    public class BarItemAppearances
    {
        internal BarItemAppearances(BarItem owner)
        {
            Normal.Changed += (s, e) => owner.Update();
        }

        public AppearanceObject Normal { get; } = new AppearanceObject();

        public void SetFont(Font font)
        {
            Normal.Font = font;
        }
    }

    /// <summary>
    /// A command or element that is shown through links on bars and sub-menus; every link follows its settings.
    /// </summary>
    public abstract class BarItem : Component
    {
        private string caption = string.Empty;
        private string hint;
        private int imageIndex = -1;
        private bool enabled = true;
        private BarItemLinkAlignment alignment;

        protected BarItem()
        {
            ItemAppearance = new BarItemAppearances(this);
        }

        /// <summary>
        /// A click on any link of the item.
        /// </summary>
        public event EventHandler ItemClick;

        public int Id { get; set; }

        public string Name { get; set; }

        public string Caption
        {
            get { return caption; }
            set { caption = value ?? string.Empty; Update(); }
        }

        public string Hint
        {
            get { return hint; }
            set { hint = value; Update(); }
        }

        /// <summary>
        /// The image in the image list of the bar or menu that shows the link.
        /// </summary>
        public int ImageIndex
        {
            get { return imageIndex; }
            set { imageIndex = value; Update(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; Update(); }
        }

        public BarItemLinkAlignment Alignment
        {
            get { return alignment; }
            set { alignment = value; Update(); }
        }

        public BarItemAppearances ItemAppearance { get; }

        /// <summary>
        /// The font the links are drawn with.
        /// </summary>
        public Font Font
        {
            get { return ItemAppearance.Normal.Font; }
        }

        /// <summary>
        /// The places where the item is shown.
        /// </summary>
        public List<BarItemLink> Links { get; } = new List<BarItemLink>();

        internal abstract ToolStripItem CreateTool(bool inMenu);

        internal virtual void Apply(ToolStripItem tool, BarItemLink link)
        {
            if (!(tool is ToolStripControlHost))
            {
                tool.Text = caption;
                tool.ImageIndex = imageIndex;
            }
            tool.ToolTipText = hint;
            tool.Enabled = enabled;
            tool.Visible = link.Visible;
            tool.Alignment = alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
            if (ItemAppearance.Normal.HasFont)
            {
                tool.Font = ItemAppearance.Normal.Font;
            }
            if (!ItemAppearance.Normal.ForeColor.IsEmpty)
            {
                tool.ForeColor = ItemAppearance.Normal.ForeColor;
            }
        }

        internal void Update()
        {
            foreach (BarItemLink link in Links)
            {
                foreach (ToolStripItem tool in link.Tools)
                {
                    Apply(tool, link);
                }
            }
        }

        internal void OnItemClick()
        {
            ItemClick?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A button on a bar, a menu item in a sub-menu.
    /// </summary>
    public class BarButtonItem : BarItem
    {
        private bool down;

        /// <summary>
        /// Whether the button shows pressed, as a check button does.
        /// </summary>
        public bool Down
        {
            get { return down; }
            set { down = value; Update(); }
        }

        internal override ToolStripItem CreateTool(bool inMenu)
        {
            return inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
        }

        internal override void Apply(ToolStripItem tool, BarItemLink link)
        {
            base.Apply(tool, link);
            var button = tool as ToolStripButton;
            if (button != null)
            {
                button.Checked = down;
            }
            var menuItem = tool as ToolStripMenuItem;
            if (menuItem != null)
            {
                menuItem.Checked = down;
            }
        }
    }

    /// <summary>
    /// A text that cannot be clicked, with or without a border.
    /// </summary>
    public class BarStaticItem : BarItem
    {
        private BorderStyles border;

        public BorderStyles Border
        {
            get { return border; }
            set { border = value; Update(); }
        }

        internal override ToolStripItem CreateTool(bool inMenu)
        {
            return new ToolStripStatusLabel { BorderStyle = Border3DStyle.Etched };
        }

        internal override void Apply(ToolStripItem tool, BarItemLink link)
        {
            base.Apply(tool, link);
            ((ToolStripStatusLabel)tool).BorderSides = border == BorderStyles.NoBorder ? ToolStripStatusLabelBorderSides.None : ToolStripStatusLabelBorderSides.All;
        }
    }

    /// <summary>
    /// An editor on a bar: a combo box when its Edit is a combo box's settings, else a text box. EditValue is
    /// the chosen item or typed text.
    /// </summary>
    public class BarEditItem : BarItem
    {
        private RepositoryItem edit;
        private object editValue;
        private int width = 100;
        private bool showing;

        public event EventHandler EditValueChanged;

        public RepositoryItem Edit
        {
            get { return edit; }
            set
            {
                edit = value;
                if (edit != null)
                {
                    edit.Changed += (s, e) => Update();
                }
                Update();
            }
        }

        public int Width
        {
            get { return width; }
            set { width = value; Update(); }
        }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                if (!Equals(editValue, value))
                {
                    editValue = value;
                    Update();
                    EditValueChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        internal override ToolStripItem CreateTool(bool inMenu)
        {
            if (edit is RepositoryItemComboBox)
            {
                var combo = new ToolStripComboBox();
                combo.SelectedIndexChanged += (s, e) =>
                {
                    if (!showing && combo.SelectedIndex >= 0)
                    {
                        EditValue = combo.SelectedItem;
                    }
                };
                combo.TextUpdate += (s, e) => EditValue = combo.Text;
                return combo;
            }
            var text = new ToolStripTextBox();
            text.TextChanged += (s, e) =>
            {
                if (!showing)
                {
                    EditValue = text.Text;
                }
            };
            return text;
        }

        internal override void Apply(ToolStripItem tool, BarItemLink link)
        {
            base.Apply(tool, link);
            showing = true;
            tool.Width = width;
            var combo = tool as ToolStripComboBox;
            var items = edit as RepositoryItemComboBox;
            if (combo != null && items != null)
            {
                combo.DropDownStyle = items.TextEditStyle == TextEditStyles.DisableTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
                if (!combo.Items.Cast<object>().SequenceEqual(items.Items))
                {
                    combo.Items.Clear();
                    combo.Items.AddRange(items.Items.ToArray());
                }
                combo.SelectedIndex = editValue == null ? -1 : combo.Items.IndexOf(editValue);
                if (combo.SelectedIndex < 0 && combo.DropDownStyle == ComboBoxStyle.DropDown)
                {
                    combo.Text = editValue?.ToString() ?? string.Empty;
                }
            }
            else if (tool is ToolStripTextBox && tool.Text != (editValue?.ToString() ?? string.Empty))
            {
                tool.Text = editValue?.ToString() ?? string.Empty;
            }
            showing = false;
        }
    }

    /// <summary>
    /// A sub-menu: a drop-down button on a bar, a menu item with a drop-down in another sub-menu.
    /// </summary>
    public class BarSubItem : BarItem
    {
        public BarSubItem()
        {
            ItemLinks = new BarItemLinkCollection(link =>
            {
                foreach (ToolStripDropDownItem tool in Links.SelectMany(l => l.Tools).OfType<ToolStripDropDownItem>())
                {
                    link.Place(tool.DropDownItems, true);
                }
            });
        }

        public BarItemLinkCollection ItemLinks { get; }

        public BarItemLink AddItem(BarItem item)
        {
            return ItemLinks.Add(item, false);
        }

        public void AddItems(BarItem[] items)
        {
            foreach (BarItem item in items)
            {
                AddItem(item);
            }
        }

        internal override ToolStripItem CreateTool(bool inMenu)
        {
            ToolStripDropDownItem tool = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton { ShowDropDownArrow = false };
            foreach (BarItemLink link in ItemLinks)
            {
                link.Place(tool.DropDownItems, true);
            }
            return tool;
        }
    }

    /// <summary>
    /// One place where an item is shown; hiding a link leaves the item's other links alone.
    /// </summary>
    public class BarItemLink
    {
        private bool visible = true;

        internal BarItemLink(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
            item.Links.Add(this);
        }

        public BarItem Item { get; }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Item.Update(); }
        }

        internal bool BeginGroup { get; }

        internal List<ToolStripItem> Tools { get; } = new List<ToolStripItem>();

        internal void Place(ToolStripItemCollection target, bool inMenu)
        {
            if (BeginGroup && target.Count > 0)
            {
                target.Add(new ToolStripSeparator());
            }
            ToolStripItem tool = Item.CreateTool(inMenu);
            tool.Click += (s, e) => Item.OnItemClick();
            Tools.Add(tool);
            Item.Apply(tool, this);
            target.Add(tool);
        }
    }

    /// <summary>
    /// The links of a bar or sub-menu, in order.
    /// </summary>
    public class BarItemLinkCollection : Collection<BarItemLink>
    {
        private readonly Action<BarItemLink> place;

        internal BarItemLinkCollection(Action<BarItemLink> place)
        {
            this.place = place;
        }

        /// <summary>
        /// Adds a link to the item; beginGroup puts a separator before it.
        /// </summary>
        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            var link = new BarItemLink(item, beginGroup);
            Add(link);
            return link;
        }

        protected override void InsertItem(int index, BarItemLink item)
        {
            base.InsertItem(index, item);
            place(item);
        }
    }

    /// <summary>
    /// A tool bar or menu bar that shows the links of its items.
    /// </summary>
    public class Bar : ToolStrip
    {
        public Bar()
        {
            ItemLinks = new BarItemLinkCollection(link => link.Place(Items, false));
        }

        public BarItemLinkCollection ItemLinks { get; }

        public BarItemLink AddItem(BarItem item)
        {
            return ItemLinks.Add(item, false);
        }

        public void AddItems(BarItem[] items)
        {
            foreach (BarItem item in items)
            {
                AddItem(item);
            }
        }
    }
}
