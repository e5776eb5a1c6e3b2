// Part of the replacement for the outside WobbrockLib library: a control that plots series of points,
// scaled to the range of all of them, with a title, axis names and tick labels.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WobbrockLib.Controls
{
    public class Graph : Control
    {
        private const int YAxisTicks = 4;

        private readonly List<Series> _series = new List<Series>();

        public Graph()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            GraphMargin = new Padding(40);
        }

        public string Title { get; set; }
        public string XAxisName { get; set; }
        public string YAxisName { get; set; }
        public int XAxisDecimals { get; set; }
        public int YAxisDecimals { get; set; }

        /// <summary>
        /// The number of tick intervals on the x axis.
        /// </summary>
        public int XAxisTicks { get; set; }

        /// <summary>
        /// The space between the control's edges and the plot area.
        /// </summary>
        public Padding GraphMargin { get; set; }

        public void ClearSeries()
        {
            _series.Clear();
        }

        public void AddSeries(Series series)
        {
            _series.Add(series);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle plot = new Rectangle(GraphMargin.Left, GraphMargin.Top,
                Math.Max(1, Width - GraphMargin.Horizontal), Math.Max(1, Height - GraphMargin.Vertical));

            using (StringFormat center = new StringFormat())
            using (StringFormat right = new StringFormat())
            {
                center.Alignment = StringAlignment.Center;
                right.Alignment = StringAlignment.Far;
                g.DrawString(Title, Font, Brushes.Black, new RectangleF(0, 4, Width, plot.Top), center);
                g.DrawString(XAxisName, Font, Brushes.Black, new RectangleF(0, plot.Bottom + Font.Height + 4, Width, Font.Height + 4), center);
                g.DrawString(YAxisName, Font, Brushes.Black, new PointF(4, plot.Top - 2 * Font.Height));

                float minX = float.MaxValue, maxX = float.MinValue, minY = float.MaxValue, maxY = float.MinValue;
                foreach (Series s in _series)
                    foreach (PointF pt in s.Points)
                    {
                        minX = Math.Min(minX, pt.X); maxX = Math.Max(maxX, pt.X);
                        minY = Math.Min(minY, pt.Y); maxY = Math.Max(maxY, pt.Y);
                    }
                if (minX > maxX)
                    return; // no points

                float rangeX = (maxX > minX) ? maxX - minX : 1f;
                float rangeY = (maxY > minY) ? maxY - minY : 1f;
                Func<PointF, PointF> toScreen = pt => new PointF(
                    plot.Left + (pt.X - minX) / rangeX * plot.Width,
                    plot.Bottom - (pt.Y - minY) / rangeY * plot.Height);

                int xticks = Math.Max(1, XAxisTicks);
                for (int i = 0; i <= xticks; i++)
                {
                    float x = minX + rangeX * i / xticks;
                    PointF pt = toScreen(new PointF(x, minY));
                    g.DrawString(x.ToString("F" + XAxisDecimals), Font, Brushes.Black, new RectangleF(pt.X - 20, pt.Y + 2, 40, Font.Height + 2), center);
                }
                for (int i = 0; i <= YAxisTicks; i++)
                {
                    float y = minY + rangeY * i / YAxisTicks;
                    PointF pt = toScreen(new PointF(minX, y));
                    g.DrawString(y.ToString("F" + YAxisDecimals), Font, Brushes.Black, new RectangleF(0, pt.Y - Font.Height / 2, plot.Left - 2, Font.Height + 2), right);
                }

                g.SmoothingMode = SmoothingMode.AntiAlias;
                foreach (Series s in _series)
                {
                    PointF[] pts = s.Points.ConvertAll(pt => toScreen(pt)).ToArray();
                    using (Pen pen = new Pen(s.LineColor))
                    {
                        if (s.DashedLine)
                            pen.DashStyle = DashStyle.Dash;
                        if (pts.Length >= 2)
                            g.DrawLines(pen, pts);
                    }
                    if (s.ShowPoints)
                        using (Brush brush = new SolidBrush(s.PointColor))
                            foreach (PointF pt in pts)
                                g.FillEllipse(brush, pt.X - 2.5f, pt.Y - 2.5f, 5f, 5f);
                }
            }
        }

        public class Series
        {
            public Series(string name, Color lineColor, Color pointColor, bool dashedLine, bool showPoints)
            {
                Name = name;
                LineColor = lineColor;
                PointColor = pointColor;
                DashedLine = dashedLine;
                ShowPoints = showPoints;
                Points = new List<PointF>();
            }

            public string Name { get; private set; }
            public Color LineColor { get; private set; }
            public Color PointColor { get; private set; }
            public bool DashedLine { get; private set; }
            public bool ShowPoints { get; private set; }
            public List<PointF> Points { get; private set; }

            public void AddPoint(float x, float y)
            {
                Points.Add(new PointF(x, y));
            }

            public void AddPoints(PointF[] pts)
            {
                Points.AddRange(pts);
            }
        }
    }
}
