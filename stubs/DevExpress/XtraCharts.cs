// Stands in for the DevExpress.XtraCharts types: a chart control that draws its pie and line series itself with GDI+.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    /// <summary>
    /// The kind of series a new series shows.
    /// </summary>
    public enum ViewType
    {
        Line,
        Pie
    }

    /// <summary>
    /// How arguments or values are placed: as numbers, or as categories in the order given.
    /// </summary>
    public enum ScaleType
    {
        Auto,
        Qualitative,
        Numerical
    }

    /// <summary>
    /// What a point label shows.
    /// </summary>
    public enum PointView
    {
        Values,
        Argument,
        ArgumentAndValues
    }

    /// <summary>
    /// Where pie labels stand: next to their slice, or in a column left and right of the pie.
    /// </summary>
    public enum PieSeriesLabelPosition
    {
        Outside,
        TwoColumns
    }

    /// <summary>
    /// How a label value is written.
    /// </summary>
    public enum NumericFormat
    {
        General,
        Percent
    }

    /// <summary>
    /// Horizontal place of the legend.
    /// </summary>
    public enum LegendAlignmentHorizontal
    {
        Left,
        Center,
        Right
    }

    /// <summary>
    /// Vertical place of the legend; BottomOutside puts it below the diagram instead of over it.
    /// </summary>
    public enum LegendAlignmentVertical
    {
        Top,
        Bottom,
        BottomOutside
    }

    /// <summary>
    /// Whether legend items follow each other in a row or in a column.
    /// </summary>
    public enum LegendDirection
    {
        TopToBottom,
        LeftToRight
    }

    /// <summary>
    /// A part of a chart; EndInit redraws the chart it belongs to.
    /// </summary>
    public abstract class ChartElement : ISupportInitialize
    {
        internal ChartElement Parent { get; set; }

        internal virtual ChartControl Chart
        {
            get { return Parent?.Chart; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Chart?.Invalidate();
        }
    }

    /// <summary>
    /// The area series are drawn in.
    /// </summary>
    public abstract class Diagram : ChartElement
    {
        internal ChartControl Owner { get; set; }

        internal override ChartControl Chart
        {
            get { return Owner; }
        }
    }

    /// <summary>
    /// A diagram that puts pies side by side.
    /// </summary>
    public class SimpleDiagram : Diagram
    {
        /// <summary>
        /// Draws every pie with the radius of the smallest one.
        /// </summary>
        public bool EqualPieSize { get; set; } = true;
    }

    /// <summary>
    /// Grid lines at the tick marks of an axis.
    /// </summary>
    public class AxisGridLines
    {
        public bool Visible { get; set; }
    }

    /// <summary>
    /// The range of an axis; side margins add a twentieth of the data range at each end.
    /// </summary>
    public class AxisRange
    {
        private AxisRange scrollingRange;

        public bool SideMarginsEnabled { get; set; }

        /// <summary>
        /// The range the user can scroll through; this chart does not scroll, so it only keeps the settings.
        /// </summary>
        public AxisRange ScrollingRange
        {
            get { return scrollingRange ?? (scrollingRange = new AxisRange()); }
        }
    }

    /// <summary>
    /// An axis of an XY diagram.
    /// </summary>
    public class Axis
    {
        internal Axis(bool gridLines)
        {
            GridLines.Visible = gridLines;
        }

        public AxisGridLines GridLines { get; } = new AxisGridLines();

        public AxisRange Range { get; } = new AxisRange();

        /// <summary>
        /// The panes the axis shows in, as the designer writes them; this chart has one pane.
        /// </summary>
        public string VisibleInPanesSerializable { get; set; }
    }

    /// <summary>
    /// A diagram with a horizontal argument axis and a vertical value axis.
    /// </summary>
    public class XYDiagram : Diagram
    {
        public Axis AxisX { get; } = new Axis(false);

        public Axis AxisY { get; } = new Axis(true);
    }

    /// <summary>
    /// The border of the legend.
    /// </summary>
    public class LegendBorder
    {
        public bool Visible { get; set; } = true;
    }

    /// <summary>
    /// The list of series or pie slices with their colours.
    /// </summary>
    public class Legend
    {
        public LegendAlignmentHorizontal AlignmentHorizontal { get; set; } = LegendAlignmentHorizontal.Right;

        public LegendAlignmentVertical AlignmentVertical { get; set; } = LegendAlignmentVertical.Top;

        public LegendDirection Direction { get; set; }

        /// <summary>
        /// Gives every item the width of the widest one.
        /// </summary>
        public bool EquallySpacedItems { get; set; } = true;

        public Color BackColor { get; set; } = Color.White;

        public LegendBorder Border { get; } = new LegendBorder();
    }

    /// <summary>
    /// How a series is drawn.
    /// </summary>
    public abstract class SeriesViewBase : ChartElement
    {
    }

    /// <summary>
    /// Points joined by a line.
    /// </summary>
    public class LineSeriesView : SeriesViewBase
    {
    }

    /// <summary>
    /// Points as slices of a pie.
    /// </summary>
    public class PieSeriesView : SeriesViewBase
    {
        /// <summary>
        /// Whether the user may pull slices out; this chart keeps its slices in place.
        /// </summary>
        public bool RuntimeExploding { get; set; } = true;
    }

    /// <summary>
    /// What a point label shows.
    /// </summary>
    public class PointOptions
    {
        public PointView PointView { get; set; }

        internal virtual string Format(SeriesPoint point, double total)
        {
            string value = point.Value.ToString("G4", CultureInfo.CurrentCulture);
            return PointView == PointView.Values ? value
                : PointView == PointView.Argument ? Convert.ToString(point.Argument)
                : Convert.ToString(point.Argument) + ": " + value;
        }
    }

    /// <summary>
    /// Whether a pie value is written as its share of the whole.
    /// </summary>
    public class PercentOptions
    {
        public bool ValueAsPercent { get; set; } = true;
    }

    /// <summary>
    /// How a label value is written.
    /// </summary>
    public class NumericOptions
    {
        public NumericFormat Format { get; set; }
    }

    /// <summary>
    /// What a pie label shows: by default the share of each slice as a percentage.
    /// </summary>
    public class PiePointOptions : PointOptions
    {
        public PercentOptions PercentOptions { get; } = new PercentOptions();

        public NumericOptions ValueNumericOptions { get; } = new NumericOptions();

        internal override string Format(SeriesPoint point, double total)
        {
            double value = PercentOptions.ValueAsPercent && total != 0 ? point.Value / total : point.Value;
            string text = PercentOptions.ValueAsPercent || ValueNumericOptions.Format == NumericFormat.Percent
                ? value.ToString("P1", CultureInfo.CurrentCulture) : value.ToString("G4", CultureInfo.CurrentCulture);
            return PointView == PointView.Values ? text
                : PointView == PointView.Argument ? Convert.ToString(point.Argument)
                : Convert.ToString(point.Argument) + ": " + text;
        }
    }

    /// <summary>
    /// The labels of a series' points.
    /// </summary>
    public abstract class SeriesLabelBase : ChartElement
    {
        private PointOptions pointOptions;

        /// <summary>
        /// Draws a line from each label to its point.
        /// </summary>
        public bool LineVisible { get; set; }

        public PointOptions PointOptions
        {
            get { return pointOptions ?? (pointOptions = CreatePointOptions()); }
            set { pointOptions = value; }
        }

        internal abstract PointOptions CreatePointOptions();
    }

    /// <summary>
    /// Labels of the points of a line series.
    /// </summary>
    public class PointSeriesLabel : SeriesLabelBase
    {
        internal override PointOptions CreatePointOptions()
        {
            return new PointOptions();
        }
    }

    /// <summary>
    /// Labels of the slices of a pie.
    /// </summary>
    public class PieSeriesLabel : SeriesLabelBase
    {
        public PieSeriesLabelPosition Position { get; set; }

        internal override PointOptions CreatePointOptions()
        {
            return new PiePointOptions();
        }
    }

    /// <summary>
    /// An argument with its value.
    /// </summary>
    public class SeriesPoint
    {
        public SeriesPoint(object argument, double value)
        {
            Argument = argument;
            Value = value;
        }

        /// <summary>
        /// A point as the designer writes it: the first value counts, the id is the designer's number.
        /// </summary>
        public SeriesPoint(object argument, object[] values, int id)
            : this(argument, values.Length > 0 ? Convert.ToDouble(values[0], CultureInfo.InvariantCulture) : 0)
        {
        }

        internal object Argument { get; }

        internal double Value { get; }
    }

    /// <summary>
    /// The points of a series.
    /// </summary>
    public class SeriesPointCollection : Collection<SeriesPoint>
    {
        private readonly Series owner;

        internal SeriesPointCollection(Series owner)
        {
            this.owner = owner;
        }

        public void AddRange(SeriesPoint[] points)
        {
            foreach (SeriesPoint point in points)
            {
                Items.Add(point);
            }
            owner.Chart?.Invalidate();
        }

        protected override void InsertItem(int index, SeriesPoint item)
        {
            base.InsertItem(index, item);
            owner.Chart?.Invalidate();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            owner.Chart?.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            owner.Chart?.Invalidate();
        }
    }

    /// <summary>
    /// A named list of points drawn in one view.
    /// </summary>
    public class Series : ChartElement
    {
        private SeriesViewBase view;
        private SeriesLabelBase label;

        public Series()
            : this(string.Empty, ViewType.Line)
        {
        }

        public Series(string name, ViewType viewType)
        {
            Name = name;
            Points = new SeriesPointCollection(this);
            View = viewType == ViewType.Pie ? (SeriesViewBase)new PieSeriesView() : new LineSeriesView();
        }

        internal ChartControl Owner { get; set; }

        internal override ChartControl Chart
        {
            get { return Owner; }
        }

        public string Name { get; set; }

        /// <summary>
        /// How the series is drawn; a new view brings labels of its own kind unless they fit already.
        /// </summary>
        public SeriesViewBase View
        {
            get { return view; }
            set
            {
                view = value;
                view.Parent = this;
                bool pie = value is PieSeriesView;
                if (label == null || pie != label is PieSeriesLabel)
                {
                    Label = pie ? (SeriesLabelBase)new PieSeriesLabel() : new PointSeriesLabel();
                }
            }
        }

        public SeriesLabelBase Label
        {
            get { return label; }
            set
            {
                label = value;
                label.Parent = this;
            }
        }

        /// <summary>
        /// False hides the labels; pies show them unless hidden, lines only when True.
        /// </summary>
        public DefaultBoolean LabelsVisibility { get; set; }

        public ScaleType ArgumentScaleType { get; set; }

        public ScaleType ValueScaleType { get; set; }

        public SeriesPointCollection Points { get; }

        internal bool ShowsLabels
        {
            get { return LabelsVisibility == DefaultBoolean.True || (LabelsVisibility == DefaultBoolean.Default && view is PieSeriesView); }
        }
    }

    /// <summary>
    /// The series of a chart.
    /// </summary>
    public class SeriesCollection : Collection<Series>
    {
        private readonly ChartControl owner;

        internal SeriesCollection(ChartControl owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, Series item)
        {
            item.Owner = owner;
            base.InsertItem(index, item);
            owner.Invalidate();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            owner.Invalidate();
        }

        protected override void ClearItems()
        {
            foreach (Series series in this)
            {
                series.Owner = null;
            }
            base.ClearItems();
            owner.Invalidate();
        }
    }

    /// <summary>
    /// A chart that draws its series (pies side by side, or lines on an XY diagram) and a legend.
    /// </summary>
    public class ChartControl : Control, ISupportInitialize
    {
        private static readonly Dictionary<string, Color[]> Palettes = new Dictionary<string, Color[]>
        {
            { "Pastel Kit", new[] { Color.FromArgb(153, 187, 232), Color.FromArgb(245, 178, 142), Color.FromArgb(178, 219, 153), Color.FromArgb(240, 214, 130), Color.FromArgb(196, 170, 222), Color.FromArgb(140, 210, 210) } },
            { "Oriel", new[] { Color.FromArgb(254, 184, 10), Color.FromArgb(254, 50, 10), Color.FromArgb(118, 168, 216), Color.FromArgb(152, 179, 66), Color.FromArgb(127, 85, 152), Color.FromArgb(215, 121, 56) } },
            { string.Empty, new[] { Color.SteelBlue, Color.IndianRed, Color.OliveDrab, Color.Goldenrod, Color.MediumPurple, Color.Teal } }
        };

        private Diagram diagram;
        private bool initializing;

        public ChartControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                     | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Series = new SeriesCollection(this);
            SeriesTemplate = new Series();
            Legend = new Legend();
            Diagram = new XYDiagram();
        }

        public SeriesCollection Series { get; }

        /// <summary>
        /// The series as the designer writes them; setting it replaces every series.
        /// </summary>
        public Series[] SeriesSerializable
        {
            get { return Series.ToArray(); }
            set
            {
                Series.Clear();
                foreach (Series series in value)
                {
                    Series.Add(series);
                }
            }
        }

        /// <summary>
        /// The view and labels that series made for bound data start from.
        /// </summary>
        public Series SeriesTemplate { get; }

        public Diagram Diagram
        {
            get { return diagram; }
            set
            {
                diagram = value;
                diagram.Owner = this;
                Invalidate();
            }
        }

        public Legend Legend { get; }

        /// <summary>
        /// The colours of series and slices, by palette name.
        /// </summary>
        public string PaletteName { get; set; } = string.Empty;

        /// <summary>
        /// The chart's colour scheme: "Gray" shades the plot area.
        /// </summary>
        public string AppearanceNameSerializable { get; set; } = string.Empty;

        void ISupportInitialize.BeginInit()
        {
            initializing = true;
        }

        void ISupportInitialize.EndInit()
        {
            initializing = false;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (initializing)
            {
                return;
            }
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            Rectangle area = Rectangle.Inflate(ClientRectangle, -6, -6);
            List<Series> pies = Series.Where(s => s.View is PieSeriesView).ToList();
            bool pieChart = pies.Count > 0 && (diagram is SimpleDiagram || pies.Count == Series.Count);
            var entries = new List<Tuple<string, Color>>();
            if (pieChart)
            {
                entries.AddRange(pies[0].Points.Select((p, i) => Tuple.Create(Convert.ToString(p.Argument), Colour(i))));
            }
            else
            {
                entries.AddRange(Series.Select((s, i) => Tuple.Create(s.Name, Colour(i))));
            }
            Rectangle legend = LayoutLegend(g, entries, ref area);
            if (pieChart)
            {
                DrawPies(g, pies, area);
            }
            else
            {
                DrawLines(g, area);
            }
            DrawLegend(g, entries, legend);
        }

        private Color Colour(int index)
        {
            Color[] palette;
            if (!Palettes.TryGetValue(PaletteName ?? string.Empty, out palette))
            {
                palette = Palettes[string.Empty];
            }
            return palette[index % palette.Length];
        }

        private Rectangle LayoutLegend(Graphics g, List<Tuple<string, Color>> entries, ref Rectangle area)
        {
            if (entries.Count == 0)
            {
                return Rectangle.Empty;
            }
            List<int> widths = entries.Select(t => (int)Math.Ceiling(g.MeasureString(t.Item1, Font).Width) + 22).ToList();
            if (Legend.EquallySpacedItems)
            {
                int widest = widths.Max();
                widths = widths.Select(w => widest).ToList();
            }
            int rowHeight = Font.Height + 4;
            bool row = Legend.Direction == LegendDirection.LeftToRight;
            var size = new Size((row ? widths.Sum() : widths.Max()) + 8, (row ? rowHeight : rowHeight * entries.Count) + 6);
            size.Width = Math.Min(size.Width, area.Width);
            int x = Legend.AlignmentHorizontal == LegendAlignmentHorizontal.Left ? area.Left
                : Legend.AlignmentHorizontal == LegendAlignmentHorizontal.Center ? area.Left + (area.Width - size.Width) / 2
                : area.Right - size.Width;
            int y = Legend.AlignmentVertical == LegendAlignmentVertical.Top ? area.Top : area.Bottom - size.Height;
            if (Legend.AlignmentVertical == LegendAlignmentVertical.BottomOutside)
            {
                area.Height = Math.Max(0, area.Height - size.Height - 4);
            }
            return new Rectangle(new Point(x, y), size);
        }

        private void DrawLegend(Graphics g, List<Tuple<string, Color>> entries, Rectangle bounds)
        {
            if (bounds.IsEmpty)
            {
                return;
            }
            if (Legend.BackColor.A > 0)
            {
                using (var back = new SolidBrush(Legend.BackColor))
                {
                    g.FillRectangle(back, bounds);
                }
            }
            if (Legend.Border.Visible)
            {
                g.DrawRectangle(SystemPens.ControlDark, bounds);
            }
            int rowHeight = Font.Height + 4;
            int x = bounds.Left + 4, y = bounds.Top + 3;
            int width = Legend.EquallySpacedItems ? (Legend.Direction == LegendDirection.LeftToRight ? (bounds.Width - 8) / entries.Count : bounds.Width - 8) : 0;
            foreach (Tuple<string, Color> entry in entries)
            {
                using (var brush = new SolidBrush(entry.Item2))
                {
                    g.FillRectangle(brush, x, y + (rowHeight - 10) / 2, 14, 10);
                }
                g.DrawString(entry.Item1, Font, SystemBrushes.ControlText, x + 18, y + 2);
                if (Legend.Direction == LegendDirection.LeftToRight)
                {
                    x += width > 0 ? width : (int)Math.Ceiling(g.MeasureString(entry.Item1, Font).Width) + 22;
                }
                else
                {
                    y += rowHeight;
                }
            }
        }

        private void DrawPies(Graphics g, List<Series> pies, Rectangle area)
        {
            int cellWidth = area.Width / pies.Count;
            var radii = new List<float>();
            foreach (Series series in pies)
            {
                var label = series.Label as PieSeriesLabel;
                bool columns = series.ShowsLabels && label != null && label.Position == PieSeriesLabelPosition.TwoColumns;
                float labelRoom = series.ShowsLabels ? (columns ? cellWidth / 4f : 2 * Font.Height) : 4;
                radii.Add(Math.Max(4, Math.Min(area.Height / 2f - (series.ShowsLabels ? Font.Height + 4 : 4), cellWidth / 2f - labelRoom)));
            }
            float smallest = radii.Count > 0 ? radii.Min() : 0;
            bool equal = (diagram as SimpleDiagram)?.EqualPieSize ?? true;
            for (int s = 0; s < pies.Count; s++)
            {
                Series series = pies[s];
                var center = new PointF(area.Left + cellWidth * s + cellWidth / 2f, area.Top + area.Height / 2f);
                float radius = equal ? smallest : radii[s];
                double total = series.Points.Sum(p => Math.Abs(p.Value));
                if (total <= 0)
                {
                    continue;
                }
                var labels = new List<Tuple<SeriesPoint, double>>();
                float start = -90;
                for (int i = 0; i < series.Points.Count; i++)
                {
                    float sweep = (float)(360 * Math.Abs(series.Points[i].Value) / total);
                    using (var brush = new SolidBrush(Colour(i)))
                    {
                        g.FillPie(brush, center.X - radius, center.Y - radius, 2 * radius, 2 * radius, start, sweep);
                    }
                    g.DrawPie(Pens.White, center.X - radius, center.Y - radius, 2 * radius, 2 * radius, start, sweep);
                    labels.Add(Tuple.Create(series.Points[i], (start + sweep / 2) * Math.PI / 180));
                    start += sweep;
                }
                if (series.ShowsLabels)
                {
                    DrawPieLabels(g, series, labels, total, center, radius, area);
                }
            }
        }

        private void DrawPieLabels(Graphics g, Series series, List<Tuple<SeriesPoint, double>> labels, double total,
            PointF center, float radius, Rectangle area)
        {
            SeriesLabelBase label = series.Label;
            bool columns = (label as PieSeriesLabel)?.Position == PieSeriesLabelPosition.TwoColumns;
            foreach (bool right in new[] { true, false })
            {
                List<Tuple<SeriesPoint, double>> side = labels.Where(l => Math.Cos(l.Item2) >= 0 == right)
                    .OrderBy(l => Math.Sin(l.Item2)).ToList();
                for (int i = 0; i < side.Count; i++)
                {
                    double angle = side[i].Item2;
                    var edge = new PointF(center.X + radius * (float)Math.Cos(angle), center.Y + radius * (float)Math.Sin(angle));
                    string text = label.PointOptions.Format(side[i].Item1, total);
                    SizeF size = g.MeasureString(text, Font);
                    PointF at = columns
                        ? new PointF(right ? area.Right - size.Width : area.Left,
                            area.Top + (area.Height - size.Height) * (i + 0.5f) / side.Count)
                        : new PointF(center.X + (radius + 12) * (float)Math.Cos(angle) - (right ? 0 : size.Width),
                            center.Y + (radius + 12) * (float)Math.Sin(angle) - size.Height / 2);
                    if (label.LineVisible)
                    {
                        g.DrawLine(SystemPens.ControlDarkDark, edge, new PointF(right ? at.X : at.X + size.Width, at.Y + size.Height / 2));
                    }
                    g.DrawString(text, Font, SystemBrushes.ControlText, at);
                }
            }
        }

        private void DrawLines(Graphics g, Rectangle area)
        {
            var xy = diagram as XYDiagram ?? new XYDiagram();
            var plot = new Rectangle(area.Left + 48, area.Top + 4, Math.Max(1, area.Width - 56), Math.Max(1, area.Height - Font.Height - 12));
            using (var back = new SolidBrush(AppearanceNameSerializable == "Gray" ? Color.FromArgb(236, 236, 236) : Color.White))
            {
                g.FillRectangle(back, plot);
            }
            List<List<PointF>> data = Series.Select(s => s.Points.Select((p, i) => new PointF((float)ArgumentOf(s, p, i), (float)p.Value)).ToList()).ToList();
            List<PointF> all = data.SelectMany(d => d).ToList();
            if (all.Count == 0)
            {
                g.DrawRectangle(SystemPens.ControlDark, plot);
                return;
            }
            double[] xRange = Range(all.Select(p => (double)p.X), xy.AxisX.Range.SideMarginsEnabled);
            double[] yRange = Range(all.Select(p => (double)p.Y), xy.AxisY.Range.SideMarginsEnabled);
            Func<PointF, PointF> toScreen = p => new PointF(
                plot.Left + (float)((p.X - xRange[0]) / (xRange[1] - xRange[0]) * plot.Width),
                plot.Bottom - (float)((p.Y - yRange[0]) / (yRange[1] - yRange[0]) * plot.Height));
            DrawTicks(g, plot, xRange, true, xy.AxisX.GridLines.Visible, toScreen);
            DrawTicks(g, plot, yRange, false, xy.AxisY.GridLines.Visible, toScreen);
            g.DrawRectangle(SystemPens.ControlDark, plot);
            for (int s = 0; s < data.Count; s++)
            {
                PointF[] screen = data[s].Select(toScreen).ToArray();
                using (var pen = new Pen(Colour(s), 2))
                using (var brush = new SolidBrush(Colour(s)))
                {
                    if (screen.Length > 1)
                    {
                        g.DrawLines(pen, screen);
                    }
                    foreach (PointF p in screen)
                    {
                        g.FillEllipse(brush, p.X - 3, p.Y - 3, 6, 6);
                    }
                }
                if (Series[s].ShowsLabels)
                {
                    for (int i = 0; i < screen.Length; i++)
                    {
                        string text = Series[s].Label.PointOptions.Format(Series[s].Points[i], 0);
                        var at = new PointF(screen[i].X + 4, screen[i].Y - Font.Height - 8);
                        if (Series[s].Label.LineVisible)
                        {
                            g.DrawLine(SystemPens.ControlDarkDark, screen[i], new PointF(at.X, at.Y + Font.Height));
                        }
                        g.DrawString(text, Font, SystemBrushes.ControlText, at);
                    }
                }
            }
        }

        private static double ArgumentOf(Series series, SeriesPoint point, int index)
        {
            double x;
            if (series.ArgumentScaleType != ScaleType.Qualitative && point.Argument != null
                && double.TryParse(Convert.ToString(point.Argument, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out x))
            {
                return x;
            }
            return index;
        }

        private static double[] Range(IEnumerable<double> values, bool sideMargins)
        {
            double min = values.Min(), max = values.Max();
            if (max - min < 1e-12)
            {
                min -= 1;
                max += 1;
            }
            double margin = sideMargins ? (max - min) / 20 : 0;
            return new[] { min - margin, max + margin };
        }

        private void DrawTicks(Graphics g, Rectangle plot, double[] range, bool horizontal, bool gridLines, Func<PointF, PointF> toScreen)
        {
            double rough = (range[1] - range[0]) / 5;
            double magnitude = Math.Pow(10, Math.Floor(Math.Log10(rough)));
            double step = new[] { 1, 2, 5, 10 }.Select(f => f * magnitude).First(v => v >= rough);
            for (double value = Math.Ceiling(range[0] / step) * step; value <= range[1] + step * 1e-9; value += step)
            {
                PointF at = toScreen(horizontal ? new PointF((float)value, (float)0) : new PointF((float)range[0], (float)value));
                string text = Math.Round(value, 10).ToString("G6", CultureInfo.CurrentCulture);
                SizeF size = g.MeasureString(text, Font);
                if (horizontal)
                {
                    if (gridLines)
                    {
                        g.DrawLine(SystemPens.ControlLight, at.X, plot.Top, at.X, plot.Bottom);
                    }
                    g.DrawString(text, Font, SystemBrushes.ControlText, at.X - size.Width / 2, plot.Bottom + 3);
                }
                else
                {
                    if (gridLines)
                    {
                        g.DrawLine(SystemPens.ControlLight, plot.Left, at.Y, plot.Right, at.Y);
                    }
                    g.DrawString(text, Font, SystemBrushes.ControlText, plot.Left - size.Width - 3, at.Y - size.Height / 2);
                }
            }
        }
    }
}
