using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quarovan.Standard.Reflection;

namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// The report of the open project: what the report registered for the target's type (see
    /// <see cref="ReportManager"/>) names, with each reported sub-object through the report of its
    /// own type, shown as titles, headings, label-value lines, pictures and tables.
    /// </summary>
    public class DynamicReportControl : UserControl
    {
        /// <summary>
        /// Report elements stack top to bottom in one column, and the page scrolls.
        /// </summary>
        private readonly FlowLayoutPanel page = new FlowLayoutPanel
                                                    {
                                                        Dock = DockStyle.Fill,
                                                        AutoScroll = true,
                                                        FlowDirection = FlowDirection.TopDown,
                                                        WrapContents = false,
                                                        BackColor = Color.White
                                                    };
        private object target;

        public DynamicReportControl()
        {
            Controls.Add(page);
        }

        public void SetReportManagerTarget(object reportTarget)
        {
            target = reportTarget;
        }

        /// <summary>
        /// Builds the report of the target anew each time it is shown, so it holds the data as they
        /// are then (e.g. the results of a later calculation).
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // The report is rebuilt only when the control becomes visible, not when it is hidden.
            if (Visible)
            {
                UpdateReport();
            }
        }

        /// <summary>
        /// Builds the report of the target anew.
        /// </summary>
        public void UpdateReport()
        {
            // Layout is suspended so the page is laid out once, not once for every element added.
            page.SuspendLayout();
            // Works over a copy, because disposing a child removes it from the collection during
            // the loop.
            foreach (Control control in page.Controls.Cast<Control>().ToArray())
            {
                control.Dispose();
            }
            page.Controls.Clear();
            if (target != null)
            {
                AddReport(target, new List<object>());
            }
            page.ResumeLayout();
        }

        private void AddReport(object data, List<object> reported)
        {
            Report report = ReportManager.GetReport(data.GetType());
            // Types without a report are skipped. An object already reported anywhere in this
            // build is skipped, which stops cycles and repeats.
            if (report == null || reported.Any(r => ReferenceEquals(r, data)))
            {
                return;
            }
            // Marked before its items are reported, so an object that reaches itself is reported
            // once.
            reported.Add(data);
            foreach (ReportItem item in report.Items)
            {
                if (item.ItemType == ReportItemType.Table)
                {
                    AddTable(data, item.Properties);
                    continue;
                }
                // An empty Properties item lists every simple public property. Empty items of
                // other types add nothing.
                IEnumerable<string> properties = item.Properties.Length > 0 || item.ItemType != ReportItemType.Properties
                                                     ? item.Properties
                                                     : data.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                                           .Where(p => p.GetIndexParameters().Length == 0 && IsSimple(p.PropertyType))
                                                           .Select(p => p.Name);
                foreach (string property in properties)
                {
                    object owner;
                    BindPropertyInfo info = GetInfo(data, property, out owner);
                    if (info == null)
                    {
                        continue;
                    }
                    object value = info.GetUserValue(owner);
                    switch (item.ItemType)
                    {
                        // An item without a type reports the value through its own type's report.
                        case null:
                            AddSubReports(value, reported);
                            break;
                        case ReportItemType.Title:
                            AddLabel(BindSupport.FormatValue(value, null), 14, FontStyle.Bold);
                            break;
                        case ReportItemType.Header:
                            AddLabel(BindSupport.FormatValue(value, null), 11, FontStyle.Bold);
                            break;
                        case ReportItemType.Description:
                            AddLabel(BindSupport.FormatValue(value, info.GetFormat(owner)), 9, FontStyle.Regular);
                            break;
                        case ReportItemType.Plot:
                            if (value is Image)
                            {
                                page.Controls.Add(new PictureBox { Image = (Image)value, SizeMode = PictureBoxSizeMode.AutoSize });
                            }
                            break;
                        default:
                            string unit = info.GetUnitString();
                            // E.g. "Height: 3.5 m". The unit "-" is left out.
                            AddLabel(info.GetLabel(owner) + ": " + BindSupport.FormatValue(value, info.GetFormat(owner)) +
                                     (unit.Length > 0 && unit != "-" ? " " + unit : string.Empty), 9, FontStyle.Regular);
                            break;
                    }
                }
            }
        }

        private void AddSubReports(object value, List<object> reported)
        {
            var list = value as IEnumerable;
            // Strings are enumerable but are not reported, and a single object is treated as a
            // one-item list.
            if (value is string || value == null)
            {
                return;
            }
            foreach (object item in list != null ? list.Cast<object>() : new[] { value })
            {
                if (item != null)
                {
                    AddReport(item, reported);
                }
            }
        }

        /// <summary>
        /// A table of the list that the first property names, with the other properties as columns.
        /// </summary>
        private void AddTable(object data, string[] properties)
        {
            object owner;
            // The first name must exist and name the list. The rest name its columns.
            BindPropertyInfo listInfo = GetInfo(data, properties[0], out owner);
            var list = listInfo != null ? listInfo.GetValue(owner) as IEnumerable : null;
            if (list == null)
            {
                return;
            }
            AddLabel(listInfo.GetLabel(owner), 10, FontStyle.Bold);
            var table = new ListView { View = View.Details, Width = 900, HeaderStyle = ColumnHeaderStyle.Nonclickable };
            Type itemType = BindSupport.GetItemType(listInfo.PropertyType);
            // Column names that the item type lacks are dropped.
            List<BindPropertyInfo> columns = properties.Skip(1).Where(p => itemType.GetProperty(p) != null)
                                                       .Select(p => PropertyInfoSupport.GetPropertyInfo(itemType, p)).ToList();
            foreach (BindPropertyInfo column in columns)
            {
                table.Columns.Add(column.GetLabel(null), 90);
            }
            foreach (object item in list.Cast<object>().Where(i => i != null))
            {
                table.Items.Add(new ListViewItem(columns.Select(c => BindSupport.FormatValue(c.GetUserValue(item), c.GetFormat(item))).ToArray()));
            }
            // 24 pixels for the header plus 18 per row, e.g. 5 rows give 114.
            table.Height = 24 + 18 * table.Items.Count;
            page.Controls.Add(table);
        }

        private void AddLabel(string text, float size, FontStyle style)
        {
            page.Controls.Add(new Label { Text = text, AutoSize = true, Font = new Font(Font.FontFamily, size, style) });
        }

        /// <summary>
        /// The property that a dotted name reaches from the data, with the object that holds it;
        /// null when a step is missing.
        /// </summary>
        private static BindPropertyInfo GetInfo(object data, string path, out object owner)
        {
            // For "A.B.C", A and then B are followed from the data, and C is looked up on the
            // result.
            owner = data;
            string[] steps = path.Split('.');
            for (int i = 0; i < steps.Length - 1 && owner != null; i++)
            {
                PropertyInfo step = owner.GetType().GetProperty(steps[i]);
                owner = step != null ? step.GetValue(owner, null) : null;
            }
            // Null when a step gives null or names no property.
            if (owner == null || owner.GetType().GetProperty(steps[steps.Length - 1], BindingFlags.Public | BindingFlags.Instance) == null)
            {
                return null;
            }
            return PropertyInfoSupport.GetPropertyInfo(owner.GetType(), steps[steps.Length - 1]);
        }

        private static bool IsSimple(Type type)
        {
            Type plain = Nullable.GetUnderlyingType(type) ?? type;
            // Includes DateTime but not decimal, so decimal properties are left out of default
            // listings.
            return plain.IsPrimitive || plain.IsEnum || plain == typeof(string) || plain == typeof(DateTime);
        }
    }
}
