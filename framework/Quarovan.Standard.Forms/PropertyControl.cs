using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraEditors;
using Quarovan.Standard.Forms.DExpress;

namespace Quarovan.Standard.Forms
{
    /// <summary>
    /// A property panel generated from the public properties of a type: one group per category,
    /// in each a row with the label and an editor per property of a simple type (a check box for a
    /// flag, a combo box for a choice, a spin edit for a number, a text edit for text) or of an
    /// object that an <see cref="IDomain"/> type offers a choice of (a stored one, not a link that is
    /// not serialized), bound through <see cref="BindSupport"/>.
    /// </summary>
    public class PropertyControl : UserControl, IPropertyControl
    {
        private const int RowHeight = 26;
        private object selectedObject;

        public PropertyControl(Type type)
        {
            AutoScroll = true;
            Name = type.Name;
            foreach (IGrouping<string, PropertyInfo> category in type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                                                     .Where(IsEditable)
                                                                     .GroupBy(GetCategory))
            {
                var group = new GroupControl { Text = category.Key, Dock = DockStyle.Top };
                foreach (PropertyInfo property in category)
                {
                    var row = new LabelEditControl(CreateEditor(property.PropertyType));
                    group.Controls.Add(row);
                    row.BringToFront();
                    this.BindTextValueAndUnit(row.Label, row.Editor, type, property.Name);
                }
                Controls.Add(group);
                group.BringToFront();
                group.AdjustSizeToContents();
            }
        }

        public object SelectedObject
        {
            get { return selectedObject; }
            set
            {
                selectedObject = value;
                this.Assign(value);
            }
        }

        public bool IsVisible
        {
            get { return selectedObject != null; }
        }

        private static bool IsEditable(PropertyInfo property)
        {
            Type type = property.PropertyType;
            var browsable = (BrowsableAttribute)Attribute.GetCustomAttribute(property, typeof(BrowsableAttribute));
            return property.GetIndexParameters().Length == 0 && (browsable == null || browsable.Browsable) &&
                   (type == typeof(bool) || type.IsEnum || type == typeof(double) || type == typeof(int) || type == typeof(string) ||
                    (type.IsClass && property.GetSetMethod() != null && typeof(IDomain).IsAssignableFrom(property.DeclaringType) &&
                     !Attribute.IsDefined(property, typeof(XmlIgnoreAttribute))));
        }

        private static string GetCategory(PropertyInfo property)
        {
            var category = (CategoryAttribute)Attribute.GetCustomAttribute(property, typeof(CategoryAttribute));
            return category != null ? category.Category : "General";
        }

        private static Control CreateEditor(Type type)
        {
            if (type == typeof(bool))
            {
                return new CheckEdit();
            }
            if (type == typeof(string))
            {
                return new TextEdit();
            }
            if (type.IsEnum || type.IsClass)
            {
                return new ComboBoxEdit();
            }
            var spin = new SpinEdit();
            spin.Properties.IsFloatValue = type == typeof(double);
            return spin;
        }

        /// <summary>
        /// One row of the panel: the label on the left, the editor filling the right half.
        /// </summary>
        private class LabelEditControl : UserControl, ILabelEditControl
        {
            public LabelEditControl(Control editor)
            {
                Editor = editor;
                Dock = DockStyle.Top;
                Height = RowHeight;
                Label = new LabelControl { Location = new System.Drawing.Point(8, 5) };
                Controls.Add(Editor);
                Controls.Add(Label);
            }

            /// <summary>
            /// The editor keeps to the right half of the row's width as the row is docked and resized.
            /// </summary>
            protected override void OnResize(EventArgs e)
            {
                base.OnResize(e);
                Editor.SetBounds(Width / 2, 2, Width / 2 - 8, Editor.Height);
            }

            public LabelControl Label { get; private set; }

            public Control Editor { get; private set; }
        }
    }
}
