using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Reflection;

namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// Two-way binding of controls to the properties of a data object. Bindings are made against a
    /// type within an owner control (their scope); <see cref="Assign"/> hands the scope its object.
    /// Each editor then shows its property, with label, unit, format, domain and enabled and
    /// visible state, and writes the user's edits back as one undoable action. Bound controls are
    /// refreshed when the publisher reports that the object, or a list or object they show,
    /// changed.
    /// </summary>
    public static partial class BindSupport
    {
        private static readonly object scopesLock = new object();
        private static readonly Dictionary<Control, Scope> scopes = new Dictionary<Control, Scope>();
        private static readonly Dictionary<Control, Binding> editors = new Dictionary<Control, Binding>();

        static BindSupport()
        {
            DataEventPublisher.OnAfterChange += (sender, e) => Refresh(sender);
            DataEventPublisher.OnChanged += (sender, e) => Refresh(sender);
            DataEventPublisher.OnDataListModified += (sender, e) => Refresh(sender);
        }

        /// <summary>
        /// Binds the control to the property: an editor to its value, a group or panel to the
        /// property's enabled and visible state. For a table or chart the members name the columns
        /// (for a chart: the argument and the value) of the list items.
        /// </summary>
        public static void Bind(this Control owner, Control control, Type type, string property, params string[] members)
        {
            BindingType bindingType = control is GroupBox || control is Panel ? BindingType.RadioGroup : BindingType.CheckBox;
            Add(owner, new Binding(control, null, type, property, bindingType) { Members = members });
        }

        public static void Bind(this Control owner, Control control, Type type, string property, BindingType bindingType)
        {
            Add(owner, new Binding(control, null, type, property, bindingType));
        }

        /// <summary>
        /// Binds a check box as a radio button: it is checked while the property equals the value,
        /// and checking it sets the property to the value.
        /// </summary>
        public static void Bind(this Control owner, Control control, Type type, string property, object value)
        {
            Add(owner, new Binding(control, null, type, property, BindingType.CheckBox) { HasValue = true, Value = value });
        }

        public static void Bind<T>(this Control owner, Control control, Expression<Func<T, object>> property, BindingType bindingType)
        {
            Bind(owner, control, typeof(T), PropertyName.Of(property), bindingType);
        }

        public static void Bind<T>(this Control owner, Control control, Expression<Func<T, object>> property, object value)
        {
            Bind(owner, control, typeof(T), PropertyName.Of(property), value);
        }

        public static void Bind<T>(this Control owner, Control control, Expression<Func<T, object>> property, params string[] members)
        {
            Bind(owner, control, typeof(T), PropertyName.Of(property), members);
        }

        /// <summary>
        /// Binds the label to the property's label and the editor to its value.
        /// </summary>
        public static void BindTextAndValue(this Control owner, Control label, Control editor, Type type, string property)
        {
            Add(owner, new Binding(editor, label, type, property, BindingType.CheckBox));
        }

        public static void BindTextAndValue<T>(this Control owner, Control label, Control editor, Expression<Func<T, object>> property)
        {
            BindTextAndValue(owner, label, editor, typeof(T), PropertyName.Of(property));
        }

        /// <summary>
        /// Binds the label to the property's label followed by its unit, e.g. "X start [m]", and
        /// the editor to its value.
        /// </summary>
        public static void BindTextValueAndUnit(this Control owner, Control label, Control editor, Type type, string property)
        {
            Add(owner, new Binding(editor, label, type, property, BindingType.CheckBox) { ShowUnit = true });
        }

        /// <summary>
        /// Binds a control that is its own label, such as a check box with a caption.
        /// </summary>
        public static void BindTextValueAndUnit(this Control owner, Control editor, Type type, string property)
        {
            BindTextValueAndUnit(owner, editor, editor, type, property);
        }

        public static void BindTextValueAndUnit<T>(this Control owner, Control label, Control editor, Expression<Func<T, object>> property)
        {
            BindTextValueAndUnit(owner, label, editor, typeof(T), PropertyName.Of(property));
        }

        /// <summary>
        /// Makes the object the data of the owner's bindings and shows it; bindings made against
        /// another type (or a null object) show no value.
        /// </summary>
        public static void Assign(this Control owner, object dataObject)
        {
            Scope scope = GetScope(owner);
            scope.DataObject = dataObject;
            Show(scope);
        }

        /// <summary>
        /// The value as text, doubles in the format (three decimals when none is given).
        /// </summary>
        internal static string FormatValue(object value, string format)
        {
            if (value == null)
            {
                return string.Empty;
            }
            if (value is double)
            {
                return ((double)value).ToString(format ?? "F3", CultureInfo.CurrentCulture);
            }
            var formattable = value as IFormattable;
            return formattable != null && format != null ? formattable.ToString(format, CultureInfo.CurrentCulture) : value.ToString();
        }

        /// <summary>
        /// The item type of a list type, or object when it cannot be told.
        /// </summary>
        internal static Type GetItemType(Type listType)
        {
            if (listType.IsArray)
            {
                return listType.GetElementType();
            }
            Type enumerable = listType.IsGenericType && listType.GetGenericTypeDefinition() == typeof(IEnumerable<>)
                                  ? listType
                                  : listType.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return enumerable != null ? enumerable.GetGenericArguments()[0] : typeof(object);
        }

        private static Scope GetScope(Control owner)
        {
            lock (scopesLock)
            {
                Scope scope;
                if (!scopes.TryGetValue(owner, out scope))
                {
                    scope = new Scope(owner);
                    scopes.Add(owner, scope);
                    owner.Disposed += (s, e) =>
                    {
                        lock (scopesLock)
                        {
                            scopes.Remove(owner);
                        }
                    };
                }
                return scope;
            }
        }

        private static void Add(Control owner, Binding binding)
        {
            Scope scope = GetScope(owner);
            scope.Bindings.RemoveAll(b => b.Control == binding.Control);
            scope.Bindings.Add(binding);
            binding.Scope = scope;
            // A disposed control, e.g. of a closed window, is no longer shown.
            binding.Control.Disposed += (s, e) => scope.Bindings.Remove(binding);
            if ((binding.Type & BindingType.CheckBox) != 0)
            {
                if (!editors.ContainsKey(binding.Control))
                {
                    Subscribe(binding.Control);
                }
                editors[binding.Control] = binding;
            }
            Show(scope, binding);
        }

        private static void Subscribe(Control control)
        {
            control.Disposed += (s, e) => editors.Remove(control);
            if (control is CheckBox)
            {
                ((CheckBox)control).CheckedChanged += (s, e) => Write(control);
            }
            else if (control is SpinEdit)
            {
                ((SpinEdit)control).EditValueChanged += (s, e) => Write(control);
            }
            else if (control is ComboBoxEdit)
            {
                ((ComboBoxEdit)control).EditValueChanged += (s, e) => Write(control);
            }
            else if (control is TextEdit)
            {
                control.Validated += (s, e) => Write(control);
            }
        }

        /// <summary>
        /// Writes the user's edit of the editor to the data object of its scope. Input that does not
        /// convert to the property type is rejected and the value is shown again.
        /// </summary>
        private static void Write(Control control)
        {
            Binding binding;
            if (!editors.TryGetValue(control, out binding) || binding.Scope.Showing)
            {
                return;
            }
            object data = binding.Scope.DataObject;
            if (!binding.Info.Type.IsInstanceOfType(data) || !binding.Info.IsEnabled(data))
            {
                return;
            }
            object value;
            var check = control as CheckBox;
            if (check != null)
            {
                value = !binding.HasValue ? check.Checked : check.Checked ? binding.Value : binding.Info.GetValue(data);
            }
            else if (control is SpinEdit)
            {
                value = (double)((SpinEdit)control).Value;
            }
            else if (control is ComboBoxEdit)
            {
                value = ((ComboBoxEdit)control).EditValue;
            }
            else
            {
                value = ((TextEdit)control).EditValue;
            }
            UndoRedoManager.Instance.BeginAction();
            try
            {
                binding.Info.SetUserValue(data, value);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is NotSupportedException ||
                                      e is InvalidCastException || e is OverflowException)
            {
            }
            finally
            {
                UndoRedoManager.Instance.EndAction();
            }
            Show(binding.Scope);
        }

        private static void Refresh(object sender)
        {
            if (sender == null)
            {
                return;
            }
            List<Scope> affected;
            lock (scopesLock)
            {
                affected = scopes.Values.Where(s => ReferenceEquals(s.DataObject, sender) || s.Bindings.Any(b => b.IsShowing(sender))).ToList();
            }
            foreach (Scope scope in affected)
            {
                if (!scope.Owner.InvokeRequired)
                {
                    Show(scope);
                }
                else if (scope.Owner.IsHandleCreated)
                {
                    Scope current = scope;
                    scope.Owner.BeginInvoke((Action)(() => Show(current)));
                }
            }
        }

        private static void Show(Scope scope)
        {
            foreach (Binding binding in scope.Bindings.ToList())
            {
                Show(scope, binding);
            }
        }

        private static void Show(Scope scope, Binding binding)
        {
            bool wasShowing = scope.Showing;
            scope.Showing = true;
            try
            {
                binding.Show(scope.DataObject);
            }
            finally
            {
                scope.Showing = wasShowing;
            }
        }

        private class Scope
        {
            public Scope(Control owner)
            {
                Owner = owner;
                Bindings = new List<Binding>();
            }

            public Control Owner { get; private set; }

            public List<Binding> Bindings { get; private set; }

            public object DataObject { get; set; }

            /// <summary>
            /// True while the scope fills its controls, so their change events are not written back.
            /// </summary>
            public bool Showing { get; set; }
        }

        private class Binding
        {
            private object shown;

            public Binding(Control control, Control label, Type type, string property, BindingType bindingType)
            {
                Control = control;
                Label = label;
                Info = PropertyInfoSupport.GetPropertyInfo(type, property);
                Type = bindingType;
                Members = new string[0];
            }

            public Control Control { get; private set; }

            public Control Label { get; private set; }

            public BindPropertyInfo Info { get; private set; }

            public BindingType Type { get; private set; }

            public Scope Scope { get; set; }

            public string[] Members { get; set; }

            public bool ShowUnit { get; set; }

            /// <summary>
            /// Whether the binding is a radio button for <see cref="Value"/>.
            /// </summary>
            public bool HasValue { get; set; }

            public object Value { get; set; }

            /// <summary>
            /// Whether the binding shows the object, or a list that holds it.
            /// </summary>
            public bool IsShowing(object item)
            {
                var list = shown as IList;
                return ReferenceEquals(shown, item) || (list != null && list.Contains(item));
            }

            public void Show(object data)
            {
                bool hasData = Info.Type.IsInstanceOfType(data);
                object source = hasData ? data : null;
                if (Label != null)
                {
                    string unit = ShowUnit ? Info.GetUnitString() : string.Empty;
                    Label.Text = Info.GetLabel(source) + (unit.Length > 0 ? " [" + unit + "]" : string.Empty);
                }
                if ((Type & BindingType.Text) != 0)
                {
                    Control.Text = Info.GetLabel(source);
                }
                bool isValue = (Type & BindingType.CheckBox) != 0;
                if ((Type & BindingType.Visibility) != 0 || isValue)
                {
                    bool visible = !hasData || Info.IsVisible(source);
                    Control.Visible = visible;
                    if (Label != null)
                    {
                        Label.Visible = visible;
                    }
                }
                if ((Type & BindingType.Enabled) != 0 || (isValue && IsEditor(Control)))
                {
                    Control.Enabled = hasData && !allDisabled && Info.IsEnabled(source);
                }
                object value = hasData ? Info.GetUserValue(source) : null;
                shown = value;
                if ((Type & BindingType.DataSource) != 0)
                {
                    Assign(Control, value);
                }
                if ((Type & BindingType.SelectedObject) != 0)
                {
                    ((IPropertyControl)Control).SelectedObject = value;
                }
                if ((Type & (BindingType.Update | BindingType.ParentUpdate)) != 0)
                {
                    Control.Refresh();
                }
                if (isValue)
                {
                    ShowValue(value, source, hasData);
                }
            }

            private static bool IsEditor(Control control)
            {
                return control is CheckBox || control is SpinEdit || control is ComboBoxEdit || control is TextEdit;
            }

            private void ShowValue(object value, object source, bool hasData)
            {
                string format = Info.GetFormat(source);
                var check = Control as CheckBox;
                var spin = Control as SpinEdit;
                var combo = Control as ComboBoxEdit;
                var text = Control as TextEdit;
                var grid = Control as GridViewControl;
                var chart = Control as ChartControl;
                if (check != null)
                {
                    check.Checked = HasValue ? hasData && Equals(value, Value) : value is bool && (bool)value;
                }
                else if (spin != null)
                {
                    ShowNumber(spin, value, format);
                }
                else if (combo != null)
                {
                    ICollection domain = Info.GetDomain(source);
                    if (domain != null && !combo.Properties.Items.SequenceEqual(domain.Cast<object>()))
                    {
                        combo.Properties.Items.Clear();
                        combo.Properties.Items.AddRange(domain.Cast<object>().ToArray());
                    }
                    combo.EditValue = value;
                }
                else if (text != null)
                {
                    text.EditValue = value is double ? FormatValue(value, format) : value;
                }
                else if (grid != null)
                {
                    grid.SetDataSource(value as IList, GetItemType(Info.PropertyType), Members);
                }
                else if (chart != null)
                {
                    ShowSeries(chart, value as IList);
                }
                else if (Control is ListViewControl)
                {
                    ((ListViewControl)Control).SetItems(value as IList, Members.FirstOrDefault());
                }
                else
                {
                    Control.Text = FormatValue(value, format);
                }
            }

            private static void ShowNumber(SpinEdit spin, object value, string format)
            {
                if (format != null && spin.Properties.EditFormat.FormatString != format)
                {
                    spin.Properties.EditFormat.FormatString = format;
                }
                double number = value == null ? double.NaN : Convert.ToDouble(value, CultureInfo.InvariantCulture);
                if (double.IsNaN(number) || double.IsInfinity(number))
                {
                    spin.Value = 0;
                    spin.Text = string.Empty;
                    return;
                }
                spin.Value = (decimal)Math.Max((double)decimal.MinValue / 2, Math.Min((double)decimal.MaxValue / 2, number));
            }

            private void ShowSeries(ChartControl chart, IList list)
            {
                chart.Series.Clear();
                if (list == null || Members.Length < 2)
                {
                    return;
                }
                Type itemType = GetItemType(Info.PropertyType);
                BindPropertyInfo argument = PropertyInfoSupport.GetPropertyInfo(itemType, Members[0]);
                BindPropertyInfo ordinate = PropertyInfoSupport.GetPropertyInfo(itemType, Members[1]);
                var series = new Series(Info.GetLabel(null), ViewType.Line);
                foreach (object item in list)
                {
                    series.Points.Add(new SeriesPoint(argument.GetUserValue(item), Convert.ToDouble(ordinate.GetUserValue(item))));
                }
                chart.Series.Add(series);
            }
        }
    }
}
