/*
 * Keeps band edges in AppSettings.BandTable and shows them both in the chart and in a grid, and
 * copies the form's control choices into FilterSettings. UpdateFilterData appends edge rows, calls
 * RebuildPlotSeries to redraw series 2 and its x-negated twin in series 7, then fills one of two
 * grids depending on FilterSettings.Title. BandTable and BandEdgeCount are shared state: rows n
 * and n+1 are one band's two edges, with column 0 a scaled frequency and column 1 a value.
 * ApplyControlsToSettings sets the Title that later picks which grid is filled.
 */
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Dew.Math;
using Dew.Signal;
using Dew.Signal.Audio;

namespace App.Charting
{
    public partial class MainForm3 : Form
    {
		#region private functions
		private bool UpdateFilterData (int mode, double[] frequencies, double[] values)
		{
			int n = frequencies.Length;
			// n counts edge pairs, so four frequencies give n = 2 and BandEdgeCount later grows by
			// 4.
			n /= 2;
			// Capacity check; on failure it returns false before anything in the table, BandEdgeCount
			// or the chart changes.
			if (AppSettings.BandEdgeCount+frequencies.Length > AppSettings.ChannelCount) return false;

			// n3 is one past the last row to write. values must hold at least as many entries as
			// frequencies.
			int n3 = AppSettings.BandEdgeCount+frequencies.Length;
			int j = 0;
			if (mode == 0)
			{
				for (int l = AppSettings.BandEdgeCount; l < n3; l++)
				{
					// Incoming frequencies are fractions of half the sample rate. With SampleRate
					// 8000, 0.25 becomes 0.25 × 4000 = 1000, which is stored times Multiplier. The
					// chart divides Multiplier out again.
					AppSettings.BandTable [l, 0] = AppSettings.Multiplier * frequencies [j] * Data.SampleRate / 2;
					AppSettings.BandTable [l, 1] = values [j++];
				}
				// BandEdgeCount advances only in mode 0. Other modes just redraw and refill from the
				// existing table.
				AppSettings.BandEdgeCount += 2 * n;
			}
			RebuildPlotSeries();
			// The Title set in ApplyControlsToSettings decides the grid: a match with the string
			// at 2500 fills FirstGrid, and anything else fills DataGrid.
			if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString (2500)) FillPhaseGrid(); else FillMagnitudeGrid();
			return true;
		}
		private void RebuildPlotSeries()
		{
			// Points are taken from the front one at a time until both series are empty, so no
			// point from an earlier table survives the rebuild.
			while (chart.Series[2].Points.Count != 0)
			{
				chart.Series[2].Points.RemoveAt(0);
			}
			while (chart.Series[7].Points.Count != 0)
			{
				chart.Series[7].Points.RemoveAt(0);
			}
			for (int n = 0; n < AppSettings.BandEdgeCount; n += 2)
			{
				chart.Series[2].Points.AddXY(AppSettings.BandTable [n, 0] / AppSettings.Multiplier, AppSettings.BandTable [n, 1]);
				chart.Series[2].Points.AddXY(AppSettings.BandTable [n + 1, 0] / AppSettings.Multiplier, AppSettings.BandTable [n + 1, 1]);
				// Series 7 repeats each point at the negated frequency, drawing the band shape
				// mirrored about zero.
				chart.Series[7].Points.AddXY(- AppSettings.BandTable [n, 0] / AppSettings.Multiplier, AppSettings.BandTable [n, 1]);
				chart.Series[7].Points.AddXY(- AppSettings.BandTable [n + 1, 0] / AppSettings.Multiplier, AppSettings.BandTable [n + 1, 1]);
			}
			// BandEdgeCount must be at least 1 here, otherwise indexing the first and last points
			// throws.
			chart.Series[2].Points [0].MarkerStyle = MarkerStyle.None;
			chart.Series[2].Points [AppSettings.BandEdgeCount - 1].MarkerStyle = MarkerStyle.None;
			chart.Series[2].BorderWidth = 2;
			chart.Series[7].BorderWidth = 2;
			chart.Series[7].BorderDashStyle = ChartDashStyle.Dash;
		}
		/// <summary>
		/// This moves only the mirrored series. Its point count must already equal BandEdgeCount, so
		/// RebuildPlotSeries has to run first.
		/// </summary>
		private void UpdatePlotPoints()
		{
			for (int n = 0; n < AppSettings.BandEdgeCount; n += 2)
			{
				chart.Series[7].Points [n].SetValueXY(- AppSettings.BandTable [n, 0] / AppSettings.Multiplier, AppSettings.BandTable [n, 1]);
				chart.Series[7].Points [n + 1].SetValueXY(- AppSettings.BandTable [n + 1, 0] / AppSettings.Multiplier, AppSettings.BandTable [n + 1, 1]);
			}
		}
		private void FillMagnitudeGrid()
		{
			// Any exception is swallowed, so a failure leaves the grid holding only the rows added
			// so far.
			try
			{
				while (DataGrid.Rows.Count != 0)
				{
					DataGrid.Rows.RemoveAt(0);
				}
				int n9 = 1;
				int n3 = 0;
				// Each pair of table rows makes one grid row. It holds a 1-based number, then the
				// two frequencies divided by InputScale, rounded to 2 decimals and joined by a
				// table string, then the first row's value rounded to 3 decimals. The second row's
				// value is not shown.
				while (n3 < AppSettings.BandEdgeCount)
				{
					DataGrid.Rows.Add(new object [] {n9++.ToString(numberFormat), (VectorConversion.RoundTo (AppSettings.BandTable [n3, 0] / AppSettings.InputScale, 2) ).ToString(numberFormat) + EncodedStringTable.ReadPrefixedString (2999) +
						(VectorConversion.RoundTo (AppSettings.BandTable [n3 + 1, 0] / AppSettings.InputScale, 2) ).ToString(numberFormat),
						VectorConversion.RoundTo (AppSettings.BandTable [n3, 1], 3).ToString(numberFormat)});

					n3 += 2;
				}
				DataGrid.Refresh();
			}
			catch {}
		}
		private void FillPhaseGrid()
		{
			try
			{
				// This uses the same row layout as FillMagnitudeGrid but writes to FirstGrid.
				while (FirstGrid.Rows.Count != 0)
				{
					FirstGrid.Rows.RemoveAt(0);
				}
				int n9 = 1;
				int n3 = 0;
				while (n3 < AppSettings.BandEdgeCount)
				{
					FirstGrid.Rows.Add(new object [] {n9++.ToString (numberFormat), (VectorConversion.RoundTo (AppSettings.BandTable [n3, 0] / AppSettings.InputScale, 2) ).ToString (numberFormat) + EncodedStringTable.ReadPrefixedString (2999) +
						(VectorConversion.RoundTo (AppSettings.BandTable [n3 + 1, 0] / AppSettings.InputScale, 2) ).ToString (numberFormat),
						VectorConversion.RoundTo (AppSettings.BandTable [n3, 1], 3).ToString (numberFormat)});

					n3 += 2;
				}
				FirstGrid.Refresh();
			}
			catch {}
		}
		private void ApplyControlsToSettings()
		{
			// When the selected tab matches neither name, Title keeps its previous value.
			if (mainTabs.SelectedTab.Name == EncodedStringTable.ReadPrefixedString (21630)) FilterSettings.Title = EncodedStringTable.ReadPrefixedString (2500);
			if (mainTabs.SelectedTab.Name == EncodedStringTable.ReadPrefixedString (22108)) FilterSettings.Title = EncodedStringTable.ReadPrefixedString (2636);
			FilterSettings.IsEnabled = checkBoxComplex.Checked;
			if (FilterSettings.Title == AppSettings.FormatNames [0])
			{
				FilterSettings.ShapeName = AppSettings.ModeNames [typeCombo.SelectedIndex];
				// A SelectedIndex outside 0 to 3 leaves FilterKind as it was.
				if (filterTypeCombo.SelectedIndex == 0) FilterSettings.FilterKind = TFilterType.ftLowpass;
				if (filterTypeCombo.SelectedIndex == 1) FilterSettings.FilterKind = TFilterType.ftHighpass;
				if (filterTypeCombo.SelectedIndex == 2) FilterSettings.FilterKind = TFilterType.ftBandpass;
				if (filterTypeCombo.SelectedIndex == 3) FilterSettings.FilterKind = TFilterType.ftBandstop;
			}
			if (FilterSettings.Title == AppSettings.FormatNames [1])
			{
				FilterSettings.ShapeName = AppSettings.DefaultLabels [kindCombo.SelectedIndex];
				// Indices 0 to 4 pair a filter kind with the bandpass Remez type. Indices 5 and 6
				// use the multiband kind with the Hilbert or differentiator type. Any other index
				// changes neither field.
				if (ChannelSelector.SelectedIndex == 0)
				{
					FilterSettings.FilterKind = TFilterType.ftLowpass;
					FilterSettings.RemezKind = TRemezType.rmtBandpass;
				}
				if (ChannelSelector.SelectedIndex == 1)
				{
					FilterSettings.FilterKind = TFilterType.ftHighpass;
					FilterSettings.RemezKind = TRemezType.rmtBandpass;
				}
				if (ChannelSelector.SelectedIndex == 2)
				{
					FilterSettings.FilterKind = TFilterType.ftBandpass;
					FilterSettings.RemezKind = TRemezType.rmtBandpass;
				}
				if (ChannelSelector.SelectedIndex == 3)
				{
					FilterSettings.FilterKind = TFilterType.ftBandstop;
					FilterSettings.RemezKind = TRemezType.rmtBandpass;
				}
				if (ChannelSelector.SelectedIndex == 4)
				{
					FilterSettings.FilterKind = TFilterType.ftMultiband;
					FilterSettings.RemezKind = TRemezType.rmtBandpass;
				}
				if (ChannelSelector.SelectedIndex == 5)
				{
					FilterSettings.FilterKind = TFilterType.ftMultiband;
					FilterSettings.RemezKind = TRemezType.rmtHilbert;
				}
				if (ChannelSelector.SelectedIndex == 6)
				{
					FilterSettings.FilterKind = TFilterType.ftMultiband;
					FilterSettings.RemezKind = TRemezType.rmtDifferentiator;
				}
			}
		}
		#endregion
	}
}
