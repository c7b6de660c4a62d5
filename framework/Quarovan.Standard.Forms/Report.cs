using System;
using System.Collections.Generic;

namespace Quarovan.Standard.Forms
{
    /// <summary>
    /// How a report shows properties of an object.
    /// </summary>
    public enum ReportItemType
    {
        /// <summary>
        /// The description (value text) of each property.
        /// </summary>
        Description,

        /// <summary>
        /// A label-value table of the properties.
        /// </summary>
        Properties,

        /// <summary>
        /// A table of the items of a list property, one row per item, with the named columns.
        /// </summary>
        Table,

        /// <summary>
        /// The value of each property as the title of the report.
        /// </summary>
        Title,

        /// <summary>
        /// The value of each property as a heading.
        /// </summary>
        Header,

        /// <summary>
        /// A line with the label and value of each property.
        /// </summary>
        Text,

        /// <summary>
        /// The picture that each property gives.
        /// </summary>
        Plot
    }

    /// <summary>
    /// Which data of one type appears in printed output, in the order added.
    /// </summary>
    public class Report
    {
        private readonly List<ReportItem> items = new List<ReportItem>();

        public IList<ReportItem> Items
        {
            get { return items; }
        }

        /// <summary>
        /// Adds an item for the properties of the type; dotted names reach nested objects. For a
        /// table, the first name is the list property and the others are its columns.
        /// </summary>
        public void Add(ReportItemType itemType, Type type, params string[] properties)
        {
            items.Add(new ReportItem(itemType, type, properties));
        }

        /// <summary>
        /// Adds the named sub-objects of the type, each reported through the report registered for
        /// its own type.
        /// </summary>
        public void AddProperties(Type type, params string[] properties)
        {
            foreach (string property in properties)
            {
                items.Add(new ReportItem(null, type, new[] { property }));
            }
        }
    }

    /// <summary>
    /// One entry of a report: the properties of a type and how they are shown; no item type means
    /// the sub-object is reported through its own type's report.
    /// </summary>
    public class ReportItem
    {
        public ReportItem(ReportItemType? itemType, Type type, string[] properties)
        {
            ItemType = itemType;
            Type = type;
            Properties = properties;
        }

        public ReportItemType? ItemType { get; private set; }

        public Type Type { get; private set; }

        public string[] Properties { get; private set; }
    }

    /// <summary>
    /// The reports of the program, one per reported type.
    /// </summary>
    public static class ReportManager
    {
        private static readonly Dictionary<Type, Report> reports = new Dictionary<Type, Report>();

        /// <summary>
        /// Registers the report of the type, replacing an earlier one.
        /// </summary>
        public static void Register(Type type, Report report)
        {
            reports[type] = report;
        }

        /// <summary>
        /// The report registered for the type or its nearest base type; null when none is.
        /// </summary>
        public static Report GetReport(Type type)
        {
            for (Type current = type; current != null; current = current.BaseType)
            {
                Report report;
                if (reports.TryGetValue(current, out report))
                {
                    return report;
                }
            }
            return null;
        }
    }
}
