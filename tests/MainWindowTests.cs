/*
 * These tests drive the main window of a filter-design program through its controls, acting as a
 * user who has accepted the terms without a licence. Main runs the program, passes the open
 * MainForm3 to a test's job and closes the window when the job returns. Controls are found by
 * field name with Ui.Get, and protected event handlers are called directly with Ui.Call, so no
 * real mouse or keyboard is used. Assertions read chart series and static settings, so within a
 * test each step depends on the state left by the steps before it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace App.Charting.Tests
{
	/// <summary>The main window's design jobs, run as the unlicensed user.</summary>
	public class MainWindowTests
	{
		/// <summary>
		/// Expected texts and the chart-area name are looked up in the string table by index rather
		/// than written as literals.
		/// </summary>
		static string S(int n) => EncodedStringTable.ReadPrefixedString(n);
		static ChartArea Area(Chart c) => c.ChartAreas[S(8380)];
		static T Get<T>(object o, string name) => Ui.Get<T>(o, name);
		/// <summary>
		/// Returns the first Y value of each point in point order, so comparing two snapshots with
		/// Equal shows whether a redraw changed any value.
		/// </summary>
		static double[] Ys(Chart c, int s) => c.Series[s].Points.Select(p => p.YValues[0]).ToArray();
		/// <summary>
		/// Picks the point whose X is nearest to x, so tests can ask for the response at any
		/// frequency without knowing the point spacing. For example, with points at 0, 5 and 10, x
		/// = 7 gives the point at 5. On a tie OrderBy keeps the earlier point.
		/// </summary>
		static double At(Chart c, int s, double x) => c.Series[s].Points.OrderBy(p => Math.Abs(p.XValue - x)).First().YValues[0];

		/// <summary>Runs the program, accepts the terms and hands the main window to the job.</summary>
		static void Main(Action<MainForm3> job)
		{
			Ui.RunProgram(Ui.AcceptLicence(), Ui.On<MainForm3>(main => { job(main); main.Close(); }));
		}

		/// <summary>Switches to the optimal FIR tab, answering the tab-change prompt with Yes.</summary>
		static void FirTab(MainForm3 main)
		{
			// Changing the tab raises a prompt, so the change runs inside Ui.Drive, which supplies
			// the answer.
			Ui.Drive(() => Get<TabControl>(main, "mainTabs").SelectedIndex = 1, Ui.Answer(DialogResult.Yes));
		}

		/// <summary>A mouse event on the response chart at the given axis values.</summary>
		static void Mouse(Chart c, string handler, MouseButtons button, double x, double y, int delta = 0)
		{
			// Converts an axis value to a pixel by reading the values at pixels 0 and 1000 and
			// interpolating linearly. For example, if pixel 0 is 0 and pixel 1000 is 250, the
			// value 50 maps to pixel 200. This holds only while the axis is linear.
			Func<Axis, double, int> px = (a, v) =>
			{
				double v0 = a.PixelPositionToValue(0), v1 = a.PixelPositionToValue(1000);
				return (int)Math.Round((v - v0) / (v1 - v0) * 1000);
			};
			// The handler is named as a string so its protected On… method can be called with a
			// synthetic single click at the computed pixel.
			Ui.Call(c, handler, new MouseEventArgs(button, 1, px(Area(c).AxisX, x), px(Area(c).AxisY, y), delta));
		}

		/// <summary>Clicks a band-table cell and types the text into it.</summary>
		static void Type(DataGridView grid, int row, int col, string text)
		{
			// The click handler runs first, as it does for a user, before the cell is made
			// current.
			Ui.Call(grid, "OnCellClick", new DataGridViewCellEventArgs(col, row));
			grid.CurrentCell = grid.Rows[row].Cells[col];
			// BeginEdit(true) selects the cell's whole text, so setting the editor's text replaces
			// the old value instead of adding to it.
			grid.BeginEdit(true);
			((TextBox)grid.EditingControl).Text = text;
			// EndEdit commits the text, which triggers the grid's validation and updates the Apply
			// button and the status label.
			grid.EndEdit();
		}

		[Fact]
		public void IirDesignFollowsMethodTypeTableAndForm()
		{
			Main(main =>
			{
				var chart = Get<Chart>(main, "chart");
				Get<ComboBox>(main, "typeCombo").SelectedIndex = 0;
				Get<ComboBox>(main, "filterTypeCombo").SelectedIndex = 1;
				Get<CheckBox>(main, "checkBoxComplex").Checked = false;
				Assert.Equal(S(37281), FilterSettings.ShapeName);
				Assert.Equal(Dew.Signal.TFilterType.ftHighpass, FilterSettings.FilterKind);
				Assert.Equal(S(31284), Get<Label>(main, "statusLabelB").Text);
				// The high-pass response at 10 must be more than 40 below its value at 200.
				Assert.True(At(chart, 0, 10) < At(chart, 0, 200) - 40);
				var before = Ys(chart, 0);
				// Sets the band edges of grid row 1. After Apply, the assertion below finds the
				// start edge 100 in band-table row 2.
				Type(Get<DataGridView>(main, "FirstGrid"), 1, 1, "100, 250");
				// Unticking the checkbox makes the typed order of 3 take effect when Apply is
				// pressed.
				Get<CheckBox>(main, "noLimitCheck").Checked = false;
				Get<TextBox>(main, "firstTextBox").Text = "3";
				Get<Button>(main, "applyButton3").PerformClick();
				Assert.Equal(100, AppSettings.BandTable[2, 0]);
				Assert.Equal(3, FilterDesigner.FilterOrder);
				Assert.NotEqual(before, Ys(chart, 0));
				// Requires at least one point on series 1 that lies right of -2 and is not at the
				// origin.
				Assert.Contains(Get<Chart>(main, "plotChart").Series[1].Points, p => p.XValue > -2 && (p.XValue != 0 || p.YValues[0] != 0));
			});
		}

		[Fact]
		public void OptimalFirDesignDrawsCurvesAndZeros()
		{
			Main(main =>
			{
				var chart = Get<Chart>(main, "chart");
				var plot = Get<Chart>(main, "plotChart");
				FirTab(main);
				Assert.Equal(S(2636), FilterSettings.Title);
				Assert.InRange(At(chart, 0, 5), -1, 1);
				Assert.True(Ys(chart, 0).Skip(260).Max() < -40);
				// Points at X = -100 are not counted, and series 1 holds only such points.
				Assert.Equal(14, plot.Series[0].Points.Count(p => p.XValue > -100));
				Assert.All(plot.Series[1].Points, p => Assert.Equal(-100, p.XValue));
				// A row's level reaches both of its band edges.
				var grid = Get<DataGridView>(main, "DataGrid");
				var save = Get<Button>(main, "saveButton");
				// A single level typed in row 0 is written to the level column of both band-table
				// rows 0 and 1.
				Type(grid, 0, 2, "-0.5");
				save.PerformClick();
				Assert.Equal(new[] { -0.5, -0.5 }, new[] { AppSettings.BandTable[0, 1], AppSettings.BandTable[1, 1] });
				Get<ComboBox>(main, "ChannelSelector").SelectedIndex = 1;
				Assert.True(At(chart, 0, 5) < -40);
				// A valid order does not let a flagged cell through.
				Type(grid, 0, 2, "0.5");
				Get<CheckBox>(main, "autoUpdateCheck").Checked = false;
				Get<TextBox>(main, "ValueBox").Text = "20";
				Assert.False(save.Enabled);
				Type(grid, 0, 2, "-80");
				save.PerformClick();
				Assert.Equal(20, FilterDesigner.FilterOrder);
				Get<NumericUpDown>(main, "numericWindowSize").Value = 40;
				Assert.Equal(40, Dew.Signal.Units.OptimalFir.GridDensity);
			});
		}

		[Fact]
		public void DraggingTheTemplateRedesigns()
		{
			Main(main =>
			{
				var chart = Get<Chart>(main, "chart");
				double gain = FilterDesigner.Gain, xMax = Area(chart).AxisX.Maximum;
				// Pressing, moving and releasing the left button drags the band from X 25, level
				// 0, to X 50, level -5. The ranges below allow for the rounding of values to whole
				// pixels in Mouse.
				Mouse(chart, "OnMouseDown", MouseButtons.Left, 25, 0);
				Mouse(chart, "OnMouseMove", MouseButtons.Left, 50, -5);
				Mouse(chart, "OnMouseUp", MouseButtons.Left, 50, -5);
				Assert.InRange(AppSettings.BandTable[1, 0], 48, 52);
				Assert.InRange(AppSettings.BandTable[1, 1], -5.5, -4.5);
				// Both rows share the dragged level, and the X maximum does not change, so a drag
				// of the template does not zoom.
				Assert.Equal(AppSettings.BandTable[1, 1], AppSettings.BandTable[0, 1]);
				Assert.NotEqual(gain, FilterDesigner.Gain);
				Assert.Equal(xMax, Area(chart).AxisX.Maximum);
			});
		}

		[Fact]
		public void ChartNavigation()
		{
			Main(main =>
			{
				var chart = Get<Chart>(main, "chart");
				var x = Area(chart).AxisX;
				// Dragging the empty chart 20 units to the left pans the X axis, so the minimum
				// moves from 0 to 20.
				Mouse(chart, "OnMouseDown", MouseButtons.Left, 100, -100);
				Mouse(chart, "OnMouseMove", MouseButtons.Left, 80, -110);
				Mouse(chart, "OnMouseUp", MouseButtons.Left, 80, -110);
				Assert.Equal(20, x.Minimum);
				var y = Area(chart).AxisY;
				Mouse(chart, "OnMouseDoubleClick", MouseButtons.Left, 100, 0);
				// After a double-click, Y minimum plus interval offset must be a whole multiple of
				// the interval, compared to 9 decimal places.
				Assert.Equal(0, (y.Minimum + y.IntervalOffset) % y.Interval, 9);
				// A forward wheel step of 120 at X 100 narrows the X span below 230.
				Mouse(chart, "OnMouseWheel", MouseButtons.None, 100, -100, 120);
				Assert.True(x.Maximum - x.Minimum < 230);
				// A high-resolution wheel's larger forward step zooms in as well.
				double span = x.Maximum - x.Minimum;
				Mouse(chart, "OnMouseWheel", MouseButtons.None, 100, -100, 240);
				Assert.True(x.Maximum - x.Minimum < span);
				// The pointer is moved twice to the same spot before the status text is read.
				Mouse(chart, "OnMouseMove", MouseButtons.None, 100, -50);
				Mouse(chart, "OnMouseMove", MouseButtons.None, 100, -50);
				Assert.StartsWith(S(31031), Get<ToolStripStatusLabel>(main, "statusLabel").Text);
				var menu = Get<ToolStripDropDownButton>(main, "highlightOptionsTsdb");
				menu.ShowDropDown();
				Get<Button>(main, "resetRightZoomingBt").PerformClick();
				// The reset button restores X to 0..250 and Y to -160..10.
				Assert.Equal(new[] { 0d, 250, -160, 10 }, new[] { x.Minimum, x.Maximum, y.Minimum, y.Maximum });
				Get<CheckBox>(main, "LockToggleOne").Checked = true;
				Get<RadioButton>(main, "manualRadio").Checked = true;
				Get<ComboBox>(main, "inputCombo").Text = "10";
				Get<ComboBox>(main, "secondCombo").SelectedIndex = 4;
				Get<Button>(main, "nextButton").PerformClick();
				menu.HideDropDown();
				menu.HideDropDown();
				Assert.Equal(new[] { 10d, 60 }, new[] { x.Minimum, x.Maximum });
				// The series is recomputed for the new range, so its first point starts at the new
				// minimum of 10.
				Assert.Equal(10, chart.Series[0].Points[0].XValue);
				// With the lock ticked, a 10-unit drag leaves the X minimum at 10.
				Mouse(chart, "OnMouseDown", MouseButtons.Left, 30, -100);
				Mouse(chart, "OnMouseMove", MouseButtons.Left, 20, -100);
				Assert.Equal(10, x.Minimum);
			});
		}

		[Fact]
		public void CurvesShown()
		{
			Main(main =>
			{
				var chart = Get<Chart>(main, "chart");
				Get<ToolStripDropDownButton>(main, "ModeDropDown").ShowDropDown();
				Get<RadioButton>(main, "ModeTwoRadio").Checked = true;
				Assert.Equal(S(32495), Area(chart).AxisY2.Title);
				// In this mode series 1 plots the first 500 values of DeltaSpan exactly.
				Assert.Equal(Enumerable.Range(0, 500).Select(i => main.Data.DeltaSpan.Values[i]), Ys(chart, 1));
				Get<RadioButton>(main, "ModeThreeRadio").Checked = true;
				Assert.Equal(Enumerable.Range(0, 500).Select(i => main.Data.SumRe.Values[i]), Ys(chart, 1));
				Get<RadioButton>(main, "ModeOneRadio").Checked = true;
				Get<ComboBox>(main, "AxisCombo").SelectedIndex = 1;
				Assert.True(AppSettings.IsLocked);
				Get<CheckBox>(main, "SeriesOneCheck").Checked = false;
				Get<CheckBox>(main, "ModeEnableCheck").Checked = false;
				// Unticking both checkboxes disables series 0 and series 1.
				Assert.False(chart.Series[0].Enabled || chart.Series[1].Enabled);
				Assert.Null(Get<ToolStripDropDownButton>(main, "ModeDropDown").Text);
				Get<ToolStripDropDownButton>(main, "ModeDropDown").HideDropDown();
			});
		}

		[Fact]
		public void SamplingFrequencyAndUnit()
		{
			Main(main =>
			{
				var menu = Get<ToolStripDropDownButton>(main, "menuDropDown");
				menu.ShowDropDown();
				var value = Get<ComboBox>(main, "valueCombo");
				var apply = Get<Button>(main, "applyButton");
				// A value of 25000 disables Apply, while 8 with unit index 2 is accepted.
				value.Text = "25000";
				Assert.False(apply.Enabled);
				value.Text = "8";
				Get<ComboBox>(main, "unitComboBox").SelectedIndex = 2;
				apply.PerformClick();
				menu.HideDropDown(); // the first close after a change keeps the menu open
				menu.HideDropDown();
				// The value 8 with unit index 2 is stored as 8000, and the unit combo then shows
				// index 1. The X maximum becomes 4000, half of 8000. The band edge is scaled by
				// the same factor: 25 on the default 250-wide axis becomes 400 on the 4000-wide
				// axis, both ×16.
				Assert.Equal(8000, main.Data.SampleRate);
				Assert.Equal(1, Get<ComboBox>(main, "unitComboBox").SelectedIndex);
				Assert.Equal(4000, Area(Get<Chart>(main, "chart")).AxisX.Maximum);
				Assert.Equal(400, AppSettings.BandTable[1, 0]);
			});
		}

		[Fact]
		public void FixedPointQuantisation()
		{
			Main(main =>
			{
				var chart = Get<Chart>(main, "chart");
				FirTab(main);
				var before = Ys(chart, 0);
				// Quantisation tab, fixed-point mode (index 2), with a word length of 12 and 11
				// fraction bits.
				Get<TabControl>(main, "mainTabs").SelectedIndex = 3;
				Get<ComboBox>(main, "ChartTypeSelector").SelectedIndex = 2;
				Get<NumericUpDown>(main, "MinValueInput").Value = 12;
				Get<NumericUpDown>(main, "MaxValueInput").Value = 11;
				Get<Button>(main, "RunButton").PerformClick();
				Get<CheckBox>(main, "OverlayCheckBox").Checked = true;
				Assert.Equal(2, FixedPointMath.QuantizationSettings.Mode);
				Assert.StartsWith(S(29769), Get<Control>(main, "statusBox").Text);
				// Quantising the FIR coefficients must change the response by more than 1 at some
				// point.
				Assert.True(before.Zip(Ys(chart, 0), (a, b) => Math.Abs(a - b)).Max() > 1);
				Assert.Equal(14, Get<Chart>(main, "plotChart").Series[7].Points.Count(p => p.XValue > -100));
			});
		}

		[Fact]
		public void ReportWindowTargetsSaveCopyEdit()
		{
			// A unique temporary file, so that runs of the test do not collide.
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
			// Standard output is kept so it can be restored with SetOut after the save, before the
			// file is compared.
			var stdout = Console.Out;
			Main(main =>
			{
				Get<ToolStripButton>(main, "detailsToolStripButton").PerformClick();
				var report = AppSettings.ActiveTrace;
				var box = Get<RichTextBox>(report, "reportTextBox");
				var target = Get<ToolStripComboBox>(report, "targetComboBox");
				// For each of the four targets, the test waits up to ten times 100 ms, pumping
				// messages, until the report shows the expected value.
				for (int k = 0; k < 4; k++)
				{
					target.SelectedIndex = k;
					for (int i = 0; i < 10 && !box.Text.Contains("-0.68784931766"); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
					Assert.Contains("-0.68784931766", box.Text);
				}
				// The save dialog is given the file name and the message that follows is answered
				// with OK.
				Ui.Drive(() => Get<ToolStripButton>(report, "saveButton").PerformClick(), Ui.Choose(file), Ui.Answer(DialogResult.OK));
				Console.SetOut(stdout);
				Assert.Equal(box.Text, File.ReadAllText(file));
				Get<ToolStripButton>(report, "editButton").PerformClick();
				// Edit makes the report writable and disables the target selector.
				Assert.False(box.ReadOnly || target.Enabled);
				box.Select(0, 5);
				Get<ToolStripButton>(report, "copyButton").PerformClick();
				Assert.Equal(box.Text.Substring(0, 5), Clipboard.GetText());
			});
		}

		[Fact]
		public void TabChangePromptsAndTabReset()
		{
			Main(main =>
			{
				var tabs = Get<TabControl>(main, "mainTabs");
				// Answering No to the tab prompt leaves the first tab selected.
				Ui.Drive(() => tabs.SelectedIndex = 1, Ui.Answer(DialogResult.No));
				Assert.Equal(0, tabs.SelectedIndex);
				Type(Get<DataGridView>(main, "FirstGrid"), 0, 1, "0, 60");
				Get<Button>(main, "applyButton3").PerformClick();
				// Double-clicking the tabs and answering Yes resets the table. The edge typed as
				// 60 returns to 25.
				Ui.Drive(() => Ui.Call(tabs, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 10, 10, 0)), Ui.Answer(DialogResult.Yes));
				Assert.Equal(25, AppSettings.BandTable[1, 0]);
				FirTab(main);
				Assert.Equal(1, tabs.SelectedIndex);
				// The FIR grid starts with two rows.
				Assert.Equal(2, Get<DataGridView>(main, "DataGrid").Rows.Count);
				Ui.Drive(() => tabs.SelectedIndex = 0, Ui.Answer(DialogResult.Yes));
				Assert.Equal(S(2500), FilterSettings.Title);
			});
		}

		[Fact]
		public void ExitClosesWindowsAndKeepsTheConfig()
		{
			// Closing the main window also disposes the report window opened from it.
			Main(main => Get<ToolStripButton>(main, "detailsToolStripButton").PerformClick());
			Assert.True(AppSettings.ActiveTrace.IsDisposed);
			// On the next run the licence dialog opens with OK already enabled.
			Ui.RunProgram(Ui.On<LicenceForm>(licence =>
			{
				Assert.True(Get<Button>(licence, "buttonOK").Enabled);
				Get<Button>(licence, "buttonOK").PerformClick();
			}), Ui.On<MainForm3>(main => main.Close()));
		}

		[Fact]
		public void LicenceDialogChecksPastedTextAndAcceptKeepsTheRestrictedEdition()
		{
			Ui.RunProgram(Ui.On<LicenceForm>(licence =>
			{
				Get<RadioButton>(licence, "radioButtonNew").Checked = true;
				Get<RichTextBox>(licence, "richTextBoxLicData").Text = "QUJD";
				// For this pasted text the dialog shows the no-licence picture and keeps OK
				// disabled.
				Assert.True(Get<PictureBox>(licence, "pictureBoxNoLic").Visible);
				Assert.False(Get<Button>(licence, "buttonOK").Enabled);
				Get<CheckBox>(licence, "checkBoxShowLicence").Checked = true;
				Get<Button>(licence, "buttonOK").PerformClick();
			}), Ui.On<MainForm3>(main =>
			{
				Assert.Equal(6, AppSettings.RefreshInterval);
				main.Close();
			}));
			// Accepting the restricted edition writes no licence file to the profile.
			Assert.False(File.Exists(AppSettings.ProfilePath + "/license3.mwlk"));
		}

		[Fact]
		public void EditionLimitsCapTheOrderPerBranch()
		{
			Main(main =>
			{
				var status = Get<ToolStripStatusLabel>(main, "StatusLabel");
				// The limit message is built from two table strings around the lowercased prefix
				// text.
				string limit = S(29438) + AppSettings.PrefixText.ToLower() + S(29421);
				Get<ComboBox>(main, "typeCombo").SelectedIndex = 0;
				// The IIR branch selects order 6 by itself and shows the limit message.
				Assert.Equal(6, FilterDesigner.FilterOrder);
				Assert.Equal(limit, status.Text);
				Get<ComboBox>(main, "filterTypeCombo").SelectedIndex = 2;
				Assert.Equal(3, FilterDesigner.FilterOrder);
				Assert.Equal(3, FilterDesigner.SectionTotal);
				Get<CheckBox>(main, "noLimitCheck").Checked = false;
				Get<TextBox>(main, "firstTextBox").Text = "20";
				// An order of 20 in the IIR branch leaves PendingIndex at -1 and disables Apply,
				// while 40000 shows a different message.
				Assert.Equal(-1, AppSettings.PendingIndex);
				Assert.False(Get<Button>(main, "applyButton3").Enabled);
				Get<TextBox>(main, "firstTextBox").Text = "40000";
				Assert.Equal(S(29324) + AppSettings.PrefixText.ToLower() + S(29421), status.Text);
				FirTab(main);
				var grid = Get<DataGridView>(main, "DataGrid");
				Type(grid, 0, 1, "0, 100");
				Type(grid, 1, 1, "110, 250");
				Get<Button>(main, "saveButton").PerformClick();
				// The FIR branch accepts order 64, and 20 becomes pending. Both 65 and 40000 show
				// the other message, and Save is disabled.
				Assert.Equal(64, FilterDesigner.FilterOrder);
				Assert.Equal(limit, status.Text);
				Get<CheckBox>(main, "autoUpdateCheck").Checked = false;
				Get<TextBox>(main, "ValueBox").Text = "20";
				Assert.Equal(20, AppSettings.PendingIndex);
				Get<TextBox>(main, "ValueBox").Text = "65";
				Assert.Equal(S(29324) + AppSettings.PrefixText.ToLower() + S(29421), status.Text);
				Get<TextBox>(main, "ValueBox").Text = "40000";
				Assert.Equal(S(29324) + AppSettings.PrefixText.ToLower() + S(29421), status.Text);
				Assert.False(Get<Button>(main, "saveButton").Enabled);
			});
		}

		[Fact]
		public void InvalidBandTableCellsBlockTheApply()
		{
			Main(main =>
			{
				var grid = Get<DataGridView>(main, "FirstGrid");
				var apply = Get<Button>(main, "applyButton3");
				// Each case gives a column, a text and whether Apply should be enabled. In column
				// 1 only "0, 60" is accepted; "0, 300", a three-decimal edge and a missing comma
				// are rejected. In column 2 only -0.5 is accepted; 0, -130 and 0.5 are rejected.
				foreach (var cell in new[] { Tuple.Create(1, "0, 300", false), Tuple.Create(1, "0, 25.123", false), Tuple.Create(1, "0 60", false),
					Tuple.Create(1, "0, 60", true), Tuple.Create(2, "0", false), Tuple.Create(2, "-130", false), Tuple.Create(2, "0.5", false),
					Tuple.Create(2, "-0.5", true) })
				{
					Type(grid, 0, cell.Item1, cell.Item2);
					Assert.True(cell.Item3 == apply.Enabled, cell.Item2);
					// A rejection names the row counting from 1, so grid row 0 appears as "1" in
					// the message.
					Assert.Equal(cell.Item3 ? S(12835) : S(29818) + "1" + S(29829), Get<ToolStripStatusLabel>(main, "StatusLabel").Text);
				}
				// Unticking the automatic order does not let a flagged cell through.
				Type(grid, 0, 2, "0");
				Get<CheckBox>(main, "noLimitCheck").Checked = false;
				Assert.False(apply.Enabled);
				Type(grid, 0, 2, "-0.5");
				apply.PerformClick();
				// After Apply, band-table row 1 holds the edge 60 and the level -0.5.
				Assert.Equal(new[] { 60, -0.5 }, new[] { AppSettings.BandTable[1, 0], AppSettings.BandTable[1, 1] });
			});
		}

		[Fact]
		public void QuantisationRanges()
		{
			Main(main =>
			{
				Get<TabControl>(main, "mainTabs").SelectedIndex = 3;
				Get<ComboBox>(main, "ChartTypeSelector").SelectedIndex = 2;
				var word = Get<NumericUpDown>(main, "MinValueInput");
				var fraction = Get<NumericUpDown>(main, "MaxValueInput");
				var run = Get<Button>(main, "RunButton");
				// A fraction length equal to the word length disables Run, while 11 fraction bits
				// enables it.
				word.Value = 12;
				fraction.Value = 12;
				Assert.False(run.Enabled);
				fraction.Value = 11;
				Assert.True(run.Enabled);
				run.PerformClick();
				// With 12 bits and 11 fraction bits the bounds are 2^11 - 1 = 2047 and -2^11 =
				// -2048.
				Assert.Equal(new[] { 2047d, -2048 }, new[] { FixedPointMath.QuantizationSettings.UpperBound, FixedPointMath.QuantizationSettings.LowerBound });
				var one = new Dew.Math.Vector(2) { Complex = true };
				one.CValues[0] = new Dew.Math.TCplx(1.5, -3);
				// Each part is scaled by 2048, saturated to the bounds and divided back. Re: 1.5 ×
				// 2048 = 3072 clamps to 2047, giving 2047/2048. Im: -3 × 2048 = -6144 clamps to
				// -2048, giving -1.
				var saturated = FixedPointMath.ScaleAndNormalize(one).CValues[0];
				Assert.Equal(new[] { 2047.0 / 2048, -1 }, new[] { saturated.Re, saturated.Im });
				var taps = new Dew.Math.Vector(6) { Complex = true };
				var samples = new Dew.Math.Vector(6) { Complex = true };
				for (int i = 0; i < 3; i++) { taps.CValues[i] = new Dew.Math.TCplx(2048, 0); samples.CValues[i] = new Dew.Math.TCplx(0, i < 2 ? -2000 : 2000); }
				// Im = 2048 × (-2000 - 2000 + 2000) = -4096000, and scaling back by 2048 gives
				// -2000.
				Assert.Equal(-2000, FixedPointMath.DotProductRounded(taps, samples).Im);
			});
		}
	}
}
