using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraNavBar;

namespace Quarovan.Stability.Forms
{
    /// <summary>
    /// With the help of this class it is possible to use <see cref="Action"/> to control a
    /// <see cref="NavBarItemLink"/>
    /// </summary>
    class ActionList
    {
        public NavBarLinkEventHandler Execute = null;
        private NavBarLinkEventHandler ClickForwarderDelegate = null;
        private List<Action> actions = null;
        private Dictionary<NavBarItemLink, Action> linkItemDictionary = new Dictionary<NavBarItemLink, Action>();

        public ActionList()
        {
            ClickForwarderDelegate += new NavBarLinkEventHandler(ClickForwarder);
            actions = new List<Action>();
        }

        public List<Action> Actions
        {
            get
            {
                return actions;
            }
        }

        /// <summary>
        /// Assigns the action to the item link.
        /// </summary>
        /// <param name="aNavBarItemLink"></param>
        /// <param name="aAction"></param>
        public void SetAction(NavBarItemLink aNavBarItemLink, Action aAction)
        {
            //Is there already an action assigned to the link
            Action previousAction = null;
            // Detaching from the previous action first keeps the handler from being attached twice
            // when a link is reassigned, so one click raises Execute only once.
            if (linkItemDictionary.TryGetValue(aNavBarItemLink, out previousAction))
            {
                previousAction.Remove(aNavBarItemLink);
                aNavBarItemLink.Item.LinkClicked -= ClickForwarderDelegate;
            }

            if (aAction == null)
            {
                // Clearing a link also drops its previous action from Actions, even if other links
                // still use that action.
                if (linkItemDictionary.ContainsKey(aNavBarItemLink) && actions.Contains(linkItemDictionary[aNavBarItemLink]))
                {
                    actions.Remove(linkItemDictionary[aNavBarItemLink]);
                }
                
                //Detach the action from the item link.
                linkItemDictionary.Remove(aNavBarItemLink);
            }
            else
            {
                //Assign the action to the link.
                linkItemDictionary[aNavBarItemLink] = aAction;
                // Add does not copy the action's current state onto the link. The link keeps its
                // own caption, icon and so on until one of the action's properties is set again.
                aAction.Add(aNavBarItemLink);
                // The handler goes on the link's Item, so a click on any link of that Item is
                // forwarded.
                aNavBarItemLink.Item.LinkClicked += ClickForwarderDelegate;
            }

            // Actions holds each action once, however many links share it.
            if (!actions.Contains(aAction) && aAction != null)
            {
                actions.Add(aAction);
            }
        }

        public Action GetAction(NavBarItemLink aNavBarItemLink)
        {
            Action ret = null;
            // Returns null for a link that has no action.
            linkItemDictionary.TryGetValue(aNavBarItemLink, out ret);
            return ret;
        }
        //This one is responding when the link has been clicked on
        private void ClickForwarder(object sender, NavBarLinkEventArgs e)
        {
            // Clicks are dropped while no Execute handler is set.
            if (Execute != null)
            {
                Execute(sender, e);
            }
        }
    }
}
