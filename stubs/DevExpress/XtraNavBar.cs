// Stands in for the DevExpress.XtraNavBar and DevExpress.XtraNavBar.ViewInfo types: a navigation bar of groups and links that draws itself.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraNavBar.ViewInfo;

namespace DevExpress.XtraNavBar
{
    /// <summary>
    /// How a navigation bar lays out its groups: as stacked, collapsible groups, or as a navigation pane that
    /// shows the active group's links under a header and the groups as buttons at the bottom.
    /// </summary>
    public enum NavBarViewKind
    {
        Default,
        ExplorerBar,
        SideBar,
        NavigationPane
    }

    /// <summary>
    /// The part of a navigation bar at a point.
    /// </summary>
    public enum NavBarHitTest
    {
        None,
        HeaderPanel,
        GroupCaption,
        Link
    }

    /// <summary>
    /// The kind of element a hint is asked for.
    /// </summary>
    public enum NavBarHintObjectType
    {
        None,
        Group,
        Link
    }

    /// <summary>
    /// Handles a click on a link.
    /// </summary>
    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

    /// <summary>
    /// Handles a request for a hint.
    /// </summary>
    public delegate void NavBarGetHintEventHandler(object sender, NavBarGetHintEventArgs e);

    /// <summary>
    /// The link that was clicked.
    /// </summary>
    public class NavBarLinkEventArgs : EventArgs
    {
        internal NavBarLinkEventArgs(NavBarItemLink link)
        {
            Link = link;
        }

        public NavBarItemLink Link { get; }
    }

    /// <summary>
    /// What a hint is asked for.
    /// </summary>
    public class NavBarHintInfo
    {
        internal NavBarHintInfo(NavBarHintObjectType objectType)
        {
            ObjectType = objectType;
        }

        public NavBarHintObjectType ObjectType { get; }
    }

    /// <summary>
    /// A request for the hint of the group or link under the mouse; the handler may set or clear Hint.
    /// </summary>
    public class NavBarGetHintEventArgs : EventArgs
    {
        internal NavBarGetHintEventArgs(NavBarGroup group, NavBarItemLink link, string hint)
        {
            Group = group;
            Link = link;
            Hint = hint;
            HintInfo = new NavBarHintInfo(link != null ? NavBarHintObjectType.Link : group != null ? NavBarHintObjectType.Group : NavBarHintObjectType.None);
        }

        public NavBarHintInfo HintInfo { get; }

        public NavBarGroup Group { get; }

        public NavBarItemLink Link { get; }

        public string Hint { get; set; }
    }

    /// <summary>
    /// A navigation item; each of its links shows its caption and image and raises LinkClicked.
    /// </summary>
    public class NavBarItem
    {
        private string caption = string.Empty;
        private bool enabled = true;
        private Image smallImage;

        internal NavBarItem(NavBarControl navBar)
        {
            NavBar = navBar;
            Appearance.Changed += (s, e) => NavBar.Invalidate();
        }

        public event NavBarLinkEventHandler LinkClicked;

        public string Caption
        {
            get { return caption; }
            set { caption = value ?? string.Empty; NavBar.Invalidate(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; NavBar.Invalidate(); }
        }

        public Image SmallImage
        {
            get { return smallImage; }
            set { smallImage = value; NavBar.Invalidate(); }
        }

        /// <summary>
        /// The hint shown over the item's links.
        /// </summary>
        public string Hint { get; set; }

        public object Tag { get; set; }

        public string Name { get; set; }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>
        /// The places of the item in the groups.
        /// </summary>
        public List<NavBarItemLink> Links { get; } = new List<NavBarItemLink>();

        internal NavBarControl NavBar { get; }

        internal void OnLinkClicked(NavBarItemLink link)
        {
            LinkClicked?.Invoke(NavBar, new NavBarLinkEventArgs(link));
        }
    }

    /// <summary>
    /// The place of an item in a group.
    /// </summary>
    public class NavBarItemLink
    {
        private bool visible = true;

        internal NavBarItemLink(NavBarItem item)
        {
            Item = item;
            item.Links.Add(this);
        }

        public NavBarItem Item { get; }

        public string Caption
        {
            get { return Item.Caption; }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Item.NavBar.Invalidate(); }
        }
    }

    /// <summary>
    /// A group of links with a caption.
    /// </summary>
    public class NavBarGroup
    {
        private string caption = string.Empty;
        private bool expanded;

        internal NavBarGroup(NavBarControl navBar)
        {
            NavBar = navBar;
        }

        public string Caption
        {
            get { return caption; }
            set { caption = value; NavBar.Invalidate(); }
        }

        /// <summary>
        /// Whether the stacked views show the group's links.
        /// </summary>
        public bool Expanded
        {
            get { return expanded; }
            set { expanded = value; NavBar.Invalidate(); }
        }

        public object Tag { get; set; }

        internal List<NavBarItemLink> Links { get; } = new List<NavBarItemLink>();

        internal NavBarControl NavBar { get; }

        /// <summary>
        /// Adds a new item to the bar and a link to it at the end of this group.
        /// </summary>
        public NavBarItemLink AddItem()
        {
            var link = new NavBarItemLink(new NavBarItem(NavBar));
            Links.Add(link);
            NavBar.Invalidate();
            return link;
        }
    }

    /// <summary>
    /// The groups of a navigation bar.
    /// </summary>
    public class NavBarGroupCollection : Collection<NavBarGroup>
    {
        private readonly NavBarControl navBar;

        internal NavBarGroupCollection(NavBarControl navBar)
        {
            this.navBar = navBar;
        }

        public NavBarGroup Add()
        {
            var group = new NavBarGroup(navBar);
            Add(group);
            navBar.Invalidate();
            return group;
        }
    }

    /// <summary>
    /// The element of a navigation bar at a point.
    /// </summary>
    public class NavBarHitInfo
    {
        internal NavBarHitInfo(NavBarHitTest hitTest, NavBarGroup group, NavBarItemLink link)
        {
            HitTest = hitTest;
            Group = group;
            Link = link;
        }

        public NavBarHitTest HitTest { get; }

        internal NavBarGroup Group { get; }

        internal NavBarItemLink Link { get; }
    }

    /// <summary>
    /// A navigation bar that draws its groups and links, expands groups or makes them active on a click,
    /// raises LinkClicked on the item of a clicked link and shows the hints that GetHint gives.
    /// </summary>
    public class NavBarControl : ScrollableControl
    {
        private readonly ToolTip hint = new ToolTip();
        private NavBarGroup activeGroup;
        private NavBarViewKind paintStyleKind;
        private object hovered;

        public NavBarControl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = SystemColors.Window;
            Groups = new NavBarGroupCollection(this);
            ViewInfo = new NavBarViewInfo(this);
        }

        /// <summary>
        /// Asks for the hint of the group or link under the mouse.
        /// </summary>
        public event NavBarGetHintEventHandler GetHint;

        public NavBarGroupCollection Groups { get; }

        public NavBarViewInfo ViewInfo { get; }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public NavBarViewKind PaintStyleKind
        {
            get { return paintStyleKind; }
            set { paintStyleKind = value; Invalidate(); }
        }

        /// <summary>
        /// The group whose links the navigation pane shows; the first group until another is chosen.
        /// </summary>
        public NavBarGroup ActiveGroup
        {
            get { return activeGroup != null && Groups.Contains(activeGroup) ? activeGroup : Groups.FirstOrDefault(); }
            set { activeGroup = value; Invalidate(); }
        }

        public NavBarHitInfo CalcHitInfo(Point point)
        {
            NavBarViewInfo.Layout layout = ViewInfo.Calc();
            if (!layout.Header.IsEmpty && layout.Header.Contains(point))
            {
                return new NavBarHitInfo(NavBarHitTest.HeaderPanel, ActiveGroup, null);
            }
            foreach (KeyValuePair<NavBarGroup, Rectangle> group in layout.Groups)
            {
                if (group.Value.Contains(point))
                {
                    return new NavBarHitInfo(NavBarHitTest.GroupCaption, group.Key, null);
                }
            }
            foreach (KeyValuePair<NavBarItemLink, Rectangle> link in layout.Links)
            {
                if (link.Value.Contains(point))
                {
                    return new NavBarHitInfo(NavBarHitTest.Link, null, link.Key);
                }
            }
            return new NavBarHitInfo(NavBarHitTest.None, null, null);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            NavBarViewInfo.Layout layout = ViewInfo.Calc();
            if (PaintStyleKind != NavBarViewKind.NavigationPane && AutoScrollMinSize.Height != layout.Height)
            {
                AutoScrollMinSize = new Size(0, layout.Height);
            }
            if (!layout.Header.IsEmpty)
            {
                AppearanceDefault skin = ViewInfo.HeaderAppearance;
                using (var back = new SolidBrush(skin.BackColor))
                {
                    g.FillRectangle(back, layout.Header);
                }
                TextRenderer.DrawText(g, ActiveGroup.Caption, skin.Font, ViewInfo.CaptionBounds(layout.Header, false), skin.ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            }
            foreach (KeyValuePair<NavBarGroup, Rectangle> group in layout.Groups)
            {
                bool hot = hovered == group.Key;
                g.FillRectangle(hot ? SystemBrushes.ControlLight : SystemBrushes.Control, group.Value);
                g.DrawLine(SystemPens.ControlDark, group.Value.Left, group.Value.Bottom - 1, group.Value.Right, group.Value.Bottom - 1);
                bool stacked = PaintStyleKind != NavBarViewKind.NavigationPane;
                TextRenderer.DrawText(g, group.Key.Caption, ViewInfo.GroupAppearance.Font, ViewInfo.CaptionBounds(group.Value, stacked),
                    SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                if (stacked)
                {
                    TextRenderer.DrawText(g, group.Key.Expanded ? "\u2212" : "+", ViewInfo.GroupAppearance.Font,
                        new Rectangle(group.Value.Right - 20, group.Value.Top, 16, group.Value.Height), SystemColors.ControlText,
                        TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
                }
            }
            foreach (KeyValuePair<NavBarItemLink, Rectangle> link in layout.Links)
            {
                NavBarItem item = link.Key.Item;
                if (item.SmallImage != null)
                {
                    g.DrawImage(item.SmallImage, new Rectangle(link.Value.Left + 8, link.Value.Top + (link.Value.Height - 16) / 2, 16, 16));
                }
                Font font = item.Appearance.Font;
                bool hot = hovered == link.Key && item.Enabled;
                using (var underlined = hot ? new Font(font, font.Style | FontStyle.Underline) : null)
                {
                    Color colour = !item.Enabled ? SystemColors.GrayText : hot ? SystemColors.HotTrack
                        : item.Appearance.ForeColor.IsEmpty ? SystemColors.ControlText : item.Appearance.ForeColor;
                    TextRenderer.DrawText(g, item.Caption, underlined ?? font, ViewInfo.LinkCaptionBounds(link.Value), colour,
                        TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            NavBarHitInfo hit = CalcHitInfo(e.Location);
            object under = (object)hit.Link ?? hit.Group;
            if (under != hovered)
            {
                hovered = under;
                Cursor = hit.Link != null && hit.Link.Item.Enabled ? Cursors.Hand : Cursors.Default;
                Invalidate();
                ShowHint(hit, e.Location);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hovered = null;
            hint.Hide(this);
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            NavBarHitInfo hit = CalcHitInfo(e.Location);
            if (hit.Link != null && hit.Link.Item.Enabled)
            {
                hit.Link.Item.OnLinkClicked(hit.Link);
            }
            else if (hit.HitTest == NavBarHitTest.GroupCaption)
            {
                if (PaintStyleKind == NavBarViewKind.NavigationPane)
                {
                    ActiveGroup = hit.Group;
                }
                else
                {
                    hit.Group.Expanded = !hit.Group.Expanded;
                }
            }
            base.OnMouseClick(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                hint.Dispose();
                ViewInfo.Release();
            }
            base.Dispose(disposing);
        }

        private void ShowHint(NavBarHitInfo hit, Point location)
        {
            hint.Hide(this);
            if (hit.Link == null && hit.HitTest != NavBarHitTest.GroupCaption)
            {
                return;
            }
            var args = new NavBarGetHintEventArgs(hit.Group, hit.Link, hit.Link?.Item.Hint);
            GetHint?.Invoke(this, args);
            if (!string.IsNullOrEmpty(args.Hint))
            {
                hint.Show(args.Hint, this, location.X + 12, location.Y + 18, 5000);
            }
        }
    }
}

namespace DevExpress.XtraNavBar.ViewInfo
{
    /// <summary>
    /// Where a group's caption is drawn and with which appearance.
    /// </summary>
    public class NavGroupInfoArgs
    {
        internal NavGroupInfoArgs(Rectangle captionBounds, AppearanceObject appearance, GraphicsCache cache)
        {
            CaptionBounds = captionBounds;
            Appearance = appearance;
            Cache = cache;
        }

        public Rectangle CaptionBounds { get; }

        public AppearanceObject Appearance { get; }

        /// <summary>
        /// The graphics the caption is measured with.
        /// </summary>
        public GraphicsCache Cache { get; }
    }

    /// <summary>
    /// Where a link's caption is drawn.
    /// </summary>
    public class NavLinkInfoArgs
    {
        internal NavLinkInfoArgs(Rectangle realCaptionRectangle)
        {
            RealCaptionRectangle = realCaptionRectangle;
        }

        /// <summary>
        /// The space the caption is drawn in; a wider caption is cut off with an ellipsis.
        /// </summary>
        public Rectangle RealCaptionRectangle { get; }
    }

    /// <summary>
    /// The layout of a navigation bar's groups and links.
    /// </summary>
    public class NavBarViewInfo
    {
        private readonly NavBarControl navBar;
        private readonly Bitmap measureBitmap = new Bitmap(1, 1);
        private Graphics measureGraphics;
        private AppearanceObject groupAppearance;

        internal NavBarViewInfo(NavBarControl navBar)
        {
            this.navBar = navBar;
        }

        internal AppearanceObject GroupAppearance
        {
            get { return groupAppearance ?? (groupAppearance = new AppearanceObject { Font = new Font(navBar.Font, FontStyle.Bold) }); }
        }

        internal AppearanceDefault HeaderAppearance
        {
            get { return NavPaneSkins.GetSkin(navBar.LookAndFeel)[NavPaneSkins.SkinCaption].GetAppearanceDefault(); }
        }

        /// <summary>
        /// The caption of a group: the header of the navigation pane for its active group, else the group's caption bar.
        /// </summary>
        public NavGroupInfoArgs GetGroupInfo(NavBarGroup group)
        {
            Layout layout = Calc();
            bool pane = navBar.PaintStyleKind == NavBarViewKind.NavigationPane;
            if (pane && group == navBar.ActiveGroup && !layout.Header.IsEmpty)
            {
                return new NavGroupInfoArgs(CaptionBounds(layout.Header, false), new AppearanceObject { Font = HeaderAppearance.Font }, Cache());
            }
            Rectangle bounds;
            layout.Groups.TryGetValue(group, out bounds);
            return new NavGroupInfoArgs(CaptionBounds(bounds, !pane), GroupAppearance, Cache());
        }

        public NavLinkInfoArgs GetLinkInfo(NavBarItemLink link)
        {
            Rectangle bounds;
            Calc().Links.TryGetValue(link, out bounds);
            return new NavLinkInfoArgs(LinkCaptionBounds(bounds));
        }

        internal void Release()
        {
            measureGraphics?.Dispose();
            measureBitmap.Dispose();
        }

        internal Rectangle CaptionBounds(Rectangle bounds, bool withGlyph)
        {
            return bounds.IsEmpty ? bounds : new Rectangle(bounds.Left + 6, bounds.Top, Math.Max(0, bounds.Width - (withGlyph ? 28 : 10)), bounds.Height);
        }

        internal Rectangle LinkCaptionBounds(Rectangle bounds)
        {
            return bounds.IsEmpty ? bounds : new Rectangle(bounds.Left + 28, bounds.Top, Math.Max(0, bounds.Width - 32), bounds.Height);
        }

        internal Layout Calc()
        {
            var layout = new Layout();
            int width = navBar.ClientSize.Width;
            int groupHeight = GroupAppearance.Font.Height + 10;
            int linkHeight = Math.Max(20, navBar.Font.Height + 8);
            if (navBar.PaintStyleKind == NavBarViewKind.NavigationPane)
            {
                NavBarGroup active = navBar.ActiveGroup;
                if (active == null)
                {
                    return layout;
                }
                layout.Header = new Rectangle(0, 0, width, HeaderAppearance.Font.Height + 12);
                int y = layout.Header.Bottom + 2;
                foreach (NavBarItemLink link in active.Links.Where(l => l.Visible))
                {
                    layout.Links[link] = new Rectangle(0, y, width, linkHeight);
                    y += linkHeight;
                }
                int buttonTop = navBar.ClientSize.Height - groupHeight * navBar.Groups.Count;
                for (int i = 0; i < navBar.Groups.Count; i++)
                {
                    layout.Groups[navBar.Groups[i]] = new Rectangle(0, buttonTop + i * groupHeight, width, groupHeight);
                }
                layout.Height = navBar.ClientSize.Height;
                return layout;
            }
            int top = navBar.AutoScrollPosition.Y;
            int offset = top;
            foreach (NavBarGroup group in navBar.Groups)
            {
                layout.Groups[group] = new Rectangle(0, offset, width, groupHeight);
                offset += groupHeight;
                if (group.Expanded)
                {
                    foreach (NavBarItemLink link in group.Links.Where(l => l.Visible))
                    {
                        layout.Links[link] = new Rectangle(0, offset, width, linkHeight);
                        offset += linkHeight;
                    }
                }
                offset += 2;
            }
            layout.Height = offset - top;
            return layout;
        }

        private GraphicsCache Cache()
        {
            return new GraphicsCache(measureGraphics ?? (measureGraphics = Graphics.FromImage(measureBitmap)));
        }

        internal class Layout
        {
            internal Rectangle Header { get; set; }

            internal Dictionary<NavBarGroup, Rectangle> Groups { get; } = new Dictionary<NavBarGroup, Rectangle>();

            internal Dictionary<NavBarItemLink, Rectangle> Links { get; } = new Dictionary<NavBarItemLink, Rectangle>();

            internal int Height { get; set; }
        }
    }
}
