/*
 * Handles mouse input on the chart: it snaps axis grid offsets to zero, starts and ends drags of
 * series 2 points, and moves two tracking markers with a readout in the status bar. State is
 * shared through static AppSettings fields. OnChartMouseDown2 records the drag start values and
 * calls FindNearestPoint to set SelectedId, and OnChartMouseUp2 clears them again.
 * UpdateTrackingPoints reads series 0 and 1 to place the one-point series 3 and 4, then writes
 * values to statusLabel. Every hit test turns a window of 5 pixels either side of the cursor into
 * axis values through PixelPositionToValue.
 */
using System;
using System.Windows.Forms;
using Dew.Math;
using Dew.Signal.Audio;
using Dew.Signal;
using System.Runtime.CompilerServices;
using System.Windows.Forms.DataVisualization.Charting;

namespace App.Charting
{
	public partial class MainForm3 : Form
	{
		/// <summary>
		/// When the cursor is within 5 pixels of an axis's zero line, this shifts that axis's
		/// IntervalOffset so that a grid line falls exactly on zero. It lists the grid positions as
		/// offset + Minimum + Interval*k in a 20-slot vector. It then finds the position with the
		/// smallest absolute value and subtracts it from the offset. Example: Minimum -10, Interval
		/// 3, offset 0 gives -10, -7, -4, -1, 2 and so on; the smallest magnitude is -1, so the
		/// offset becomes 1 and the grid lines fall on -9, -6, -3, 0.
		/// </summary>
		private void AdjustAxisOffsets(object sender, MouseEventArgs e)
		{
			if (this.IsYPixelInPlot(e.Y))
			{
				Vector vector = new Vector(20);
				Vector vector2 = new Vector(20);
				double num = AppSettings.MinRange;
				// Slots the loop below never reaches keep this fill value, and they still take
				// part in the minimum search.
				for (int i = 0; i < 20; i++)
				{
					vector.Values[i] = AppSettings.MinRange;
				}
				int num2 = 0;
				// The check runs before each write, so the last value stored is the first grid
				// position above Maximum.
				while (num <= this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum)
				{
					vector.Values[num2] = this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.IntervalOffset + this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum + this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval * (double)num2;
					num = vector.Values[num2];
					num2++;
				}
				vector2.Copy(vector);
				vector2.Abs();
				double num3;
				// Min returns the smallest absolute value and its index, and num2 is reused to
				// hold that index into the signed vector.
				vector2.Min(out num3, out num2);
				this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.IntervalOffset -= vector.Values[num2];
			}
			if (this.IsXPixelInPlot(e.X))
			{
				Vector vector3 = new Vector(20);
				Vector vector4 = new Vector(20);
				// The X axis uses the same method with a fill value of minus half the sampling
				// rate.
				double num4 = -AppSettings.SamplingRate / 2.0;
				for (int j = 0; j < 20; j++)
				{
					vector3.Values[j] = -AppSettings.SamplingRate / 2.0;
				}
				int num5 = 0;
				while (num4 <= this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum)
				{
					vector3.Values[num5] = this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.IntervalOffset + this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum + this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval * (double)num5;
					num4 = vector3.Values[num5];
					num5++;
				}
				vector4.Copy(vector3);
				vector4.Abs();
				double num6;
				vector4.Min(out num6, out num5);
				this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.IntervalOffset -= vector3.Values[num5];
			}
		}
		/// <summary>
		/// ShowMarkers is set and the series are disabled before the hit test, so these two steps
		/// take effect even for clicks outside the plot.
		/// </summary>
		private void OnChartMouseDown2(object sender, MouseEventArgs e)
		{
			AppSettings.ShowMarkers = true;
			this.SetSeriesEnabled(false);
			try
			{
				// PixelPositionToValue can throw, for example before the chart has been laid out.
				// The catch below then ends the handler and records no drag start.
				double num = this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.PixelPositionToValue((double)e.X);
				double num2 = this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.PixelPositionToValue((double)e.Y);
				double num3 = this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.PixelPositionToValue((double)e.Y);
				// Only X and the primary Y are bounds-checked; the Y2 value is stored without a
				// check.
				bool flag = num >= this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum && num <= this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum && (num2 >= this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum && num2 <= this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum);
				if (flag)
				{
					AppSettings.DragStartX = num;
					AppSettings.DragStartY = num2;
					AppSettings.DragStartY2 = num3;
					// The X axis range at press time is stored with the start point, so later code
					// can compare the view against the view where the drag began.
					AppSettings.DragStartAxisMin = this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum;
					AppSettings.DragStartAxisMax = this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum;
				}
				else
				{
					return;
				}
			}
			catch
			{
				return;
			}
			// Point dragging needs labels hidden and the drag toggle checked. FindNearestPoint
			// also does nothing unless AllowZoom is set, which leaves SelectedId unchanged.
			if (!AppSettings.ShowLabels && this.dragToggle.Checked)
			{
				this.FindNearestPoint(e.X, e.Y);
				// The first and last points of series 2 can never start a drag. FindNearestPoint
				// only searches indices 1 to BandEdgeCount-2, and this check repeats that bound.
				if (AppSettings.SelectedId > 0 && AppSettings.SelectedId < AppSettings.BandEdgeCount - 1)
				{
					// The same string entry is used for both the status text and ApplySeriesStyle.
					this.Cursor = Cursors.SizeAll;
					this.statusLabel.Text = EncodedStringTable.ReadPrefixedString(29880);
					this.ApplySeriesStyle(EncodedStringTable.ReadPrefixedString(29880));
				}
			}
		}
		private void OnChartMouseLeave(object sender, EventArgs e)
		{
			// Leaving the chart does not reset SelectedId or ShowMarkers; only mouse-up does that.
			this.SetSeriesEnabled(false);
			this.statusLabel.Text = "";
		}
		private void OnChartMouseUp2(object sender, MouseEventArgs e)
		{
			AppSettings.ShowMarkers = false;
			this.Cursor = Cursors.Default;
			// The value -1 means no point is selected, which matches the reset in
			// FindNearestPoint.
			AppSettings.SelectedId = -1;
			AppSettings.IsHovering = false;
		}
		/// <summary>
		/// Returns true only when the values 5 pixels below and above y lie on opposite sides of
		/// zero, that is, when the cursor is near the Y = 0 line. Pixel y grows downward, so y + 5
		/// maps to the lower value.
		/// </summary>
		private bool IsYPixelInPlot(int y)
		{
			double num = this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.PixelPositionToValue((double)(y + 5));
			double num2 = this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.PixelPositionToValue((double)(y - 5));
			if (num < 0.0 && num2 > 0.0)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Works like the Y test, but x - 5 maps to the lower value because pixel x grows in the
		/// same direction as the axis.
		/// </summary>
		private bool IsXPixelInPlot(int x)
		{
			double num = this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.PixelPositionToValue((double)(x - 5));
			double num2 = this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.PixelPositionToValue((double)(x + 5));
			if (num < 0.0 && num2 > 0.0)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Despite the name, the loop keeps the last point of series 2 inside the 10-pixel box, not
		/// the closest one. SelectedId is reset first, so it stays -1 when no point matches.
		/// </summary>
		private void FindNearestPoint(int x, int y)
		{
			if (AppSettings.AllowZoom)
			{
				AppSettings.SelectedId = -1;
				double xo = this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.PixelPositionToValue((double)(x - 5));
				double xo2 = this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.PixelPositionToValue((double)(x + 5));
				double num = this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.PixelPositionToValue((double)(y + 5));
				double num2 = this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.PixelPositionToValue((double)(y - 5));
				for (int i = 1; i < AppSettings.BandEdgeCount - 1; i++)
				{
					if (this.chart.Series[2].Points[i].XValue >= xo && this.chart.Series[2].Points[i].XValue <= xo2 && this.chart.Series[2].Points[i].YValues[0] >= num && this.chart.Series[2].Points[i].YValues[0] <= num2)
					{
						AppSettings.SelectedId = i;
					}
				}
			}
		}
		/// <summary>
		/// Moves marker series 3 and 4 onto the points of series 0 and 1 under the cursor and shows
		/// their values. Only the X position is used, within 5 pixels either side.
		/// </summary>
		private void UpdateTrackingPoints(int x, int y)
		{
			double num2;
			double num3;
			try
			{
				double num = this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.PixelPositionToValue((double)(x - 5));
				num2 = this.chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.PixelPositionToValue((double)(x + 5));
				num3 = num;
			}
			catch
			{
				return;
			}
			if (AppSettings.IsVisible)
			{
				// Series 0 and 1 are both expected to hold at least SampleCount points. When no
				// point falls in the window, PreviousIndex and ProcessedCount keep their earlier
				// values, so the markers stay where they were.
				for (int i = 0; i < AppSettings.SampleCount; i++)
				{
					if (this.chart.Series[0].Points[i].XValue >= num3 && this.chart.Series[0].Points[i].XValue <= num2)
					{
						AppSettings.PreviousIndex = i;
						AppSettings.ErrorCount = 0;
					}
					if (this.chart.Series[1].Points[i].XValue >= num3 && this.chart.Series[1].Points[i].XValue <= num2)
					{
						AppSettings.ProcessedCount = i;
						// ErrorCount ends up showing which series matched last; a series 1 match
						// at the same index overrides series 0.
						AppSettings.ErrorCount = 1;
					}
				}
				try
				{
					this.chart.Series[3].Points[0].SetValueXY(
						this.chart.Series[0].Points[AppSettings.PreviousIndex].XValue,
						this.chart.Series[0].Points[AppSettings.PreviousIndex].YValues[0]
					);
					this.chart.Series[4].Points[0].SetValueXY(
						this.chart.Series[1].Points[AppSettings.ProcessedCount].XValue,
						this.chart.Series[1].Points[AppSettings.ProcessedCount].YValues[0]
					);
					this.chart.Refresh();
					string str = null;
					string str2 = null;
					// LineWidth picks the text pieces around the series 1 value. Any value other
					// than 1 to 3 leaves them null, which string.Concat treats as empty.
					if (AppSettings.LineWidth == 1)
					{
						str = EncodedStringTable.ReadPrefixedString(30932);
						str2 = EncodedStringTable.ReadPrefixedString(30949);
					}
					else
					{
						if (AppSettings.LineWidth == 2)
						{
							str = EncodedStringTable.ReadPrefixedString(30956);
							str2 = EncodedStringTable.ReadPrefixedString(30985);
						}
						else
						{
							if (AppSettings.LineWidth == 3)
							{
								str = EncodedStringTable.ReadPrefixedString(31002);
								str2 = EncodedStringTable.ReadPrefixedString(30985);
							}
						}
					}
					// The two checkboxes choose the readout: both checked shows both series, one
					// checked shows only that series, and neither leaves the text unchanged.
					if (this.SeriesOneCheck.Checked && this.ModeEnableCheck.Checked)
					{
						this.statusLabel.Text = string.Concat(new string[]
						{
							EncodedStringTable.ReadPrefixedString(31031),
							VectorConversion.RoundTo(this.chart.Series[0].Points[AppSettings.PreviousIndex].XValue, 3.0).ToString(this.numberFormat),
							AppSettings.FilterNames[AppSettings.Divisor],
							EncodedStringTable.ReadPrefixedString(31054),
							VectorConversion.RoundTo(this.chart.Series[0].Points[AppSettings.PreviousIndex].YValues[0], 4.0).ToString(this.numberFormat),
							EncodedStringTable.ReadPrefixedString(31081),
							str,
							VectorConversion.RoundTo(this.chart.Series[1].Points[AppSettings.ProcessedCount].YValues[0], 4.0).ToString(this.numberFormat),
							str2
						});
					}
					else
					{
						if (this.SeriesOneCheck.Checked)
						{
							this.statusLabel.Text = string.Concat(new string[]
							{
								EncodedStringTable.ReadPrefixedString(31031),
								VectorConversion.RoundTo(this.chart.Series[0].Points[AppSettings.PreviousIndex].XValue, 3.0).ToString(this.numberFormat),
								AppSettings.FilterNames[AppSettings.Divisor],
								EncodedStringTable.ReadPrefixedString(31054),
								VectorConversion.RoundTo(this.chart.Series[0].Points[AppSettings.PreviousIndex].YValues[0], 4.0).ToString(this.numberFormat),
								EncodedStringTable.ReadPrefixedString(31088)
							});
						}
						else
						{
							if (this.ModeEnableCheck.Checked)
							{
								this.statusLabel.Text = string.Concat(new string[]
								{
									EncodedStringTable.ReadPrefixedString(31031),
									VectorConversion.RoundTo(this.chart.Series[0].Points[AppSettings.PreviousIndex].XValue, 3.0).ToString(this.numberFormat),
									AppSettings.FilterNames[AppSettings.Divisor],
									EncodedStringTable.ReadPrefixedString(3870),
									str,
									VectorConversion.RoundTo(this.chart.Series[1].Points[AppSettings.ProcessedCount].YValues[0], 4.0).ToString(this.numberFormat),
									str2
								});
							}
						}
					}
					// Refreshing the strip repaints the label at once, so it keeps up with the
					// marker drawn by chart.Refresh.
					this.statusStrip.Refresh();
				}
				catch
				{
				}
			}
		}
		/// <summary>
		/// Reports a view change when MouseX or MouseY has moved more than 0.1 since the last
		/// recorded change. A change also becomes the new reference point, so drifts below 0.1 per
		/// step can add up without being reported.
		/// </summary>
		private bool TryRecordChange()
		{
			if (Math.Abs(AppSettings.MouseX - AppSettings.UndefinedValue) > 0.1 || Math.Abs(AppSettings.MouseY - AppSettings.LastValue) > 0.1)
			{
				AppSettings.UndefinedValue = AppSettings.MouseX;
				AppSettings.LastValue = AppSettings.MouseY;
				// IsHovering always matches the return value of this method.
				AppSettings.IsHovering = true;
				return true;
			}
			AppSettings.IsHovering = false;
			return false;
		}
		/// <summary>
		/// EnableTracking and DisableTracking only switch the IsTriggered flag; any code that
		/// checks the flag decides what it gates.
		/// </summary>
		private void EnableTracking(object sender, EventArgs e)
		{
			AppSettings.IsTriggered = true;
		}
		private void DisableTracking(object sender, EventArgs e)
		{
			AppSettings.IsTriggered = false;
		}
	}
}
