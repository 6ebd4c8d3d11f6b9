using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace App.Charting
{
    public partial class MainForm3 : Form
    {
        /// <summary>
        /// Form Load handler. The order matters: installation, data folder and config come first,
        /// Data buffers are filled before any chart reads Data.Tolerance or Data.FreqAxis, and
        /// isReady is set only after every control has its value.
        /// </summary>
        private void HandleLoad(object sender, EventArgs e)
        {
            VerifyInstallation();
            EnsureDataDirectory();
            LoadConfig();
            ShowLicenseIfNeeded();
            ApplyMode();

            // The splash runs on this thread: under mono a second UI thread can deadlock the X11
            // event queue while this one loads.
            ShowAbout();
            // Blocks this thread for 500 ms after the splash is shown. Nothing below runs until it
            // returns.
            Thread.Sleep(500);

            // Must run before the chart setup below, which reads Data.Tolerance and indexes
            // Data.FreqAxis.Values up to AppSettings.SampleCount.
            Data.InitializeBuffers();

            // Both charts look up their area by this same name, so each chart must define an area
            // with it.
            string areaName = EncodedStringTable.ReadPrefixedString(8380);
            ChartArea plotArea = plotChart.ChartAreas[areaName];
            // The plot is square and symmetric about zero, with a grid line every 0.5. For
            // example, a MarkerSize of 1.5 gives -1.5..1.5 on each axis with 7 grid lines.
            plotArea.AxisX.Maximum = AppSettings.MarkerSize;
            plotArea.AxisX.Minimum = -AppSettings.MarkerSize;
            plotArea.AxisY.Maximum = AppSettings.MarkerSize;
            plotArea.AxisY.Minimum = -AppSettings.MarkerSize;
            plotArea.AxisY.Interval = 0.5;
            plotArea.AxisX.Interval = 0.5;
            plotArea.AxisX.Title = EncodedStringTable.ReadPrefixedString(27925);
            plotArea.AxisY.Title = EncodedStringTable.ReadPrefixedString(27942);
            plotArea.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Solid;
            plotArea.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Solid;
            // Alpha 90 of 255 keeps the grey grid faint behind the traces.
            plotArea.AxisX.MajorGrid.LineColor = Color.FromArgb(90, 130, 130, 130);
            plotArea.AxisY.MajorGrid.LineColor = Color.FromArgb(90, 130, 130, 130);

            ChartArea chartArea = chart.ChartAreas[areaName];
            chartArea.AxisX.Title = EncodedStringTable.ReadPrefixedString(27959);
            chartArea.AxisY.Title = EncodedStringTable.ReadPrefixedString(27988);
            chartArea.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Solid;
            chartArea.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Solid;
            chartArea.AxisX.MajorGrid.LineColor = Color.FromArgb(90, 130, 130, 130);
            chartArea.AxisY.MajorGrid.LineColor = Color.FromArgb(90, 130, 130, 130);
            // The primary Y axis spans -160..10, with labels every 20 and grid lines every 10.
            chartArea.AxisY.Maximum = 10;
            chartArea.AxisY.Minimum = -160;
            chartArea.AxisY.MajorGrid.Interval = 10;
            chartArea.AxisY.Interval = 20;

            chartArea.CursorX.IsUserSelectionEnabled = false;
            chartArea.CursorY.IsUserSelectionEnabled = false;

            // Only series 1 and 4 use this axis, as set below. Its grid is off so it does not
            // overlay the primary grid, whose spacing differs.
            chartArea.AxisY2.Enabled = AxisEnabled.True;
            chartArea.AxisY2.Maximum = 100;
            chartArea.AxisY2.Minimum = -6000;
            chartArea.AxisY2.MajorGrid.Interval = 500;
            chartArea.AxisY2.Interval = 500;
            chartArea.AxisY2.MajorGrid.Enabled = false;
            chartArea.AxisY2.Title = "Group Delay (samples)";

            chartArea.AxisX.IsLabelAutoFit = false;
            // The X axis covers 0 to half of Data.Tolerance in 10 steps. For example, 48000 gives
            // 0..24000 with a label every 2400.
            chartArea.AxisX.Maximum = Data.Tolerance / 2;
            chartArea.AxisX.Minimum = 0;
            chartArea.AxisX.MajorGrid.Interval = Data.Tolerance / 20;
            chartArea.AxisX.Interval = Data.Tolerance / 20;

            // Series indices 0..7 must all exist on this chart.
            chart.Series[0].YAxisType = AxisType.Primary;
            chart.Series[1].YAxisType = AxisType.Secondary;
            chart.Series[2].YAxisType = AxisType.Primary;
            chart.Series[3].YAxisType = AxisType.Primary;
            chart.Series[4].YAxisType = AxisType.Secondary;
            chart.Series[5].YAxisType = AxisType.Primary;
            chart.Series[6].YAxisType = AxisType.Primary;
            chart.Series[7].YAxisType = AxisType.Primary;

            chart.Series[0].ChartType = SeriesChartType.Line;
            chart.Series[0].Color = Color.FromArgb(200, 30, 144, 255);
            chart.Series[0].BorderWidth = 2;
            chart.Series[0].BorderDashStyle = ChartDashStyle.Solid;
            chart.Series[1].ChartType = SeriesChartType.Line;
            chart.Series[1].Color = Color.Plum;
            chart.Series[1].BorderWidth = 2;

            // Seeds one point per frequency bin so later updates have SampleCount points to work
            // with. On series 0, -205 lies below the primary axis minimum of -160.
            for (int i = 0; i < AppSettings.SampleCount; i++)
            {
                chart.Series[0].Points.AddXY(Data.FreqAxis.Values[i], -205d);
                chart.Series[1].Points.AddXY(Data.FreqAxis.Values[i], -205d);
            }

            // With Interval 0 the strip line is drawn once at IntervalOffset, which marks Y = 0
            // here and X = 0 on the next one.
            chartArea.AxisY.StripLines.Add(new StripLine
            {
                BorderDashStyle = ChartDashStyle.Dash,
                BorderColor = Color.FromArgb(90, 130, 130, 130),
                Interval = 0.0,
                IntervalOffset = 0,
                BorderWidth = 2
            });
            chartArea.AxisX.StripLines.Add(new StripLine
            {
                BorderDashStyle = ChartDashStyle.Dash,
                BorderColor = Color.FromArgb(90, 130, 130, 130),
                Interval = 0.0,
                IntervalOffset = 0,
                BorderWidth = 2
            });

            // The marker image is read from a file next to the executable.
            chart.Series[6].Points.AddXY(AppSettings.SamplingRate, -205d);
            chart.Series[6].MarkerImage = Application.StartupPath + @"\0.png";

            //Table setup
            FirstGrid.ColumnCount = 3;
            // The Tap column is read-only, so only the Real and Imaginary values can be edited.
            FirstGrid.Columns[0].HeaderText = "Tap";
            FirstGrid.Columns[0].Width = 40;
            FirstGrid.Columns[0].ReadOnly = true;

            FirstGrid.Columns[1].HeaderText = "Real";
            FirstGrid.Columns[1].Width = 110;

            FirstGrid.Columns[2].HeaderText = "Imaginary";
            FirstGrid.Columns[2].Width = 120;
            // Sorting is turned off so the rows stay in tap order.
            foreach (DataGridViewColumn column in FirstGrid.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            FirstGrid.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(HookInputEditor);
            FirstGrid.CellFormatting += new DataGridViewCellFormattingEventHandler(OnSecondTableCellFormatting);

            //Table 2 setup
            DataGrid.ColumnCount = 3;
            DataGrid.Columns[0].HeaderText = "Tap";
            DataGrid.Columns[0].Width = 40;
            DataGrid.Columns[0].ReadOnly = true;

            DataGrid.Columns[1].HeaderText = "Real";
            DataGrid.Columns[1].Width = 110;

            DataGrid.Columns[2].HeaderText = "Imaginary";
            DataGrid.Columns[2].Width = 120;
            foreach (DataGridViewColumn column in DataGrid.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            DataGrid.BackgroundColor = Color.White;
            DataGrid.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(HookResultEditor);
            DataGrid.CellFormatting += new DataGridViewCellFormattingEventHandler(OnFirstTableCellFormatting);

            mainTabs.SelectedIndex = 1;

            ChannelSelector.Items.AddRange(AppSettings.ChannelNames);
            // Setting SelectedIndex to 0 needs a non-empty list, or it throws.
            ChannelSelector.SelectedIndex = 0;
            kindCombo.Items.AddRange(AppSettings.DefaultLabels);
            kindCombo.SelectedIndex = 0;

            filterTypeCombo.Items.AddRange(AppSettings.UnitNames);
            typeCombo.Items.AddRange(AppSettings.ModeNames);
            AxisCombo.Items.AddRange(AppSettings.LegendNames);
            AxisCombo.SelectedIndex = 0;
            ChartTypeSelector.Items.AddRange(AppSettings.GainLabels);
            SourceSelector.Items.AddRange(AppSettings.PhaseLabels);

            // Minimum and Maximum are set before Value, because NumericUpDown throws if Value
            // falls outside the range. The Max range is the Min range shifted down by one, and the
            // defaults 16 and 15 follow the same rule.
            MinValueInput.Minimum = 8;
            MinValueInput.Maximum = 32;
            MinValueInput.Increment = 1;
            MinValueInput.DecimalPlaces = 0;
            MinValueInput.Value = 16;
            MinValueInput.Enabled = true;
            MaxValueInput.Minimum = 7;
            MaxValueInput.Maximum = 31;
            MaxValueInput.Increment = 1;
            MaxValueInput.DecimalPlaces = 0;
            MaxValueInput.Value = 15;
            MaxValueInput.Enabled = true;
            // Uses the same 16 and 15 as the defaults set just above, so keep them in step.
            ApplyFormatToControls(0, 16, 15, true, 40);
            firstCombo.Items.AddRange(AppSettings.FilterNames);
            // Index 1 needs AppSettings.FilterNames to hold at least two entries.
            firstCombo.SelectedIndex = 1;

            // These stay checked through LoadCurve and RebuildChart below and are cleared near the
            // end.
            LockToggleOne.Checked = true;
            LockToggleThree.Checked = true;
            LockToggleTwo.Checked = true;
            autoRadio.Checked = true;
            nextButton.Enabled = false;
            inputCombo.Enabled = false;
            resultLabel.Enabled = false;
            firstCombo.Enabled = false;
            alertPicture.Visible = false;
            okPicture.Visible = false;

            for (int d = 0; d < AppSettings.FrequencyTable.Length; d++)
            {
                // ToString formats with the current culture.
                secondCombo.Items.Add(AppSettings.FrequencyTable[d].ToString());
            }

            highlightOptionsTsdb.DropDown.Closing += new ToolStripDropDownClosingEventHandler(OnDropDownClosing);

            ((ToolStripDropDownMenu)viewMenuItem.DropDown).ShowImageMargin = false;
            ((ToolStripDropDownMenu)viewMenuItem.DropDown).ShowCheckMargin = false;
            ((ToolStripDropDownMenu)loadSplitButton.DropDown).ShowImageMargin = false;
            ((ToolStripDropDownMenu)loadSplitButton.DropDown).ShowCheckMargin = false;
            ((ToolStripDropDownMenu)exportParentMenuItem.DropDown).ShowImageMargin = false;
            ((ToolStripDropDownMenu)exportParentMenuItem.DropDown).ShowCheckMargin = false;
            ((ToolStripDropDownMenu)toolsDropDown.DropDown).ShowImageMargin = false;
            ((ToolStripDropDownMenu)toolsDropDown.DropDown).ShowCheckMargin = false;
            ((ToolStripDropDownMenu)optionsDropDown.DropDown).ShowImageMargin = false;
            ((ToolStripDropDownMenu)optionsDropDown.DropDown).ShowCheckMargin = false;
            ((ToolStripDropDownMenu)saveSplitButton.DropDown).ShowImageMargin = false;
            ((ToolStripDropDownMenu)saveSplitButton.DropDown).ShowCheckMargin = false;
            ((ToolStripDropDownMenu)saveSignalChartToolStripButton.DropDown).ShowImageMargin = false;
            ((ToolStripDropDownMenu)saveSignalChartToolStripButton.DropDown).ShowCheckMargin = false;

            mainTabs.SelectedIndex = 0;
            // Index 3 needs AppSettings.ModeNames to hold at least four entries.
            typeCombo.SelectedIndex = 3;
            filterTypeCombo.SelectedIndex = 0;

            applyButton3.Enabled = false;
            saveButton.Enabled = false;

            // As above, the range comes before Value. These inputs take steps of 0.01.
            LowerLimitUpDown.Minimum = -100;
            LowerLimitUpDown.Maximum = 0;
            LowerLimitUpDown.Increment = 0.01m;
            LowerLimitUpDown.DecimalPlaces = 2;
            LowerLimitUpDown.Value = 0;
            LowerLimitUpDown.Enabled = true;

            RangeEndInput.Minimum = 0;
            RangeEndInput.Maximum = 10000;
            RangeEndInput.Increment = 0.01m;
            RangeEndInput.DecimalPlaces = 2;
            RangeEndInput.Value = 0;
            RangeEndInput.Enabled = true;

            EndUpDown.Minimum = -10000;
            EndUpDown.Maximum = 10000;
            EndUpDown.Increment = 0.01m;
            EndUpDown.DecimalPlaces = 2;
            EndUpDown.Value = 0;
            EndUpDown.Enabled = true;

            RealInput.Minimum = 0;
            RealInput.Maximum = 5;
            RealInput.Increment = 0.0001m;
            RealInput.DecimalPlaces = 4;
            RealInput.Value = 1;
            RealInput.Enabled = true;

            numericWindowSize.Minimum = 10;
            numericWindowSize.Maximum = 900;
            numericWindowSize.Increment = 1;
            numericWindowSize.DecimalPlaces = 0;
            // AppSettings.FontSize must lie within 10..900, or setting Value throws.
            numericWindowSize.Value = (decimal)AppSettings.FontSize;
            numericWindowSize.Enabled = true;

            checkBoxComplex.Checked = true;
            noLimitCheck.Checked = true;
            autoUpdateCheck.Checked = true;

            chart.Series[2].Color = Color.Red;
            chart.Series[2].MarkerSize = 10;
            chart.Series[2].MarkerStyle = MarkerStyle.Square;
            chart.Series[7].Color = Color.Red;
            chart.Series[7].MarkerSize = 10;
            chart.Series[7].MarkerStyle = MarkerStyle.None;

            InitializeMarkers();
            BuildCircleSeries();
            innerSplitContainer.Dock = DockStyle.Fill;
            outerSplitContainer.Dock = DockStyle.Fill;
            innerSplitContainer.SplitterWidth = 1;
            outerSplitContainer.SplitterDistance = outerSplitContainer.SplitterDistance + 1;
            ApplyFontScaling();

            // Hosting the panel in a ToolStripControlHost makes the drop-down its parent.
            ToolStripControlHost locked1 = new ToolStripControlHost(controlPanel);
            menuDropDown.DropDownItems.Add(locked1);
            controlPanel.Visible = true;

            ((ToolStripDropDownMenu)menuDropDown.DropDown).ShowImageMargin = false;
            ((ToolStripDropDownMenu)menuDropDown.DropDown).ShowCheckMargin = false;

            ToolStripControlHost locked2 = new ToolStripControlHost(legendPanel);
            locked2.Margin = Padding.Empty;
            locked2.Padding = Padding.Empty;

            highlightOptionsTsdb.DropDownItems.Add(locked2);
            ((ToolStripDropDownMenu)highlightOptionsTsdb.DropDown).ShowImageMargin = false;
            ((ToolStripDropDownMenu)highlightOptionsTsdb.DropDown).ShowCheckMargin = false;
            ToolStripControlHost locked3 = new ToolStripControlHost(signalsGr);
            locked3.Margin = Padding.Empty;
            locked3.Padding = Padding.Empty;

            ModeDropDown.DropDownItems.Add(locked3);
            ((ToolStripDropDownMenu)ModeDropDown.DropDown).ShowImageMargin = false;
            ((ToolStripDropDownMenu)ModeDropDown.DropDown).ShowCheckMargin = false;

            ((ToolStripDropDownMenu)loadSplitButton.DropDown).ShowCheckMargin = false;
            ((ToolStripDropDownMenu)loadSplitButton.DropDown).ShowImageMargin = false;

            ToolStripControlHost locked4 = new ToolStripControlHost(rightPanelFlowPanel);
            locked4.Margin = Padding.Empty;
            locked4.Padding = Padding.Empty;

            signalZoomingAxisOptionsTsdb.DropDownItems.Add(locked4);
            ((ToolStripDropDownMenu)signalZoomingAxisOptionsTsdb.DropDown).ShowImageMargin = false;
            ((ToolStripDropDownMenu)signalZoomingAxisOptionsTsdb.DropDown).ShowCheckMargin = false;

            // Fixed sizing needs ItemSize, so every tab header is 60x24.
            mainTabs.ItemSize = new Size(60, 24);
            mainTabs.SizeMode = TabSizeMode.Fixed;

            LoadCurve(500, EncodedStringTable.ReadPrefixedString(28124));

            RebuildChart(true);
            ClearErrorFlags(EncodedStringTable.ReadPrefixedString(28129));

            VectorConversion.ConfigureItems();
            ModeEnableCheck.Checked = true;
            SeriesOneCheck.Checked = true;
            ModeOneRadio.Checked = true;
            LockToggleOne.Checked = false;
            LockToggleTwo.Checked = false;
            LockToggleThree.Checked = false;

            // The timer is wired and set to 200 ms but left stopped here.
            pollTimer.Tick += new EventHandler(OnTimerTick);
            pollTimer.Interval = 200;
            pollTimer.Enabled = false;
            mainTabs.ShowToolTips = true;
            displayTabPage.ToolTipText = "Use a simple FIR Filter to create a Bandpass/Stop\r\nFrom Low and High Pass Filter.";
            analyzerTabPage.ToolTipText = "Use optimal Weighted LSF to create to Pass/Stop Filter\r\nFrom Higher Performance Low and High Pass Filter.";
            plotTab.ToolTipText = "Use a simple FIR Filter with a Overlapped Cascade\r\nof Low and High Pass Filter.";
            tabDataTabPage.ToolTipText = "Use optimal weighted LSF with Overlapped Cascade.";
            // Delays are in milliseconds. ShowAlways shows the tips even when the form is not
            // active.
            optionsToolTip.AutoPopDelay = 5000;
            optionsToolTip.InitialDelay = 500;
            optionsToolTip.ReshowDelay = 500;
            optionsToolTip.ShowAlways = true;
            chartToolTip.AutoPopDelay = 5000;
            chartToolTip.InitialDelay = 500;
            chartToolTip.ReshowDelay = 500;
            chartToolTip.ShowAlways = true;
            lockToolTip.AutoPopDelay = 5000;
            lockToolTip.InitialDelay = 500;
            lockToolTip.ReshowDelay = 500;
            lockToolTip.ShowAlways = true;
            axisToolTip.AutoPopDelay = 5000;
            axisToolTip.InitialDelay = 500;
            axisToolTip.ReshowDelay = 500;
            axisToolTip.ShowAlways = true;

            optionsToolTip.SetToolTip(SecondModeCheck, EncodedStringTable.ReadPrefixedString(28340));
            optionsToolTip.SetToolTip(FirstModeCheck, EncodedStringTable.ReadPrefixedString(28359));
            optionsToolTip.SetToolTip(EnableCheck, EncodedStringTable.ReadPrefixedString(28378));
            optionsToolTip.SetToolTip(MenuButton, EncodedStringTable.ReadPrefixedString(28411));
            optionsToolTip.SetToolTip(LockCheckBox, EncodedStringTable.ReadPrefixedString(28460));
            optionsToolTip.SetToolTip(applyButton2, EncodedStringTable.ReadPrefixedString(28523));
            chartToolTip.SetToolTip(ChartTypeSelector, EncodedStringTable.ReadPrefixedString(28574));
            chartToolTip.SetToolTip(SourceSelector, EncodedStringTable.ReadPrefixedString(28623));
            lockToolTip.SetToolTip(LockToggleThree, EncodedStringTable.ReadPrefixedString(28660));
            lockToolTip.SetToolTip(LockToggleTwo, EncodedStringTable.ReadPrefixedString(28739));
            lockToolTip.SetToolTip(LockToggleOne, EncodedStringTable.ReadPrefixedString(28788));
            axisToolTip.SetToolTip(AxisCombo, EncodedStringTable.ReadPrefixedString(28849));

            SetOverlaySeriesVisible(false);

            // Set only after every control above has its final value, so ValidateInputs and later
            // calls see a fully configured form.
            isReady = true;
            ValidateInputs();
            ShowStatus(EncodedStringTable.ReadPrefixedString(12835), 0);
            // Disabled again after ValidateInputs, so the form opens with this button off whatever
            // ValidateInputs set.
            applyButton3.Enabled = false;
            FitToScreen();
            SetSeriesEnabled(false);
            ActivateExistingWindow();
        }
    }
}
