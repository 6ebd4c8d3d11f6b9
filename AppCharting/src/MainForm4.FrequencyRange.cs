/*
 * Handles the form's frequency-range controls. A chosen minimum, grid interval and unit step set
 * the chart's X axis; the axis bounds, multiplied by the unit step, go to
 * channelProcessor.Configure, and the first and third series then take their X positions from
 * channelProcessor.TimeAxis with zeroed Y values. UpdateValueDisplay checks a typed range and
 * gates actionButton, UpdateChart applies it, and SetAutoMode with RebuildChartSeries replace it
 * by a range derived from SamplingRate. Shared state lives in AppSettings, and several handlers
 * act only while ActiveDisplayOptions.IsLinear is false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace App.Charting
{
	public partial class MainForm4 : Form
	{
		private void OnSwapChanged(object sender, EventArgs e)
		{
			// Turning Fixed on copies ReadIndex into WriteIndex; turning it off copies WriteIndex
			// back into ReadIndex and then moves WriteIndex to BinCount.
			AppSettings.ActiveDisplayOptions.Fixed = fixedCheck.Checked;
			if (AppSettings.ActiveDisplayOptions.Fixed)
			{
				AppSettings.WriteIndex = AppSettings.ReadIndex;
			}
			else
			{
				AppSettings.ReadIndex = AppSettings.WriteIndex;
				AppSettings.WriteIndex = AppSettings.BinCount;
			}
		}

		private void UpdateChart(object sender, EventArgs e)
		{
			// Any exception, such as unparsable text in commandBox or an index of -1, ends the
			// update silently, keeping whatever axis and settings assignments already ran.
			try
			{
				chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum = Convert.ToDouble(commandBox.Text);
				chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.MajorGrid.Interval = AppSettings.FrequencyTable[channelCombo.SelectedIndex];
				chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval = AppSettings.FrequencyTable[channelCombo.SelectedIndex];
				// The axis always spans ten intervals, so a minimum of 0 with an interval of 20
				// gives a maximum of 200.
				chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval * 10.0;
				AppSettings.BaseFrequency = AppSettings.ScaleSteps[intervalCombo.SelectedIndex];
				AppSettings.PhaseIndex = intervalCombo.SelectedIndex;
				// The processor works in scaled units, so both axis bounds are multiplied by the
				// unit step, and the full rate is SamplingRate times InputScale.
				channelProcessor.Configure(chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum * AppSettings.BaseFrequency, chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum * AppSettings.BaseFrequency, AppSettings.SamplingRate * AppSettings.InputScale);
				AppSettings.BaseOffset = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum;
				// Dividing each TimeAxis value by BaseFrequency maps it back into axis units.
				// Series 0 and 2 must hold at least BinCount points, or the loop throws into the
				// catch.
				int i = 0;
				while (i < AppSettings.BinCount)
				{
					chart.Series[0].Points[i].XValue = channelProcessor.TimeAxis.Values.get_Items(i) / AppSettings.BaseFrequency;
					chart.Series[0].Points[i].YValues[0] = 0.0;
					chart.Series[2].Points[i].XValue = channelProcessor.TimeAxis.Values.get_Items(i) / AppSettings.BaseFrequency;
					chart.Series[2].Points[i].YValues[0] = 0.0;
					i++;
				}
				chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Title = EncodedStringTable.ReadPrefixedString(13154) + AppSettings.FilterNames[AppSettings.PhaseIndex] + EncodedStringTable.ReadPrefixedString(2910);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Both the text box and the interval selector only revalidate the range; nothing is
		/// applied to the chart until UpdateChart runs.
		/// </summary>
		private void OnMinimumTextChanged(object sender, EventArgs e)
		{
			this.UpdateValueDisplay();
		}

		private void OnIntervalChanged(object sender, EventArgs e)
		{
			this.UpdateValueDisplay();
		}

		private void OnAutoRefreshTick(object sender, EventArgs e)
		{
			// The timer revalidates only while autoRefresh is set.
			if (this.autoRefresh)
			{
				this.UpdateValueDisplay();
			}
		}

		private void UpdateValueDisplay()
		{
			double minimum = 0.0;
			double interval = 0.0;
			double scale = 0.0;
			try
			{
				scale = AppSettings.ScaleSteps[intervalCombo.SelectedIndex];
				minimum = Convert.ToDouble(commandBox.Text);
				interval = AppSettings.FrequencyTable[channelCombo.SelectedIndex];
				// The selected indexes are stored only when every read above succeeds.
				this.channelIndex = channelCombo.SelectedIndex;
				this.sampleIndex = intervalCombo.SelectedIndex;
			}
			catch (Exception)
			{
				// With a positive rate, this fallback scaled by the unit step lands at
				// -SamplingRate*InputScale, below the lower bound checked further down, so the
				// span is rejected. A zero scale gives a non-finite value that fails the
				// comparisons too.
				minimum = -AppSettings.SamplingRate * AppSettings.InputScale / scale;
			}
			// The label shows the upper end of the span followed by the unit name, or no name when
			// nothing is selected.
			unitsLabel.Text = (minimum + interval * 10.0).ToString() + (intervalCombo.SelectedIndex >= 0 ? AppSettings.FilterNames[intervalCombo.SelectedIndex] : string.Empty);
			unitsLabel.Refresh();
			// The span is accepted only if the typed minimum is a whole number, both ends scaled
			// by the unit step fall within plus or minus half of SamplingRate times InputScale, and
			// the upper end stays below 10000. For example, minimum 100 with interval 50 gives an
			// upper end of 600.
			if (minimum * scale >= -AppSettings.SamplingRate * AppSettings.InputScale / 2.0 && minimum * scale < AppSettings.SamplingRate * AppSettings.InputScale / 2.0 && minimum == VectorConversion.RoundTo(minimum, 0.0) && (minimum + interval * 10.0) * scale < AppSettings.SamplingRate * AppSettings.InputScale / 2.0 && minimum + interval * 10.0 < 10000.0)
			{
				alertPicture.Visible = true;
				okPicture.Visible = false;
				actionButton.Enabled = true;
				return;
			}
			okPicture.Visible = true;
			alertPicture.Visible = false;
			actionButton.Enabled = false;
		}

		private void OnManualModeChanged(object sender, EventArgs e)
		{
			// Manual mode unlocks the entry controls and hides both icons; UpdateValueDisplay then
			// decides whether actionButton is enabled.
			if (manualRadio.Checked)
			{
				actionButton.Enabled = false;
				commandBox.Enabled = true;
				unitsLabel.Enabled = true;
				intervalCombo.Enabled = true;
				channelCombo.Enabled = true;
				okPicture.Visible = false;
				alertPicture.Visible = false;
				this.UpdateValueDisplay();
				return;
			}
			this.SetAutoMode();
		}

		private void SetAutoMode()
		{
			actionButton.Enabled = false;
			commandBox.Enabled = false;
			unitsLabel.Enabled = false;
			intervalCombo.Enabled = false;
			channelCombo.Enabled = false;
			okPicture.Visible = false;
			alertPicture.Visible = false;
			// With pauseCheck set the processor covers minus half to plus half of the scaled rate;
			// otherwise it covers zero to plus half.
			double minimum = 0.0;
			if (pauseCheck.Checked)
			{
				minimum = -(AppSettings.SamplingRate * AppSettings.InputScale) / 2.0;
			}
			channelProcessor.Configure(minimum, AppSettings.SamplingRate * AppSettings.InputScale / 2.0, AppSettings.SamplingRate * AppSettings.InputScale);
			// The chart series are rebuilt here only if autoRadio was already checked; otherwise
			// the method checks it and returns without rebuilding.
			if (!autoRadio.Checked)
			{
				autoRadio.Checked = true;
				return;
			}
			this.RebuildChartSeries();
		}

		private void OnAutoModeChanged(object sender, EventArgs e)
		{
			this.RebuildChartSeries();
		}

		private void RebuildChartSeries()
		{
			try
			{
				// Nothing runs while the linear display is active, not even re-enabling the radio
				// buttons.
				if (!AppSettings.ActiveDisplayOptions.IsLinear)
				{
					if (autoRadio.Checked)
					{
						this.SetControlsEnabled(false);
						AppSettings.PhaseIndex = initialUnitIndex;
						// In auto mode the display unit equals InputScale, so axis values are in
						// units of SamplingRate.
						AppSettings.BaseFrequency = AppSettings.InputScale;
						chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum = AppSettings.SamplingRate / 2.0;
						if (pauseCheck.Checked)
						{
							chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum = -(AppSettings.SamplingRate / 2.0);
							// The symmetric range spans the full SamplingRate in ten steps, and the
							// half range spans SamplingRate / 2 in ten steps, so both show ten grid
							// divisions.
							chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.MajorGrid.Interval = AppSettings.SamplingRate / 10.0;
							chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval = AppSettings.SamplingRate / 10.0;
						}
						else
						{
							// With SamplingRate 1000, the unpaused axis runs 0 to 500 in steps of
							// 50, and the paused axis runs -500 to 500 in steps of 100.
							chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum = 0.0;
							chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.MajorGrid.Interval = AppSettings.SamplingRate / 20.0;
							chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval = AppSettings.SamplingRate / 20.0;
						}
						chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Title = EncodedStringTable.ReadPrefixedString(13154) + AppSettings.FilterNames[AppSettings.PhaseIndex] + EncodedStringTable.ReadPrefixedString(2910);
						double minimum;
						if (pauseCheck.Checked)
						{
							minimum = -(AppSettings.SamplingRate * AppSettings.InputScale) / 2.0;
						}
						else
						{
							minimum = 0.0;
						}
						// These bounds equal the axis bounds times BaseFrequency, the same scaling
						// UpdateChart uses for a manual range.
						channelProcessor.Configure(minimum, AppSettings.SamplingRate * AppSettings.InputScale / 2.0, AppSettings.SamplingRate * AppSettings.InputScale);
						AppSettings.BaseOffset = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum;
						int i = 0;
						while (i < AppSettings.BinCount)
						{
							chart.Series[0].Points[i].XValue = channelProcessor.TimeAxis.Values.get_Items(i) / AppSettings.BaseFrequency;
							chart.Series[0].Points[i].YValues[0] = 0.0;
							chart.Series[2].Points[i].XValue = channelProcessor.TimeAxis.Values.get_Items(i) / AppSettings.BaseFrequency;
							chart.Series[2].Points[i].YValues[0] = 0.0;
							i++;
						}
						chart.Refresh();
					}
					// The radio buttons are re-enabled whenever the display is not linear, whether
					// or not auto mode is checked.
					autoRadio.Enabled = true;
					manualRadio.Enabled = true;
				}
			}
			catch (Exception)
			{
			}
		}

		private void OnSweepEnabledChanged(object sender, EventArgs e)
		{
			// In manual mode with a non-linear display, the entry controls are enabled again.
			if (manualRadio.Checked && !AppSettings.ActiveDisplayOptions.IsLinear)
			{
				this.SetControlsEnabled(true);
			}
		}

		private void OnIconCheckChanged(object sender, EventArgs e)
		{
			// Only the lock or unlock image changes; no control state depends on this checkbox.
			if (autoScaleCheckBox.Checked)
			{
				autoScaleCheckBox.Image = (Image)ImageResources.bluelock;
				return;
			}
			autoScaleCheckBox.Image = (Image)ImageResources.blueunlock;
		}

		private void OnLockCheckChanged(object sender, EventArgs e)
		{
			if (autoScaleCheck.Checked)
			{
				autoScaleCheck.Image = (Image)ImageResources.bluelock;
			}
			else
			{
				autoScaleCheck.Image = (Image)ImageResources.blueunlock;
			}
			if (!AppSettings.ActiveDisplayOptions.IsLinear)
			{
				// A checked lock disables the entry controls, and an unchecked lock enables them.
				this.SetControlsEnabled(!autoScaleCheck.Checked);
			}
		}

		private void OnModeChanged(object sender, EventArgs e)
		{
			// A non-linear display falls back to the automatic range; otherwise SetChartMode
			// receives IsLinear, which is true at that point.
			if (!AppSettings.ActiveDisplayOptions.IsLinear)
			{
				this.SetAutoMode();
				return;
			}
			this.SetChartMode(AppSettings.ActiveDisplayOptions.IsLinear);
		}

		private void OnFirstMenuClicked(object sender, EventArgs e)
		{
			// Each menu entry passes a different value from EncodedStringTable to
			// ExportChartImage.
			this.ExportChartImage(EncodedStringTable.ReadPrefixedString(14014));
		}

		private void OnSecondMenuClicked(object sender, EventArgs e)
		{
			this.ExportChartImage(EncodedStringTable.ReadPrefixedString(9001));
		}

		private void OnThirdMenuClicked(object sender, EventArgs e)
		{
			this.ExportChartImage(EncodedStringTable.ReadPrefixedString(9051));
		}

		private void OnFourthMenuClicked(object sender, EventArgs e)
		{
			this.ExportChartImage(EncodedStringTable.ReadPrefixedString(9101));
		}

		private void OnFifthMenuClicked(object sender, EventArgs e)
		{
			this.ExportChartImage(EncodedStringTable.ReadPrefixedString(9149));
		}
	}
}
