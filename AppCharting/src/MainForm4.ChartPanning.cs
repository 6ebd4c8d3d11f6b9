/*
 * Sets DPI-scaled fonts on the form and its controls, and handles mouse input on the chart's axes.
 * A left-button press stores the axis values under the pointer in AppSettings.NoiseFloor and
 * ReferenceLevel. Each later left-drag move shifts the X and Y axis ranges by that anchor minus
 * the current pointer value, clamped to limits that depend on
 * AppSettings.ActiveDisplayOptions.IsLinear. Pointer enter and leave toggle
 * AppSettings.IsRecording, which the move handler reads. ShiftAxisOffsets uses IsPixelYOutside and
 * IsPixelXOutside to move an axis's interval offset so that one grid tick falls exactly on zero.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Timers;

using Dew.Math;
using Dew.Signal;
using Dew.Signal.Audio;

namespace App.Charting
{
	public partial class MainForm4 : System.Windows.Forms.Form
	{
        /// <summary>
        /// The scale is stored in AppSettings.DpiScale before any font is built because every size
        /// below reads it back.
        /// </summary>
        void ApplyFonts()
		{
  			// DpiScale is the horizontal DPI against the 96 DPI baseline; for example, 144 DPI gives
  			// 1.5.
  			Graphics graphics = CreateGraphics();

			AppSettings.DpiScale = graphics.DpiX / 96.0f;

			// Every size below is baseSize divided by DpiScale, so fonts shrink as DPI rises. For
			// example, a base of 12 at 1.5 gives 8 points. A DpiScale of zero would give an infinite
			// size.
			double baseSize = AppSettings.BaseFontSize;

			Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), Convert.ToSingle(baseSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
			chart.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), Convert.ToSingle(baseSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
			chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.TitleFont = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), Convert.ToSingle(baseSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
			chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.TitleFont = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), Convert.ToSingle(baseSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
			// Axis tick labels take their font family from a different table entry than the other
			// controls, at the same size.
			chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.LabelStyle.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(13505), Convert.ToSingle(baseSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
			chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.LabelStyle.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(13505), Convert.ToSingle(baseSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
			displayGroup.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), Convert.ToSingle(baseSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
			axesGroup.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), Convert.ToSingle(baseSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
			axisCombo.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), Convert.ToSingle(baseSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
			styleCombo.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), Convert.ToSingle(baseSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
			modeCombo.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), Convert.ToSingle(baseSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
			bitsInput.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), Convert.ToSingle(baseSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
			rangeCombo.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), Convert.ToSingle(baseSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
			colorCombo2.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), Convert.ToSingle(baseSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
			colorCombo.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), Convert.ToSingle(baseSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
			// The status bar is the only control at 90 percent of the base size; a base of 12 at a
			// scale of 1.5 gives 0.9 * 12 / 1.5 = 7.2 points.
			statusBar.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), Convert.ToSingle(0.9 * baseSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
			settingsGroup.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), Convert.ToSingle(baseSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
			commandBox.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), Convert.ToSingle(baseSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
			channelCombo.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), Convert.ToSingle(baseSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
			intervalCombo.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), Convert.ToSingle(baseSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
      	}

		/// <summary>
		/// For each axis whose zero value lies within five pixels of the pointer, lists the tick
		/// values and subtracts the one nearest zero from IntervalOffset. For example, with Minimum
		/// -50, Interval 20 and offset 3, the ticks are -47, -27, -7, 13 and so on. The nearest is
		/// -7, so the offset becomes 10 and the ticks become -40, -20, 0.
		/// </summary>
		void ShiftAxisOffsets(Object sender, MouseEventArgs e)
		{
			if (IsPixelYOutside(e.Y))
			{
				Vector ticks = new Vector(20);
				Vector absTicks = new Vector(20);
				double position = AppSettings.MinRange;

				// Slots the loop below does not reach keep this fill value and still take part in
				// the minimum search.
				for (int i = 0; i < 20; i++)
					ticks.Values[i] = AppSettings.MinRange;

				// Each tick is stored before the test, so the last one stored is the first tick
				// above Maximum.
				for (int i = 0; position <= chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum; i++)
				{
					ticks.Values[i] = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.IntervalOffset + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval * i;
					position = ticks.Values[i];

				}
				
				absTicks.Copy(ticks);
				absTicks.Abs();
				int os; double od;
				// Finds the smallest absolute value over all 20 slots and writes its index to os.
				absTicks.Min(out od, out os, 0, 20);
				// After this, tick i equals Minimum plus Interval times (i - os), so tick os sits
				// exactly on zero.
				chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.IntervalOffset -= ticks.Values[os];
				
			}
			if (IsPixelXOutside(e.X))
			{
				Vector ticks = new Vector(20);
				Vector absTicks = new Vector(20);
				double position = -AppSettings.SamplingRate / 2.0;

				// X uses -SamplingRate/2 as its fill value, the same value the drag code uses as the
				// X lower bound when not in magnitude mode.
				for (int i = 0; i < 20; i++)
					ticks.Values[i] = -AppSettings.SamplingRate / 2.0;

				// Same alignment for X, stopping once a tick passes AxisX.Maximum.
				for (int i = 0; position <= chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum; i++)
				{
					ticks.Values[i] = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.IntervalOffset + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval * i;
					position = ticks.Values[i];
				}
				absTicks.Copy(ticks);
				absTicks.Abs();
				int os; double od;
				absTicks.Min(out od, out os, 0, 20);
				chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.IntervalOffset -= ticks.Values[os];
				
			}
		}
		
		/// <summary>
		/// Returns true when the values five pixels below and above the pointer straddle zero,
		/// meaning zero lies within the 10-pixel band. Screen Y grows downward, so pixelY + 5 maps
		/// to the lower value.
		/// </summary>
		bool IsPixelYOutside(int pixelY)
		{
			double below = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.PixelPositionToValue(pixelY + 5.0);
			double above = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.PixelPositionToValue(pixelY - 5.0);
			
			if (below < 0 && above > 0)
				return true;
			return false;
		}
		
		/// <summary>
		/// Returns true when the values five pixels left and right of the pointer straddle zero on
		/// the X axis.
		/// </summary>
		bool IsPixelXOutside(int pixelX)
		{
			double left = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.PixelPositionToValue(pixelX - 5.0);
			double right = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.PixelPositionToValue(pixelX + 5.0);
			
			if (left < 0 && right > 0)
				return true;
			return false;
		}

		/// <summary>
		/// Records the drag anchor. Presses outside the axis ranges, or any exception from the
		/// pixel conversion, leave the previous anchor in place.
		/// </summary>
		void OnChartMouseDown(Object sender, MouseEventArgs e)
		{
			bool outside;

			if (e.Button == MouseButtons.Left)
			{
				try
				{
					double x = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.PixelPositionToValue(e.X);
					double y = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.PixelPositionToValue(e.Y);
					outside =
						x < chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum ||
						x > chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum ||
						y < chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum ||
						y > chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum;
					if (!outside)
					{
						AppSettings.NoiseFloor = x;
						AppSettings.ReferenceLevel = y;
					}
					else
						return;
				}
				catch
				{
				}

			}

		}

		/// <summary>
		/// While this flag is set, each mouse move gives the chart focus.
		/// </summary>
		void OnMouseEnterChart(Object sender, EventArgs e)
		{
			AppSettings.IsRecording = true;
		}

		void OnMouseLeaveChart(Object sender, EventArgs e)
		{
			AppSettings.IsRecording = false;
		}
		
		void OnChartMouseMove(Object sender, MouseEventArgs e)
		{
			bool outside;

			// The return value of Focus is not used.
			if (AppSettings.IsRecording)
			{	
				bool focused = chart.Focus();
			}
			double deltaX = 0.0;
			double deltaY;
			if (e.Button == MouseButtons.Left)
			{
				try
				{
					double x = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.PixelPositionToValue(e.X);
					double y = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.PixelPositionToValue(e.Y);
					outside =
						!(x >= chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum && x <= chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum && y >= chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum && y <= chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum);
					if (!outside)
					{
						AppSettings.PeakLevel = x;
						AppSettings.AverageLevel = y;
						// Because the delta is the anchor minus the current value, shifting both
						// axis limits by it puts the value first grabbed back under the pointer.
						// For example, an anchor of 40 with the pointer now reading 45 moves the X
						// range by -5.
						deltaX = VectorConversion.RoundTo(AppSettings.NoiseFloor - AppSettings.PeakLevel, 0.0);
						deltaY = VectorConversion.RoundTo(AppSettings.ReferenceLevel - AppSettings.AverageLevel, 1.0);
					}
					else
						return;
				}
				catch
				{
					return;
				}
				// The X axis pans only when autoScaleCheck is unchecked and autoRadio is checked.
				if (!(false || autoScaleCheck.Checked || !autoRadio.Checked))
				{
					double lowerBound = 0;
					// In linear mode the X minimum cannot go below 0; otherwise it cannot go below
					// -SamplingRate / 2.
					if (!AppSettings.ActiveDisplayOptions.IsLinear)
						lowerBound = -AppSettings.SamplingRate / 2.0;
					chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum += deltaX;
					// If the minimum passes the lower bound, it is pinned there and the maximum is
					// left unchanged.
					if (chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum < lowerBound)
						chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum = lowerBound;
					else
					{
					    chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum += deltaX;
						double upperBound = 9999;
						if (!AppSettings.ActiveDisplayOptions.IsLinear)
							upperBound = AppSettings.BaseOffset;
						else
							upperBound = AppSettings.BinCount;
						// If the maximum reaches the upper bound (BaseOffset when not linear,
						// BinCount when linear), it is pinned there and the minimum's shift is
						// undone.
						if (chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum >= upperBound)
						{
							chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum = upperBound;
				    		
							chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum -= deltaX;
						}
					}
					// When not linear, the processor is reconfigured with the new X range scaled
					// by BaseFrequency.
					if (!AppSettings.ActiveDisplayOptions.IsLinear)
						channelProcessor.Configure(chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum * AppSettings.BaseFrequency, chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum * AppSettings.BaseFrequency, AppSettings.SamplingRate * AppSettings.InputScale);
				}
				// The Y axis is controlled separately by autoScaleCheckBox. Both limits move by
				// deltaY, and the offset takes deltaY, all rounded.
				if (!autoScaleCheckBox.Checked)
				{
					chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum = VectorConversion.RoundTo(deltaY + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum, 1.0);
					chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum = VectorConversion.RoundTo(deltaY + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum, 1.0);
					chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.IntervalOffset = VectorConversion.RoundTo(deltaY, 1.0);
				    double lowerBound, upperBound;
				    if (!AppSettings.ActiveDisplayOptions.IsLinear)
				    {
				        lowerBound = AppSettings.LowerLimit;
				        upperBound = AppSettings.UpperLimit;
				    }
				    else
				    {
				        lowerBound = AppSettings.MinRange;
				        upperBound = AppSettings.MaxLevelDb;
				    }
				    // Clamping rebuilds a ten-interval span from the bound that was crossed and
				    // clears the offset. For example, with Interval 10 and a lower bound of -120,
				    // the range becomes -120 to -20.
				    if (chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum < lowerBound)
				    {
						chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum = lowerBound;
						chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval * 10 + lowerBound;
						chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.IntervalOffset = 0;
				    }
				    else if (chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum > upperBound)
				    {
						chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum = upperBound;
						chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum = upperBound - chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval * 10;
						chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.IntervalOffset = 0;
				    }
				        
				}
				chart.Refresh();
			}
			// Runs on every move, except left-drag moves that end early because the pointer is
			// outside the axes or the conversion throws.
			MarkSelectedPoints(e.X, e.Y);
		}
	}
}
