using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.EventPublisher.Enum;

namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// The property panels of the main window: shows, as tabs, the property controls registered for
    /// the type of the selected object, in the order registered; an object of a type without any
    /// gets a panel generated from its properties.
    /// </summary>
    public class DynamicPropertyControl : UserControl
    {
        private readonly List<Registration> registrations = new List<Registration>();
        private readonly Dictionary<Type, PropertyControl> generated = new Dictionary<Type, PropertyControl>();
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        private readonly List<Registration> shown = new List<Registration>();
        private object selected;

        public DynamicPropertyControl()
        {
            Controls.Add(tabs);
            DataEventPublisher.OnSelectionChanged += OnSelectionChanged;
        }

        /// <summary>
        /// Adds a tab per control for objects of the type (or a derived type).
        /// </summary>
        public void BuildPropertyControlTabsForType(Type type, params IPropertyControl[] controls)
        {
            foreach (IPropertyControl control in controls)
            {
                registrations.Add(new Registration(type, control, o => o));
            }
        }

        /// <summary>
        /// Adds one tab with the control for objects of each of the types.
        /// </summary>
        public void BuildPropertyControlTabForTypes(IPropertyControl control, params Type[] types)
        {
            foreach (Type type in types)
            {
                registrations.Add(new Registration(type, control, o => o));
            }
        }

        /// <summary>
        /// Adds a tab for objects of type T that edits the selected property of the object.
        /// </summary>
        public void BuildPropertyControlTabsForProperty<T>(Expression<Func<T, object>> property, IPropertyControl control)
        {
            Func<T, object> getter = property.Compile();
            registrations.Add(new Registration(typeof(T), control, o => getter((T)o)));
        }

        /// <summary>
        /// Shows the tabs of the object: each control registered for its type gets the object (or
        /// the selected property of it) and is shown when it reports itself visible. With an update
        /// of the object already shown, the controls only show it again.
        /// </summary>
        internal void ShowObject(object selection, PropertyEditorReactionType reaction)
        {
            if (selection != null && ReferenceEquals(selection, selected) && reaction == PropertyEditorReactionType.Update)
            {
                shown.ForEach(r => r.Control.SelectedObject = r.Select(selection));
                return;
            }
            selected = selection;
            shown.Clear();
            if (tabs.Contains(ActiveControl))
            {
                // The focus leaves the pages before they go: Mono's tab control fails when a
                // removed page hands the focus on.
                ActiveControl = tabs;
            }
            tabs.TabPages.Clear();
            if (selection == null)
            {
                return;
            }
            List<Registration> matching = registrations.Where(r => r.Type.IsInstanceOfType(selection)).ToList();
            if (matching.Count == 0)
            {
                matching.Add(new Registration(selection.GetType(), GetGenerated(selection.GetType()), o => o));
            }
            foreach (Registration registration in matching.Where(r => shown.All(s => s.Control != r.Control)))
            {
                shown.Add(registration);
                registration.Control.SelectedObject = registration.Select(selection);
                if (registration.Control.IsVisible)
                {
                    var page = new TabPage(registration.Control.Name);
                    var control = (Control)registration.Control;
                    control.Dock = DockStyle.Fill;
                    page.Controls.Add(control);
                    tabs.TabPages.Add(page);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            DataEventPublisher.OnSelectionChanged -= OnSelectionChanged;
            base.Dispose(disposing);
        }

        private PropertyControl GetGenerated(Type type)
        {
            PropertyControl control;
            if (!generated.TryGetValue(type, out control))
            {
                control = new PropertyControl(type);
                generated.Add(type, control);
            }
            return control;
        }

        private void OnSelectionChanged(object sender, PublishEventArgs e)
        {
            PropertyEditorReactionType reaction = e.Objects.OfType<PropertyEditorReactionType>().DefaultIfEmpty(PropertyEditorReactionType.RebuildPropertyList).First();
            if (!InvokeRequired)
            {
                ShowObject(sender, reaction);
            }
            else if (IsHandleCreated)
            {
                BeginInvoke((Action)(() => ShowObject(sender, reaction)));
            }
        }

        private class Registration
        {
            public Registration(Type type, IPropertyControl control, Func<object, object> select)
            {
                Type = type;
                Control = control;
                Select = select;
            }

            public Type Type { get; private set; }

            public IPropertyControl Control { get; private set; }

            public Func<object, object> Select { get; private set; }
        }
    }
}
