using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Quarovan.Mathematics;

namespace Quarovan.Standard.Forms
{
    /// <summary>
    /// Drawing helpers in the style of a 3D drawing interface, done with GDI+ on the graphics set by
    /// <see cref="SetIEPDraw3D"/>. Points are pixels: a "3D" point holds the pixel x in X and the
    /// pixel y in Z. Lines and symbols use the current pen, fills the current material.
    /// </summary>
    public static class DrawingSupport
    {
        private const double StandardSymbolSize = 4;
        private static Graphics graphics;
        private static Pen pen = new Pen(Color.Black);
        private static Brush material = new SolidBrush(Color.White);

        /// <summary>
        /// Makes the graphics the canvas of the following drawing calls.
        /// </summary>
        public static void SetIEPDraw3D(Graphics canvas)
        {
            graphics = canvas;
        }

        public static Graphics GetCurrentDraw3DInterface()
        {
            return graphics;
        }

        /// <summary>
        /// The size in pixels of a symbol at the given point: 4 pixels at 96 dpi.
        /// </summary>
        public static double GetStandardSize(Graphics draw3D, double x, double y, double z)
        {
            return draw3D == null ? StandardSymbolSize : StandardSymbolSize * draw3D.DpiX / 96.0;
        }

        public static void Pen3D(DashStyle dashStyle, int width, Color color)
        {
            pen = new Pen(color, width) { DashStyle = dashStyle };
        }

        /// <summary>
        /// Fills with the solid colour from now on.
        /// </summary>
        public static void Brush3D(Color color)
        {
            material = new SolidBrush(color);
        }

        /// <summary>
        /// Fills with the brush (e.g. a hatch) from now on.
        /// </summary>
        public static void Material3D(Brush brush)
        {
            material = brush;
        }

        /// <summary>
        /// Draws lines, symbols and fills in the colour from now on; the pen keeps its width and
        /// dash style.
        /// </summary>
        public static void ColorMaterial3D(Color color)
        {
            pen = new Pen(color, pen.Width) { DashStyle = pen.DashStyle };
            material = new SolidBrush(color);
        }

        public static void Line3D(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            graphics.DrawLine(pen, (float)x1, (float)z1, (float)x2, (float)z2);
        }

        public static void Line3D(Point3D begin, Point3D end)
        {
            Line3D(begin.X, begin.Y, begin.Z, end.X, end.Y, end.Z);
        }

        /// <summary>
        /// A line between two pixels (x, y).
        /// </summary>
        public static void Line_Symbol3D(double x1, double y1, double x2, double y2)
        {
            graphics.DrawLine(pen, (float)x1, (float)y1, (float)x2, (float)y2);
        }

        /// <summary>
        /// A diagonal cross of the given half size around the pixel (x, y).
        /// </summary>
        public static void Cross_Symbol3D(double x, double y, double size)
        {
            Line_Symbol3D(x - size, y - size, x + size, y + size);
            Line_Symbol3D(x - size, y + size, x + size, y - size);
        }

        /// <summary>
        /// Fills the polygon with the material and outlines it with the pen.
        /// </summary>
        public static void CreateConvexPolygonBox(List<Point3D> points)
        {
            DrawPolygon(points.Select(p => new PointF((float)p.X, (float)p.Z)).ToArray(), pen);
        }

        public static void CreateConvexPolygonBox(List<Point2D> points)
        {
            DrawPolygon(points.Select(p => new PointF((float)p.X, (float)p.Y)).ToArray(), pen);
        }

        /// <summary>
        /// Fills the polygon with the material; it is outlined only when an outline pen is given.
        /// </summary>
        public static void ConvexPolygon3D(List<Point3D> points, Pen outline)
        {
            DrawPolygon(points.Select(p => new PointF((float)p.X, (float)p.Z)).ToArray(), outline);
        }

        /// <summary>
        /// A filled square marker of the given half sizes around the pixel; returns its corners,
        /// for hit tests.
        /// </summary>
        public static List<Point2D> DrawSelector(GraphicsInfo info, Point2D centre, int halfWidth, int halfHeight)
        {
            var corners = new List<Point2D>
                              {
                                  new Point2D(centre.X - halfWidth, centre.Y - halfHeight),
                                  new Point2D(centre.X + halfWidth, centre.Y - halfHeight),
                                  new Point2D(centre.X + halfWidth, centre.Y + halfHeight),
                                  new Point2D(centre.X - halfWidth, centre.Y + halfHeight)
                              };
            graphics = info.Graphics;
            CreateConvexPolygonBox(corners);
            return corners;
        }

        /// <summary>
        /// Writes the text in a bordered box; the alignment tells where the box lies relative to the
        /// point (e.g. BottomLeft: the point is the box's bottom-left corner).
        /// </summary>
        public static void DrawLabelAtPoint(GraphicsInfo info, Point point, string text, Brush textBrush, Brush backBrush,
                                            Brush borderBrush, ContentAlignment alignment = ContentAlignment.MiddleCenter)
        {
            using (var font = new Font(FontFamily.GenericSansSerif, 8))
            {
                SizeF size = info.Graphics.MeasureString(text, font);
                float x = point.X;
                float y = point.Y;
                if (alignment == ContentAlignment.TopCenter || alignment == ContentAlignment.MiddleCenter || alignment == ContentAlignment.BottomCenter)
                {
                    x -= size.Width / 2;
                }
                else if (alignment == ContentAlignment.TopRight || alignment == ContentAlignment.MiddleRight || alignment == ContentAlignment.BottomRight)
                {
                    x -= size.Width;
                }
                if (alignment == ContentAlignment.MiddleLeft || alignment == ContentAlignment.MiddleCenter || alignment == ContentAlignment.MiddleRight)
                {
                    y -= size.Height / 2;
                }
                else if (alignment == ContentAlignment.BottomLeft || alignment == ContentAlignment.BottomCenter || alignment == ContentAlignment.BottomRight)
                {
                    y -= size.Height;
                }
                var box = new RectangleF(x, y, size.Width, size.Height);
                info.Graphics.FillRectangle(backBrush, box);
                using (var border = new Pen(borderBrush))
                {
                    info.Graphics.DrawRectangle(border, box.X, box.Y, box.Width, box.Height);
                }
                info.Graphics.DrawString(text, font, textBrush, x, y);
            }
        }

        /// <summary>
        /// Draws the legend in the top-right corner of a view of the given size.
        /// </summary>
        public static void DrawLegend(Graphics canvas, int width, int height, List<LegendItem> items)
        {
            using (var font = new Font(FontFamily.GenericSansSerif, 8))
            {
                const int square = 10;
                float lineHeight = Math.Max(font.GetHeight(canvas), square) + 2;
                float textWidth = items.Count == 0 ? 0 : items.Max(i => canvas.MeasureString(i.Text, font).Width);
                var box = new RectangleF(width - textWidth - square - 16, 4, textWidth + square + 12, lineHeight * items.Count + 4);
                canvas.FillRectangle(Brushes.White, box);
                canvas.DrawRectangle(Pens.Gray, box.X, box.Y, box.Width, box.Height);
                for (int i = 0; i < items.Count; i++)
                {
                    float y = box.Y + 2 + i * lineHeight;
                    float x = box.X + 4;
                    if (items[i].Color.A > 0)
                    {
                        using (var brush = new SolidBrush(items[i].Color))
                        {
                            canvas.FillRectangle(brush, x, y + 1, square, square);
                        }
                        x += square + 4;
                    }
                    canvas.DrawString(items[i].Text, font, Brushes.Black, x, y);
                }
            }
        }

        /// <summary>
        /// The colour with each component reduced to 70%.
        /// </summary>
        public static Color GetDarkerColor(Color color)
        {
            return Color.FromArgb(color.A, (int)(color.R * 0.7), (int)(color.G * 0.7), (int)(color.B * 0.7));
        }

        private static void DrawPolygon(PointF[] points, Pen outline)
        {
            if (points.Length < 2)
            {
                return;
            }
            if (points.Length > 2)
            {
                graphics.FillPolygon(material, points);
            }
            if (outline != null)
            {
                graphics.DrawPolygon(outline, points);
            }
        }
    }
}
