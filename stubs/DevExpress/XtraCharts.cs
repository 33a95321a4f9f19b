/*
 * Stand-in for DevExpress XtraCharts, which no package registry serves: a chart that paints its
 * series as grouped bars with a legend, with the members that the report screen uses.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraCharts
{
    public enum ViewType
    {
        Bar
    }

    public class Axis
    {
        public string VisibleInPanesSerializable { get; set; }
    }

    public class XYDiagram : ISupportInitialize
    {
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class SeriesPoint
    {
        public SeriesPoint(string argument)
        {
            Argument = argument;
        }

        public string Argument { get; }
        public double[] Values { get; set; }
    }

    public class Series : ISupportInitialize
    {
        public Series() { }

        /// <summary>
        /// The view type is not used: every series is painted as bars, whereas in DevExpress the
        /// given type decides which kind of view the series gets.
        /// </summary>
        public Series(string name, ViewType viewType)
        {
            Name = name;
        }

        public string Name { get; set; }
        public List<SeriesPoint> Points { get; } = new List<SeriesPoint>();
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>
    /// The chart's series; adding one repaints the chart.
    /// </summary>
    public class SeriesCollection : Collection<Series>
    {
        private readonly Control _owner;

        public SeriesCollection(Control owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, Series item)
        {
            base.InsertItem(index, item);
            _owner.Invalidate();
        }
    }

    public class ChartControl : Control, ISupportInitialize
    {
        private static readonly Color[] Palette = { Color.SteelBlue, Color.DarkOrange, Color.SeaGreen };

        public ChartControl()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackColor = Color.White;
            Series = new SeriesCollection(this);
        }

        /// <summary>
        /// The diagram is only stored and painting ignores it, so axis settings change nothing
        /// here; in DevExpress the diagram and its axes lay out the plot.
        /// </summary>
        public object Diagram { get; set; }
        public SeriesCollection Series { get; }

        public Series[] SeriesSerializable
        {
            set
            {
                Series.Clear();
                foreach (var series in value)
                    Series.Add(series);
            }
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var series = Series.ToArray();
            var g = e.Graphics;
            var plot = new Rectangle(40, 24, Width - 50, Height - 48);
            g.DrawLine(Pens.Gray, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
            g.DrawLine(Pens.Gray, plot.Left, plot.Top, plot.Left, plot.Bottom);
            var max = series.SelectMany(s => s.Points).Select(p => p.Values[0]).DefaultIfEmpty(0).Max();
            max = max > 0 ? max : 1;
            g.DrawString(max.ToString("0.##"), Font, Brushes.Black, 2, plot.Top - 6);
            var arguments = series.SelectMany(s => s.Points).Select(p => p.Argument).Distinct().ToList();
            var slot = arguments.Count == 0 ? 0 : plot.Width / (float)arguments.Count;
            var legendX = plot.Right - 80f * series.Length;
            var barWidth = slot * 0.8f / series.Length;
            for (var j = 0; j < series.Length; j++)
            {
                using (var brush = new SolidBrush(Palette[j % Palette.Length]))
                {
                    g.FillRectangle(brush, legendX + 80 * j, 6, 12, 12);
                    g.DrawString(series[j].Name, Font, Brushes.Black, legendX + 80 * j + 14, 4);
                    foreach (var point in series[j].Points)
                    {
                        var i = arguments.IndexOf(point.Argument);
                        var height = (float)(point.Values[0] / max * plot.Height);
                        g.FillRectangle(brush, plot.Left + slot * i + slot * 0.1f + barWidth * j, plot.Bottom - height, barWidth, height);
                    }
                }
            }
            for (var i = 0; i < arguments.Count; i++)
                g.DrawString(arguments[i], Font, Brushes.Black, plot.Left + slot * i + 2, plot.Bottom + 4);
        }
    }
}
