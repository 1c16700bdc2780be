// Stand-in for the waveform chart of System.Windows.Forms.DataVisualization.Charting under Mono,
// where ChartAreas.Add and Series.Points.AddXY are not implemented. WFChart shows this control
// instead (when ChartRenderStandIn.Needed) and hands it the points of its two series: line 0 the
// signal (blue), line 1 the threshold (red). It draws the X axis 0..XMax (inches) and the Y axis
// 0..YMax (percent) with a grid and labels, and the two lines.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MultiTankApp
{
    public class WaveChartStandIn : Control
    {
        private static readonly Color[] LineColor = { Color.Blue, Color.Red };
        public double XMax = 1;
        public double YMax = 100;
        public List<PointF>[] Lines = { new List<PointF>(), new List<PointF>() };

        public WaveChartStandIn()
        {
            DoubleBuffered = true;
            BackColor = Color.Azure;
        }

        public void AddXY(int line, double x, double y)
        {
            Lines[line].Add(new PointF((float)x, (float)y));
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
            Rectangle plot = new Rectangle(40, 8, Width - 55, Height - 30);
            double xSpan = XMax > 0 ? XMax : 1;
            double ySpan = YMax > 0 ? YMax : 1;

            g.Clear(BackColor);
            if (plot.Width < 10 || plot.Height < 10)
            {
                return;
            }
            g.DrawRectangle(Pens.Black, plot);
            for (int i = 0; i <= 10; i++)
            {
                float x = plot.Left + i * plot.Width / 10f;
                string xText = (i * xSpan / 10).ToString("0.00");
                g.DrawLine(Pens.LightGray, x, plot.Top + 1, x, plot.Bottom - 1);
                if (i % 2 == 0)
                {
                    g.DrawString(xText, Font, Brushes.Black, x - g.MeasureString(xText, Font).Width / 2, plot.Bottom + 3);
                }
            }
            for (int i = 0; i <= 5; i++)
            {
                float y = plot.Bottom - i * plot.Height / 5f;
                string yText = (i * ySpan / 5).ToString("0");
                g.DrawLine(Pens.LightGray, plot.Left + 1, y, plot.Right - 1, y);
                g.DrawString(yText, Font, Brushes.Black, plot.Left - g.MeasureString(yText, Font).Width - 2, y - 7);
            }
            for (int s = 0; s < Lines.Length; s++)
            {
                PointF[] points = new PointF[Lines[s].Count];
                for (int i = 0; i < points.Length; i++)
                {
                    points[i] = new PointF((float)(plot.Left + Math.Min(Lines[s][i].X / xSpan, 1) * plot.Width),
                                           (float)(plot.Bottom - Math.Min(Lines[s][i].Y / ySpan, 1) * plot.Height));
                }
                if (points.Length > 1)
                {
                    using (Pen pen = new Pen(LineColor[s], 2))
                    {
                        g.DrawLines(pen, points);
                    }
                }
            }
        }
    }
}
