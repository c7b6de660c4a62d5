using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraNavBar;
using Quarovan.Standard.Attributes;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Language;
using Quarovan.Standard.Reflection;

namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// The bindings of menu, tool bar and navigator items: an item bound to a method runs it on the
    /// owner's object when clicked, an item bound to a boolean property toggles it, a bar editor
    /// edits its property. Caption, visible and enabled state follow the object (IDescriptive,
    /// IVisibleEnabled, Label attributes) and are refreshed after published data events.
    /// </summary>
    public static partial class BindSupport
    {
        private static readonly List<ItemBinding> itemBindings = new List<ItemBinding>();
        private static bool allDisabled;
        private static bool listening;
        private static bool refreshPending;

        /// <summary>
        /// A control of the user interface thread, through which other threads reach it.
        /// </summary>
        public static Control InvokeControl { get; set; }

        /// <summary>
        /// Whether <see cref="DisableAll"/> made the bound properties and tables read-only.
        /// </summary>
        internal static bool AllDisabled
        {
            get { return allDisabled; }
        }

        /// <summary>
        /// Makes every bound property, and the tables of bound controls, read-only until the main
        /// window closes; commands stay available.
        /// </summary>
        public static void DisableAll()
        {
            allDisabled = true;
            List<Scope> all;
            lock (scopesLock)
            {
                all = scopes.Values.ToList();
            }
            all.ForEach(Show);
            all.SelectMany(s => s.Bindings).ToList().ForEach(b => MakeTablesReadOnly(b.Control));
            RefreshItems();
        }

        private static void MakeTablesReadOnly(Control control)
        {
            var table = control as DataGridView;
            if (table != null)
            {
                table.ReadOnly = true;
            }
            foreach (Control child in control.Controls)
            {
                MakeTablesReadOnly(child);
            }
        }

        /// <summary>
        /// Binds the item to the member of the type: a method is run, a boolean property toggled.
        /// </summary>
        public static void Bind(this Control owner, BarItem item, Type type, string member)
        {
            AddItem(owner, new ItemBinding(owner, type, member) { BarItems = new[] { item } });
        }

        /// <summary>
        /// Binds two items, e.g. a tool bar button and a menu item, to the same member.
        /// </summary>
        public static void Bind2(this Control owner, BarItem item, BarItem otherItem, Type type, string member)
        {
            AddItem(owner, new ItemBinding(owner, type, member) { BarItems = new[] { item, otherItem } });
        }

        public static void Bind<T>(this Control owner, BarItem item, Expression<Action<T>> method)
        {
            Bind(owner, item, typeof(T), ((MethodCallExpression)method.Body).Method.Name);
        }

        public static void Bind<T>(this Control owner, NavBarItem item, Expression<Action<T>> method)
        {
            AddItem(owner, new ItemBinding(owner, typeof(T), ((MethodCallExpression)method.Body).Method.Name) { NavItem = item });
        }

        /// <summary>
        /// Binds the static item to the property's label and the bar editor to its value.
        /// </summary>
        public static void BindTextAndValue(this Control owner, BarStaticItem label, BarEditItem editor, Type type, string property)
        {
            AddItem(owner, new ItemBinding(owner, type, property) { Label = label, Editor = editor });
        }

        internal static void Bind(this Control owner, BarEditItem editor, Type type, string property)
        {
            AddItem(owner, new ItemBinding(owner, type, property) { Editor = editor });
        }

        private static void AddItem(Control owner, ItemBinding binding)
        {
            if (!listening)
            {
                listening = true;
                DataEventPublisher.OnAfterChange += (s, e) => RequestRefresh();
                DataEventPublisher.OnChanged += (s, e) => RequestRefresh();
                DataEventPublisher.OnDataListModified += (s, e) => RequestRefresh();
                DataEventPublisher.OnSelectionChanged += (s, e) => RequestRefresh();
                DataEventPublisher.OnLoaded += (s, e) => RequestRefresh();
            }
            GetScope(owner);
            lock (itemBindings)
            {
                itemBindings.Add(binding);
            }
            binding.Subscribe();
            binding.Show();
        }

        /// <summary>
        /// Forgets the item bindings and the read-only state of a main window that closes.
        /// </summary>
        internal static void EndSession()
        {
            lock (itemBindings)
            {
                itemBindings.Clear();
            }
            allDisabled = false;
            refreshPending = false;
        }

        /// <summary>
        /// Data events come in bursts, between which the objects may not be whole yet (a result is
        /// set before the sliding data that goes with it); once the window runs, the items are
        /// therefore shown again after the burst, when the user interface thread is free.
        /// </summary>
        private static void RequestRefresh()
        {
            if (InvokeControl == null || !InvokeControl.IsHandleCreated)
            {
                RefreshItems();
            }
            else if (!refreshPending)
            {
                refreshPending = true;
                InvokeControl.BeginInvoke((Action)(() =>
                {
                    refreshPending = false;
                    RefreshItems();
                }));
            }
        }

        /// <summary>
        /// Shows the state of all bound items again, on the user interface thread.
        /// </summary>
        internal static void RefreshItems()
        {
            if (InvokeControl != null && InvokeControl.InvokeRequired)
            {
                if (InvokeControl.IsHandleCreated)
                {
                    InvokeControl.BeginInvoke((Action)RefreshItems);
                }
                return;
            }
            ItemBinding[] all;
            lock (itemBindings)
            {
                all = itemBindings.ToArray();
            }
            foreach (ItemBinding binding in all)
            {
                binding.Show();
            }
        }

        private class ItemBinding
        {
            private readonly Control owner;
            private readonly Type type;
            private readonly string member;
            private readonly MethodInfo method;
            private readonly BindPropertyInfo property;
            private readonly List<BarItem> captionless = new List<BarItem>();
            private bool showing;

            public ItemBinding(Control owner, Type type, string member)
            {
                this.owner = owner;
                this.type = type;
                this.member = member;
                method = type.GetMethod(member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
                if (method == null)
                {
                    property = PropertyInfoSupport.GetPropertyInfo(type, member);
                }
            }

            public BarItem[] BarItems { get; set; }

            public NavBarItem NavItem { get; set; }

            public BarStaticItem Label { get; set; }

            public BarEditItem Editor { get; set; }

            public void Subscribe()
            {
                foreach (BarItem item in BarItems ?? new BarItem[0])
                {
                    if (string.IsNullOrEmpty(item.Caption))
                    {
                        captionless.Add(item);
                    }
                    item.ItemClick += (s, e) => Run();
                }
                if (NavItem != null)
                {
                    NavItem.LinkClicked += (s, e) => Run();
                }
                if (Editor != null)
                {
                    Editor.EditValueChanged += (s, e) => Write(Editor.EditValue);
                }
            }

            public void Show()
            {
                object data = GetScope(owner).DataObject;
                bool hasData = type.IsInstanceOfType(data);
                object source = hasData ? data : null;
                var visibleEnabled = source as IVisibleEnabled;
                bool visible = !hasData || (property != null ? property.IsVisible(source) : visibleEnabled == null || visibleEnabled.IsVisible(member));
                bool enabled = hasData && (property != null ? !allDisabled && property.IsEnabled(source) : visibleEnabled == null || visibleEnabled.IsEnabled(member));
                string caption = GetCaption(source);
                showing = true;
                try
                {
                    foreach (BarItem item in BarItems ?? new BarItem[0])
                    {
                        ShowBarItem(item, source, caption, visible, enabled);
                    }
                    if (NavItem != null)
                    {
                        NavItem.Caption = caption;
                        NavItem.Enabled = enabled;
                        NavItem.Links.ForEach(l => l.Visible = visible);
                    }
                    if (Label != null)
                    {
                        Label.Caption = caption;
                        SetVisible(Label, visible);
                    }
                    if (Editor != null)
                    {
                        ShowEditor(source, visible, enabled);
                    }
                }
                finally
                {
                    showing = false;
                }
            }

            private void ShowBarItem(BarItem item, object source, string caption, bool visible, bool enabled)
            {
                // A caption given by the object, or a label for an item that had no caption; a
                // fixed caption (e.g. of a tool bar button) stays.
                var descriptive = source as IDescriptive;
                if (captionless.Contains(item) || (descriptive != null && descriptive.GetName(member) != null))
                {
                    item.Caption = caption;
                }
                if (string.IsNullOrEmpty(item.Hint))
                {
                    item.Hint = caption;
                }
                item.Enabled = enabled;
                SetVisible(item, visible);
                var button = item as BarButtonItem;
                if (button != null && property != null && property.PropertyType == typeof(bool))
                {
                    button.Down = source != null && visible && (bool)property.GetValue(source);
                }
            }

            private void ShowEditor(object source, bool visible, bool enabled)
            {
                // A hidden property is not read: its getter may need data that is not there.
                source = visible ? source : null;
                var comboBox = Editor.Edit as DevExpress.XtraEditors.Repository.RepositoryItemComboBox;
                ICollection domain = source != null ? property.GetDomain(source) : null;
                if (comboBox != null)
                {
                    object[] items = domain != null ? domain.Cast<object>().ToArray() : new object[0];
                    if (!comboBox.Items.SequenceEqual(items))
                    {
                        comboBox.Items.Clear();
                        comboBox.Items.AddRange(items);
                    }
                }
                Editor.EditValue = source != null ? property.GetUserValue(source) : null;
                Editor.Enabled = enabled;
                SetVisible(Editor, visible);
            }

            private static void SetVisible(BarItem item, bool visible)
            {
                foreach (BarItemLink link in item.Links.Where(l => l.Visible != visible))
                {
                    link.Visible = visible;
                }
            }

            private string GetCaption(object source)
            {
                if (property != null)
                {
                    return property.GetLabel(source);
                }
                var descriptive = source as IDescriptive;
                string key = descriptive != null ? descriptive.GetName(member) : null;
                if (key == null)
                {
                    var label = (LabelAttribute)Attribute.GetCustomAttribute(method, typeof(LabelAttribute));
                    var translation = (TranslationAttribute)Attribute.GetCustomAttribute(method, typeof(TranslationAttribute));
                    key = label != null ? label.Label : translation != null ? translation.Key : member;
                }
                return LocalizationManager.GetTranslatedText(type, key);
            }

            /// <summary>
            /// Runs the method on the owner's object, or toggles the boolean property, when the item
            /// is enabled for it.
            /// </summary>
            private void Run()
            {
                object data = GetScope(owner).DataObject;
                var visibleEnabled = data as IVisibleEnabled;
                if (!type.IsInstanceOfType(data) || (visibleEnabled != null && !visibleEnabled.IsEnabled(member)))
                {
                    return;
                }
                if (method != null)
                {
                    method.Invoke(data, null);
                }
                else if (property.PropertyType == typeof(bool) && !allDisabled)
                {
                    property.SetUserValue(data, !(bool)property.GetValue(data));
                }
                RefreshItems();
            }

            private void Write(object value)
            {
                object data = GetScope(owner).DataObject;
                if (showing || !type.IsInstanceOfType(data) || allDisabled || !property.IsEnabled(data))
                {
                    return;
                }
                UndoRedoManager.Instance.BeginAction();
                try
                {
                    property.SetUserValue(data, value);
                }
                finally
                {
                    UndoRedoManager.Instance.EndAction();
                }
            }
        }
    }
}
