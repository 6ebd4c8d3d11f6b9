/*
 * Converts a table of band edges and levels into filter settings, reports design warnings, and
 * styles the chart for a filter-design form. RecomputeCurves picks one of two formats by comparing
 * FilterSettings.Title with AppSettings.FormatNames. It reads rows 1 to 4 of
 * AppSettings.BandTable, scales the edges, writes them to FilterSettings and then refreshes a grid
 * for that format. ValidateSetup clears flags and then calls UpdateStatus with a fixed sequence of
 * keys, and UpdateStatus writes status labels and AppSettings.DesignWarningFlags. The selection
 * handlers run only when isReady is set, and each resets flags, copies controls to settings and
 * resets state in a fixed order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Dew.Math;

namespace App.Charting {
    public partial class MainForm3 : Form {

        /// <summary>
        /// Each edge is multiplied by normalFreq, so half of SampleRate times InputScale maps to
        /// 1.0. If Title matches neither format name, nothing is written and no grid is refreshed.
        /// If the selected index matches no branch, such as -1, FilterSettings keeps its earlier
        /// values but the grid is still refreshed.
        /// </summary>
        private void RecomputeCurves() {
            double normalFreq;
            // Each branch copies band edges from column 0 of BandTable and attenuation
            // magnitudes from column 1, starting at row 1. Row 0 is never read here.
            if (FilterSettings.Title == AppSettings.FormatNames[0]) {
                // For example, SampleRate 48000 and InputScale 1 give normalFreq = 2/48000, so a
                // table edge of 12000 becomes 0.5 and an edge of 24000 becomes 1.0. A zero
                // SampleRate or InputScale gives an infinite factor instead of an exception.
                normalFreq = 2d / (Data.SampleRate * AppSettings.InputScale);
                // Indices 0 and 1 take two edges from rows 1 and 2 and differ only in which row's
                // column 1 value becomes PassbandRipple and which becomes StopbandAttenuation. Swapping
                // those assignments inverts the filter's sense.
                if (filterTypeCombo.SelectedIndex == 0) {
                    // A new array is built on each call, so the array already held in
                    // EdgeFrequencies is replaced rather than overwritten in place.
                    double[] x = new double[2];
                    x[0] = normalFreq * AppSettings.BandTable[1, 0];
                    x[1] = normalFreq * AppSettings.BandTable[2, 0];
                    double[] actualX = x;
                    FilterSettings.EdgeFrequencies = actualX;
                    // Math.Abs makes the sign of a level irrelevant, so -40 and 40 in the table
                    // both give 40.
                    FilterSettings.PassbandRipple = Math.Abs(AppSettings.BandTable[1, 1]);
                    FilterSettings.StopbandAttenuation = Math.Abs(AppSettings.BandTable[2, 1]);
                }
                if (filterTypeCombo.SelectedIndex == 1) {
                    double[] x = new double[2];
                    x[0] = normalFreq * AppSettings.BandTable[1, 0];
                    x[1] = normalFreq * AppSettings.BandTable[2, 0];
                    double[] actualX = x;
                    FilterSettings.EdgeFrequencies = actualX;
                    FilterSettings.StopbandAttenuation = Math.Abs(AppSettings.BandTable[1, 1]);
                    FilterSettings.PassbandRipple = Math.Abs(AppSettings.BandTable[2, 1]);
                }
                // Indices 2 and 3 take four edges from rows 1 to 4, so BandTable needs at least
                // five rows. The edge/level pairing again differs between the two: index 2 takes
                // the stopband level from row 2, index 3 from row 1.
                if (filterTypeCombo.SelectedIndex == 2) {
                    // Index 2 reads PassbandRipple from row 2 and StopbandAttenuation from row 1,
                    // which is the reverse of index 3.
                    double[] x = new double[4];
                    x[0] = normalFreq * AppSettings.BandTable[1, 0];
                    x[1] = normalFreq * AppSettings.BandTable[2, 0];
                    x[2] = normalFreq * AppSettings.BandTable[3, 0];
                    x[3] = normalFreq * AppSettings.BandTable[4, 0];
                    double[] actualX = x;
                    FilterSettings.EdgeFrequencies = actualX;
                    FilterSettings.PassbandRipple = Math.Abs(AppSettings.BandTable[2, 1]);
                    FilterSettings.StopbandAttenuation = Math.Abs(AppSettings.BandTable[1, 1]);
                }
                // Index 3 pairs levels the same way as index 0: row 1 gives PassbandRipple and row
                // 2 gives StopbandAttenuation.
                if (filterTypeCombo.SelectedIndex == 3) {
                    double[] x = new double[4];
                    x[0] = normalFreq * AppSettings.BandTable[1, 0];
                    x[1] = normalFreq * AppSettings.BandTable[2, 0];
                    x[2] = normalFreq * AppSettings.BandTable[3, 0];
                    x[3] = normalFreq * AppSettings.BandTable[4, 0];
                    double[] actualX = x;
                    FilterSettings.EdgeFrequencies = actualX;
                    FilterSettings.PassbandRipple = Math.Abs(AppSettings.BandTable[1, 1]);
                    FilterSettings.StopbandAttenuation = Math.Abs(AppSettings.BandTable[2, 1]);
                }
                // This runs after the settings are written, so the grid shows the values just
                // computed.
                FillPhaseGrid();
            }
            // The second format is chosen by ChannelSelector instead of filterTypeCombo and
            // handles seven indices, 0 to 6, all scaled by the same normalFreq.
            if (FilterSettings.Title == AppSettings.FormatNames[1]) {
                normalFreq = 2d / (Data.SampleRate * AppSettings.InputScale);
                if (ChannelSelector.SelectedIndex == 0) {
                    double[] x = new double[2];
                    x[0] = normalFreq * AppSettings.BandTable[1, 0];
                    x[1] = normalFreq * AppSettings.BandTable[2, 0];
                    double[] actualX = x;
                    FilterSettings.EdgeFrequencies = actualX;
                    FilterSettings.PassbandRipple = Math.Abs(AppSettings.BandTable[1, 1]);
                    FilterSettings.StopbandAttenuation = Math.Abs(AppSettings.BandTable[2, 1]);
                }
                if (ChannelSelector.SelectedIndex == 1) {
                    double[] x = new double[2];
                    x[0] = normalFreq * AppSettings.BandTable[1, 0];
                    x[1] = normalFreq * AppSettings.BandTable[2, 0];
                    double[] actualX = x;
                    FilterSettings.EdgeFrequencies = actualX;
                    // As with filterTypeCombo index 1, row 1 gives StopbandAttenuation and row 2
                    // gives PassbandRipple.
                    FilterSettings.StopbandAttenuation = Math.Abs(AppSettings.BandTable[1, 1]);
                    FilterSettings.PassbandRipple = Math.Abs(AppSettings.BandTable[2, 1]);
                }
                if (ChannelSelector.SelectedIndex == 2) {
                    double[] x = new double[4];
                    x[0] = normalFreq * AppSettings.BandTable[1, 0];
                    x[1] = normalFreq * AppSettings.BandTable[2, 0];
                    x[2] = normalFreq * AppSettings.BandTable[3, 0];
                    x[3] = normalFreq * AppSettings.BandTable[4, 0];
                    double[] actualX = x;
                    FilterSettings.EdgeFrequencies = actualX;
                    // Index 2 uses the same reversed pairing as index 2 of the first format:
                    // ripple from row 2, attenuation from row 1.
                    FilterSettings.PassbandRipple = Math.Abs(AppSettings.BandTable[2, 1]);
                    FilterSettings.StopbandAttenuation = Math.Abs(AppSettings.BandTable[1, 1]);
                }
                if (ChannelSelector.SelectedIndex == 3) {
                    double[] x = new double[4];
                    x[0] = normalFreq * AppSettings.BandTable[1, 0];
                    x[1] = normalFreq * AppSettings.BandTable[2, 0];
                    x[2] = normalFreq * AppSettings.BandTable[3, 0];
                    x[3] = normalFreq * AppSettings.BandTable[4, 0];
                    double[] actualX = x;
                    FilterSettings.EdgeFrequencies = actualX;
                    // Indices 3 to 6 set identical values, four edges from rows 1 to 4 with ripple
                    // from row 1 and attenuation from row 2, so the choice among them does not
                    // change FilterSettings here.
                    FilterSettings.PassbandRipple = Math.Abs(AppSettings.BandTable[1, 1]);
                    FilterSettings.StopbandAttenuation = Math.Abs(AppSettings.BandTable[2, 1]);
                }
                if (ChannelSelector.SelectedIndex == 4) {
                    double[] x = new double[4];
                    x[0] = normalFreq * AppSettings.BandTable[1, 0];
                    x[1] = normalFreq * AppSettings.BandTable[2, 0];
                    x[2] = normalFreq * AppSettings.BandTable[3, 0];
                    x[3] = normalFreq * AppSettings.BandTable[4, 0];
                    double[] actualX = x;
                    FilterSettings.EdgeFrequencies = actualX;
                    FilterSettings.PassbandRipple = Math.Abs(AppSettings.BandTable[1, 1]);
                    FilterSettings.StopbandAttenuation = Math.Abs(AppSettings.BandTable[2, 1]);
                }
                if (ChannelSelector.SelectedIndex == 5) {
                    double[] x = new double[4];
                    x[0] = normalFreq * AppSettings.BandTable[1, 0];
                    x[1] = normalFreq * AppSettings.BandTable[2, 0];
                    x[2] = normalFreq * AppSettings.BandTable[3, 0];
                    x[3] = normalFreq * AppSettings.BandTable[4, 0];
                    double[] actualX = x;
                    FilterSettings.EdgeFrequencies = actualX;
                    FilterSettings.PassbandRipple = Math.Abs(AppSettings.BandTable[1, 1]);
                    FilterSettings.StopbandAttenuation = Math.Abs(AppSettings.BandTable[2, 1]);
                }
                if (ChannelSelector.SelectedIndex == 6) {
                    double[] x = new double[4];
                    x[0] = normalFreq * AppSettings.BandTable[1, 0];
                    x[1] = normalFreq * AppSettings.BandTable[2, 0];
                    x[2] = normalFreq * AppSettings.BandTable[3, 0];
                    x[3] = normalFreq * AppSettings.BandTable[4, 0];
                    double[] actualX = x;
                    FilterSettings.EdgeFrequencies = actualX;
                    FilterSettings.PassbandRipple = Math.Abs(AppSettings.BandTable[1, 1]);
                    FilterSettings.StopbandAttenuation = Math.Abs(AppSettings.BandTable[2, 1]);
                }
                // The second format refreshes the magnitude grid, not the phase grid.
                FillMagnitudeGrid();
            }
        }

        private void ValidateSetup() {
            // Flags are cleared before the checks below, since UpdateStatus only sets some
            // DesignWarningFlags entries and never resets them.
            this.ClearFlags(true);
            // Titles here are matched against strings from EncodedStringTable, not against
            // AppSettings.FormatNames as in RecomputeCurves. A title that selects a format there
            // therefore does not necessarily run these checks.
            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500)) {
                FillPhaseGrid();
                // The order of these calls matters: each UpdateStatus writes to shared labels and
                // DesignWarningFlags, and the first format also refreshes the phase grid before the
                // checks run.
                UpdateStatus(EncodedStringTable.ReadPrefixedString(30828));
                UpdateStatus(EncodedStringTable.ReadPrefixedString(31192));
                UpdateStatus(EncodedStringTable.ReadPrefixedString(31209));
                UpdateStatus(EncodedStringTable.ReadPrefixedString(31232));
            }
            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636)) {
                // The second format runs only the last two checks. These keys are the same ones
                // used in the first branch, so UpdateStatus handles them in its second-format
                // block.
                UpdateStatus(EncodedStringTable.ReadPrefixedString(31209));
                UpdateStatus(EncodedStringTable.ReadPrefixedString(31232));
            }
        }

        /// <summary>
        /// The result depends on both Title and the version key: a key that matches no case in the
        /// current title's block changes nothing. The whole body sits in a catch-all, so a failure
        /// partway through leaves some labels and flags updated and others not, with no report.
        /// </summary>
        private void UpdateStatus(string version) {
            try {
                if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500)) {
                    if (version == EncodedStringTable.ReadPrefixedString(31192)) {
                        // When checked, the label gets a fixed prefix followed by
                        // FilterDesigner.SectionTotal. Otherwise it gets a fixed text without the
                        // total.
                        if (this.checkBoxComplex.Checked)
                            this.statusLabelB.Text = string.Concat(EncodedStringTable.ReadPrefixedString(31263), FilterDesigner.SectionTotal);
                        else
                            this.statusLabelB.Text = EncodedStringTable.ReadPrefixedString(31284);
                        // Refresh repaints the label at once, so the new text shows even while
                        // further work runs on the UI thread.
                        this.statusLabelB.Refresh();
                    }
                    if (version == EncodedStringTable.ReadPrefixedString(30828)) {
                        // When not focused, DesignWarningFlags[0] is set as well as the message. The
                        // focused path does not clear it.
                        if (!AppSettings.IsStable) {
                            this.statusLabelA.Text = EncodedStringTable.ReadPrefixedString(31307);
                            this.ShowStatus(EncodedStringTable.ReadPrefixedString(31328), 3);
                            AppSettings.DesignWarningFlags[0] = true;
                        }
                        else
                            this.statusLabelA.Text = EncodedStringTable.ReadPrefixedString(21830);
                        this.statusLabelA.Refresh();
                    }
                    if (version == EncodedStringTable.ReadPrefixedString(31209)) {
                        if (this.noLimitCheck.Checked) {
                            // FilterOrder is written back into the text box only when noLimitCheck
                            // is checked, using the form's numberFormat.
                            this.firstTextBox.Text = FilterDesigner.FilterOrder.ToString(this.numberFormat);
                            this.firstTextBox.Refresh();
                        }
                        // In the first format DesignWarningFlags[1] is both set and cleared here,
                        // depending on whether CurrentIndex equals FilterOrder.
                        if (AppSettings.CurrentIndex != FilterDesigner.FilterOrder) {
                            // The message ends with the CurrentIndex value, so for example
                            // CurrentIndex 6 against FilterOrder 8 shows the text followed by 6.
                            this.ShowStatus(EncodedStringTable.ReadPrefixedString(31361) + AppSettings.CurrentIndex.ToString(), 2);
                            AppSettings.DesignWarningFlags[1] = true;
                        } else
                            AppSettings.DesignWarningFlags[1] = false;
                    }
                    if (version == EncodedStringTable.ReadPrefixedString(31232)) {
                        // DesignWarningFlags[2] is set when DesignFailed and left unchanged otherwise.
                        if (AppSettings.DesignFailed) {
                            this.ShowStatus(EncodedStringTable.ReadPrefixedString(31406), 2);
                            AppSettings.DesignWarningFlags[2] = true;
                        }
                    }
                }
                // The second-format block has no case for the first two keys that ValidateSetup
                // sends in the first format, so those keys would do nothing here.
                if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636)) {
                    if (version == EncodedStringTable.ReadPrefixedString(31209)) {
                        // This mirrors the first format but uses autoUpdateCheck and ValueBox
                        // instead of noLimitCheck and firstTextBox.
                        if (this.autoUpdateCheck.Checked) {
                            this.ValueBox.Text = FilterDesigner.FilterOrder.ToString(this.numberFormat);
                            this.ValueBox.Refresh();
                        }
                        // In the second format DesignWarningFlags[1] is compared against SelectedIndex
                        // rather than CurrentIndex, and is only ever set here, never cleared.
                        if (AppSettings.SelectedIndex != FilterDesigner.FilterOrder) {
                            this.ShowStatus(EncodedStringTable.ReadPrefixedString(31361) + AppSettings.SelectedIndex.ToString(), 2);
                            AppSettings.DesignWarningFlags[1] = true;
                        }
                    }
                    if (version == EncodedStringTable.ReadPrefixedString(31232)) {
                        if (AppSettings.DesignFailed) {
                            this.ShowStatus(EncodedStringTable.ReadPrefixedString(31406), 2);
                            AppSettings.DesignWarningFlags[2] = true;
                        }
                    }
                }
            } catch { }
        }

        /// <summary>
        /// Series[2] is reset to square markers on every call, so only the third key leaves it
        /// without markers. A style that matches no key keeps the earlier dash style and AllowZoom,
        /// but is still stored and the chart still refreshed.
        /// </summary>
        private void ApplySeriesStyle(string style) {
            try {
                // The chart needs at least three series. With fewer, the exception is swallowed
                // before LastMessage is set, so it keeps its old value.
                this.chart.Series[2].MarkerStyle = MarkerStyle.Square;
                if (style == EncodedStringTable.ReadPrefixedString(29893)) {
                    this.chart.Series[2].BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
                    AppSettings.AllowZoom = true;
                }
                if (style == EncodedStringTable.ReadPrefixedString(29880)) {
                    this.chart.Series[2].BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
                    AppSettings.AllowZoom = true;
                }
                if (style == EncodedStringTable.ReadPrefixedString(30520)) {
                    this.chart.Series[2].BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
                    this.chart.Series[2].MarkerStyle = MarkerStyle.None;
                    AppSettings.AllowZoom = false;
                }
                // The style is stored whether or not it matched one of the three keys.
                AppSettings.LastMessage = style;
                this.chart.Refresh();
            } catch { }
        }

        /// <summary>
        /// The chart needs at least eight series, because Series[2] and Series[7] are shown or
        /// hidden together. UseDefaults always ends up equal to enabled, in both branches.
        /// </summary>
        private void SetToggleState(bool enabled) {
            if (!enabled) {
                this.dragToggle.Checked = false;
                // The darker back colour marks the pressed state. Unchecking restores the normal
                // control colour.
                this.dragToggle.BackColor = System.Drawing.SystemColors.Control;
                this.chart.Series[2].Enabled = false;
                this.chart.Series[7].Enabled = false;
            } else {
                this.dragToggle.Checked = true;
                this.dragToggle.BackColor = System.Drawing.SystemColors.ControlDarkDark;
                this.chart.Series[2].Enabled = true;
                this.chart.Series[7].Enabled = true;
            }
            AppSettings.UseDefaults = enabled;
        }

        private void OnToggleClick(object sender, EventArgs e) {
            // This passes the inverse of the current checked state, so each click flips the
            // button, both series and UseDefaults together.
            this.SetToggleState(!this.dragToggle.Checked);
        }

        /// <summary>
        /// The isReady guard makes the handler do nothing while it is false. Flags for the first
        /// format are cleared before the controls are reset and copied into settings, and
        /// ResetState runs last.
        /// </summary>
        private void ResetPlotView(object sender, EventArgs e) {
            if (this.isReady) {
                this.ClearErrorFlags(EncodedStringTable.ReadPrefixedString(2500));
                this.ResetControls();
                this.ApplyControlsToSettings();
                this.ResetState();
            }
        }

        /// <summary>
        /// SelectedIndex is used directly as the index into UnitNames, so it must lie inside that
        /// collection.
        /// </summary>
        private void ApplyFirstSelection(object sender, EventArgs e) {
            if (this.isReady) {
                this.ClearErrorFlags(EncodedStringTable.ReadPrefixedString(2500));
                this.ResetControls();
                this.ApplyControlsToSettings();
                // The preset is applied after ApplyControlsToSettings and before ResetState.
                this.ApplyPreset(AppSettings.UnitNames[this.filterTypeCombo.SelectedIndex]);
                this.ResetState();
            }
        }

        /// <summary>
        /// Unlike the two handlers above, this one clears the second format's flags and does not
        /// call ResetControls before copying controls into settings. ChannelSelector.SelectedIndex
        /// must lie inside ChannelNames.
        /// </summary>
        private void ApplySecondSelection(object sender, EventArgs e) {
            if (this.isReady) {
                this.ClearErrorFlags(EncodedStringTable.ReadPrefixedString(2636));
                this.ApplyControlsToSettings();
                this.ApplyPreset(AppSettings.ChannelNames[this.ChannelSelector.SelectedIndex]);
                this.ResetState();
            }
        }
    }
}
