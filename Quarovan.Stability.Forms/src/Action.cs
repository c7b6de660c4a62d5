/*
 * Keeps one set of caption, hint, icon, enabled and visible values and copies each value to every
 * registered navigation bar link at the moment it is set. Links join and leave through Add and
 * Remove. Values are pushed only inside the setters, so a link added afterwards keeps its own
 * values until the next assignment.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraNavBar;


namespace Quarovan.Stability.Forms
{
    /// <summary>
    /// Allows to control all <see cref="NavBarItemLink"/>s to which this action is assigned to.
    /// </summary>
    public class Action
    {
        private string hint = null;
        private Image icon = null;
        private string text = null;
        private bool enabled = true;
        /// <summary>
        /// These are the links the setters update, in the order they were added; Add does not check
        /// for duplicates.
        /// </summary>
        private List<NavBarItemLink> navBarItemLinkList = new List<NavBarItemLink>();

        private List<NavBarItem> navBarItemList = new List<NavBarItem>();
        private bool visible = true;

        public Action()
        {

        }

        public Action(string aText)
        {
            this.text = aText;
        }

        public bool Enabled
        {
            get { return enabled; }
            // Enabled, Icon, Text and Hint are written to the link's Item, so any other link
            // sharing that item changes too.
            set { enabled = value; foreach (NavBarItemLink  navBarItemLink in navBarItemLinkList) { navBarItemLink.Item.Enabled = this.enabled; } }
        }

        public bool Visible
        {
            get { return visible; }
            // Visible is set on the link itself, so other links of the same item are left
            // untouched.
            set { visible = value; foreach (NavBarItemLink navBarItemLink in navBarItemLinkList) { navBarItemLink.Visible = this.visible; } }
        }

        public System.Drawing.Image Icon
        {
            get { return icon; }
            set { icon = value; foreach (NavBarItemLink navBarItemLink in navBarItemLinkList) { navBarItemLink.Item.SmallImage = this.icon; } }
        }

        public string Text
        {
            get { return text; }
            set { text = value; foreach (NavBarItemLink navBarItemLink in navBarItemLinkList) { navBarItemLink.Item.Caption = this.text; } }
        }

        public string Hint
        {
            get { return hint; }
            set { hint = value; foreach (NavBarItemLink navBarItemLink in navBarItemLinkList) { navBarItemLink.Item.Hint = this.hint; } }
        }

        public void Add(NavBarItemLink aNavBarItemLink)
        {
            navBarItemLinkList.Add(aNavBarItemLink);
        }

        public void Remove(NavBarItemLink aNavBarItemLink)
        {
            // A removed link keeps whatever values it last received.
            navBarItemLinkList.Remove(aNavBarItemLink);
        }


    }//Closes the class

} //Closes the namespace
