/*
 * Holds the user actions on the pole/zero page in the static helper ZPlane and the tests in
 * PoleZeroTests that use them. On plotChart, series 0 holds zeros and series 1 holds poles, with
 * added roots following the designed ones. ZPlane.Answering keeps message boxes answered while an
 * action runs, and Add, Menu and Clear build on it or on Ui.Drive. The tests reset statics around
 * each run and compare chart points, AppSettings counts and the response curve before and after
 * each action.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace App.Charting.Tests
{
	/// <summary>What the user does on the pole/zero page and its z-plane chart.</summary>
	static class ZPlane
	{
		/// <summary>Runs an action while every message box it raises gets the answer (asked is told of each).</summary>
		public static void Answering(DialogResult answer, Action action, Action asked = null)
		{
			// A UI-thread Timer keeps ticking while a modal box runs its own message loop, so each
			// box is answered; disposing the timer ends this after the action returns.
			using (var timer = new Timer { Interval = 100 })
			{
				timer.Tick += (s, e) =>
				{
					foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						asked?.Invoke();
						// Setting DialogResult on a box form closes it with that answer.
						box.DialogResult = answer;
					}
				};
				timer.Start();
				action();
			}
		}

		/// <summary>Adds a pole (or zero) with its conjugate: add mode, radius, frequency, StartButton.</summary>
		public static void Add(MainForm3 main, bool pole, string radius, string frequency)
		{
			Ui.Get<TabControl>(main, "mainTabs").SelectedTab = Ui.Get<TabPage>(main, "plotTab");
			// Checking a mode box may raise a question, which is answered Yes.
			Answering(DialogResult.Yes, () => Ui.Get<CheckBox>(main, pole ? "SecondModeCheck" : "FirstModeCheck").Checked = true);
			// ChainCheck on makes the button add the conjugate as well, so each add brings a pair.
			Ui.Get<CheckBox>(main, "ChainCheck").Checked = true;
			Ui.Get<NumericUpDown>(main, "RealInput").Text = radius;
			Ui.Get<NumericUpDown>(main, "EndUpDown").Text = frequency;
			Ui.Get<Button>(main, "StartButton").PerformClick();
		}

		/// <summary>A mouse event on the z-plane chart at a point given in chart values.</summary>
		public static void Mouse(MainForm3 main, string handler, double re, double im, int clicks = 1)
		{
			var chart = Ui.Get<Chart>(main, "plotChart");
			// Maps a chart value to a pixel from the values at pixels 0 and 1; if pixel 0 were
			// -1.2 and pixel 1 were -1.19, the value 0.3 would map to (0.3 + 1.2) / 0.01 = 150.
			Func<Axis, double, int> pixel = (a, v) => (int)Math.Round((v - a.PixelPositionToValue(0)) / (a.PixelPositionToValue(1) - a.PixelPositionToValue(0)));
			chart.Focus();
			// The chart's protected handler is called by name with that position.
			Ui.Call(chart, handler, new MouseEventArgs(MouseButtons.Left, clicks, pixel(chart.ChartAreas[0].AxisX, re), pixel(chart.ChartAreas[0].AxisY, im), 0));
		}

		/// <summary>
		/// Returns the chart's own DataPoint, so a point held by a test shows later moves.
		/// </summary>
		public static DataPoint Root(MainForm3 main, bool pole, int index) => Ui.Get<Chart>(main, "plotChart").Series[pole ? 1 : 0].Points[index];

		/// <summary>Opens the page's action menu with MenuButton and clicks one of its items.</summary>
		public static void Menu(MainForm3 main, string item)
		{
			Ui.Get<TabControl>(main, "mainTabs").SelectedTab = Ui.Get<TabPage>(main, "plotTab");
			Ui.Call(Ui.Get<Button>(main, "MenuButton"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
			// A click on an item closes the menu before the item acts.
			Ui.Get<ContextMenuStrip>(main, "ActionMenu").Close();
			Ui.Get<ToolStripItem>(main, item).PerformClick();
		}

		/// <summary>Clears the design from the action menu, confirming with OK.</summary>
		public static void Clear(MainForm3 main) => Ui.Drive(() => Menu(main, "unlockSignalOnTimeToolStripMenuItem"), Ui.Answer(DialogResult.OK));

		/// <summary>The secondary response curve on the response chart.</summary>
		public static double[] Curve(MainForm3 main) => Ui.Get<Chart>(main, "chart").Series[1].Points.Select(p => p.YValues[0]).ToArray();
	}

	public class PoleZeroTests : IDisposable
	{
		// Each test starts from the static state a new process has, and leaves it so.
		public PoleZeroTests() => Ui.ResetStatics();

		public void Dispose() => Ui.ResetStatics();

		static void Near(double re, double im, DataPoint p, int digits = 9)
		{
			Assert.Equal(re, p.XValue, digits);
			Assert.Equal(im, p.YValues[0], digits);
		}

		[Fact]
		public void AddedPolePairJoinsTheDesignAndTheResponseFollows()
		{
			Ui.RunProgram(Ui.AcceptLicence(), Ui.On<MainForm3>(main =>
			{
				int first = AppSettings.DesignPoleCount;
				var before = ZPlane.Curve(main);
				ZPlane.Add(main, true, "0.8", "50");
				var data = Ui.Get<FilterDesigner>(main, "Data");
				// angle = 2π·50/SampleRate; at a sample rate of 1000, the angle would be about
				// 0.314 rad and the pole about 0.761 + 0.247i.
				double angle = 2 * Math.PI * 50 / data.SampleRate;
				Assert.Equal(2, AppSettings.AddedPoleCount);
				Near(0.8 * Math.Cos(angle), 0.8 * Math.Sin(angle), ZPlane.Root(main, true, first));
				Near(0.8 * Math.Cos(angle), -0.8 * Math.Sin(angle), ZPlane.Root(main, true, first + 1));
				// The denominator's first coefficient carries the positive imaginary part of the
				// added pole.
				Assert.Equal(0.8 * Math.Sin(angle), data.Denominator.CValues[0].Im, 9);
				Assert.NotEqual(before, ZPlane.Curve(main));
				main.Close();
			}));
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void DraggingARootMovesItsConjugateOnlyWhileTheyAreLinked(bool linked)
		{
			Ui.RunProgram(Ui.AcceptLicence(), Ui.On<MainForm3>(main =>
			{
				int first = AppSettings.DesignPoleCount;
				ZPlane.Add(main, true, "0.8", "50");
				// The partner's coordinates are saved before the drag, so the unlinked case can
				// show it stayed put.
				var partner = ZPlane.Root(main, true, first + 1);
				double re = partner.XValue, im = partner.YValues[0];
				// EnableCheck is turned on with any prompt answered Yes before the chart takes the
				// mouse.
				ZPlane.Answering(DialogResult.Yes, () => Ui.Get<CheckBox>(main, "EnableCheck").Checked = true);
				var root = ZPlane.Root(main, true, first);
				ZPlane.Mouse(main, "OnMouseDown", root.XValue, root.YValues[0]);
				// Add left ChainCheck on; each case then sets it to the linked value before the
				// drag.
				Assert.True(Ui.Get<CheckBox>(main, "ChainCheck").Checked);
				Ui.Get<CheckBox>(main, "ChainCheck").Checked = linked;
				ZPlane.Mouse(main, "OnMouseMove", 0.3, 0.4, 0);
				ZPlane.Mouse(main, "OnMouseMove", 0.2, 0.5, 0);
				ZPlane.Mouse(main, "OnMouseUp", 0.2, 0.5);
				// Checked to one digit, since the position goes through pixel rounding.
				Near(0.2, 0.5, root, 1);
				if (linked) Near(root.XValue, -root.YValues[0], partner);
				else Near(re, im, partner);
				main.Close();
			}));
		}

		[Fact]
		public void PhasorDialogShowsTheRootAndMovesItWithItsConjugate()
		{
			Ui.RunProgram(Ui.AcceptLicence(), Ui.On<MainForm3>(main =>
			{
				int first = AppSettings.DesignPoleCount;
				ZPlane.Add(main, true, "0.8", "50");
				var before = ZPlane.Curve(main);
				var root = ZPlane.Root(main, true, first);
				decimal[] shown = null;
				// Double-clicking the root opens PhasorForm, which is expected to show gain 0.8
				// and frequency 50 with the conjugate box checked; typing gain 0.5 and closing
				// moves the pair to radius 0.5.
				Ui.Drive(() => ZPlane.Mouse(main, "OnMouseDoubleClick", root.XValue, root.YValues[0], 2), Ui.On<PhasorForm>(phasor =>
				{
					shown = new[] { Ui.Get<NumericUpDown>(phasor, "gainUpDown").Value, Ui.Get<NumericUpDown>(phasor, "frequencyUpDown").Value };
					Assert.True(Ui.Get<CheckBox>(phasor, "conjugateCheckBox").Checked);
					Ui.Get<NumericUpDown>(phasor, "gainUpDown").Text = "0.5";
					phasor.Close();
				}));
				Assert.Equal(new[] { 0.8m, 50m }, shown);
				Assert.Equal(0.5, Math.Sqrt(root.XValue * root.XValue + root.YValues[0] * root.YValues[0]), 9);
				Near(root.XValue, -root.YValues[0], ZPlane.Root(main, true, first + 1));
				Assert.NotEqual(before, ZPlane.Curve(main));
				main.Close();
			}));
		}

		[Fact]
		public void MergedRootsBecomeDesignedRootsAndClearingEmptiesTheDesign()
		{
			Ui.RunProgram(Ui.AcceptLicence(), Ui.On<MainForm3>(main =>
			{
				ZPlane.Add(main, true, "0.8", "50");
				var added = ZPlane.Root(main, true, AppSettings.DesignPoleCount);
				double re = added.XValue, im = added.YValues[0];
				// After ExportMenuItem, no added poles remain, and some designed pole with Index >
				// 0 sits where the added pole was.
				ZPlane.Menu(main, "ExportMenuItem");
				Assert.Equal(0, AppSettings.AddedPoleCount);
				Assert.Contains(Enumerable.Range(0, AppSettings.DesignPoleCount), i =>
					AppSettings.PoleEntries[i].Index > 0 && Math.Abs(ZPlane.Root(main, true, i).XValue - re) < 1e-9 && Math.Abs(ZPlane.Root(main, true, i).YValues[0] - im) < 1e-9);
				ZPlane.Clear(main);
				Assert.Equal(0, AppSettings.DesignPoleCount + AppSettings.AddedPoleCount + AppSettings.DesignZeroCount + AppSettings.AddedZeroCount);
				// After clearing, the first ten pole points are expected at x = -100.
				Assert.All(Ui.Get<Chart>(main, "plotChart").Series[1].Points.Take(10), p => Assert.Equal(-100, p.XValue));
				Assert.Equal(AppSettings.TitleText + EncodedStringTable.ReadPrefixedString(2031) + AppSettings.PrefixText, main.Text);
				main.Close();
			}));
		}

		[Fact]
		public void AddingRootsComesBackAfterLeavingFixedPointMode2()
		{
			// The whole test runs under Answering, so every prompt is answered Yes.
			Ui.RunProgram(Ui.AcceptLicence(), Ui.On<MainForm3>(main => ZPlane.Answering(DialogResult.Yes, () =>
			{
				var tabs = Ui.Get<TabControl>(main, "mainTabs");
				// Mode 2 and then mode 0 are run; FirstModeCheck is expected off after mode 2 and
				// on again after mode 0.
				foreach (int mode in new[] { 2, 0 })
				{
					tabs.SelectedTab = Ui.Get<TabPage>(main, "tabDataTabPage");
					Ui.Get<ComboBox>(main, "ChartTypeSelector").SelectedIndex = mode;
					Ui.Get<Button>(main, "RunButton").PerformClick();
					tabs.SelectedTab = Ui.Get<TabPage>(main, "plotTab");
					Assert.Equal(mode != 2, Ui.Get<CheckBox>(main, "FirstModeCheck").Enabled);
				}
				main.Close();
			})));
		}

		[Fact]
		public void TheRestrictedEditionRefusesRootsPastItsLimit()
		{
			Ui.RunProgram(Ui.AcceptLicence(), Ui.On<MainForm3>(main =>
			{
				ZPlane.Clear(main);
				ZPlane.Add(main, false, "0.9", "20");
				// The loop clicks until AddedZeroCount reaches MaxPoints, with at most 60 clicks;
				// the extra click after it must then be refused, leaving 100 zeros and the status
				// message.
				for (int i = 0; i < 60 && AppSettings.AddedZeroCount < AppSettings.MaxPoints; i++) Ui.Get<Button>(main, "StartButton").PerformClick();
				Ui.Get<Button>(main, "StartButton").PerformClick();
				Assert.Equal(100, AppSettings.AddedZeroCount);
				Assert.Equal(EncodedStringTable.ReadPrefixedString(31587), Ui.Get<ToolStripStatusLabel>(main, "StatusLabel").Text);
				main.Close();
			}));
		}
	}
}
