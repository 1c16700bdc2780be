// Stand-in for the line chart of System.Windows.Forms.DataVisualization.Charting under Mono.
// Mono's Chart is hollow: its ChartAreas and Series cannot be added to (NotImplementedException),
// a Series has no Points, and it paints nothing. Where that is so (Needed), the caller shows this
// control instead and hands it the same lines: it draws a plot frame, time and value labels, one
// coloured line per name and a legend of the names. On .NET Framework the Chart is used.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MultiTankApp
{
    public class ChartRenderStandIn : Control
    {
        private static readonly Color[] Palette = { Color.RoyalBlue, Color.OrangeRed, Color.ForestGreen, Color.DarkViolet, Color.Goldenrod, Color.Teal, Color.Brown, Color.DeepPink };
        private List<string> names = new List<string>();
        private List<List<DateTime>> times = new List<List<DateTime>>();
        private List<List<double>> values = new List<List<double>>();

        public static bool Needed { get { return Type.GetType("Mono.Runtime") != null; } }

        public ChartRenderStandIn()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        /// <summary>
        /// Unlike the Chart, which takes points through its Series, this control takes lines only
        /// through AddLine and has no way to remove one. It keeps the caller's lists themselves, so
        /// later changes to them appear at the next paint.
        /// </summary>
        public void AddLine(string name, List<DateTime> lineTimes, List<double> lineValues)
        {
            names.Add(name);
            times.Add(lineTimes);
            values.Add(lineValues);
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            DateTime xMin = DateTime.MaxValue, xMax = DateTime.MinValue;
            double yMin = 0, yMax = double.MinValue;

            g.Clear(BackColor);
            for (int s = 0; s < names.Count; s++)
            {
                for (int i = 0; i < times[s].Count; i++)
                {
                    xMin = times[s][i] < xMin ? times[s][i] : xMin;
                    xMax = times[s][i] > xMax ? times[s][i] : xMax;
                    yMin = Math.Min(yMin, values[s][i]);
                    yMax = Math.Max(yMax, values[s][i]);
                }
            }

            Rectangle plot = new Rectangle(70, 45, Width - 110, Height - 95);
            if (xMax < xMin || plot.Width < 10 || plot.Height < 10)
            {
                g.DrawString("No data", Font, Brushes.Black, 10, 10);
                return;
            }
            double xSpan = Math.Max((xMax - xMin).TotalSeconds, 1);
            double ySpan = yMax > yMin ? yMax - yMin : 1;

            g.DrawRectangle(Pens.Black, plot);
            for (int i = 0; i <= 5; i++)
            {
                float y = plot.Bottom - i * plot.Height / 5f;
                float x = plot.Left + i * plot.Width / 5f;
                string yText = (yMin + i * ySpan / 5).ToString("0.##");
                string xText = xMin.AddSeconds(i * xSpan / 5).ToString("MM/dd HH:mm");

                g.DrawLine(Pens.LightGray, plot.Left + 1, y, plot.Right - 1, y);
                g.DrawLine(Pens.LightGray, x, plot.Top + 1, x, plot.Bottom - 1);
                g.DrawString(yText, Font, Brushes.Black, plot.Left - g.MeasureString(yText, Font).Width - 4, y - 7);
                g.DrawString(xText, Font, Brushes.Black, x - g.MeasureString(xText, Font).Width / 2, plot.Bottom + 6);
            }

            float legendX = plot.Left;
            for (int s = 0; s < names.Count; s++)
            {
                Color color = Palette[s % Palette.Length];
                PointF[] points = new PointF[times[s].Count];

                for (int i = 0; i < points.Length; i++)
                {
                    points[i] = new PointF((float)(plot.Left + (times[s][i] - xMin).TotalSeconds / xSpan * plot.Width),
                                           (float)(plot.Bottom - (values[s][i] - yMin) / ySpan * plot.Height));
                }
                using (Pen pen = new Pen(color, 2))
                using (SolidBrush brush = new SolidBrush(color))
                {
                    if (points.Length > 1)
                    {
                        g.DrawLines(pen, points);
                    }
                    else if (points.Length == 1)
                    {
                        g.FillEllipse(brush, points[0].X - 3, points[0].Y - 3, 6, 6);
                    }
                    g.FillRectangle(brush, legendX, 16, 12, 12);
                }
                g.DrawString(names[s], Font, Brushes.Black, legendX + 16, 15);
                legendX += g.MeasureString(names[s], Font).Width + 40;
            }
        }
    }
}
