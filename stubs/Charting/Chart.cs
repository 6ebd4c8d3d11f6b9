// Stand-in for the framework's chart control, System.Windows.Forms.DataVisualization.Charting,
// which mono ships but does not implement (adding a ChartArea or a Series throws). It holds only
// the members this program calls: it keeps what the code sets, converts mouse pixels to axis
// values, paints axes, grid, strip lines, titles and series plainly, and saves itself as an image.
namespace System.Windows.Forms.DataVisualization.Charting
{
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Linq;

	/// <summary>
	/// The library's ChartDashStyle also has NotSet, Dot, DashDot and DashDotDot, and its default
	/// member is NotSet, while an unset style here is Solid.
	/// </summary>
	public enum ChartDashStyle { Solid, Dash }
	/// <summary>
	/// Only four marker shapes; the library's MarkerStyle also has Diamond, Triangle and the Star4
	/// to Star10 shapes.
	/// </summary>
	public enum MarkerStyle { None, Square, Circle, Cross }
	/// <summary>
	/// Only four chart types; the library's SeriesChartType has many more, such as Column, Bar and
	/// Area.
	/// </summary>
	public enum SeriesChartType { Point, FastPoint, Line, FastLine }
	public enum AxisType { Primary, Secondary }
	/// <summary>
	/// The library's AxisEnabled also has False, to hide an axis; this stub offers no way to switch
	/// an axis off.
	/// </summary>
	public enum AxisEnabled { Auto, True }

	/// <summary>Every change of a chart part bumps one counter; a chart repaints when it has moved.</summary>
	public abstract class ChartElement
	{
		internal static int Version;
		internal static readonly Font DefaultFont = new Font("Microsoft Sans Serif", 8f);
		protected void Set<T>(ref T field, T value) { field = value; Version++; }
	}

	public abstract class ChartNamedElement : ChartElement
	{
		string name;
		public string Name { get => name; set => Set(ref name, value); }
	}

	public class ChartCollection<T> : Collection<T>
	{
		readonly Action<T> adopt;
		internal ChartCollection(Action<T> adopt = null) { this.adopt = adopt; }
		/// <summary>
		/// Nothing here rejects a second element with a name already in the collection, unlike the
		/// library's named collections, which throw; with duplicates the name indexer finds the
		/// first.
		/// </summary>
		protected override void InsertItem(int index, T item) { adopt?.Invoke(item); base.InsertItem(index, item); ChartElement.Version++; }
		protected override void RemoveItem(int index) { base.RemoveItem(index); ChartElement.Version++; }
	}

	public class NamedCollection<T> : ChartCollection<T> where T : ChartNamedElement
	{
		internal NamedCollection(Action<T> adopt = null) : base(adopt) { }
		public T this[string name] => this.FirstOrDefault(t => t.Name == name)
			?? throw new ArgumentException("A chart element with the name '" + name + "' could not be found in the '" + typeof(T).Name + "Collection'.");
	}

	public class TitleCollection : ChartCollection<Title>
	{
		/// <summary>
		/// The string becomes the new title's Text here, whereas the library's
		/// TitleCollection.Add(string) takes it as the title's Name and leaves Text empty.
		/// </summary>
		public Title Add(string text) { var t = new Title { Text = text }; Add(t); return t; }
	}

	public class DataPointCollection : ChartCollection<DataPoint>
	{
		internal DataPointCollection(Series s) : base(p => p.Series = s) { }
		public int AddXY(double xValue, double yValue) { var p = new DataPoint(); p.SetValueXY(xValue, yValue); Add(p); return Count - 1; }
	}

	public class Chart : Control, ISupportInitialize
	{
		static readonly Color[] Palette = { Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65), Color.FromArgb(224, 64, 10), Color.FromArgb(5, 100, 146), Color.FromArgb(191, 191, 191), Color.FromArgb(26, 59, 105), Color.FromArgb(255, 227, 130), Color.FromArgb(18, 156, 221), Color.FromArgb(202, 107, 75) };
		static readonly Graphics Measurer = Graphics.FromImage(new Bitmap(1, 1));
		readonly Timer repaint = new Timer { Interval = 40 };
		int painted = -1;

		public NamedCollection<ChartArea> ChartAreas { get; }
		public NamedCollection<Series> Series { get; } = new NamedCollection<Series>();
		public TitleCollection Titles { get; } = new TitleCollection();

		public Chart()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			ChartAreas = new NamedCollection<ChartArea>(a => a.Chart = this);
			// Any change reaches the screen only through this 40 ms poll of the shared version
			// counter, not through an immediate invalidate from the changed element as in the
			// library.
			repaint.Tick += (s, e) => { if (painted != ChartElement.Version) Invalidate(); };
			repaint.Start();
		}

		public void BeginInit() { }
		public void EndInit() { }

		public void SaveImage(string imageFileName, ImageFormat format) { using (var s = File.Create(imageFileName)) SaveImage(s, format); }

		public void SaveImage(Stream imageStream, ImageFormat format)
		{
			using (var bmp = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
			{
				using (var g = Graphics.FromImage(bmp)) { g.Clear(BackColor.A == 255 ? BackColor : Color.White); Draw(g); }
				bmp.Save(imageStream, format);
			}
		}

		protected override void OnPaint(PaintEventArgs e) { base.OnPaint(e); Draw(e.Graphics); }

		protected override void Dispose(bool disposing) { if (disposing) repaint.Dispose(); base.Dispose(disposing); }

		internal static SizeF Measure(string s, Font f) => Measurer.MeasureString(s, f);

		internal Color ColorOf(Series s) => s.Color.IsEmpty ? Palette[Math.Max(0, Series.IndexOf(s)) % Palette.Length] : s.Color;

		int TitlesHeight() => Titles.Sum(t => (int)Math.Ceiling(Measure(t.Text, t.Font).Height));

		/// <summary>The slot of an area: areas are stacked top to bottom below the titles.</summary>
		internal RectangleF Slot(ChartArea a)
		{
			int top = TitlesHeight(), n = Math.Max(1, ChartAreas.Count);
			float h = (ClientSize.Height - top) / (float)n;
			return new RectangleF(0, top + ChartAreas.IndexOf(a) * h, ClientSize.Width, h);
		}

		void Draw(Graphics g)
		{
			painted = ChartElement.Version;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			float y = 0;
			foreach (Title t in Titles)
			{
				SizeF sz = Measure(t.Text, t.Font);
				g.DrawString(t.Text, t.Font, Brushes.Black, (ClientSize.Width - sz.Width) / 2, y);
				y += (float)Math.Ceiling(sz.Height);
			}
			foreach (ChartArea a in ChartAreas) a.Draw(g);
		}
	}

	public class ChartArea : ChartNamedElement
	{
		internal Chart Chart;
		public Axis AxisX { get; }
		public Axis AxisY { get; }
		public Axis AxisY2 { get; }
		public Cursor CursorX { get; } = new Cursor();
		public Cursor CursorY { get; } = new Cursor();

		public ChartArea() { AxisX = new Axis(this, 0); AxisY = new Axis(this, 1); AxisY2 = new Axis(this, 2); }

		/// <summary>The enabled series drawn in this area (a series without an area name goes to the first).</summary>
		internal IEnumerable<Series> Shown => Chart.Series.Where(s => s.Enabled && (s.ChartArea == Name || string.IsNullOrEmpty(s.ChartArea) && Chart.ChartAreas.IndexOf(this) == 0));

		internal bool Y2Shown => AxisY2.Enabled == AxisEnabled.True || Shown.Any(s => s.YAxisType == AxisType.Secondary);

		/// <summary>The inner plot rectangle: the slot less room for labels and axis titles.</summary>
		internal RectangleF PlotRect()
		{
			if (Chart == null) throw new InvalidOperationException("The chart area is not in a chart.");
			RectangleF r = Chart.Slot(this);
			float lh = Chart.Measure("0", AxisX.LabelStyle.Font).Height;
			float left = r.Left + 6 + AxisY.Room(), right = r.Right - 6 - (Y2Shown ? AxisY2.Room() : lh), top = r.Top + lh / 2 + 4;
			float bottom = r.Bottom - 6 - lh - (string.IsNullOrEmpty(AxisX.Title) ? 0 : Chart.Measure(AxisX.Title, AxisX.TitleFont).Height + 2);
			return new RectangleF(left, top, Math.Max(1, right - left), Math.Max(1, bottom - top));
		}

		internal void Draw(Graphics g)
		{
			RectangleF p = PlotRect();
			var axes = Y2Shown ? new[] { AxisX, AxisY, AxisY2 } : new[] { AxisX, AxisY };
			foreach (Axis a in axes) a.DrawGridAndStrips(g, p);
			g.DrawRectangle(Pens.Black, p.X, p.Y, p.Width, p.Height);
			foreach (Axis a in axes) a.DrawLabels(g, p);
			GraphicsState st = g.Save();
			g.SetClip(p);
			foreach (Series s in Shown) s.Draw(g, p, AxisX.Range(), (s.YAxisType == AxisType.Secondary ? AxisY2 : AxisY).Range(), Chart.ColorOf(s));
			g.Restore(st);
		}
	}

	public class Axis : ChartElement
	{
		readonly ChartArea area;
		readonly int kind; // 0 = X, 1 = Y, 2 = Y2
		double minimum = double.NaN, maximum = double.NaN, interval, intervalOffset;
		string title = "";
		Font titleFont = DefaultFont;
		bool isLabelAutoFit = true;
		AxisEnabled enabled;

		internal Axis(ChartArea area, int kind) { this.area = area; this.kind = kind; }

		/// <summary>Minimum and Maximum read the range computed from the data while they are not set (NaN).</summary>
		public double Minimum { get => Range().Item1; set => Set(ref minimum, value); }
		public double Maximum { get => Range().Item2; set => Set(ref maximum, value); }
		public double Interval { get => interval; set => Set(ref interval, value); }
		public double IntervalOffset { get => intervalOffset; set => Set(ref intervalOffset, value); }
		public string Title { get => title; set => Set(ref title, value); }
		public Font TitleFont { get => titleFont; set => Set(ref titleFont, value); }
		/// <summary>
		/// The flag is only stored: labels here always keep LabelStyle.Font, while the library's
		/// auto-fit may shrink, stagger or turn labels so they fit.
		/// </summary>
		public bool IsLabelAutoFit { get => isLabelAutoFit; set => Set(ref isLabelAutoFit, value); }
		public AxisEnabled Enabled { get => enabled; set => Set(ref enabled, value); }
		public LabelStyle LabelStyle { get; } = new LabelStyle();
		public Grid MajorGrid { get; } = new Grid();
		public ChartCollection<StripLine> StripLines { get; } = new ChartCollection<StripLine>();

		bool Vertical => kind > 0;

		public double PixelPositionToValue(double position)
		{
			RectangleF p = area.PlotRect();
			var (min, max) = Range();
			return Vertical ? max - (position - p.Top) * (max - min) / p.Height : min + (position - p.Left) * (max - min) / p.Width;
		}

		float ToPixel(double v, RectangleF p, double min, double max) =>
			(float)(Vertical ? p.Bottom - (v - min) * p.Height / (max - min) : p.Left + (v - min) * p.Width / (max - min));

		/// <summary>The range as set; an unset end comes from the data of the area's series on this axis, rounded out to a step.</summary>
		internal (double, double) Range()
		{
			if (!double.IsNaN(minimum) && !double.IsNaN(maximum)) return (minimum, maximum);
			var values = (area.Chart == null ? Enumerable.Empty<Series>() : area.Shown)
				.Where(s => kind == 0 || (s.YAxisType == AxisType.Secondary) == (kind == 2))
				.SelectMany(s => s.Points).Select(pt => kind == 0 ? pt.XValue : pt.YValues[0]).Where(v => !double.IsNaN(v) && !double.IsInfinity(v)).ToList();
			double lo = values.Count > 0 ? values.Min() : 0, hi = values.Count > 0 ? values.Max() : 1;
			if (!double.IsNaN(minimum)) lo = minimum;
			if (!double.IsNaN(maximum)) hi = maximum;
			if (hi <= lo) { lo -= 1; hi += 1; }
			double step = NiceStep(lo, hi);
			return (double.IsNaN(minimum) ? Math.Floor(lo / step) * step : lo, double.IsNaN(maximum) ? Math.Ceiling(hi / step) * step : hi);
		}

		static double NiceStep(double min, double max)
		{
			double raw = (max - min) / 5, mag = Math.Pow(10, Math.Floor(Math.Log10(raw)));
			return new[] { 1, 2, 5, 10 }.Select(m => m * mag).First(s => s >= raw);
		}

		/// <summary>Lines and labels fall at Minimum + IntervalOffset + k * step inside the range.</summary>
		static IEnumerable<double> Ticks(double min, double max, double step, double offset)
		{
			if (!(max > min)) yield break;
			if (!(step > 0) || (max - min) / step > 200) step = NiceStep(min, max);
			double start = min + offset - Math.Floor(offset / step) * step;
			for (int k = 0; start + k * step <= max + step * 1e-9; k++) yield return start + k * step;
		}

		/// <summary>The label values and their texts (a value within rounding of zero reads 0).</summary>
		IEnumerable<(double, string)> Labels()
		{
			var (min, max) = Range();
			return Ticks(min, max, interval, intervalOffset).Select(v => (v, (Math.Abs(v) < (max - min) * 1e-9 ? 0 : v).ToString("G10")));
		}

		/// <summary>The width a vertical axis takes beside the plot: its labels and its title.</summary>
		internal float Room() =>
			Labels().Select(l => Chart.Measure(l.Item2, LabelStyle.Font).Width).DefaultIfEmpty(0).Max() + 4
			+ (string.IsNullOrEmpty(title) ? 0 : Chart.Measure(title, titleFont).Height + 2);

		internal void DrawGridAndStrips(Graphics g, RectangleF p)
		{
			var (min, max) = Range();
			if (!(max > min)) return;
			if (MajorGrid.Enabled)
				using (var pen = new Pen(MajorGrid.LineColor) { DashStyle = Dash(MajorGrid.LineDashStyle) })
					foreach (double v in Ticks(min, max, double.IsNaN(MajorGrid.Interval) || MajorGrid.Interval <= 0 ? interval : MajorGrid.Interval, intervalOffset))
						Line(g, pen, p, ToPixel(v, p, min, max));
			foreach (StripLine s in StripLines)
				using (var pen = new Pen(s.BorderColor, s.BorderWidth) { DashStyle = Dash(s.BorderDashStyle) })
					foreach (double v in s.Interval > 0 ? Ticks(min, max, s.Interval, s.IntervalOffset) : new[] { s.IntervalOffset })
						if (v >= min && v <= max) Line(g, pen, p, ToPixel(v, p, min, max));
		}

		void Line(Graphics g, Pen pen, RectangleF p, float at)
		{
			if (Vertical) g.DrawLine(pen, p.Left, at, p.Right, at); else g.DrawLine(pen, at, p.Top, at, p.Bottom);
		}

		internal static DashStyle Dash(ChartDashStyle s) => s == ChartDashStyle.Dash ? DashStyle.Dash : DashStyle.Solid;

		internal void DrawLabels(Graphics g, RectangleF p)
		{
			var (min, max) = Range();
			Font f = LabelStyle.Font;
			foreach (var (v, s) in Labels())
			{
				SizeF sz = Chart.Measure(s, f);
				float at = ToPixel(v, p, min, max);
				if (kind == 0) g.DrawString(s, f, Brushes.Black, at - sz.Width / 2, p.Bottom + 3);
				else g.DrawString(s, f, Brushes.Black, kind == 1 ? p.Left - 3 - sz.Width : p.Right + 3, at - sz.Height / 2);
			}
			if (string.IsNullOrEmpty(title)) return;
			SizeF tz = Chart.Measure(title, titleFont);
			if (kind == 0) { g.DrawString(title, titleFont, Brushes.Black, p.Left + (p.Width - tz.Width) / 2, p.Bottom + 3 + Chart.Measure("0", f).Height + 2); return; }
			GraphicsState st = g.Save();
			float room = Room();
			g.TranslateTransform(kind == 1 ? p.Left - room - 4 : p.Right + room + 4, p.Top + p.Height / 2);
			g.RotateTransform(kind == 1 ? -90 : 90);
			g.DrawString(title, titleFont, Brushes.Black, -tz.Width / 2, 0);
			g.Restore(st);
		}
	}

	public class LabelStyle : ChartElement
	{
		Font font = DefaultFont;
		public Font Font { get => font; set => Set(ref font, value); }
	}

	public class Grid : ChartElement
	{
		double interval = double.NaN;
		ChartDashStyle lineDashStyle;
		Color lineColor = Color.Black;
		bool enabled = true;
		public double Interval { get => interval; set => Set(ref interval, value); }
		public ChartDashStyle LineDashStyle { get => lineDashStyle; set => Set(ref lineDashStyle, value); }
		public Color LineColor { get => lineColor; set => Set(ref lineColor, value); }
		public bool Enabled { get => enabled; set => Set(ref enabled, value); }
	}

	/// <summary>A line across the plot at IntervalOffset (Interval 0), or repeated every Interval.</summary>
	public class StripLine : ChartElement
	{
		double interval, intervalOffset;
		int borderWidth = 1;
		ChartDashStyle borderDashStyle;
		Color borderColor = Color.Black;
		public double Interval { get => interval; set => Set(ref interval, value); }
		public double IntervalOffset { get => intervalOffset; set => Set(ref intervalOffset, value); }
		public int BorderWidth { get => borderWidth; set => Set(ref borderWidth, value); }
		public ChartDashStyle BorderDashStyle { get => borderDashStyle; set => Set(ref borderDashStyle, value); }
		public Color BorderColor { get => borderColor; set => Set(ref borderColor, value); }
	}

	public class Cursor : ChartElement
	{
		bool isUserSelectionEnabled;
		/// <summary>
		/// The flag is only stored: this stub does no mouse selection, whereas the library lets the
		/// user drag out a selection range on that axis.
		/// </summary>
		public bool IsUserSelectionEnabled { get => isUserSelectionEnabled; set => Set(ref isUserSelectionEnabled, value); }
	}

	public class Title : ChartElement
	{
		string text = "";
		Font font = DefaultFont;
		public string Text { get => text; set => Set(ref text, value); }
		public Font Font { get => font; set => Set(ref font, value); }
	}

	public class Series : ChartNamedElement
	{
		string chartArea, markerImage;
		/// <summary>
		/// A new series here draws as a Line, while the library's default chart type for a series
		/// is Column.
		/// </summary>
		SeriesChartType chartType = SeriesChartType.Line;
		Color color;
		bool enabled = true;
		AxisType yAxisType;
		MarkerStyle markerStyle;
		int markerSize = 5, borderWidth = 1;
		ChartDashStyle borderDashStyle;
		Image image;

		public Series() { Points = new DataPointCollection(this); }

		public string ChartArea { get => chartArea; set => Set(ref chartArea, value); }
		public SeriesChartType ChartType { get => chartType; set => Set(ref chartType, value); }
		public Color Color { get => color; set => Set(ref color, value); }
		public bool Enabled { get => enabled; set => Set(ref enabled, value); }
		public AxisType YAxisType { get => yAxisType; set => Set(ref yAxisType, value); }
		public MarkerStyle MarkerStyle { get => markerStyle; set => Set(ref markerStyle, value); }
		public int MarkerSize { get => markerSize; set => Set(ref markerSize, value); }
		public int BorderWidth { get => borderWidth; set => Set(ref borderWidth, value); }
		public ChartDashStyle BorderDashStyle { get => borderDashStyle; set => Set(ref borderDashStyle, value); }
		/// <summary>An image file drawn in place of the markers; a file that does not load leaves the markers.</summary>
		public string MarkerImage { get => markerImage; set { Set(ref markerImage, value); try { image = Image.FromFile(value); } catch (Exception) { image = null; } } }
		public DataPointCollection Points { get; }

		internal void Draw(Graphics g, RectangleF p, (double, double) x, (double, double) y, Color c)
		{
			if (!(x.Item2 > x.Item1 && y.Item2 > y.Item1)) return;
			Func<DataPoint, PointF> at = pt => new PointF(
				(float)Math.Max(-1e6, Math.Min(1e6, p.Left + (pt.XValue - x.Item1) * p.Width / (x.Item2 - x.Item1))),
				(float)Math.Max(-1e6, Math.Min(1e6, p.Bottom - (pt.YValues[0] - y.Item1) * p.Height / (y.Item2 - y.Item1))));
			bool line = chartType == SeriesChartType.Line || chartType == SeriesChartType.FastLine;
			var pts = Points.Where(pt => !double.IsNaN(pt.XValue) && !double.IsNaN(pt.YValues[0])).ToList();
			if (line && pts.Count > 1)
				using (var pen = new Pen(c, borderWidth) { DashStyle = Axis.Dash(borderDashStyle) })
					g.DrawLines(pen, pts.Select(at).ToArray());
			if (chartType == SeriesChartType.FastLine) return;
			foreach (DataPoint pt in pts)
			{
				PointF q = at(pt);
				if (!p.Contains(q)) continue;
				MarkerStyle m = pt.MarkerStyle == MarkerStyle.None && !line ? MarkerStyle.Circle : pt.MarkerStyle;
				if (image != null) g.DrawImage(image, q.X - image.Width / 2f, q.Y - image.Height / 2f);
				else if (m != MarkerStyle.None) pt.DrawMarker(g, q, m, pt.Color.IsEmpty ? c : pt.Color);
				if (!string.IsNullOrEmpty(pt.Label)) g.DrawString(pt.Label, DefaultFont, Brushes.Black, q.X + pt.MarkerSize / 2f + 2, q.Y - pt.MarkerSize / 2f - DefaultFont.Height);
			}
		}
	}

	/// <summary>A point; its marker settings fall back to its series' until set.</summary>
	public class DataPoint : ChartElement
	{
		internal Series Series;
		double xValue;
		double[] yValues = { 0 };
		string label;
		MarkerStyle? markerStyle;
		int? markerSize;
		Color color, borderColor;
		int markerBorderWidth = 1;

		public double XValue { get => xValue; set => Set(ref xValue, value); }
		public double[] YValues { get => yValues; set => Set(ref yValues, value); }
		public string Label { get => label; set => Set(ref label, value); }
		public MarkerStyle MarkerStyle { get => markerStyle ?? Series?.MarkerStyle ?? MarkerStyle.None; set => Set(ref markerStyle, value); }
		public int MarkerSize { get => markerSize ?? Series?.MarkerSize ?? 5; set => Set(ref markerSize, value); }
		public Color Color { get => color; set => Set(ref color, value); }
		public Color BorderColor { get => borderColor; set => Set(ref borderColor, value); }
		public int MarkerBorderWidth { get => markerBorderWidth; set => Set(ref markerBorderWidth, value); }

		public void SetValueXY(object xValue, params object[] yValue)
		{
			this.xValue = Convert.ToDouble(xValue);
			yValues = yValue.Select(v => Convert.ToDouble(v)).ToArray();
			Version++;
		}

		/// <summary>Fills the marker with the point colour and outlines it with BorderColor when that is set.</summary>
		internal void DrawMarker(Graphics g, PointF q, MarkerStyle m, Color fill)
		{
			float s = MarkerSize, h = s / 2, t = s / 6;
			using (var path = new GraphicsPath())
			{
				if (m == MarkerStyle.Circle) path.AddEllipse(q.X - h, q.Y - h, s, s);
				else if (m == MarkerStyle.Square) path.AddRectangle(new RectangleF(q.X - h, q.Y - h, s, s));
				else
				{
					// A plus of arm half-width t, turned 45 degrees.
					var plus = new[] { new PointF(-t, -h), new PointF(t, -h), new PointF(t, -t), new PointF(h, -t), new PointF(h, t), new PointF(t, t), new PointF(t, h), new PointF(-t, h), new PointF(-t, t), new PointF(-h, t), new PointF(-h, -t), new PointF(-t, -t) };
					path.AddPolygon(plus.Select(v => new PointF(q.X + (v.X - v.Y) * 0.7071f, q.Y + (v.X + v.Y) * 0.7071f)).ToArray());
				}
				using (var b = new SolidBrush(fill)) g.FillPath(b, path);
				if (!borderColor.IsEmpty && markerBorderWidth > 0)
					using (var pen = new Pen(borderColor, markerBorderWidth)) g.DrawPath(pen, path);
			}
		}
	}
}
