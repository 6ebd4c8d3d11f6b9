using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Drawing.Drawing2D;
using System.Windows.Forms.DataVisualization.Charting;

using Dew;
using Dew.Math;
using Dew.Math.Units;

using Microsoft.Win32;
using System.Security.Principal;

namespace App.Charting
{
	public partial class MainForm3 : Form
	{
		private void ApplyMarkerStyle(bool smallMarkers)
		{
			// Adjust the size and style of the pole and zero markers.
			int size = 12;
			// Small markers are 8 pixels, others 12. The same size applies to all four marker
			// series.
			if (smallMarkers) size = 8;
			foreach(DataPoint pt in plotChart.Series[0].Points)
			{
				pt.MarkerStyle = MarkerStyle.Circle;
				pt.MarkerSize = size;
				pt.MarkerBorderWidth = 2;
				pt.BorderColor = Color.FromArgb(200, 40, 144, 255);
				pt.Color = Color.White;
			}
			foreach(DataPoint pt in plotChart.Series[1].Points)
			{
				pt.MarkerStyle = MarkerStyle.Cross;
				pt.MarkerSize = size;
				pt.Color = Color.FromArgb(200, 40, 144, 255);
				pt.BorderColor = Color.White;
			}
			// This loop assumes series 5 and 6 each hold at least BufferSize points. Series 6
			// points are moved to (100, 100) and series 5 points to (0, 0).
			for(int i = 0; i < AppSettings.BufferSize; i++)
			{
				plotChart.Series[6].Points[i].SetValueXY(100, 100);
				plotChart.Series[5].Points[i].SetValueXY(0, 0);
			}
			foreach(DataPoint pt in plotChart.Series[7].Points)
			{
				pt.MarkerStyle = MarkerStyle.Circle;
				pt.MarkerSize = size;
				pt.MarkerBorderWidth = 2;
				pt.BorderColor = Color.FromArgb(160, 221, 160, 221);
				pt.Color = Color.White;
			}
			foreach(DataPoint pt in plotChart.Series[8].Points)
			{
				pt.MarkerStyle = MarkerStyle.Cross;
				pt.MarkerSize = size;
				pt.Color = Color.FromArgb(160, 221, 160, 221);
				pt.BorderColor = Color.White;
			}
		}
		
		private void OnChartMouseUp(object sender, MouseEventArgs e)
		{
			// Called to release the pole or zero that was clicked on.
			AppSettings.ShowLegend = false;
			// Clearing both flags ends both dragging and panning until the next press.
			AppSettings.IsCalibrating = false;
			Cursor = Cursors.Default;
		}
		
		private void OnChartMouseDown(object sender, MouseEventArgs e)
		{
			// Respond to a mouse button press on the "s-plane" (or "z-plane") chart.
			bool isChained = false;

			if(IsNearPoint(e.X, e.Y))
			{
				// Provide full control over the addition of a pole or zero.
				PhasorForm phasorForm = new PhasorForm();
				// The form is dimmed while the modal editor is open. ShowDialog blocks, so the
				// entries read below already hold the edits.
				Opacity = 0.8;
				DialogResult result = phasorForm.ShowDialog();
				Opacity= 1;

				Dew.Math.TCplx[] pair = new Dew.Math.TCplx[2];
				// SelectedIsPole chooses which entry list the edited root is read from. SelectedRootIndex
				// must be a valid index in that list.
				if(AppSettings.SelectedIsPole) 
				{
					pair[0] = AppSettings.PoleEntries[AppSettings.SelectedRootIndex].Value;
					isChained = AppSettings.PoleEntries[AppSettings.SelectedRootIndex].IsConjugateLinked;
				}
				else
				{
					pair[0] = AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].Value;
					isChained = AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].IsConjugateLinked;
				}
				// The conjugate mirrors the chosen root across the real axis, so the pair gives
				// real filter coefficients.
				pair[1] = Math387.Conj(pair[0]);

				// Redraw the markers before the chain state and highlight are applied to them.
				UpdatePlotPoints(pair, true, -1);
				ChainCheck.Checked = isChained;
				HighlightPoint(ChainCheck.Checked);
				UpdatePolarPlot();
				ComputeResults(false);
			}
			else if (IsWithinAxisRange(e.X, e.Y))
			{
				// Reset the chart axes.
				UpdateAxisScale2();
			}
		}
		
		// Called by OnChartMouseDown(object sender, MouseEventArgs e)
		private void UpdateAxisScale2()
		{
			// Set the charting parameters for different filter types.
			double interval = 0.5;
			// One filter type uses a grid step of 1.0; all others use 0.5.
			if (FilterSettings.Title== EncodedStringTable.ReadPrefixedString(2636)) interval = 1.0;

			// The chart displays an x axis from -MarkerSize to MarkerSize on the real axis
			// and a y axis from -MarkerSize to MarkerSize on the imaginary axis.
			plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum = AppSettings.MarkerSize;
			plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum = -AppSettings.MarkerSize;
			plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum = AppSettings.MarkerSize;
			plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum = -AppSettings.MarkerSize;
			plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval = interval;
			plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.MajorGrid.Interval = interval;
			plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval = interval;
			plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.MajorGrid.Interval = interval;
		}	
		
		private void OnChartMouseMove(object sender, MouseEventArgs e)
		{
			// Respond to the Mouse Move event for the "s-plane" (or "z-plane") chart.
			// If the Left mouse button is not depressed then display the mouse
			// cursor's position.
			// If the Left mouse button is depressed while a pole or zero is selected,
			// then that pole or zero is moved to the new position of the mouse.
			// Otherwise the chart is moved along with the mouse.
			double re, im;
			double dx, dy;

			if(AppSettings.IsTriggered) 
			{
				// Focus goes to the chart only while IsTriggered is set.
				bool focused = plotChart.Focus();
			}

			// Find the chart coordinates for the current mouse position.
			re = AppSettings.MouseX;
			im = AppSettings.MouseY;
			try 
			{
				re = plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.PixelPositionToValue(e.X);
				im = plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.PixelPositionToValue(e.Y);
				// dx and dy are offsets from DragStartX and DragStartY to the cursor. The pan below adds
				// them to both ends of each axis, so the axis span stays the same.
				dx = AppSettings.DragStartX - re;
				dy = AppSettings.DragStartY - im;
			}
			catch 
			{
				// If the pixel conversion throws, leave before the stored position and the deltas
				// are used.
				return;
			}
			AppSettings.MouseX = re;
			AppSettings.MouseY = im;
						
			if(e.Button == MouseButtons.Left) 
			{
				// If the left mouse button is down, ...
				if(AppSettings.ShowLegend) 
				{
					// ... look for a pole (or zero) at the current position of the mouse.
					if(!AppSettings.IsCalibrating) IsNearPoint(e.X, e.Y); 
					// IsCalibrating is set when a pole or zero is being dragged. Without it, the
					// whole chart pans.
					if(!AppSettings.IsCalibrating) 
					{
						// ... but if no pole (or zero) has been selected, then
						// shift the chart by the distance the mouse has moved.
						try 
						{
							// Rounding to two decimals keeps the axis limits at short values while
							// panning.
							plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum = VectorConversion.RoundTo(plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum + dx, 2);
							plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum = VectorConversion.RoundTo(plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum + dx, 2);
							plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum = VectorConversion.RoundTo(plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum + dy, 2);
							plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum = VectorConversion.RoundTo(plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum + dy, 2);
							plotChart.Refresh();
						}
						catch 
						{
						}
					}
					else 
					{
						// Update the filter response.
						RefreshPolarPoints();
						ComputeResults(false);

						if(FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500)) 
						{
							Data.CheckStability();
							UpdateStatus(EncodedStringTable.ReadPrefixedString(30828));
						}
					}
				}
			}
			else 
			{
				// Display the mouse position.
				statusLabel.Text = string.Format(EncodedStringTable.ReadPrefixedString(30841), 
					Data.SampleRate*Math387.ArcTan2(AppSettings.MouseY, AppSettings.MouseX)/MatrixBuilders.TwoPi,
					AppSettings.FilterNames[AppSettings.Divisor], 
					Math387.Pythag(AppSettings.MouseX, AppSettings.MouseY));
				statusStrip.Refresh();
			}
		}
		
		// Provide the complex conjugate pair of a pole or zero
		// for a given radius and frequency.
		private Dew.Math.TCplx[] MakePhasorPair(double radius, double frequency)
		{
			Dew.Math.TCplx[] pair;
			pair = new Dew.Math.TCplx[2];
			// The angle is 2π·frequency/SampleRate. For example, frequency = SampleRate/4 gives
			// angle π/2, so pair[0] = radius·j and pair[1] = −radius·j.
			pair[0] = radius*Dew.Math.Units.Math387.Expj(frequency*Data.TwoPi/Data.SampleRate);
			pair[1] = Dew.Math.Units.Math387.Conj(pair[0]);
			return pair;
		}
		
		private void ShowValues(double radius, double angle, int stage)
		{
			// Display the parameters for a chosen pole or zero.
			string radiusText = VectorConversion.RoundTo(radius, 4).ToString(numberFormat);
			// This inverts the angle used by MakePhasorPair. For example, angle π/2 at a
			// SampleRate of 8000 gives 2000.
			double frequency = Data.SampleRate*angle/Data.TwoPi;
			string frequencyText = VectorConversion.RoundTo(frequency, 2).ToString(numberFormat);
			if (EnableCheck.Checked) 
			{
				EndUpDown.Text = frequencyText;
				RealInput.Text = radiusText;
				int index;
				index = GetSelectedRootSection();
				// An index of -1 means no root is selected, so only the frequency and radius
				// fields are filled.
				if(index == -1) return;
				if(index == 0) 
				{
					InputCombo.Text = string.Format(EncodedStringTable.ReadPrefixedString(30545), FilterDesigner.NumGain);
					if(FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500) && FilterSettings.IsEnabled) 
					{
						// When SectionTotal is 0, this falls back to the first entry instead of
						// using SectionTotal.
						if(FilterDesigner.SectionTotal - 1 < 0) PointCountCombo.SelectedIndex = 0; else PointCountCombo.SelectedIndex = FilterDesigner.SectionTotal;
					}
					else 
					{
						if(PointCountCombo.Items.Count == 2) PointCountCombo.SelectedIndex = 1; else PointCountCombo.SelectedIndex = 0;
					}
				}
				else 
				{
					if(FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500)) 
					{
						if(FilterSettings.IsEnabled) 
						{
							// Index 0 is the overall gain, so section weights and combo entries
							// are offset by one.
							InputCombo.Text = VectorConversion.RoundTo(FilterDesigner.SectionWeights.Values[index-1], 5).ToString();
							PointCountCombo.SelectedIndex = index-1;
						}
						else 
						{
							InputCombo.Text = string.Format(EncodedStringTable.ReadPrefixedString(30545), System.Math.Abs(FilterDesigner.Gain));
							PointCountCombo.SelectedIndex = 0;
						}
					}
					if(FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636)) 
					{
						InputCombo.Text = string.Format(EncodedStringTable.ReadPrefixedString(30545), System.Math.Abs(FilterDesigner.Gain));
						PointCountCombo.SelectedIndex = 0;
					}
				}
				// A stage of -1 marks a root without a linked conjugate.
				if(stage == -1) ChainCheck.Checked = false; else ChainCheck.Checked = true;
				applyButton2.Enabled = true;
				try 
				{
					EndUpDown.Refresh();
					RealInput.Refresh();
					ResultLabel.Refresh();
					InputCombo.Refresh();
					plotTab.Refresh();
				}
				catch 
				{
				}
			}
			try 
			{
				statusLabel.Text = string.Format(EncodedStringTable.ReadPrefixedString(30841), frequency, 
					AppSettings.FilterNames[AppSettings.Divisor], radius);
				statusStrip.Refresh();
			}
			catch 
			{
			}
		}
	}
}
