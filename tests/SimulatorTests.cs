using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Dew.Math;
using Xunit;

namespace App.Charting.Tests
{
	/// <summary>The simulator (MainForm4), opened from the main window as the user opens it.</summary>
	public class SimulatorTests
	{
		static string S(int n) => EncodedStringTable.ReadPrefixedString(n);

		[Fact]
		public void SimulatorOpensOnceFromTheMainWindow()
		{
			Sim.Run((main, sim, panel) =>
			{
				Assert.True(sim.Visible);
				Assert.Same(sim, AppSettings.ActiveRender);
				Ui.Get<ToolStripButton>(main, "fullscreenSignalChartToolStripButton").PerformClick();
				Assert.Single(Application.OpenForms.OfType<MainForm4>());
			});
		}

		[Fact]
		public void SignalPanelOpensOnceFromTheSimulatorAndClosesWithIt()
		{
			MainForm panel = null;
			Sim.Run((main, sim, p) =>
			{
				panel = p;
				Assert.Same(panel, AppSettings.ActiveMarkers);
				Ui.Get<ToolStripButton>(sim, "toolStripStopButton").PerformClick();
				Assert.Single(Application.OpenForms.OfType<MainForm>());
			});
			Assert.True(panel.IsDisposed);
		}

		[Fact]
		public void RunFiltersTheSummedSourcesThroughTheDesignInTheTimeDomain()
		{
			Sim.Run((main, sim, panel) =>
			{
				Sim.Mode(main, 0);
				Ui.Get<RadioButton>(sim, "linearRadio").Checked = true;
				Sim.Sources(panel, 0, 8);
				Sim.Source(panel, 0, 1);
				Sim.Source(panel, 8, 0.5);
				Sim.RunAndPause(panel);

				var x = Ui.Get<Chart>(sim, "chart").ChartAreas[S(8380)];
				Assert.Equal(S(13097), sim.Text);
				Assert.Equal(AppSettings.BinCount - 1, x.AxisX.Maximum);
				// Sine at a tenth of the sampling rate plus the constant 0.5, from the run's start.
				int n = AppSettings.BinCount - 1;
				double w = 2 * Math.PI / 10;
				Assert.Equal(Math.Sin(w * 3) + 0.5, AppSettings.TimeVector.CValues[3].Re, 9);
				// Past the transient the output is the design's response to each part.
				TCplx y = Sim.Design(0) * 0.5 + (Sim.Design(w) * Sim.Expj(w * n) - Sim.Design(-w) * Sim.Expj(-w * n)) / new TCplx(0, 2);
				Assert.True(Dew.Math.Units.Math387.CAbs(AppSettings.FrequencyVector.CValues[n] - y) < 1e-9);
			});
		}

		[Fact]
		public void SpectrumShowsEachCurveThroughItsWindowAndOverrideMeasuresTheTransfer()
		{
			Sim.Run((main, sim, panel) =>
			{
				Ui.Get<RadioButton>(sim, "logRadio").Checked = true;
				Sim.Sources(panel, 0);
				Sim.Source(panel, 0, 1, complex: true);
				Sim.RunAndPause(panel);

				Assert.Equal(S(13214), sim.Text);
				// A complex sine at a tenth of the sampling rate peaks there only.
				var analyzer = Ui.Get<SpectrumAnalyzer>(sim, "channelProcessor");
				var input = AppSettings.MagnitudeVector;
				int peak = Enumerable.Range(0, AppSettings.BinCount).OrderBy(i => -input.Values[i]).First();
				double fs = AppSettings.SamplingRate * AppSettings.InputScale, bin = fs / AppSettings.BinCount;
				Assert.True(Math.Abs(analyzer.TimeAxis.Values[peak] - fs / 10) <= bin);
				Assert.True(AppSettings.PhaseVector.Values[peak] > -160);

				// Each curve has its own window.
				double rectangular = sim.originX;
				Ui.Get<ComboBox>(sim, "colorCombo2").SelectedIndex = 7;
				Assert.NotEqual(rectangular, sim.originX);

				var series = Ui.Get<Chart>(sim, "chart").Series;
				Ui.Get<CheckBox>(sim, "overrideCheck").Checked = true;
				Assert.True(AppSettings.IsSeeking);
				Assert.Equal(S(14831), sim.Text);
				Assert.False(series[0].Enabled);
				Assert.True(series[2].Enabled);
				Assert.True(AppSettings.ChannelSlots[5].EnableRounding);
				Ui.Get<CheckBox>(sim, "overrideCheck").Checked = false;
				Assert.False(AppSettings.IsSeeking);
				Assert.True(series[0].Enabled);
			});
		}

		[Fact]
		public void AxesZoomWithTheWheelLockAndReset()
		{
			Sim.Run((main, sim, panel) =>
			{
				Ui.Get<RadioButton>(sim, "linearRadio").Checked = true;
				var chart = Ui.Get<Chart>(sim, "chart");
				var area = chart.ChartAreas[S(8380)];
				Func<double> span = () => area.AxisX.Maximum - area.AxisX.Minimum;
				double full = span();
				Action wheelIn = () => Ui.Call(chart, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, chart.Width / 2, chart.Height / 2, 120));

				wheelIn();
				double zoomed = span();
				Assert.True(zoomed < full);
				// A high-resolution wheel's larger forward step zooms in as well.
				Ui.Call(chart, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, chart.Width / 2, chart.Height / 2, 240));
				Assert.True(span() < zoomed);
				zoomed = span();
				Ui.Get<CheckBox>(sim, "autoScaleCheck").Checked = true;
				wheelIn();
				Assert.Equal(zoomed, span());
				Sim.Press(sim, "optionsDropDown", "applyButton");
				Assert.Equal(full, span());

				// A manual spectrum range: ten steps from the typed minimum.
				Ui.Get<CheckBox>(sim, "autoScaleCheck").Checked = false;
				Ui.Get<RadioButton>(sim, "logRadio").Checked = true;
				Ui.Get<RadioButton>(sim, "manualRadio").Checked = true;
				Ui.Get<ComboBox>(sim, "intervalCombo").SelectedIndex = 0;
				Ui.Get<ComboBox>(sim, "channelCombo").SelectedIndex = 0;
				Ui.Get<TextBox>(sim, "commandBox").Text = "0";
				var apply = Ui.Get<Button>(sim, "actionButton");
				Assert.True(apply.Enabled);
				Sim.Press(sim, "optionsDropDown", "actionButton");
				Assert.Equal(0, area.AxisX.Minimum);
				Assert.Equal(10 * AppSettings.FrequencyTable[0], area.AxisX.Maximum, 9);
				Ui.Get<TextBox>(sim, "commandBox").Text = "0.5";
				Assert.False(apply.Enabled);
			});
		}

		[Fact]
		public void FixedPointRoundingWordLengthAndFreeze()
		{
			Sim.Run((main, sim, panel) =>
			{
				Sim.Mode(main, 2);
				Sim.Pump(1000);
				var bits = Ui.Get<NumericUpDown>(sim, "bitsInput");
				Assert.True(bits.Enabled);
				Ui.Get<ComboBox>(sim, "rangeCombo").SelectedIndex = 1;
				Assert.False(FixedPointMath.QuantizationSettings.RoundResult);
				bits.Value = 20;
				Assert.Equal(Math.Pow(2, 19) - 1, FixedPointMath.QuantizationSettings.Threshold);
				Assert.Equal(-Math.Pow(2, 19), FixedPointMath.QuantizationSettings.Span);

				// Freeze off: every pass starts the sources again; on: the samples run on in blocks.
				Sim.Sources(panel, 0);
				Sim.RunAndPause(panel);
				Assert.Equal(AppSettings.BinCount, AppSettings.HeadIndex);
				Ui.Get<CheckBox>(sim, "fixedCheck").Checked = true;
				Sim.Until(() => Ui.Get<TrackBar>(panel, "bufferTrackBar").Enabled);
				Sim.RunAndPause(panel);
				Assert.True(AppSettings.HeadIndex > 2 * AppSettings.BinCount);
			});
		}

		[Fact]
		public void ExportsAreClosedToTheRestrictedEdition()
		{
			Sim.Run((main, sim, panel) =>
			{
				Assert.False(Ui.Get<ToolStripButton>(sim, "toolStripStartButton").Enabled);
				Assert.False(Ui.Get<ToolStripSplitButton>(sim, "recordSplitButton").Enabled);
			});
		}

		/// <summary>The impulse response of each arithmetic mode is the transfer function of the
		/// design's coefficients for that mode.</summary>
		[Theory]
		[InlineData(0, 1e-12)]
		[InlineData(1, 1e-5)]
		[InlineData(2, 2e-2)]
		public void ArithmeticModesFollowTheDesign(int mode, double tolerance)
		{
			Sim.Run((main, sim, panel) =>
			{
				Sim.Mode(main, mode);
				Sim.Sources(panel, 7);
				Sim.RunAndPause(panel);
				Assert.Equal(mode, FixedPointMath.QuantizationSettings.Mode);
				for (double w = -3; w < 3; w += 0.5)
				{
					TCplx h = new TCplx(0, 0);
					for (int n = 0; n < AppSettings.BinCount; n++)
						h += AppSettings.FrequencyVector.CValues[n] * Sim.Expj(-w * n);
					Assert.True(Dew.Math.Units.Math387.CAbs(h - Sim.Design(w)) < tolerance);
				}
			});
		}
	}

	/// <summary>Runs the simulator and its signal panel as the user does.</summary>
	static class Sim
	{
		/// <summary>Runs the program as the unlicensed user, opens the simulator with the main
		/// window's button and the signal panel with the simulator's button, and hands them to act.</summary>
		public static void Run(Action<MainForm3, MainForm4, MainForm> act)
		{
			Ui.RunProgram(Ui.AcceptLicence(), Ui.On<MainForm3>(main =>
			{
				// The simulator's chart has no points while its buffer sizes are placeholders, and a
				// mouse move over it reads them: keep the pointer off the windows.
				System.Windows.Forms.Cursor.Position = new Point(1, Screen.PrimaryScreen.Bounds.Height - 2);
				MainForm4 sim = null;
				try
				{
					Ui.Get<ToolStripButton>(main, "fullscreenSignalChartToolStripButton").PerformClick();
					sim = Application.OpenForms.OfType<MainForm4>().Single();
					Ui.Get<ToolStripButton>(sim, "toolStripStopButton").PerformClick();
					// Freeze off (a WAV run leaves it on): each pass starts the sources again.
					Ui.Get<CheckBox>(sim, "fixedCheck").Checked = false;
					act(main, sim, Application.OpenForms.OfType<MainForm>().Single());
				}
				finally
				{
					// Closing aborts the simulator's loop: let a pass in progress end first.
					AppSettings.IsLoaded = false;
					Pump(1000);
					sim?.Close();
					main.Close();
				}
			}));
		}

		public static void Pump(int ms)
		{
			var end = DateTime.Now.AddMilliseconds(ms);
			while (DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(10); }
		}

		public static void Until(Func<bool> done)
		{
			var end = DateTime.Now.AddSeconds(20);
			while (!done() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(10); }
			Assert.True(done());
		}

		/// <summary>Checks exactly the given sources and selects the last one given for editing.</summary>
		public static void Sources(MainForm panel, params int[] slots)
		{
			var list = Ui.Get<CheckedListBox>(panel, "sourceList");
			for (int i = 0; i < list.Items.Count; i++) list.SetItemChecked(i, slots.Contains(i));
			if (slots.Length > 0) list.SelectedIndex = slots.Last();
		}

		/// <summary>Sets a source's frequency (a share of the sampling rate), amplitude, phase in
		/// degrees and complex output on the panel.</summary>
		public static void Source(MainForm panel, int slot, double gain, double frequency = 0.1, double phase = 0, bool complex = false)
		{
			Ui.Get<CheckedListBox>(panel, "sourceList").SelectedIndex = slot;
			Ui.Get<NumericUpDown>(panel, "amplitudeUpDown").Value = (decimal)(frequency * AppSettings.SamplingRate);
			Ui.Get<NumericUpDown>(panel, "phaseUpDown").Value = (decimal)phase;
			Ui.Get<CheckBox>(panel, "complexCheckBox").Checked = complex;
			Ui.Get<NumericUpDown>(panel, "gainUpDown").Value = (decimal)gain;
		}

		/// <summary>Opens one of the simulator's drop-downs and presses a button on its panel.</summary>
		public static void Press(MainForm4 sim, string dropDown, string button)
		{
			var menu = Ui.Get<ToolStripDropDownButton>(sim, dropDown);
			menu.ShowDropDown();
			Ui.Get<Button>(sim, button).PerformClick();
			menu.HideDropDown();
		}

		/// <summary>Runs the simulation for some passes with the panel's Run button, then pauses it.</summary>
		public static void RunAndPause(MainForm panel)
		{
			var run = Ui.Get<Button>(panel, "runButton");
			run.PerformClick();
			Assert.True(AppSettings.IsLoaded);
			Pump(2000);
			run.PerformClick();
			Pump(800);
		}

		/// <summary>The main window's arithmetic mode (0 double, 1 float, 2 fixed point).</summary>
		public static void Mode(MainForm3 main, int mode)
		{
			Ui.Get<TabControl>(main, "mainTabs").SelectedTab = Ui.Get<TabPage>(main, "tabDataTabPage");
			Ui.Get<ComboBox>(main, "ChartTypeSelector").SelectedIndex = mode;
			Ui.Get<Button>(main, "RunButton").PerformClick();
		}

		public static TCplx Expj(double a) => new TCplx(Math.Cos(a), Math.Sin(a));

		/// <summary>The design's transfer function at w (radians per sample) in the current mode:
		/// its sections, weighted, and the added roots; in fixed point the scaled sections.</summary>
		public static TCplx Design(double w)
		{
			bool fixedPoint = FixedPointMath.QuantizationSettings.Mode == 2;
			var sos = fixedPoint ? FilterDesigner.SosMatrixC : FilterDesigner.SosMatrix;
			TCplx h = new TCplx(1, 0);
			for (int i = 0; i < FilterDesigner.SectionTotal; i++)
			{
				TCplx b = new TCplx(0, 0), a = new TCplx(1, 0);
				for (int k = 0; k < 3; k++)
				{
					b += sos.CValues[i, k] * Expj(-w * k);
					if (k > 0) a += sos.CValues[i, 3 + k] * Expj(-w * k);
				}
				h = h * b / a * (fixedPoint ? 1 : FilterDesigner.SectionWeights.Values[i]);
			}
			if (fixedPoint)
				return h * FilterDesigner.SectionGains.Values[FilterDesigner.SectionTotal - 1] / FilterDesigner.SectionGains.Values[0];
			TCplx num = new TCplx(0, 0), den = new TCplx(0, 0);
			for (int k = 0; k < FilterDesigner.NumPolyB.Length; k++) num += FilterDesigner.NumPolyB.CValues[k] * Expj(-w * k);
			for (int k = 0; k < FilterDesigner.DenPolyB.Length; k++) den += FilterDesigner.DenPolyB.CValues[k] * Expj(-w * k);
			return h * num * FilterDesigner.NumGain / den;
		}
	}
}
