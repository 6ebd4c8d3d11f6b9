/*
 * Sets up the form's chart, drop-down menus, tooltips and a background playback thread, then keeps
 * the status bar in step with shared application settings. SetupChartAndControls configures one
 * chart area and four series, initializes buffers and vectors, hosts panels inside tool-strip
 * drop-downs, and starts the thread. It finishes by calling UpdateControlStates, UpdateStatusText
 * and ShowStatus. PollAndRefresh takes a counter held by the caller and, on every eighth call,
 * checks quantization and filter settings, running ShowWarning or ShowInfo through Invoke.
 * ShowStatus records each message's level in AppSettings.TailIndex, which both PollAndRefresh and
 * later ShowStatus calls read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using System.Media;

using System.Windows.Forms.DataVisualization.Charting;

using Dew;
using Dew.Math;
using Dew.Math.Units;
using Dew.Math.IO;
using Dew.Math.Filters;

using Dew.Signal;
using Dew.Signal.IO;
using Dew.Signal.Audio;
using Dew.Signal.Transforms;

#pragma warning disable 0219

namespace App.Charting
{
	public partial class MainForm4 : System.Windows.Forms.Form
	{
		private void SetupChartAndControls(object sender, EventArgs e)
		{
			// Every chart-area setting below addresses the same chart area, looked up by the
			// string from table entry 8380.
			chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Title = EncodedStringTable.ReadPrefixedString(12392);
			chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Title = EncodedStringTable.ReadPrefixedString(12423);

			chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.MajorGrid.LineDashStyle =		System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
			chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.MajorGrid.LineDashStyle =		System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
			chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.MajorGrid.LineColor =			Color.FromArgb(90, 130, 130, 130);
			chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.MajorGrid.LineColor =			Color.FromArgb(90, 130, 130, 130);

			chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum =						+ 10; 
			chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum =						- 10; 
			// With the Y range fixed at -10 to +10, the interval is 2 * 10 / 10 = 2, giving ten
			// grid divisions across the 20-unit span.
			chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.MajorGrid.Interval =				2 * chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum / 10; 
			chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval =						2 * chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum / 10; 

			chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].CursorX.IsUserSelectionEnabled =	false; // User cannot select a region on the surface
			chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].CursorY.IsUserSelectionEnabled =	false; // User cannot select a region on the surface
			chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.IsLabelAutoFit =				false; 
			// The X axis spans sample indices 0 to SampleCount - 1, so with 1024 samples the last
			// index shown is 1023.
			chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum =					+ (double)AppSettings.SampleCount - 1; 
			chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum =					+ 0;
			chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.MajorGrid.Interval =			AppSettings.SampleCount / 10;
			chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval =					AppSettings.SampleCount / 10;

			// The first two series share the primary Y axis, so both are drawn against the same
			// -10 to +10 scale.
			chart.Series[0].YAxisType =		AxisType.Primary; 
			chart.Series[1].YAxisType =		AxisType.Primary; 

			chart.Series[0].Color =			Color.FromArgb(200, 30, 144, 255); // DodgerBlue
			chart.Series[0].BorderWidth =	2; 
			chart.Series[0].MarkerSize =		3; 
			chart.Series[0].MarkerStyle =		MarkerStyle.Circle; 
			chart.Series[0].BorderDashStyle =	ChartDashStyle.Solid; 

			chart.Series[1].Color =			Color.Plum; 
			chart.Series[1].BorderWidth =	2; 
			chart.Series[1].MarkerSize =		3; 
			chart.Series[1].MarkerStyle =		MarkerStyle.Circle; 

			chart.Series[2].Color =			Color.Red; 
			chart.Series[2].BorderWidth =	2; 
			chart.Series[2].MarkerSize =		3; 
			chart.Series[2].MarkerStyle =		MarkerStyle.Circle; 

			chart.Series[3].Color =			Color.Green; 
			chart.Series[3].BorderWidth =	2; 
			chart.Series[3].MarkerSize =		3; 
			chart.Series[3].MarkerStyle =		MarkerStyle.Circle; 

			// A strip line with Interval 0 is drawn once at IntervalOffset. This one, added to the
			// Y axis, gives a single dashed horizontal line at 0, and sl1 gives a vertical line at
			// X = 0.
			StripLine sl0 = new StripLine(); 
			sl0.BorderDashStyle =	ChartDashStyle.Dash; 
			sl0.BorderColor =		Color.FromArgb(90, 130, 130, 130); 
			sl0.Interval =			0; 
			sl0.IntervalOffset =	0; 
			sl0.BorderWidth =		2; 
			chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.StripLines.Add(sl0);

			StripLine sl1 = new StripLine(); 
			sl1.BorderDashStyle =	ChartDashStyle.Dash; 
			sl1.BorderColor =		Color.FromArgb(90, 130, 130, 130); 
			sl1.Interval =			0; 
			sl1.IntervalOffset =	0; 
			sl1.BorderWidth =		2; 
			chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.StripLines.Add(sl1);




			// Each cell from 0 to InitialBufferSize - 1 is given its own index, so cells must hold
			// at least that many entries.
			for(int c = 0; c < AppSettings.InitialBufferSize; ++c)
				cells[c].Initialize(c);



			// Both buffers and the data source start from six-element vectors.
			primaryBuffer.Initialize(new Vector(6), new Vector(6));
			secondaryBuffer.Initialize(new Vector(6), new Vector(6));
			dataSource.Initialize(new Vector(6));


			// The chained assignment makes both the time and frequency vectors complex.
			AppSettings.TimeVector.Complex = 
			AppSettings.FrequencyVector.Complex =		true;

			// Wrapping triggerPanel in a ToolStripControlHost lets a whole panel appear inside the
			// drop-down. Empty margin and padding let it fill the menu, and the hidden image and
			// check margins remove the blank strip on the left.
			ToolStripControlHost host1 = new ToolStripControlHost(triggerPanel);
			host1.Margin = Padding.Empty;
			host1.Padding = Padding.Empty;
			optionsDropDown.DropDownItems.Add(host1);
			((ToolStripDropDownMenu)optionsDropDown.DropDown).ShowImageMargin = false; 
			((ToolStripDropDownMenu)optionsDropDown.DropDown).ShowCheckMargin = false; 

			((ToolStripDropDownMenu)recordSplitButton.DropDown).ShowImageMargin = false; 
			((ToolStripDropDownMenu)recordSplitButton.DropDown).ShowCheckMargin = false; 

			intervalCombo.Items.AddRange(AppSettings.FilterNames);
			// Index 1 is selected, so FilterNames must hold at least two entries or this
			// assignment throws.
			intervalCombo.SelectedIndex = 1; 


			autoScaleCheck.Checked = false;
			autoScaleCheckBox.Checked = false;
			autoRadio.Checked = true;


			for(int c = 0; c < AppSettings.FrequencyTable.Length; c++)
				channelCombo.Items.Add(AppSettings.FrequencyTable[c].ToString());

			ToolStripControlHost host2 = new ToolStripControlHost(axisPanel);
			host2.Margin = Padding.Empty;
			host2.Padding = Padding.Empty;
			exportDropDown.DropDownItems.Add(host2);
			((ToolStripDropDownMenu)exportDropDown.DropDown).ShowImageMargin = false; 
			((ToolStripDropDownMenu)exportDropDown.DropDown).ShowCheckMargin = false; 

			ToolStripControlHost host3 = new ToolStripControlHost(seriesPanel);
			host3.Margin = Padding.Empty;
			host3.Padding = Padding.Empty;
			fileDropDown.DropDownItems.Add(host3);
			((ToolStripDropDownMenu)fileDropDown.DropDown).ShowImageMargin = false; 
			((ToolStripDropDownMenu)fileDropDown.DropDown).ShowCheckMargin = false; 



			ApplyFonts();




			rangeCombo.Items.AddRange(AppSettings.ModeLabels);

			// The bit count can range from the current word length up to 40, in whole steps.
			bitsInput.Minimum =		FixedPointMath.QuantizationSettings.WordBits; 
			bitsInput.Maximum =		+ 40; 
			bitsInput.Increment =	1; 
			bitsInput.DecimalPlaces =	0; 
			bitsInput.Enabled =		true; 


			channelProcessor.EnableComplex();



			PopulateControls();


			exportDropDown.DropDown.Closing += new ToolStripDropDownClosingEventHandler(OnChannelDropDownClosing);
			optionsDropDown.DropDown.Closing += new ToolStripDropDownClosingEventHandler(OnSecondDropDownClosing);
			// The acquisition thread is a background thread, so it does not keep the process alive
			// once the form closes.
			acquisitionStart = new ThreadStart(RunPlaybackLoop);
			acquisitionThread = new Thread(acquisitionStart);
			acquisitionThread.IsBackground = true;
			acquisitionThread.Start();

			// sampleInterval is 2 raised to Quantization - 1; for example, a quantization of 16
			// gives 32768.
			sampleInterval = Math387.Power(2, signalOutput.Quantization - 1);
			inputSignalA.Length = DefaultBufferLength;
			inputSignalB.Length = DefaultBufferLength;
			inputSignalC.Length = DefaultBufferLength;
			inputSignalD.Length = DefaultBufferLength;
			cursorPosition.Complex = true;

			runTooltip.SetToolTip(applyButton,		EncodedStringTable.ReadPrefixedString(12442));
			runTooltip.SetToolTip(pauseCheck,		EncodedStringTable.ReadPrefixedString(12463));
			runTooltip.SetToolTip(autoScaleCheckBox,		EncodedStringTable.ReadPrefixedString(12540));
			runTooltip.SetToolTip(autoScaleCheck,		EncodedStringTable.ReadPrefixedString(12577));

			// All three tooltips use the same timing: 500 ms before first showing, 5 s visible,
			// 500 ms between tips. ShowAlways shows them even when the form is inactive.
			runTooltip.AutoPopDelay =	5000;
			runTooltip.InitialDelay =	500;
			runTooltip.ReshowDelay =	500;
			runTooltip.ShowAlways =	true;

			stopTooltip.SetToolTip(overrideCheck,		EncodedStringTable.ReadPrefixedString(12614));
			stopTooltip.AutoPopDelay =	5000; 
			stopTooltip.InitialDelay =	500; 
			stopTooltip.ReshowDelay =	500; 
			stopTooltip.ShowAlways = true;

			helpTooltip.SetToolTip(fixedCheck,		EncodedStringTable.ReadPrefixedString(12717));
			helpTooltip.SetToolTip(rangeCombo,		EncodedStringTable.ReadPrefixedString(12776));
			helpTooltip.AutoPopDelay =	5000; 
			helpTooltip.InitialDelay =	500; 
			helpTooltip.ReshowDelay =	500; 
			helpTooltip.ShowAlways = true;


			autoRefresh = true;
			// Controls are enabled only when the active display options are not linear.
			SetControlsEnabled(!AppSettings.ActiveDisplayOptions.IsLinear);
			ApplyOverride(AppSettings.ActiveDisplayOptions.Override);
			UpdateControlStates();
			UpdateStatusText();
			// The startup message comes from entry 12835. PollAndRefresh compares the label
			// against this same string to decide whether ShowInfo is needed.
			ShowStatus(EncodedStringTable.ReadPrefixedString(12835), 0);

		}

		/// <summary>
		/// Compares PrefixText with three table strings. Only the first match disables the start
		/// button, and the other two re-enable only the record button. If nothing matches, both
		/// buttons keep their current state.
		/// </summary>
		private void UpdateControlStates()
		{
			if(AppSettings.PrefixText ==		EncodedStringTable.ReadPrefixedString(12840))
			{
				recordSplitButton.Enabled =	false;
				toolStripStartButton.Enabled =	false;
			}
			if(AppSettings.PrefixText ==		EncodedStringTable.ReadPrefixedString(12849))
			{
				recordSplitButton.Enabled =	true;
			}
			if(AppSettings.PrefixText ==		EncodedStringTable.ReadPrefixedString(12872))
			{
				recordSplitButton.Enabled =	true;
			}
		}

		/// <summary>
		/// Picks the info label text for modes 0, 1 and 2. Any other mode leaves the previous text
		/// in place.
		/// </summary>
		private void UpdateStatusText()
		{
			if(FixedPointMath.QuantizationSettings.Mode == 2)
				toolStripInfoLabel.Text = EncodedStringTable.ReadPrefixedString(12897);
			if(FixedPointMath.QuantizationSettings.Mode == 0)
				toolStripInfoLabel.Text = EncodedStringTable.ReadPrefixedString(12946);
			if(FixedPointMath.QuantizationSettings.Mode == 1)
				toolStripInfoLabel.Text = EncodedStringTable.ReadPrefixedString(13005);
		}

		/// <summary>
		/// The counter belongs to the caller and is only incremented here. Calls 1 to 7 do nothing,
		/// and the eighth resets it to 0 and runs the checks.
		/// </summary>
		private void PollAndRefresh(ref int counter)
		{
			counter ++;
			if(counter == 8)
			{
				counter = 0;

				if(FixedPointMath.QuantizationSettings.Mode == 2 && FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))
				{
					if(!FilterSettings.IsEnabled)
					{
						// With Revision 16 and MeanValue 4096, 16 - 12 = 4 is at most 5, so a
						// warning is shown. With MeanValue 256, 16 - 8 = 8, so TailIndex is
						// cleared instead.
						if(FixedPointMath.QuantizationSettings.Revision - Math387.Log2(AppSettings.MeanValue) <= 5)
						{
							// Invoke runs ShowWarning on the thread that owns the form and waits
							// for it to finish.
							this.Invoke(new MethodInvoker(ShowWarning));
						}
						else AppSettings.TailIndex = 0;
					}
				}



				// ShowInfo runs only when no status level is pending and the label no longer shows
				// the startup message. The value returned by Invoke is not used.
				if(AppSettings.TailIndex == 0 && statusMessageLabel.Text != EncodedStringTable.ReadPrefixedString(12835))
				{
					object resu = this.Invoke(new MethodInvoker(ShowInfo));
				}
			}
		}

		/// <summary>
		/// Levels 0 to 3 select the ok, information, warning and error icons. Another level keeps
		/// the previous icon but is still stored in TailIndex.
		/// </summary>
		private void ShowStatus(string message, int level)
		{
			// An information message is dropped while a warning or error (TailIndex 2 or 3) is
			// showing, so it cannot overwrite them.
			if(AppSettings.TailIndex > 1 && level == 1)
				return;
			try
			{
				// When settings are not stable, the given message is replaced by a fixed error
				// text. TailIndex 3 then blocks later level-1 messages.
				if(!AppSettings.IsStable)
				{
					statusMessageLabel.Text =	EncodedStringTable.ReadPrefixedString(13064);
					statusMessageLabel.Image =	(Image)ImageResources.error;
					AppSettings.TailIndex =	3;
				}
				else
				{
					statusMessageLabel.Text = message;
					if(level == 0)			statusMessageLabel.Image = (Image)ImageResources.Complete_ok;
					else if(level == 1)		statusMessageLabel.Image = (Image)ImageResources.information;
					else if(level == 2)		statusMessageLabel.Image = (Image)ImageResources.warning;
					else if(level == 3)		statusMessageLabel.Image = (Image)ImageResources.error;

					AppSettings.TailIndex =	level;
				}
				// Refresh repaints the status bar at once instead of waiting for the next paint
				// cycle.
				statusBar.Refresh();
			}
			catch {}
		}
	}
}
