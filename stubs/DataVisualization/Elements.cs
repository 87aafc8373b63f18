// Stands in for the .NET Framework chart control (System.Windows.Forms.DataVisualization), which Mono lacks:
// the chart's elements (areas, axes, series, points, legends, titles), holding only the state the suite sets and reads.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }
    public enum SeriesChartType { Point, Line, Column, Area, Range, Pie }
    public enum MarkerStyle { None, Circle, Diamond, Cross }
    public enum AxisName { X, Y }
    public enum AxisEnabled { Auto, True, False }
    public enum GradientStyle { None, TopBottom }
    public enum BorderSkinStyle { None, Emboss }
    public enum LegendStyle { Column, Row }
    public enum LegendImageStyle { Rectangle, Marker }
    public enum ChartElementType { Nothing, DataPoint }
    public enum AreaAlignmentOrientations { None, Vertical }
    public enum AreaAlignmentStyles { None, All }

    /// <summary>The names of System.Drawing.Drawing2D.HatchStyle, with None.</summary>
    public enum ChartHatchStyle
    {
        None, BackwardDiagonal, Cross, DarkDownwardDiagonal, DarkHorizontal, DarkUpwardDiagonal, DarkVertical,
        DashedDownwardDiagonal, DashedHorizontal, DashedUpwardDiagonal, DashedVertical, DiagonalBrick, DiagonalCross,
        Divot, DottedDiamond, DottedGrid, ForwardDiagonal, Horizontal, HorizontalBrick, LargeCheckerBoard,
        LargeConfetti, LargeGrid, LightDownwardDiagonal, LightHorizontal, LightUpwardDiagonal, LightVertical,
        NarrowHorizontal, NarrowVertical, OutlinedDiamond, Percent05, Percent10, Percent20, Percent25, Percent30,
        Percent40, Percent50, Percent60, Percent70, Percent75, Percent80, Percent90, Plaid, Shingle,
        SmallCheckerBoard, SmallConfetti, SmallGrid, SolidDiamond, Sphere, Trellis, Vertical, Wave, Weave,
        WideDownwardDiagonal, WideUpwardDiagonal, ZigZag
    }

    [Serializable]
    public class ChartNamedElement
    {
        public string Name { get; set; }
    }

    /// <summary>A list of elements that can also be found by name.</summary>
    [Serializable]
    public class NamedCollection<T> : Collection<T> where T : ChartNamedElement
    {
        public T this[string name]
        {
            get
            {
                T element = FindByName(name);
                if (element == null)
                {
                    throw new ArgumentException("No chart element named '" + name + "'.");
                }
                return element;
            }
        }

        public T FindByName(string name)
        {
            return this.FirstOrDefault(e => e.Name == name);
        }
    }

    [Serializable]
    public class ElementPosition
    {
        public bool Auto { get; set; } = true;
        /// <summary>In percent of the chart's size, as laid out by the last paint.</summary>
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }

    [Serializable]
    public class Grid
    {
        public bool Enabled { get; set; } = true;
        public Color LineColor { get; set; } = Color.Black;
        public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;
        public int LineWidth { get; set; } = 1;
        public double Interval { get; set; }
    }

    [Serializable]
    public class TickMark : Grid
    {
    }

    [Serializable]
    public class LabelStyle
    {
        public bool Enabled { get; set; } = true;
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8F);
        public string Format { get; set; } = "";
        public double IntervalOffset { get; set; }
    }

    [Serializable]
    public class CustomLabel
    {
        public double FromPosition;
        public double ToPosition;
        public string Text;
    }

    [Serializable]
    public class CustomLabelsCollection : Collection<CustomLabel>
    {
        public CustomLabel Add(double fromPosition, double toPosition, string text)
        {
            CustomLabel label = new CustomLabel { FromPosition = fromPosition, ToPosition = toPosition, Text = text };
            Add(label);
            return label;
        }
    }

    /// <summary>The part of the axis shown: the range a box selection zoomed to, else the whole axis.</summary>
    [Serializable]
    public class AxisScaleView
    {
        internal Axis axis;
        internal double from = double.NaN, to = double.NaN;

        public bool IsZoomed { get { return !double.IsNaN(from); } }

        public double ViewMinimum { get { return axis.min; } }

        public void ZoomReset()
        {
            from = to = double.NaN;
        }
    }

    [Serializable]
    public class Cursor
    {
        public double Interval { get; set; } = 1;
        public bool IsUserSelectionEnabled { get; set; }
    }

    [Serializable]
    public class Axis
    {
        // The range and the pixel span of the last paint, for the conversions between values and pixels.
        internal double min = 0, max = 1;
        internal float pixelFrom, pixelTo;

        public Axis()
        {
            ScaleView = new AxisScaleView { axis = this };
        }

        public string Title { get; set; } = "";
        public Font TitleFont { get; set; } = new Font("Microsoft Sans Serif", 8F);
        /// <summary>NaN: taken from the points.</summary>
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        /// <summary>0: chosen from the range.</summary>
        public double Interval { get; set; }
        public AxisEnabled Enabled { get; set; }
        public bool IsLogarithmic { get; set; }
        public bool IsStartedFromZero { get; set; } = true;
        public LabelStyle LabelStyle { get; set; } = new LabelStyle();
        public Grid MajorGrid { get; set; } = new Grid();
        public Grid MinorGrid { get; set; } = new Grid { Enabled = false };
        public TickMark MajorTickMark { get; set; } = new TickMark();
        public TickMark MinorTickMark { get; set; } = new TickMark { Enabled = false };
        public AxisScaleView ScaleView { get; }
        public CustomLabelsCollection CustomLabels { get; } = new CustomLabelsCollection();

        internal double Scale(double value)
        {
            return IsLogarithmic ? Math.Log10(value) : value;
        }

        internal float ValueToPixel(double value)
        {
            return (float)(pixelFrom + (Scale(value) - Scale(min)) / (Scale(max) - Scale(min)) * (pixelTo - pixelFrom));
        }

        public double PixelPositionToValue(double position)
        {
            double scaled = Scale(min) + (position - pixelFrom) / (pixelTo - pixelFrom) * (Scale(max) - Scale(min));
            return IsLogarithmic ? Math.Pow(10, scaled) : scaled;
        }
    }

    [Serializable]
    public class ChartArea : ChartNamedElement
    {
        // The area's rectangle and plot rectangle in pixels, from the last paint.
        internal RectangleF bounds, plot;

        public bool Visible { get; set; } = true;
        public ChartDashStyle BorderDashStyle { get; set; }
        public string AlignWithChartArea { get; set; } = "NotSet";
        public AreaAlignmentOrientations AlignmentOrientation { get; set; }
        public AreaAlignmentStyles AlignmentStyle { get; set; }
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Cursor CursorX { get; } = new Cursor();
        public Cursor CursorY { get; } = new Cursor();
        public ElementPosition Position { get; } = new ElementPosition();
        public ElementPosition InnerPlotPosition { get; } = new ElementPosition();

        public override string ToString()
        {
            return "ChartArea-" + Name;
        }
    }

    /// <summary>
    /// The look of a series or of one point. A point's look that is not set is its series'.
    /// </summary>
    [Serializable]
    public class DataPointCustomProperties : ChartNamedElement
    {
        internal DataPointCustomProperties series;
        private Dictionary<string, object> values = new Dictionary<string, object>();

        private T Get<T>(T unset, [CallerMemberName] string name = null)
        {
            object value;
            if (values.TryGetValue(name, out value))
            {
                return (T)value;
            }
            return series != null ? series.Get(unset, name) : unset;
        }

        private void Set(object value, [CallerMemberName] string name = null)
        {
            values[name] = value;
        }

        public Color Color { get { return Get(Color.Empty); } set { Set(value); } }
        public Color BorderColor { get { return Get(Color.Empty); } set { Set(value); } }
        public int BorderWidth { get { return Get(1); } set { Set(value); } }
        public ChartDashStyle BorderDashStyle { get { return Get(ChartDashStyle.Solid); } set { Set(value); } }
        public ChartHatchStyle BackHatchStyle { get { return Get(ChartHatchStyle.None); } set { Set(value); } }
        public MarkerStyle MarkerStyle { get { return Get(MarkerStyle.None); } set { Set(value); } }
        public Color MarkerColor { get { return Get(Color.Empty); } set { Set(value); } }
        public int MarkerSize { get { return Get(5); } set { Set(value); } }
        public Color MarkerBorderColor { get { return Get(Color.Empty); } set { Set(value); } }
        public int MarkerBorderWidth { get { return Get(1); } set { Set(value); } }
        public string ToolTip { get { return Get(""); } set { Set(value); } }
        public string AxisLabel { get { return Get(""); } set { Set(value); } }
        public string Label { get { return Get(""); } set { Set(value); } }
        public string LegendText { get { return Get(""); } set { Set(value); } }
        public bool IsValueShownAsLabel { get { return Get(false); } set { Set(value); } }
        public bool IsVisibleInLegend { get { return Get(true); } set { Set(value); } }

        /// <summary>A named custom property of the chart type (e.g. the pie's "CollectedThreshold").</summary>
        public string this[string name] { get { return Get<string>(null, name); } set { Set(value, name); } }
    }

    [Serializable]
    public class DataPoint : DataPointCustomProperties
    {
        public DataPoint()
        {
        }

        public DataPoint(double xValue, double yValue)
        {
            XValue = xValue;
            YValues = new double[] { yValue };
        }

        public double XValue { get; set; }
        public double[] YValues { get; set; } = new double[] { 0 };

        public void SetValueY(params object[] yValue)
        {
            YValues = yValue.Select(Convert.ToDouble).ToArray();
        }
    }

    [Serializable]
    public class DataPointCollection : Collection<DataPoint>
    {
        internal Series series;

        protected override void InsertItem(int index, DataPoint item)
        {
            item.series = series;
            base.InsertItem(index, item);
        }

        public int AddXY(double xValue, double yValue)
        {
            Add(new DataPoint(xValue, yValue));
            return Count - 1;
        }

        public DataPoint FindMaxByValue()
        {
            return this.OrderByDescending(p => p.YValues[0]).FirstOrDefault();
        }

        public DataPoint FindMinByValue()
        {
            return this.OrderBy(p => p.YValues[0]).FirstOrDefault();
        }
    }

    [Serializable]
    public class Series : DataPointCustomProperties
    {
        public Series()
        {
            Points = new DataPointCollection { series = this };
        }

        public string ChartArea { get; set; } = "";
        public string Legend { get; set; } = "";
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        public int YValuesPerPoint { get; set; } = 1;
        public bool Enabled { get; set; } = true;
        public DataPointCollection Points { get; }
    }

    [Serializable]
    public class LegendCell : ChartNamedElement
    {
        public string Text { get; set; } = "";
        public Font Font { get; set; }
        public Color ForeColor { get; set; } = Color.Black;
        public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleCenter;
    }

    [Serializable]
    public class LegendItem : ChartNamedElement
    {
        public bool Enabled { get; set; } = true;
        public NamedCollection<LegendCell> Cells { get; } = new NamedCollection<LegendCell>();
        public LegendImageStyle ImageStyle { get; set; }
        public Color MarkerColor { get; set; }
        public int MarkerSize { get; set; } = 5;
        public MarkerStyle MarkerStyle { get; set; }
    }

    [Serializable]
    public class Legend : ChartNamedElement
    {
        public bool Enabled { get; set; } = true;
        public StringAlignment Alignment { get; set; }
        public string DockedToChartArea { get; set; } = "NotSet";
        public bool IsTextAutoFit { get; set; } = true;
        public LegendStyle LegendStyle { get; set; }
        public NamedCollection<LegendItem> CustomItems { get; } = new NamedCollection<LegendItem>();
    }

    [Serializable]
    public class Title : ChartNamedElement
    {
        public string Text { get; set; } = "";
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8F);
    }

    public class BorderSkin
    {
        public Color PageColor { get; set; }
        public BorderSkinStyle SkinStyle { get; set; }
    }

    public class HitTestResult
    {
        public ChartArea ChartArea { get; set; }
        public Series Series { get; set; }
        public int PointIndex { get; set; } = -1;
    }

    public class ChartPaintEventArgs : EventArgs
    {
        public object ChartElement { get; set; }
        public ChartGraphics ChartGraphics { get; set; }
    }

    public class ViewEventArgs : EventArgs
    {
    }

    public class ToolTipEventArgs : EventArgs
    {
        public int X { get; set; }
        public int Y { get; set; }
        public string Text { get; set; }
    }

    /// <summary>The drawing surface handed to PostPaint, with positions in percent of the chart's size.</summary>
    public class ChartGraphics
    {
        internal Chart chart;
        internal SizeF size;

        public Graphics Graphics { get; set; }

        public double GetPositionFromAxis(string chartAreaName, AxisName axis, double axisValue)
        {
            ChartArea area = chart.ChartAreas[chartAreaName];
            return axis == AxisName.X ? area.AxisX.ValueToPixel(axisValue) * 100 / size.Width : area.AxisY.ValueToPixel(axisValue) * 100 / size.Height;
        }

        public PointF GetAbsolutePoint(PointF point)
        {
            return new PointF(point.X * size.Width / 100, point.Y * size.Height / 100);
        }
    }
}
