/*
 * Extends a DevExpress navigation bar so that captions too wide to show in full get a tooltip, and
 * so that link clicks reach a single outside handler. Link clicks go through an action list, which
 * raises its Execute event to whichever handler is currently registered. Links are either added
 * under a group found or created by caption, or built as fixed Project, Calculation and Results
 * groups whose items are bound to actions named by their tags. Three event handlers decide when to
 * show hints: the built-in GetHint event for links and groups, and mouse move and leave for the
 * navigation pane header.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using DevExpress.Utils;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;

namespace Quarovan.Stability.Forms
{
    public class GeoNavigator : NavBarControl
    {
        /// <summary>
        /// Holds the link-to-action bindings made in CreateDefaultGroupsAndItems and raises
        /// Execute, which RegisterLinkClickedEvent subscribes to.
        /// </summary>
        private ActionList actionList;
        private Dictionary<string, NavBarItemLink> itemTagDictionary = new Dictionary<string, NavBarItemLink>();
        private NavBarGroup calculationGroup;
        /// <summary>
        /// Kept so that UnRegisterLinkClickEvent can detach the same delegate that was attached.
        /// </summary>
        private NavBarLinkEventHandler navBarLinkEventHandler;
        /// <summary>
        /// A separate tooltip for the navigation pane header, shown and hidden by hand from the
        /// mouse handlers rather than through GetHint.
        /// </summary>
        private ToolTipController navigationPaneHeaderToolTip;
        private NavBarItemLink optionsItem;
        private NavBarGroup projectGroup;
        private NavBarItemLink reportItem;
        private NavBarGroup resultsGroup;
        private bool showHintforDisabledItems = true;

        public GeoNavigator()
        {
            actionList = new ActionList();
            navigationPaneHeaderToolTip = new ToolTipController();

            GetHint += OnGetHintGeoNavigator;
            MouseMove += OnMouseMoveGeoNavigator;
            MouseLeave += OnMouseLeaveGeoNavigator;
        }

        public bool ShowHintforDisabledItems
        {
            get
            {
                return showHintforDisabledItems;
            }
            set
            {
                showHintforDisabledItems = value;
            }
        }

        public void RegisterLinkClickedEvent(NavBarLinkEventHandler aNavBarLinkEventHandler)
        {
            navBarLinkEventHandler = aNavBarLinkEventHandler;
            actionList.Execute += navBarLinkEventHandler;
        }

        public void UnRegisterLinkClickEvent()
        {
            actionList.Execute -= navBarLinkEventHandler;
            navBarLinkEventHandler = null;
        }

        /// <summary>
        /// Finds the first group whose caption equals the argument exactly, or else adds a new
        /// expanded group with that caption. It then adds a new item to that group on every call.
        /// Calling it twice with "Tools" gives one group holding two items.
        /// </summary>
        public NavBarItem AddNavBarLinkItem(string group)
        {
            bool groupFound = false;
            NavBarGroup nb = null;

            foreach (NavBarGroup n in Groups)
            {
                if (n.Caption.Equals(group))
                {
                    nb = n;
                    groupFound = true;
                    break;
                }
            }

            if (!groupFound)
            {
                nb = Groups.Add();
                nb.Caption = group;
                nb.Expanded = true;
            }

            return nb.AddItem().Item;
        }

        /// <summary>
        /// Acts only in NavigationPane view. Over the header it shows the active group's caption
        /// when the text would be clipped. Anywhere else it hides the tooltip.
        /// </summary>
        private void OnMouseMoveGeoNavigator(object sender, MouseEventArgs e)
        {
            if (PaintStyleKind == NavBarViewKind.NavigationPane)
            {
                var hitInfo = CalcHitInfo(new Point(e.X, e.Y));
                if (hitInfo.HitTest == NavBarHitTest.HeaderPanel)
                {
                    // Measuring is done only for the WindowsXP style, using the font of the pane
                    // skin's caption element; in other styles nothing is shown while over the
                    // header.
                    if (LookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.WindowsXP)
                    {
                        Skin s = NavPaneSkins.GetSkin(LookAndFeel);
                        string sc = NavPaneSkins.SkinCaption;
                        SkinElement el = s[sc];

                        AppearanceDefault appDefault = el.GetAppearanceDefault();
                        NavGroupInfoArgs args = ViewInfo.GetGroupInfo(ActiveGroup);
                        Graphics graphics = CreateGraphics();
                        SizeF resultFSize = new SizeF();
                        // With no skin font the measured size stays zero, so the hint shows only
                        // if the caption bounds are one pixel wide or less.
                        if (appDefault.Font != null)
                        {
                            resultFSize = graphics.MeasureString(ActiveGroup.Caption, appDefault.Font, int.MaxValue);
                        }

                        graphics.Dispose();
                        // Rounds the width up and allows a one-pixel margin. A width of 120.3
                        // becomes 121, and with bounds 121 wide the check 121 >= 120 shows the
                        // hint.
                        double width = Math.Ceiling(resultFSize.Width);
                        Rectangle r = args.CaptionBounds;
                        if (width >= r.Width - 1)
                        {
                            navigationPaneHeaderToolTip.ShowHint(ActiveGroup.Caption);
                        }

                    }
                }
                else
                {
                    navigationPaneHeaderToolTip.HideHint();
                }
            }
        }

        /// <summary>
        /// Fills in e.Hint only when a caption is clipped; leaving it unset means no hint is shown.
        /// </summary>
        private void OnGetHintGeoNavigator(object sender, NavBarGetHintEventArgs e)
        {
            if (e.HintInfo.ObjectType == NavBarHintObjectType.Link)
            {
                Graphics graphics = CreateGraphics();
                NavLinkInfoArgs args = ViewInfo.GetLinkInfo(e.Link);
                SizeF size = e.Link.Item.Appearance.CalcTextSize(
                    graphics, e.Link.Item.Appearance.GetStringFormat(), e.Link.Caption, int.MaxValue);
                graphics.Dispose();

                // Outside SideBar view, a link gets a hint when its measured text is wider than
                // its real caption area. In SideBar view it gets one only when that area is wider
                // than the whole control.
                if (size.Width > args.RealCaptionRectangle.Width && PaintStyleKind != NavBarViewKind.SideBar)
                {
                    e.Hint = e.Link.Caption;
                }
                else
                {
                    if (args.RealCaptionRectangle.Width > Size.Width)
                    {
                        e.Hint = e.Link.Caption;
                    }
                }
            }
            else
                if (e.HintInfo.ObjectType == NavBarHintObjectType.Group)
                {
                    NavGroupInfoArgs args = ViewInfo.GetGroupInfo(e.Group);
                    // Without a graphics cache the text can't be measured, so the group gets no
                    // hint.
                    if (args.Cache != null)
                    {
                        SizeF size = args.Appearance.CalcTextSize(
                            args.Cache, e.Group.Caption, int.MaxValue);
                        // Tolerance added to the caption width for each view: +1 for Default and
                        // ExplorerBar, -2 for NavigationPane, and 0 for any other view. With
                        // 100-pixel bounds in NavigationPane, any caption wider than 98 pixels
                        // gets a hint.
                        int indent = 0;
                        switch(PaintStyleKind)
                        {
                            case NavBarViewKind.Default :
                            case NavBarViewKind.ExplorerBar :
                                indent = 1;
                                break;
                            case NavBarViewKind.NavigationPane :
                                indent = -2;
                                break;
                        }
                        if (size.Width > args.CaptionBounds.Width + indent)
                        {
                            e.Hint = e.Group.Caption;
                        }
                    }                
                }
        }

        /// <summary>
        /// Hides the header tooltip when the pointer leaves, because the mouse move handler stops
        /// running at that point.
        /// </summary>
        private void OnMouseLeaveGeoNavigator(object sender, EventArgs e)
        {
            navigationPaneHeaderToolTip.HideHint();
        }

        /// <summary>
        /// Builds three expanded groups, adding Options under Calculation and Report under Results.
        /// Each of the two items is bound to an Action made from its tag, so the tags must be
        /// strings or the casts throw.
        /// </summary>
        private void CreateDefaultGroupsAndItems()
        {
            projectGroup = Groups.Add();
            projectGroup.Tag = NavigatorTagResource.ProjectGroupTag;
            projectGroup.Caption = "Project";
            projectGroup.Expanded = true;

            calculationGroup = Groups.Add();
            calculationGroup.Tag = NavigatorTagResource.CalculationGroupTag;
            calculationGroup.Caption = "Calculation";
            calculationGroup.Expanded = true;

            optionsItem = calculationGroup.AddItem();
            optionsItem.Item.Tag = NavigatorTagResource.OptionsTag;
            optionsItem.Item.Name = NavigatorTagResource.OptionsName;
            optionsItem.Item.Caption = "Options";
            actionList.SetAction(optionsItem, new Action((string) optionsItem.Item.Tag));

            resultsGroup = Groups.Add();
            resultsGroup.Tag = NavigatorTagResource.ResultsGroupTag;
            resultsGroup.Expanded = true;
            resultsGroup.Caption = "Results";

            reportItem = resultsGroup.AddItem();
            reportItem.Item.Tag = NavigatorTagResource.ReportTag;
            reportItem.Item.Name = NavigatorTagResource.ReportName;
            reportItem.Item.Caption = "Report";
            actionList.SetAction(reportItem, new Action((string) reportItem.Item.Tag));
        }
    }

}
