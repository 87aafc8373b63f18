// Stands in for the .NET Framework chart control (System.Windows.Forms.DataVisualization), which Mono lacks:
// the control keeps the areas, series, legends and titles the suite sets, and paints them plainly with GDI+
// (axes from the set Minimum/Maximum or from the points, lines, ranges, areas, columns, points and pies).
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        private static readonly Color[] palette = { Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65), Color.FromArgb(224, 64, 10), Color.FromArgb(5, 100, 146), Color.FromArgb(191, 191, 191), Color.FromArgb(26, 59, 105) };
        private ToolTip toolTip = new ToolTip();
        private string toolTipText = "";
        private Point selectionStart;

        public Chart()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            Printing = new PrintingManager(this);
            Serializer = new ChartSerializer(this);
        }

        public NamedCollection<ChartArea> ChartAreas { get; internal set; } = new NamedCollection<ChartArea>();
        public NamedCollection<Series> Series { get; internal set; } = new NamedCollection<Series>();
        public NamedCollection<Legend> Legends { get; internal set; } = new NamedCollection<Legend>();
        public NamedCollection<Title> Titles { get; internal set; } = new NamedCollection<Title>();
        public GradientStyle BackGradientStyle { get; set; }
        public Color BackImageTransparentColor { get; set; }
        public Color BorderlineColor { get; set; }
        public ChartDashStyle BorderlineDashStyle { get; set; }
        public int BorderlineWidth { get; set; } = 1;
        public BorderSkin BorderSkin { get; } = new BorderSkin();
        public PrintingManager Printing { get; }
        public ChartSerializer Serializer { get; }

        public event EventHandler<ChartPaintEventArgs> PostPaint;
        public event EventHandler<ViewEventArgs> AxisViewChanged;
        public event EventHandler<ToolTipEventArgs> GetToolTipText;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Changes to the data mark nothing invalid here, so the whole chart is repainted.</summary>
        public new void Update()
        {
            Invalidate();
            base.Update();
        }

        public void SaveImage(Stream imageStream, ImageFormat format)
        {
            using (Bitmap bitmap = new Bitmap(Math.Max(Width, 1), Math.Max(Height, 1)))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    Draw(g, bitmap.Size);
                }
                bitmap.Save(imageStream, format);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics, ClientSize);
        }

        /// <summary>
        /// A drag over an area whose cursors allow user selection zooms its axes to the box, in steps of the
        /// cursor's interval.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            selectionStart = e.Location;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            ChartArea area = ChartAreas.FirstOrDefault(a => a.Visible && a.plot.Contains(selectionStart));
            if (area == null || Math.Abs(e.X - selectionStart.X) < 4 || !(area.CursorX.IsUserSelectionEnabled || area.CursorY.IsUserSelectionEnabled))
            {
                return;
            }
            if (area.CursorX.IsUserSelectionEnabled)
            {
                Zoom(area.AxisX, area.CursorX, selectionStart.X, e.X);
            }
            if (area.CursorY.IsUserSelectionEnabled && Math.Abs(e.Y - selectionStart.Y) >= 4)
            {
                Zoom(area.AxisY, area.CursorY, selectionStart.Y, e.Y);
            }
            Invalidate();
            AxisViewChanged?.Invoke(this, new ViewEventArgs());
        }

        private static void Zoom(Axis axis, Cursor cursor, int fromPixel, int toPixel)
        {
            double a = axis.PixelPositionToValue(fromPixel), b = axis.PixelPositionToValue(toPixel);
            double step = cursor.Interval > 0 ? cursor.Interval : 1e-9;
            axis.ScaleView.from = Math.Floor(Math.Min(a, b) / step) * step;
            axis.ScaleView.to = Math.Max(Math.Ceiling(Math.Max(a, b) / step) * step, axis.ScaleView.from + step);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            HitTestResult hit = HitTest(e.X, e.Y);
            ToolTipEventArgs args = new ToolTipEventArgs { X = e.X, Y = e.Y, Text = hit.Series != null ? hit.Series.Points[hit.PointIndex].ToolTip : "" };
            GetToolTipText?.Invoke(this, args);
            if (args.Text != toolTipText)
            {
                toolTipText = args.Text;
                toolTip.SetToolTip(this, toolTipText);
            }
        }

        public HitTestResult HitTest(int x, int y)
        {
            return HitTest(x, y, false, ChartElementType.DataPoint)[0];
        }

        /// <summary>
        /// Every point under the pixel (within 4 pixels of a line, a marker or a column, or inside a range),
        /// first the area's own result when no point is hit.
        /// </summary>
        public HitTestResult[] HitTest(int x, int y, bool ignoreTransparent, params ChartElementType[] requestedElement)
        {
            List<HitTestResult> results = new List<HitTestResult>();
            ChartArea area = ChartAreas.FirstOrDefault(a => a.Visible && a.bounds.Contains(x, y));
            if (area != null)
            {
                foreach (Series series in Series.Where(s => s.Enabled && s.ChartArea == area.Name && s.ChartType != SeriesChartType.Pie))
                {
                    for (int i = 0; i < series.Points.Count; i++)
                    {
                        if (IsHit(area, series, i, x, y))
                        {
                            results.Add(new HitTestResult { ChartArea = area, Series = series, PointIndex = i });
                            break;
                        }
                    }
                }
            }
            if (results.Count == 0)
            {
                results.Add(new HitTestResult { ChartArea = area });
            }
            return results.ToArray();
        }

        private static bool IsHit(ChartArea area, Series series, int i, int x, int y)
        {
            DataPoint p = series.Points[i];
            PointF at = new PointF(area.AxisX.ValueToPixel(p.XValue), area.AxisY.ValueToPixel(p.YValues[0]));
            if (series.ChartType == SeriesChartType.Column)
            {
                return Math.Abs(x - at.X) <= ColumnWidth(area, series) / 2 && y >= Math.Min(at.Y, area.plot.Bottom) && y <= area.plot.Bottom;
            }
            if (Math.Abs(x - at.X) <= 4 && Math.Abs(y - at.Y) <= 4)
            {
                return true;
            }
            if (i + 1 >= series.Points.Count || series.ChartType == SeriesChartType.Point)
            {
                return false;
            }
            DataPoint q = series.Points[i + 1];
            PointF next = new PointF(area.AxisX.ValueToPixel(q.XValue), area.AxisY.ValueToPixel(q.YValues[0]));
            if (x < Math.Min(at.X, next.X) || x > Math.Max(at.X, next.X) || at.X == next.X)
            {
                return false;
            }
            float lineY = at.Y + (next.Y - at.Y) * (x - at.X) / (next.X - at.X);
            if (series.ChartType == SeriesChartType.Line)
            {
                return Math.Abs(y - lineY) <= 4;
            }
            float lowY = series.ChartType == SeriesChartType.Range && p.YValues.Length > 1 ? area.AxisY.ValueToPixel(p.YValues[1]) : area.plot.Bottom;
            return y >= Math.Min(lineY, lowY) && y <= Math.Max(lineY, lowY);
        }

        private static float ColumnWidth(ChartArea area, Series series)
        {
            double step = 1;
            for (int i = 1; i < series.Points.Count; i++)
            {
                step = Math.Min(step, Math.Abs(series.Points[i].XValue - series.Points[i - 1].XValue));
            }
            return Math.Max(1, Math.Abs(area.AxisX.ValueToPixel(area.AxisX.min + step * 0.8) - area.AxisX.ValueToPixel(area.AxisX.min)));
        }

        /// <summary>Draws the whole chart on g, which is size pixels large.</summary>
        internal void Draw(Graphics g, Size size)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(BackColor == Color.Transparent ? Color.White : BackColor);
            float top = 4;
            foreach (Title title in Titles)
            {
                SizeF textSize = g.MeasureString(title.Text, title.Font);
                g.DrawString(title.Text, title.Font, Brushes.Black, (size.Width - textSize.Width) / 2, top);
                top += textSize.Height + 2;
            }
            float bottom = size.Height - DrawLegends(g, size);
            List<ChartArea> areas = ChartAreas.Where(a => a.Visible).ToList();
            float areaHeight = (bottom - top) / Math.Max(areas.Count, 1);
            ChartGraphics chartGraphics = new ChartGraphics { chart = this, size = size, Graphics = g };
            foreach (ChartArea area in areas)
            {
                area.bounds = new RectangleF(0, top, size.Width, areaHeight);
                area.Position.X = 0;
                area.Position.Y = top * 100 / size.Height;
                area.Position.Width = 100;
                area.Position.Height = areaHeight * 100 / size.Height;
                DrawArea(g, area);
                PostPaint?.Invoke(this, new ChartPaintEventArgs { ChartElement = area, ChartGraphics = chartGraphics });
                top += areaHeight;
            }
            if (BorderlineDashStyle != ChartDashStyle.NotSet && BorderlineColor != Color.Transparent && !BorderlineColor.IsEmpty)
            {
                using (Pen pen = new Pen(BorderlineColor, BorderlineWidth))
                {
                    g.DrawRectangle(pen, 0, 0, size.Width - 1, size.Height - 1);
                }
            }
            PostPaint?.Invoke(this, new ChartPaintEventArgs { ChartElement = this, ChartGraphics = chartGraphics });
        }

        /// <summary>Draws the enabled legends in one line at the bottom and returns the height taken.</summary>
        private float DrawLegends(Graphics g, Size size)
        {
            List<string> texts = new List<string>();
            foreach (Legend legend in Legends.Where(l => l.Enabled))
            {
                texts.AddRange(Series.Where(s => s.Legend == legend.Name && s.IsVisibleInLegend).Select(s => s.LegendText != "" ? s.LegendText : s.Name));
                texts.AddRange(legend.CustomItems.Where(i => i.Enabled).Select(i => i.Cells.Count > 0 ? string.Join(" ", i.Cells.Select(c => c.Text)) : i.Name));
            }
            if (texts.Count == 0)
            {
                return 0;
            }
            string line = string.Join("    ", texts);
            SizeF textSize = g.MeasureString(line, Font);
            g.DrawString(line, Font, Brushes.Black, (size.Width - textSize.Width) / 2, size.Height - textSize.Height - 2);
            return textSize.Height + 4;
        }

        private void DrawArea(Graphics g, ChartArea area)
        {
            List<Series> seriesList = Series.Where(s => s.Enabled && s.ChartArea == area.Name).ToList();
            if (seriesList.Any(s => s.ChartType == SeriesChartType.Pie))
            {
                DrawPie(g, area, seriesList.First(s => s.ChartType == SeriesChartType.Pie));
                return;
            }
            List<DataPoint> points = seriesList.SelectMany(s => s.Points).ToList();
            SetRange(area.AxisX, points.Select(p => p.XValue), false);
            SetRange(area.AxisY, points.SelectMany(p => p.YValues), area.AxisY.IsStartedFromZero);
            float labelHeight = area.AxisX.LabelStyle.Font.Height;
            float left = area.bounds.Left + 8 + (area.AxisY.Title != "" ? area.AxisY.TitleFont.Height + 4 : 0)
                + (area.AxisY.LabelStyle.Enabled && area.AxisY.Enabled != AxisEnabled.False ? g.MeasureString(Label(area.AxisY, area.AxisY.max), area.AxisY.LabelStyle.Font).Width + 4 : 0);
            float bottom = area.bounds.Bottom - 8 - labelHeight - (area.AxisX.Title != "" ? area.AxisX.TitleFont.Height + 4 : 0);
            area.plot = new RectangleF(left, area.bounds.Top + 8, area.bounds.Right - 12 - left, bottom - area.bounds.Top - 8);
            area.AxisX.pixelFrom = area.plot.Left;
            area.AxisX.pixelTo = area.plot.Right;
            area.AxisY.pixelFrom = area.plot.Bottom;
            area.AxisY.pixelTo = area.plot.Top;
            DrawAxis(g, area, area.AxisX, true);
            DrawAxis(g, area, area.AxisY, false);
            GraphicsState state = g.Save();
            g.SetClip(area.plot);
            for (int n = 0; n < seriesList.Count; n++)
            {
                DrawSeries(g, area, seriesList[n], SeriesColor(seriesList[n]));
            }
            g.Restore(state);
            g.DrawRectangle(Pens.Black, area.plot.X, area.plot.Y, area.plot.Width, area.plot.Height);
        }

        private Color SeriesColor(Series series)
        {
            return series.Color.IsEmpty ? palette[Series.IndexOf(series) % palette.Length] : series.Color;
        }

        /// <summary>The axis runs from the set Minimum/Maximum, or else from the values' range.</summary>
        private static void SetRange(Axis axis, IEnumerable<double> values, bool fromZero)
        {
            List<double> list = values.Where(v => !double.IsNaN(v) && !double.IsInfinity(v)).ToList();
            double low = list.Count > 0 ? list.Min() : 0, high = list.Count > 0 ? list.Max() : 1;
            if (fromZero && !axis.IsLogarithmic)
            {
                low = Math.Min(low, 0);
            }
            axis.min = axis.ScaleView.IsZoomed ? axis.ScaleView.from : double.IsNaN(axis.Minimum) || axis.Minimum == double.MaxValue ? low : axis.Minimum;
            axis.max = axis.ScaleView.IsZoomed ? axis.ScaleView.to : double.IsNaN(axis.Maximum) ? high : axis.Maximum;
            if (axis.max <= axis.min)
            {
                axis.max = axis.min + 1;
            }
        }

        private static double Interval(Axis axis)
        {
            if (axis.Interval > 0)
            {
                return axis.Interval;
            }
            double raw = (axis.max - axis.min) / 5;
            double step = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            return raw / step >= 5 ? step * 5 : raw / step >= 2 ? step * 2 : step;
        }

        private static string Label(Axis axis, double value)
        {
            return value.ToString(axis.LabelStyle.Format);
        }

        private static Pen GridPen(Grid grid)
        {
            Pen pen = new Pen(grid.LineColor, grid.LineWidth);
            pen.DashStyle = DashStyleOf(grid.LineDashStyle);
            return pen;
        }

        private static DashStyle DashStyleOf(ChartDashStyle style)
        {
            return style == ChartDashStyle.NotSet ? DashStyle.Solid : (DashStyle)Enum.Parse(typeof(DashStyle), style.ToString());
        }

        private void DrawAxis(Graphics g, ChartArea area, Axis axis, bool isX)
        {
            RectangleF plot = area.plot;
            Font font = axis.LabelStyle.Font;
            bool labels = axis.LabelStyle.Enabled && axis.Enabled != AxisEnabled.False;
            List<KeyValuePair<double, string>> marks = new List<KeyValuePair<double, string>>();
            List<DataPoint> labelled = isX ? Series.Where(s => s.Enabled && s.ChartArea == area.Name).SelectMany(s => s.Points).Where(p => p.AxisLabel != "").ToList() : new List<DataPoint>();
            if (axis.CustomLabels.Count > 0)
            {
                marks.AddRange(axis.CustomLabels.Select(c => new KeyValuePair<double, string>((c.FromPosition + c.ToPosition) / 2, c.Text)));
            }
            else if (labelled.Count > 0)
            {
                marks.AddRange(labelled.Select(p => new KeyValuePair<double, string>(p.XValue, p.AxisLabel)));
            }
            else if (axis.IsLogarithmic)
            {
                for (double v = Math.Pow(10, Math.Ceiling(Math.Log10(Math.Max(axis.min, 1e-9)))); v <= axis.max; v *= 10)
                {
                    marks.Add(new KeyValuePair<double, string>(v, Label(axis, v)));
                }
            }
            else
            {
                double interval = Interval(axis);
                double offset = double.IsNaN(axis.LabelStyle.IntervalOffset) ? 0 : axis.LabelStyle.IntervalOffset;
                double first = Math.Ceiling(axis.min / interval - 1e-9) * interval + offset;
                for (int i = 0; first + i * interval <= axis.max + interval * 1e-9 && i < 1000; i++)
                {
                    double v = first + i * interval;
                    marks.Add(new KeyValuePair<double, string>(v, Label(axis, v)));
                }
            }
            using (Pen gridPen = GridPen(axis.MajorGrid))
            {
                foreach (KeyValuePair<double, string> mark in marks)
                {
                    float at = axis.ValueToPixel(mark.Key);
                    if (at < (isX ? plot.Left : plot.Top) - 0.5f || at > (isX ? plot.Right : plot.Bottom) + 0.5f)
                    {
                        continue;
                    }
                    if (axis.MajorGrid.Enabled)
                    {
                        if (isX)
                        {
                            g.DrawLine(gridPen, at, plot.Top, at, plot.Bottom);
                        }
                        else
                        {
                            g.DrawLine(gridPen, plot.Left, at, plot.Right, at);
                        }
                    }
                    if (axis.MajorTickMark.Enabled)
                    {
                        if (isX)
                        {
                            g.DrawLine(Pens.Black, at, plot.Bottom, at, plot.Bottom + 4);
                        }
                        else
                        {
                            g.DrawLine(Pens.Black, plot.Left - 4, at, plot.Left, at);
                        }
                    }
                    if (labels)
                    {
                        SizeF textSize = g.MeasureString(mark.Value, font);
                        if (isX)
                        {
                            g.DrawString(mark.Value, font, Brushes.Black, at - textSize.Width / 2, plot.Bottom + 5);
                        }
                        else
                        {
                            g.DrawString(mark.Value, font, Brushes.Black, plot.Left - 5 - textSize.Width, at - textSize.Height / 2);
                        }
                    }
                }
            }
            if (axis.Title != "")
            {
                SizeF textSize = g.MeasureString(axis.Title, axis.TitleFont);
                if (isX)
                {
                    g.DrawString(axis.Title, axis.TitleFont, Brushes.Black, plot.Left + (plot.Width - textSize.Width) / 2, plot.Bottom + 6 + font.Height);
                }
                else
                {
                    GraphicsState state = g.Save();
                    g.TranslateTransform(area.bounds.Left + 4, plot.Top + (plot.Height + textSize.Width) / 2);
                    g.RotateTransform(-90);
                    g.DrawString(axis.Title, axis.TitleFont, Brushes.Black, 0, 0);
                    g.Restore(state);
                }
            }
        }

        private void DrawSeries(Graphics g, ChartArea area, Series series, Color color)
        {
            Axis x = area.AxisX, y = area.AxisY;
            DataPointCollection points = series.Points;
            if (points.Count == 0)
            {
                return;
            }
            Brush fill = series.BackHatchStyle == ChartHatchStyle.None ? (Brush)new SolidBrush(color)
                : new HatchBrush((HatchStyle)Enum.Parse(typeof(HatchStyle), series.BackHatchStyle.ToString()), color, Color.Transparent);
            switch (series.ChartType)
            {
                case SeriesChartType.Line:
                    for (int i = 1; i < points.Count; i++)
                    {
                        DataPoint p = points[i];
                        using (Pen pen = new Pen(p.Color.IsEmpty ? color : p.Color, p.BorderWidth) { DashStyle = DashStyleOf(p.BorderDashStyle) })
                        {
                            g.DrawLine(pen, x.ValueToPixel(points[i - 1].XValue), y.ValueToPixel(points[i - 1].YValues[0]), x.ValueToPixel(p.XValue), y.ValueToPixel(p.YValues[0]));
                        }
                    }
                    break;
                case SeriesChartType.Range:
                case SeriesChartType.Area:
                    // One band from each point to the next, in the later point's colour where it has one.
                    for (int i = 1; i < points.Count; i++)
                    {
                        PointF[] band = new[] { points[i - 1], points[i] }.Select(p => new PointF(x.ValueToPixel(p.XValue), y.ValueToPixel(p.YValues[0])))
                            .Concat(new[] { points[i], points[i - 1] }.Select(p => new PointF(x.ValueToPixel(p.XValue),
                                series.ChartType == SeriesChartType.Range && p.YValues.Length > 1 ? y.ValueToPixel(p.YValues[1]) : area.plot.Bottom))).ToArray();
                        if (points[i].Color.IsEmpty || points[i].Color == series.Color)
                        {
                            g.FillPolygon(fill, band);
                        }
                        else
                        {
                            using (Brush brush = new SolidBrush(points[i].Color))
                            {
                                g.FillPolygon(brush, band);
                            }
                        }
                        if (!points[i].BorderColor.IsEmpty && points[i].BorderColor != Color.Transparent)
                        {
                            using (Pen pen = new Pen(points[i].BorderColor, points[i].BorderWidth))
                            {
                                g.DrawPolygon(pen, band);
                            }
                        }
                    }
                    break;
                case SeriesChartType.Column:
                    float width = ColumnWidth(area, series);
                    foreach (DataPoint p in points)
                    {
                        float px = x.ValueToPixel(p.XValue), py = y.ValueToPixel(p.YValues[0]), zero = y.ValueToPixel(Math.Max(y.min, 0));
                        using (Brush brush = new SolidBrush(p.Color.IsEmpty ? color : p.Color))
                        {
                            g.FillRectangle(brush, px - width / 2, Math.Min(py, zero), width, Math.Abs(zero - py));
                        }
                    }
                    break;
            }
            foreach (DataPoint p in points)
            {
                if (p.MarkerStyle != MarkerStyle.None)
                {
                    DrawMarker(g, p.MarkerStyle, p.MarkerColor.IsEmpty ? color : p.MarkerColor, p.MarkerSize, x.ValueToPixel(p.XValue), y.ValueToPixel(p.YValues[0]));
                }
                if (p.Label != "" || series.IsValueShownAsLabel)
                {
                    g.DrawString(p.Label != "" ? p.Label : p.YValues[0].ToString("G4"), Font, Brushes.Black, x.ValueToPixel(p.XValue), y.ValueToPixel(p.YValues[0]) - Font.Height);
                }
            }
            fill.Dispose();
        }

        private static void DrawMarker(Graphics g, MarkerStyle style, Color color, int size, float px, float py)
        {
            float h = size / 2f;
            using (Brush brush = new SolidBrush(color))
            using (Pen pen = new Pen(color, 2))
            {
                switch (style)
                {
                    case MarkerStyle.Circle:
                        g.FillEllipse(brush, px - h, py - h, size, size);
                        break;
                    case MarkerStyle.Diamond:
                        g.FillPolygon(brush, new[] { new PointF(px, py - h), new PointF(px + h, py), new PointF(px, py + h), new PointF(px - h, py) });
                        break;
                    case MarkerStyle.Cross:
                        g.DrawLine(pen, px - h, py, px + h, py);
                        g.DrawLine(pen, px, py - h, px, py + h);
                        break;
                }
            }
        }

        private void DrawPie(Graphics g, ChartArea area, Series series)
        {
            double total = series.Points.Sum(p => Math.Abs(p.YValues[0]));
            float diameter = Math.Min(area.bounds.Width, area.bounds.Height) - 40;
            if (total <= 0 || diameter <= 0)
            {
                return;
            }
            RectangleF pie = new RectangleF(area.bounds.Left + (area.bounds.Width - diameter) / 2, area.bounds.Top + (area.bounds.Height - diameter) / 2, diameter, diameter);
            float start = -90;
            for (int i = 0; i < series.Points.Count; i++)
            {
                DataPoint p = series.Points[i];
                float sweep = (float)(Math.Abs(p.YValues[0]) / total * 360);
                using (Brush brush = new SolidBrush(p.Color.IsEmpty ? palette[i % palette.Length] : p.Color))
                {
                    g.FillPie(brush, pie.X, pie.Y, pie.Width, pie.Height, start, sweep);
                }
                double middle = (start + sweep / 2) * Math.PI / 180;
                string text = p.Label != "" ? p.Label : series.IsValueShownAsLabel ? p.YValues[0].ToString("G4") : "";
                g.DrawString(text, Font, Brushes.Black, (float)(pie.X + pie.Width / 2 + Math.Cos(middle) * diameter / 3), (float)(pie.Y + pie.Height / 2 + Math.Sin(middle) * diameter / 3));
                start += sweep;
            }
        }
    }

    /// <summary>Prints the chart on its print document's pages.</summary>
    public class PrintingManager
    {
        private Chart chart;

        internal PrintingManager(Chart chart)
        {
            this.chart = chart;
            PrintDocument = new PrintDocument();
            PrintDocument.PrintPage += (sender, e) =>
            {
                using (Bitmap bitmap = new Bitmap(Math.Max(chart.Width, 1), Math.Max(chart.Height, 1)))
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        chart.Draw(g, bitmap.Size);
                    }
                    e.Graphics.DrawImage(bitmap, e.MarginBounds.Location);
                }
            };
        }

        public PrintDocument PrintDocument { get; set; }

        public void Print(bool showPrintDialog)
        {
            if (!showPrintDialog || new PrintDialog { Document = PrintDocument }.ShowDialog() == DialogResult.OK)
            {
                PrintDocument.Print();
            }
        }
    }

    /// <summary>Saves the chart's areas, series, legends and titles to a stream and loads them into another chart.</summary>
    public class ChartSerializer
    {
        private Chart chart;

        internal ChartSerializer(Chart chart)
        {
            this.chart = chart;
        }

        public void Save(Stream stream)
        {
            new BinaryFormatter().Serialize(stream, new object[] { chart.ChartAreas, chart.Series, chart.Legends, chart.Titles });
        }

        public void Load(Stream stream)
        {
            stream.Position = 0;
            object[] parts = (object[])new BinaryFormatter().Deserialize(stream);
            chart.ChartAreas = (NamedCollection<ChartArea>)parts[0];
            chart.Series = (NamedCollection<Series>)parts[1];
            chart.Legends = (NamedCollection<Legend>)parts[2];
            chart.Titles = (NamedCollection<Title>)parts[3];
        }
    }
}
