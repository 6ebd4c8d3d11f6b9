/*
 * Checks the numeric text fields of the chart form and decides when the Start button may be used.
 * Each validator parses its field, colours the field green or red, and writes the result into a
 * slot of AppSettings.InvalidInputFlags. Each validator then calls UpdateRunState, which enables
 * Start only when no slot is set and some change is pending. The remaining handlers do three jobs:
 * keep the three mode checkboxes exclusive (asking before dropping pending changes), animate
 * RealInput down to zero in RunSweep, and bracket the action menu with ComputeSpectrum calls.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace App.Charting
{
    public partial class MainForm3 : Form
    {
        /// <summary>
        /// Validates the two limit fields into flag slots 0 and 1, and applies the enable-option
        /// checkbox only when both slots come out clear.
        /// </summary>
        private void ValidateParameters()
        {
            // Every validator here returns at once while isReady is false, so the controls can be
            // filled without triggering checks.
            bool flag = this.isReady;
            if (flag)
            {
                try
                {
                    AppSettings.NormalizationValues[0] = Convert.ToDouble(this.LowerLimitUpDown.Text);
                }
                catch
                {
                    // The fallback 1.0 lies outside the accepted range of -100 to 0, so text that
                    // cannot be parsed always ends up red.
                    AppSettings.NormalizationValues[0] = 1.0;
                }
                try
                {
                    AppSettings.NormalizationValues[1] = Convert.ToDouble(this.RangeEndInput.Text);
                }
                catch
                {
                    // The fallback -1.0 fails the lower bound of 0 below, so a parse failure again
                    // ends up red.
                    AppSettings.NormalizationValues[1] = -1.0;
                }
                // The lower limit must lie in [-100, 0] and must be unchanged by
                // VectorConversion.RoundTo with 2.0; a value that RoundTo would alter is rejected
                // rather than silently rounded.
                flag = (AppSettings.NormalizationValues[0] <= 0.0 && AppSettings.NormalizationValues[0] >= -100.0 && AppSettings.NormalizationValues[0] == VectorConversion.RoundTo(AppSettings.NormalizationValues[0], 2.0));
                if (flag)
                {
                    this.LowerLimitUpDown.ForeColor = Color.Green;
                    AppSettings.InvalidInputFlags[0] = false;
                }
                else
                {
                    this.LowerLimitUpDown.ForeColor = Color.Red;
                    AppSettings.InvalidInputFlags[0] = true;
                    this.ShowStatus(EncodedStringTable.ReadPrefixedString(31639), 3);
                }
                // The upper bound depends on the data: with SampleRate 48000 it is RoundTo(24000,
                // 2.0), so the accepted range moves whenever the loaded sample rate changes.
                flag = (AppSettings.NormalizationValues[1] >= 0.0 && AppSettings.NormalizationValues[1] <= VectorConversion.RoundTo(this.Data.SampleRate / 2.0, 2.0) && AppSettings.NormalizationValues[1] == VectorConversion.RoundTo(AppSettings.NormalizationValues[1], 2.0));
                if (flag)
                {
                    this.RangeEndInput.ForeColor = Color.Green;
                    AppSettings.InvalidInputFlags[1] = false;
                }
                else
                {
                    this.RangeEndInput.ForeColor = Color.Red;
                    AppSettings.InvalidInputFlags[1] = true;
                    this.ShowStatus(EncodedStringTable.ReadPrefixedString(31706), 3);
                }
                // Either failure leaves NormalizeGain, the chart marker and ActiveChannel
                // untouched, so those keep the last state that passed validation.
                flag = !AppSettings.InvalidInputFlags[0] && !AppSettings.InvalidInputFlags[1];
                if (flag)
                {
                    flag = this.EnableOptionCheckBox.Checked;
                    if (flag)
                    {
                        AppSettings.NormalizeGain = true;
                        this.UpdateChartPoint();
                        this.OptionsGroupBox.Enabled = true;
                    }
                    else
                    {
                        AppSettings.NormalizeGain = false;
                        // With the option off, point 0 of series 6 is set to the fixed coordinates
                        // (0, -205) instead of being recomputed by UpdateChartPoint.
                        this.chart.Series[6].Points[0].SetValueXY(0, -205);
                        this.OptionsGroupBox.Enabled = false;
                    }
                    AppSettings.ActiveChannel = 1;
                }
                // This call runs whether or not the inputs were valid, so the Start button always
                // reflects the current flags.
                this.UpdateRunState(false);
            }
        }

        private void OnLowerLimitChanged(object sender, EventArgs e)
        {
            this.ValidateLimits();
        }

        private void OnUpperLimitChanged(object sender, EventArgs e)
        {
            this.ValidateLimits();
        }

        /// <summary>
        /// Validates RealInput into slot 2 and EndUpDown into slot 3, using the same
        /// fallback-then-range pattern as ValidateParameters.
        /// </summary>
        private void ValidateLimits()
        {
            double phi;
            double phic;
            bool flag = this.isReady;
            if (flag)
            {
                try
                {
                    phi = Convert.ToDouble(this.RealInput.Text);
                }
                catch
                {
                    phi = -1.0;
                }
                try
                {
                    phic = Convert.ToDouble(this.EndUpDown.Text);
                }
                catch
                {
                    // The fallback of -SampleRate is below the lower bound of -SampleRate/2 for
                    // any positive rate (for example -1000 against -500), so unparsable text is
                    // rejected.
                    phic = -this.Data.SampleRate;
                }
                // RealInput must lie in [0, AppSettings.HandleRadius] and be unchanged by RoundTo
                // with 4.0, which allows a finer step than the 2.0 used for the other fields.
                flag = (phi >= 0.0 && phi <= AppSettings.HandleRadius && phi == VectorConversion.RoundTo(phi, 4.0));
                if (flag)
                {
                    AppSettings.InvalidInputFlags[2] = false;
                    this.RealInput.ForeColor = Color.Green;
                }
                else
                {
                    this.RealInput.ForeColor = Color.Red;
                    AppSettings.InvalidInputFlags[2] = true;
                    this.ShowStatus(EncodedStringTable.ReadPrefixedString(31793), 3);
                }
                // EndUpDown may be negative: it is accepted anywhere in the symmetric range of
                // plus or minus half the sample rate, with both ends passed through RoundTo.
                flag = (phic >= VectorConversion.RoundTo(-this.Data.SampleRate / 2.0, 2.0) && phic <= VectorConversion.RoundTo(this.Data.SampleRate / 2.0, 2.0) && phic == VectorConversion.RoundTo(phic, 2.0));
                if (flag)
                {
                    this.EndUpDown.ForeColor = Color.Green;
                    AppSettings.InvalidInputFlags[3] = false;
                }
                else
                {
                    this.EndUpDown.ForeColor = Color.Red;
                    AppSettings.InvalidInputFlags[3] = true;
                    this.ShowStatus(EncodedStringTable.ReadPrefixedString(31856), 3);
                }
                bool v = this.UpdateRunState(false);
            }
        }

        /// <summary>
        /// Validates InputCombo into slot 4, choosing its rule from FilterSettings.IsEnabled and
        /// the section index of the selected root.
        /// </summary>
        private void ValidateThreshold()
        {
            double fc;
            bool flag2;
            bool flag = this.isReady;
            if (flag)
            {
                try
                {
                    fc = Convert.ToDouble(this.InputCombo.Text);
                }
                catch
                {
                    fc = -1.0;
                }
                flag2 = false;
                flag = FilterSettings.IsEnabled;
                if (flag)
                {
                    // GetSelectedRootSection reads AppSettings.SelectedRootIndex directly, so this
                    // branch relies on a root being selected whenever the filter is enabled.
                    flag = this.GetSelectedRootSection() > 0;
                    if (flag)
                    {
                        // When the selected entry has a section index above 0, the value must also
                        // be unchanged by RoundTo with 5.0; at 0 or below, only the range (0,
                        // SnapDistance] applies.
                        flag = (fc > 0.0 && fc <= AppSettings.SnapDistance && fc == VectorConversion.RoundTo(fc, 5.0));
                        if (flag) flag2 = true;
                    }
                    else
                    {
                        flag = (fc > 0.0 && fc <= AppSettings.SnapDistance);
                        if (flag) flag2 = true;
                    }
                }
                else
                {
                    // With the filter disabled, the lower bound is 1E-16 instead of 0, which also
                    // excludes positive values at or below that threshold.
                    flag = (fc > 1E-16 && fc <= AppSettings.SnapDistance);
                    if (flag) flag2 = true;
                }
                flag = flag2;
                if (flag)
                {
                    AppSettings.InvalidInputFlags[4] = false;
                    this.InputCombo.ForeColor = Color.Green;
                }
                else
                {
                    this.InputCombo.ForeColor = Color.Red;
                    AppSettings.InvalidInputFlags[4] = true;
                    // The error text depends on the section index: an index of -1 or below gets
                    // its own message, and every other index gets the range message.
                    flag = this.GetSelectedRootSection() <= -1;
                    if (flag) this.ShowStatus(EncodedStringTable.ReadPrefixedString(31972), 3);
                    else this.ShowStatus(EncodedStringTable.ReadPrefixedString(31919), 3);
                }
                flag = this.UpdateRunState(false);
                // UpdateRunState returns false only when no flag slot is set, so this status
                // message appears only after every field has passed.
                if (!flag) this.ShowStatus(EncodedStringTable.ReadPrefixedString(12835), 0);
            }
        }

        /// <summary>
        /// Applies only the plain range check (1E-16, SnapDistance] to InputCombo. On success it
        /// also sets ActiveChannel to 1, which ValidateThreshold never does.
        /// </summary>
        private void ValidateStep()
        {
            double fc;
            bool flag = this.isReady;
            if (flag)
            {
                try
                {
                    fc = Convert.ToDouble(this.InputCombo.Text);
                }
                catch
                {
                    fc = -1.0;
                }
                flag = (fc > 1E-16 && fc <= AppSettings.SnapDistance);
                if (flag)
                {
                    AppSettings.InvalidInputFlags[4] = false;
                    this.InputCombo.ForeColor = Color.Green;
                    AppSettings.ActiveChannel = 1;
                }
                else
                {
                    this.InputCombo.ForeColor = Color.Red;
                    AppSettings.InvalidInputFlags[4] = true;
                    flag = this.GetSelectedRootSection() <= -1;
                    if (flag) this.ShowStatus(EncodedStringTable.ReadPrefixedString(31972), 3);
                    else this.ShowStatus(EncodedStringTable.ReadPrefixedString(32033), 3);
                }
                this.UpdateRunState(false);
            }
        }

        /// <summary>
        /// Decides whether Start may be enabled. It returns true as soon as any flag slot is set,
        /// and false otherwise; passing reset as true clears all ten slots instead of testing them.
        /// </summary>
        private bool UpdateRunState(bool reset)
        {
            // Start is disabled first, so every path that does not enable it below (including the
            // early return) leaves it disabled.
            this.StartButton.Enabled = false;
            int index;
            for (index = 0; index < 10; index++)
            {
                bool flag = reset;
                if (flag) AppSettings.InvalidInputFlags[index] = false;
                else
                {
                    flag = AppSettings.InvalidInputFlags[index];
                    // The first set slot ends the scan, so with reset false the later slots are
                    // neither read nor changed.
                    if (flag) return true;
                }
            }
            bool flag2;
            // Start stays disabled after a reset, while the plot chart has focus, while IsDirty is
            // set (as during RunSweep), or while IsInverted is set.
            if (!reset && (!this.plotChart.Focused && !AppSettings.IsDirty)) flag2 = AppSettings.IsInverted;
            else flag2 = true;
            bool check = flag2;
            if (!check)
            {
                // Start is enabled when a root is selected or the option checkbox is checked; only
                // a state with neither skips this message.
                check = AppSettings.SelectedRootIndex <= -1 && !this.EnableOptionCheckBox.Checked;
                if (!check)
                {
                    this.ShowStatus(EncodedStringTable.ReadPrefixedString(32094), 1);
                    this.StartButton.Enabled = true;
                }
                // Each of the two mode states below, where exactly one of the two boxes is
                // checked, also enables Start and writes its own status. When more than one
                // condition holds, ShowStatus is called once for each.
                check = this.SecondModeCheck.Checked && !this.FirstModeCheck.Checked;
                if (check)
                {
                    this.ShowStatus(EncodedStringTable.ReadPrefixedString(30569), 1);
                    this.StartButton.Enabled = true;
                }
                check = !this.SecondModeCheck.Checked && this.FirstModeCheck.Checked;
                if (check)
                {
                    this.ShowStatus(EncodedStringTable.ReadPrefixedString(30622), 1);
                    this.StartButton.Enabled = true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same scan as UpdateRunState but over DesignWarningFlags; true means a lock is still held.
        /// </summary>
        private bool ClearFlags(bool reset)
        {
            for (int i = 0; i < 10; i++)
            {
                bool flag = reset;
                // With reset set, all ten slots are cleared and the loop never returns early.
                if (flag) AppSettings.DesignWarningFlags[i] = false;
                else
                {
                    bool flag2 = AppSettings.DesignWarningFlags[i];
                    if (flag2) return true;
                }
            }
            // Reaching this line means no warning slot was set or all were just cleared; the
            // status message is shown only in the non-reset case.
            bool flag3 = !reset;
            if (flag3) this.ShowStatus(EncodedStringTable.ReadPrefixedString(12835), 0);
            return false;
        }

        /// <summary>
        /// Does nothing while AppSettings.IsSmoothed is set; otherwise the options group follows
        /// the checkbox and Start is enabled directly, without the flag scan in UpdateRunState.
        /// </summary>
        private void OnEnableOptionChanged(object sender, EventArgs e)
        {
            bool flag = AppSettings.IsSmoothed;
            if (!flag)
            {
                this.OptionsGroupBox.Enabled = this.EnableOptionCheckBox.Checked;
                this.ShowStatus(EncodedStringTable.ReadPrefixedString(32094), 1);
                this.StartButton.Enabled = true;
                // Moving focus to the checkbox means plotChart.Focused is false afterwards, which
                // is one of the conditions that keeps UpdateRunState from enabling Start.
                this.EnableOptionCheckBox.Focus();
            }
        }

        /// <summary>
        /// Acts when EnableCheck becomes checked and clears the other two mode boxes. Each of the
        /// three mode handlers acts only when the box it reads is checked, so the boxes it unchecks
        /// here run their handlers without effect.
        /// </summary>
        private void OnFirstModeChanged(object sender, EventArgs e)
        {
            bool flag = this.EnableCheck.Checked;
            if (flag)
            {
                flag = this.StartButton.Enabled;
                // An enabled Start button means changes are pending, so the user is asked before
                // switching; answering No undoes the new check instead of the old ones.
                if (flag)
                {
                    this.lastDialogResult = this.ConfirmYesNo(EncodedStringTable.ReadPrefixedString(32161));
                    flag = this.lastDialogResult == DialogResult.No;
                    if (flag) this.EnableCheck.Checked = false;
                    else
                    {
                        this.FirstModeCheck.Checked = false;
                        this.SecondModeCheck.Checked = false;
                        this.PrepareInstallPage();
                        this.ShowStatus(EncodedStringTable.ReadPrefixedString(12835), 0);
                        // Only this handler resets the status and disables Start after a confirmed
                        // switch; the other two mode handlers leave both as they were.
                        this.StartButton.Enabled = false;
                    }
                }
                else
                {
                    this.FirstModeCheck.Checked = false;
                    this.SecondModeCheck.Checked = false;
                    this.PrepareInstallPage();
                }
            }
        }

        /// <summary>
        /// Same pattern as OnFirstModeChanged, reacting to FirstModeCheck and clearing EnableCheck
        /// and SecondModeCheck.
        /// </summary>
        private void OnSecondModeChanged(object sender, EventArgs e)
        {
            bool flag = this.FirstModeCheck.Checked;
            if (flag)
            {
                flag = this.StartButton.Enabled;
                if (flag)
                {
                    this.lastDialogResult = this.ConfirmYesNo(EncodedStringTable.ReadPrefixedString(32192));
                    flag = this.lastDialogResult == DialogResult.No;
                    if (flag) this.FirstModeCheck.Checked = false;
                    else
                    {
                        this.EnableCheck.Checked = false;
                        this.SecondModeCheck.Checked = false;
                        this.PrepareInstallPage();
                    }
                }
                else
                {
                    this.EnableCheck.Checked = false;
                    this.SecondModeCheck.Checked = false;
                    this.PrepareInstallPage();
                }
            }
        }

        /// <summary>
        /// Same pattern again, reacting to SecondModeCheck and clearing FirstModeCheck and
        /// EnableCheck.
        /// </summary>
        private void OnThirdModeChanged(object sender, EventArgs e)
        {
            bool flag = this.SecondModeCheck.Checked;
            if (flag)
            {
                flag = this.StartButton.Enabled;
                if (flag)
                {
                    this.lastDialogResult = this.ConfirmYesNo(EncodedStringTable.ReadPrefixedString(32233));
                    flag = this.lastDialogResult == DialogResult.No;
                    if (flag) this.SecondModeCheck.Checked = false;
                    else
                    {
                        this.FirstModeCheck.Checked = false;
                        this.EnableCheck.Checked = false;
                        this.PrepareInstallPage();
                    }
                }
                else
                {
                    this.FirstModeCheck.Checked = false;
                    this.EnableCheck.Checked = false;
                    this.PrepareInstallPage();
                }
            }
        }

        /// <summary>
        /// Animates the selected root by stepping the RealInput value down to zero while EndUpDown
        /// stays fixed, redrawing the plot at each step, and then recomputes the results.
        /// </summary>
        private void RunSweep(object sender, EventArgs e)
        {
            Dew.Math.TCplx[] yo;
            int segment;
            double phi;
            double dphi;
            double phic;
            bool flag = AppSettings.SelectedRootIndex <= -1;
            if (!flag)
            {
                // IsDirty stays set during the sweep, so any UpdateRunState call made meanwhile
                // does not enable Start.
                AppSettings.IsDirty = true;
                segment = -1;
                flag = this.ChainCheck.Checked;
                // With ChainCheck checked, the entry found by FindAdjacentIndex is unlocked and
                // moved together with the selected one; otherwise segment stays -1 and only the
                // selection moves.
                if (flag) segment = VectorConversion.FindAdjacentIndex();
                flag = AppSettings.SelectedIsPole;
                if (flag)
                {
                    AppSettings.PoleEntries[AppSettings.SelectedRootIndex].IsFrequencyLocked = false;
                    AppSettings.PoleEntries[AppSettings.SelectedRootIndex].IsGainLocked = false;
                    flag = segment > -1;
                    if (flag)
                    {
                        AppSettings.PoleEntries[segment].IsFrequencyLocked = false;
                        AppSettings.PoleEntries[segment].IsGainLocked = false;
                    }
                }
                else
                {
                    AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].IsFrequencyLocked = false;
                    AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].IsGainLocked = false;
                    flag = segment > -1;
                    if (flag)
                    {
                        AppSettings.ZeroEntries[segment].IsFrequencyLocked = false;
                        AppSettings.ZeroEntries[segment].IsGainLocked = false;
                    }
                }
                // These two conversions sit outside the try block, so text that cannot be parsed
                // throws out of the handler. A value of zero or below skips the loop but still
                // reaches ComputeResults.
                phi = Convert.ToDouble(this.RealInput.Text);
                dphi = phi;
                phic = Convert.ToDouble(this.EndUpDown.Text);
                try
                {
                    while (phi > 0.0)
                    {
                        // Each step removes one tenth of the starting value: from 0.5 the loop
                        // passes 0.45, 0.40 and so on. The clamp catches a floating-point
                        // remainder that would overshoot, so the last step lands exactly on 0.
                        phi -= dphi / 10.0;
                        flag = phi < 0.0;
                        if (flag) phi = 0.0;
                        this.RealInput.Text = VectorConversion.RoundTo(phi, 4.0).ToString();
                        yo = this.MakePhasorPair(phi, phic);
                        this.UpdatePlotPoints(yo, false, segment);
                        this.RealInput.Refresh();
                        // The loop runs on the UI thread; Refresh and the 5 ms sleep make each
                        // step visible, and together they block input for roughly ten steps.
                        Thread.Sleep(5);
                    }
                    this.ComputeResults(false);
                    AppSettings.IsDirty = false;
                }
                catch { }
            }
        }

        private void OnIndexCheckChanged(object sender, EventArgs e)
        {
            // Skipped when no trigger entry exists, since GetSelectedRootSection-style lookups index by
            // SelectedRootIndex.
            bool flag = this.EnableCheck.Checked && AppSettings.SelectedRootIndex != -1;
            if (flag)
            {
                // The chain setting is passed to FindSelectedIndex before being stored on the
                // selected pole or zero entry, and the highlight is redrawn last.
                this.FindSelectedIndex(this.ChainCheck.Checked);
                flag = AppSettings.SelectedIsPole;
                if (flag) AppSettings.PoleEntries[AppSettings.SelectedRootIndex].IsConjugateLinked = this.ChainCheck.Checked;
                else AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].IsConjugateLinked = this.ChainCheck.Checked;
                this.HighlightPoint(this.ChainCheck.Checked);
            }
        }

        private void OnDisplayModeChanged(object sender, EventArgs e)
        {
            // Routes to a validator by comparing FilterSettings.Title with two table strings; any
            // other title triggers no validation.
            bool flag = FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500);
            if (flag) this.ValidateThreshold();
            else
            {
                flag = FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636);
                if (flag) this.ValidateStep();
            }
        }

        /// <summary>
        /// Reads the entry at SelectedRootIndex from the list chosen by SelectedIsPole; callers must ensure
        /// SelectedRootIndex is not -1, or the lookup throws.
        /// </summary>
        private int GetSelectedRootSection()
        {
            int section;
            // The result is the entry's Index field, which ValidateThreshold compares against 0
            // and -1.
            if (AppSettings.SelectedIsPole) section = AppSettings.PoleEntries[AppSettings.SelectedRootIndex].Index;
            else section = AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].Index;
            return section;
        }

        private void ShowActionMenu(object sender, MouseEventArgs e)
        {
            // Export is enabled when either DesignPoleCount or AddedPoleCount is positive.
            bool flag = !(AppSettings.DesignPoleCount <= 0 && AppSettings.AddedPoleCount <= 0);
            if (flag) this.ExportMenuItem.Enabled = true;
            else this.ExportMenuItem.Enabled = false;
            // The menu opens at the mouse position, taken relative to MenuButton.
            this.ActionMenu.Show(this.MenuButton, e.Location);
        }

        private void OnMenuOpening(object sender, EventArgs e)
        {
            // ComputeSpectrum is called with true when the menu opens and with false when it
            // closes, so each opening is bracketed by a matching pair of calls.
            this.ComputeSpectrum(true);
        }

        private void OnMenuClosing(object sender, EventArgs e)
        {
            this.ComputeSpectrum(false);
        }
    }
}
