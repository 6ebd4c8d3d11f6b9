/*
 * Handles the interactive parts of the filter design form. Dragged points are written into the
 * pole/zero chart, the AppSettings entry lists and the Data coefficient vectors. Choosing or
 * locking an entry in PointCountCombo sets marker sizes and the value shown in InputCombo. The
 * band table grows or shrinks through a grid right-click menu. Most handlers share state through
 * the static AppSettings object, and several of them end by disabling StartButton and resetting
 * the status text. The handlers also cover the two chart series and their display mode, and open
 * the report and simulator forms as single instances.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.Windows.Forms.DataVisualization.Charting;

using Dew.Math;
using Dew.Math.Units;
using Dew.Signal;
using Dew.Signal.Audio;

namespace App.Charting
{
    public partial class MainForm3 : Form
    {
        #region Main Form Functions

        /// <summary>
        /// Writes one or two dragged points back into the plot and into the filter's coefficient
        /// vectors. pp1[0] goes to the point at AppSettings.SelectedRootIndex; pp1[1] goes to the paired
        /// point n only when n is not negative, so pp1 must then hold two values.
        /// </summary>
        private void UpdatePlotPoints(TCplx[] pp1, bool signals, int SignalID)
        {
            int n;
            int scale;

            // When the settings are not dirty, the paired point is looked up by FindAdjacentIndex;
            // otherwise the caller's SignalID is used directly. A negative n means there is only
            // one point to move.
            if (!AppSettings.IsDirty) n = VectorConversion.FindAdjacentIndex(); else n = SignalID;

            int q = 0;
            // Series 1 holds the points of PoleEntries and the denominator; series 0 holds
            // ZeroEntries and the numerator. The same q must be used for the chart write and
            // for the later read in the signals block.
            if (AppSettings.SelectedIsPole) q = 1;

            // Any exception, such as an index past the end of a series or vector, ends the method
            // silently. Writes already made before the failure stay in place.
            try
            {
                // The chart keeps the real part on the X axis and the imaginary part as the first
                // Y value, so the point is drawn at its complex-plane position.
                this.plotChart.Series[q].Points[AppSettings.SelectedRootIndex].XValue = pp1[0].Re;
                this.plotChart.Series[q].Points[AppSettings.SelectedRootIndex].YValues[0] = pp1[0].Im;

                //We also fill the Nodes supply array
                if (AppSettings.SelectedIsPole)
                {
                    // The entry's Index value, read next, decides which coefficient vector
                    // receives the point.
                    AppSettings.PoleEntries[AppSettings.SelectedRootIndex].Value = pp1[0];
                    scale = AppSettings.PoleEntries[AppSettings.SelectedRootIndex].Index;
                    // With Index 0 the plot index is shifted down by DesignPoleCount to reach
                    // the Denominator entry, so SelectedRootIndex 5 with DesignPoleCount 2 writes
                    // Denominator item 3. Any other scale writes DenominatorPoly at the plot index
                    // unchanged.
                    if (scale == 0) Data.Denominator.CValues.set_Items(AppSettings.SelectedRootIndex - AppSettings.DesignPoleCount, pp1[0]); else Data.DenominatorPoly.CValues.set_Items(AppSettings.SelectedRootIndex, pp1[0]);
                }
                else
                {
                    AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].Value = pp1[0];
                    scale = AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].Index;
                    // Same mapping as the primary branch, but the offset here is DesignZeroCount and
                    // the target is Numerator or NumeratorPoly.
                    if (scale == 0) Data.Numerator.CValues.set_Items(AppSettings.SelectedRootIndex - AppSettings.DesignZeroCount, pp1[0]); else Data.NumeratorPoly.CValues.set_Items(AppSettings.SelectedRootIndex, pp1[0]);
                }

                // Second point
                if (n > -1)
                {
                    // The second point goes to the same series q as the first, so a pair is always
                    // two poles or two zeros.
                    this.plotChart.Series[q].Points[n].XValue = pp1[1].Re;
                    this.plotChart.Series[q].Points[n].YValues[0] = pp1[1].Im;

                    if (AppSettings.SelectedIsPole)
                    {
                        AppSettings.PoleEntries[n].Value = pp1[1];
                        // The second point reuses the scale read for the first point, so both
                        // points are taken to share one Index.
                        if (scale == 0) Data.Denominator.CValues.set_Items(n - AppSettings.DesignPoleCount, pp1[1]); else Data.DenominatorPoly.CValues.set_Items(n, pp1[1]);

                    }
                    else
                    {
                        AppSettings.ZeroEntries[n].Value = pp1[1];
                        if (scale == 0) Data.Numerator.CValues.set_Items(n - AppSettings.DesignZeroCount, pp1[1]); else Data.NumeratorPoly.CValues.set_Items(n, pp1[1]);

                    }
                }

                // The chart is redrawn once, after both points are written, and before the first
                // point is read back below.
                plotChart.Refresh();

                //Now, graphic control
                if (signals)
                {
                    // The first point's coordinates are read back from the chart rather than taken
                    // from pp1. They are converted to polar form and passed with n to ShowValues.
                    TCplx ppolar = Math387.CartToPolar(Math387.Cplx(this.plotChart.Series[q].Points[AppSettings.SelectedRootIndex].XValue, this.plotChart.Series[q].Points[AppSettings.SelectedRootIndex].YValues[0]));
                    ShowValues(ppolar.Re, ppolar.Im, n);
                }

            }
            catch
            {
                //We do not care about an exception here, we just don't do anything
            }
        }

        /// <summary>
        /// Does nothing while the chart still has focus. Otherwise it restores the normal markers,
        /// re-enables the input controls, and refreshes InputCombo for the current combo selection.
        /// </summary>
        private void OnChartLostFocus(object sender, EventArgs e)
        {
            if (!plotChart.Focused)
            {
                ApplyMarkerStyle(false);
                InputCombo.Enabled = true;
                ResultLabel.Enabled = true;
            }
            else return;

            // Combo positions are SelectedIndex + 1, so the first item maps to 1. One specific
            // entry is remapped to 0, the same rule used by OnLockCheckChanged.
            int ComboBoxPosition = PointCountCombo.SelectedIndex + 1;
            string ComboBoxSelection = PointCountCombo.SelectedItem.ToString();

            if (ComboBoxSelection == EncodedStringTable.ReadPrefixedString(31634)) ComboBoxPosition = 0;

            SetMarkerSizesFor(ComboBoxPosition);

            // Position 0 shows NumGain. Other positions show a value that depends on
            // FilterSettings.Title and IsEnabled, or leave the text unchanged if the title matches
            // neither compared string.
            if (ComboBoxPosition == 0) InputCombo.Text = string.Format(EncodedStringTable.ReadPrefixedString(30545), FilterDesigner.NumGain); else
            {
                if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))
                {
                    // Position p reads section weight p - 1, rounded to 5 places. For example, the
                    // third combo item reads weight item 2.
                    if (FilterSettings.IsEnabled) InputCombo.Text = VectorConversion.RoundTo(FilterDesigner.SectionWeights.Values.get_Items(ComboBoxPosition - 1), 5).ToString(); else InputCombo.Text = string.Format(EncodedStringTable.ReadPrefixedString(30545), Math.Abs(FilterDesigner.Gain));
                }
                if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636)) InputCombo.Text = string.Format(EncodedStringTable.ReadPrefixedString(30545), Math.Abs(FilterDesigner.Gain));
            }
            // StartButton is disabled after each focus change, and the status text is reset only
            // when it currently matches one specific message.
            StartButton.Enabled = false;
            if (StatusLabel.Text == EncodedStringTable.ReadPrefixedString(32094)) ShowStatus(EncodedStringTable.ReadPrefixedString(12835), 0);
        }

        /// <summary>
        /// Rebuilds the point list from scratch and unlocks the lock box first. At most two entries
        /// are added, depending on the design zero count and on whether any poles or zeros were
        /// added.
        /// </summary>
        private void FillDefaultItems()
        {
            LockCheckBox.Checked = false;
            PointCountCombo.Items.Clear();            
            if (AppSettings.DesignZeroCount > 0) PointCountCombo.Items.Add(EncodedStringTable.ReadPrefixedString(32492));
            if (AppSettings.AddedPoleCount > 0 || AppSettings.AddedZeroCount > 0) PointCountCombo.Items.Add(EncodedStringTable.ReadPrefixedString(31634));
        }

        /// <summary>
        /// When FilterSettings is enabled, the items are the numbers 1 to SectionTotal, so an
        /// item's SelectedIndex + 1 equals its own label. The added-points entry is always appended
        /// last, after the numbered or single design entry.
        /// </summary>
        private void FillPointIndexItems()
        {
            LockCheckBox.Checked = false;
            PointCountCombo.Items.Clear();
            int i;
            if (FilterSettings.IsEnabled)
            {
                for (i = 0; i < FilterDesigner.SectionTotal; i++)
                {
                    PointCountCombo.Items.Add((i + 1).ToString());
                }          
            }
            else
            {
                if (AppSettings.DesignPoleCount > 0 || AppSettings.DesignZeroCount > 0) PointCountCombo.Items.Add(EncodedStringTable.ReadPrefixedString(32492));
            }
            if (AppSettings.AddedPoleCount > 0 || AppSettings.AddedZeroCount > 0) PointCountCombo.Items.Add(EncodedStringTable.ReadPrefixedString(31634));
        }

        private void OnLockCheckChanged(object sender, EventArgs e)
        {
            // The selected item is read before the lock state is examined, because both branches
            // map the same special entry to position 0.
            string ComboBoxSelection = PointCountCombo.SelectedItem.ToString();
            if (LockCheckBox.Checked)
            {
                // MinimumIndex records the locked position, using the same SelectedIndex + 1 rule
                // with the special entry mapped to 0.
                AppSettings.MinimumIndex = PointCountCombo.SelectedIndex + 1;
                if (ComboBoxSelection == EncodedStringTable.ReadPrefixedString(31634)) AppSettings.MinimumIndex = 0;

                ApplyMarkerStyle(true);
                SetMarkerSizesFor(AppSettings.MinimumIndex);
                LockCheckBox.Image = ImageResources.bluelock;
                // The combo is disabled while locked, so its selection cannot drift away from the
                // stored MinimumIndex.
                PointCountCombo.Enabled = false;
            }
            else
            {
                // -10 is a value no combo position takes, because positions are 0 or greater.
                AppSettings.MinimumIndex = -10;
                LockCheckBox.Image = ImageResources.blueunlock; 
                PointCountCombo.Enabled = true;
                ApplyMarkerStyle(false);
                // On unlock the marker sizes are recomputed from the current selection with the
                // same mapping used when locking.
                if (ComboBoxSelection == EncodedStringTable.ReadPrefixedString(31634)) SetMarkerSizesFor(0); else SetMarkerSizesFor(PointCountCombo.SelectedIndex + 1);
            }
            StartButton.Enabled = false;
            if (StatusLabel.Text == EncodedStringTable.ReadPrefixedString(32094)) ShowStatus(EncodedStringTable.ReadPrefixedString(12835), 0);
        }

        #endregion
        #region Functions to "Open" the report form

        // Open the report form. Only one instance of the form is kept open.
        private void ShowDetailForm(object sender, EventArgs e)
        {
            // The search result is assigned to ActiveTrace inside the condition, so the setting
            // holds the existing form when one is found. Otherwise it is replaced by the new form.
            if ((AppSettings.ActiveTrace = (FilterReportForm)FindOpenForm(typeof(FilterReportForm))) == null)
            {
                AppSettings.ActiveTrace = new FilterReportForm();
                AppSettings.ActiveTrace.Show();
            }
            else
                AppSettings.ActiveTrace.Select();
        }

        // Open the simulator form. Only one instance of the form is kept open.
        private void FullscreenSignalChartToolStripButtonClick(object sender, EventArgs e)
        {
            // Same single-instance pattern as ShowDetailForm, but for MainForm4 stored in
            // ActiveRender.
            if ((AppSettings.ActiveRender = (MainForm4)FindOpenForm(typeof(MainForm4))) == null)
            {
                AppSettings.ActiveRender = new MainForm4();
                AppSettings.ActiveRender.Show();
            }
            else
                AppSettings.ActiveRender.Select();
        }

        // Function that goes through the open forms and returns the first one of the given type
        public static Form FindOpenForm(Type formtype)
        {
            // Matching uses exact GetType equality, so a form of a derived type is not returned.
            // The first match in Application.OpenForms order wins, and null comes back when none
            // matches.
            foreach (Form elementform in Application.OpenForms)
            {
                if (elementform.GetType() == formtype)
                {
                    return elementform;
                }
            }
            return null;
        }
        #endregion
        #region Functions for the lock toggle images

        /// <summary>
        /// Each of the three lock toggles swaps between the locked and unlocked images to mirror
        /// its own Checked state.
        /// </summary>
        private void UpdateLockImageThree(object sender, EventArgs e)
        {
            if (LockToggleThree.Checked) LockToggleThree.Image = ImageResources.bluelock; else LockToggleThree.Image = ImageResources.blueunlock;
        }

        private void UpdateLockImageTwo(object sender, EventArgs e)
        {
            if (LockToggleTwo.Checked) LockToggleTwo.Image = ImageResources.bluelock; else LockToggleTwo.Image = ImageResources.blueunlock;
        }

        private void UpdateLockImageOne(object sender, EventArgs e)
        {
            if (LockToggleOne.Checked) LockToggleOne.Image = ImageResources.bluelock; else LockToggleOne.Image = ImageResources.blueunlock;
        }

        #endregion
        #region Functions to show or hide the chart series

        private void OnSeriesOneCheckChanged(object sender, EventArgs e)
        {
            // These handlers act on chart, not plotChart. Series 0 follows SeriesOneCheck, and the
            // mode title is rebuilt to match.
            chart.Series[0].Enabled = SeriesOneCheck.Checked;
            UpdateModeTitle();
        }
        #endregion
        #region Functions to check the 3 different options for the second series

        private void OnModeEnableChanged(object sender, EventArgs e)
        {
            // The three mode radios and series 1 all follow the one enable check, so no mode can
            // be chosen while the second series is hidden.
            ModeOneRadio.Enabled = ModeEnableCheck.Checked;
            ModeTwoRadio.Enabled = ModeEnableCheck.Checked;
            ModeThreeRadio.Enabled = ModeEnableCheck.Checked;
            chart.Series[1].Enabled = ModeEnableCheck.Checked;
            UpdateModeTitle();
        }

        private void OnModeOneChecked(object sender, EventArgs e)
        {
            // This handler also runs when the radio becomes unchecked, which is how AxisCombo gets
            // disabled when another mode is picked.
            if (ModeOneRadio.Checked)
            {
                AxisCombo.Enabled = true;
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Title = EncodedStringTable.ReadPrefixedString(28025);
                ModeLabel.Text = EncodedStringTable.ReadPrefixedString(20426);
                // LineWidth doubles as the mode number that UpdateModeTitle reads: 1, 2 or 3 for
                // the three radios.
                AppSettings.LineWidth = 1;
                UpdateDisplayMode();
                UpdateCurveAndAxes();
            }
            else AxisCombo.Enabled = false;
        }

        private void OnModeTwoChecked(object sender, EventArgs e)
        {
            if (ModeTwoRadio.Checked)
            {
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Title = EncodedStringTable.ReadPrefixedString(32495);
                ModeLabel.Text = EncodedStringTable.ReadPrefixedString(20302);
                AppSettings.LineWidth = 2;
                // Only mode two sets IsLocked.
                AppSettings.IsLocked = true;
                UpdateCurveAndAxes();
            }
        }


        private void OnModeThreeChecked(object sender, EventArgs e)
        {
            if (ModeThreeRadio.Checked)
            {
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Title = EncodedStringTable.ReadPrefixedString(32538);
                ModeLabel.Text = EncodedStringTable.ReadPrefixedString(20215);
                AppSettings.LineWidth = 3;
                UpdateAxisScale();
                UpdateChartSeries();
                // Of the three mode handlers, only this one calls UpdateModeTitle itself.
                UpdateModeTitle();
            }
        }
        #endregion
        #region Function to change the mode text with graph options

        private void UpdateModeTitle()
        {
            // s stays null when neither option is checked, and ModeDropDown.Text is then set to
            // null. The separator is added only when the first text is present. Because C# treats
            // a null string in concatenation as empty, mode text alone is produced when only the
            // second series is on.
            string s = null;
            if (SeriesOneCheck.Checked) s = EncodedStringTable.ReadPrefixedString(32581);
            if (ModeEnableCheck.Checked)
            {
                if (s != null) s = s + EncodedStringTable.ReadPrefixedString(32608);
                // For example, with both checks on and LineWidth 2, the result is the series-one
                // text, the separator, then the mode-two text. A LineWidth outside 1 to 3 adds no
                // mode text.
                if (AppSettings.LineWidth == 1) s = s + EncodedStringTable.ReadPrefixedString(20426);
                if (AppSettings.LineWidth == 2) s = s + EncodedStringTable.ReadPrefixedString(20302);
                if (AppSettings.LineWidth == 3) s = s + EncodedStringTable.ReadPrefixedString(20215);
            }
            ModeDropDown.Text = s;

        }
        #endregion
        #region Function to create the right click graph menu

        private void OnRefreshClick(object sender, EventArgs e)
        {
            GraphRightClick();
        }

        private void OnActionClick(object sender, EventArgs e)
        {
            SpectralGraphRightClick();
        }

        // Inserts a band between the clicked row and the row above it: it spans the gap between
        // the two bands at the clicked band's level.
        private void GraphRightClick()
        {
            // Each band takes two rows of BandTable, so row r = 2 * StartOffset is where the
            // clicked band starts. The table needs room for BandEdgeCount + 2 rows.
            int r = 2 * AppSettings.StartOffset;
            // Rows r through BandEdgeCount - 1 are moved up two places, copying from the top down
            // so that no row is overwritten before it is copied. For example, with StartOffset 2
            // and BandEdgeCount 8, r is 4 and rows 6 to 9 receive old rows 4 to 7.
            for (int n = AppSettings.BandEdgeCount + 1; n > r + 1; n--)
            {
                AppSettings.BandTable[n, 0] = AppSettings.BandTable[n - 2, 0];
                AppSettings.BandTable[n, 1] = AppSettings.BandTable[n - 2, 1];
            }
            // Only column 0 of the two new rows is set: row r takes the edge of row r - 1, and row
            // r + 1 takes the old row r edge, now at r + 2. Column 1 of rows r and r + 1 keeps its
            // old values. Row r - 1 requires StartOffset of at least 1.
            AppSettings.BandTable[r, 0] = AppSettings.BandTable[r - 1, 0];
            AppSettings.BandTable[r + 1, 0] = AppSettings.BandTable[r + 2, 0];
            AppSettings.BandEdgeCount += 2;
            UpdateFilterData(1, new double[0], null);
        }

        // Removes the band of the clicked row.
        private void SpectralGraphRightClick()
        {
            // The rows after the clicked band are moved down two places, copying from the bottom
            // up. For example, with StartOffset 1 and BandEdgeCount 8, rows 2 to 5 receive rows 4
            // to 7, and the count drops to 6. The last two rows are left in place but fall outside
            // the new count.
            for (int n = 2 * AppSettings.StartOffset; n < AppSettings.BandEdgeCount - 2; n++)
            {
                AppSettings.BandTable[n, 0] = AppSettings.BandTable[n + 2, 0];
                AppSettings.BandTable[n, 1] = AppSettings.BandTable[n + 2, 1];
            }
            AppSettings.BandEdgeCount -= 2;
            UpdateFilterData(1, new double[0], null);
        }

        // Event handler for when the cells in the grid are clicked
        private void OnGridCellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only right clicks act, and only while the selected channel's name matches one
            // specific string.
            if (e.Button == System.Windows.Forms.MouseButtons.Right && AppSettings.ChannelNames[ChannelSelector.SelectedIndex] == EncodedStringTable.ReadPrefixedString(2766))
            {
                System.Drawing.Point p = new System.Drawing.Point(ValueBox.Location.X, ValueBox.Location.Y);
                // The menu is placed at ValueBox's location, taken relative to DataGrid, rather
                // than at the mouse position.
                this.RowMenu.Show(this.DataGrid, p);

                // The clicked row is stored in StartOffset, where the band insert and remove
                // routines later read it as the band number.
                AppSettings.StartOffset = e.RowIndex;
                // Item two is disabled on the first row, on row BandEdgeCount/2 - 1, or when
                // BandEdgeCount/2 is below 4. For example, with BandEdgeCount 10 rows 0 and 4 are blocked.
                if (AppSettings.StartOffset == 0 || AppSettings.StartOffset == AppSettings.BandEdgeCount / 2 - 1 || AppSettings.BandEdgeCount / 2 < 4)
                {
                    this.RowMenuItemTwo.Enabled = false;
                }
                else
                {
                    this.RowMenuItemTwo.Enabled = true;
                    // The item text appends StartOffset + 1, so clicking row 2 shows 3.
                    this.RowMenuItemTwo.Text = EncodedStringTable.ReadPrefixedString(32617) + (AppSettings.StartOffset + 1).ToString();
                }
                // Item one is disabled on the first row, or when BandEdgeCount/2 is greater than
                // BitDepth - 1. Its text names the clicked row and the row after it.
                if (AppSettings.StartOffset == 0 || AppSettings.BandEdgeCount / 2 > AppSettings.BitDepth - 1)
                {
                    this.RowMenuItemOne.Enabled = false;

                }
                else
                {
                    this.RowMenuItemOne.Enabled = true;
                    // For example, clicking row 3 appends 3 and then 4 around the second text
                    // piece.
                    this.RowMenuItemOne.Text = EncodedStringTable.ReadPrefixedString(32642) + AppSettings.StartOffset.ToString() + EncodedStringTable.ReadPrefixedString(32683) + (AppSettings.StartOffset + 1).ToString();
                }

            }
        }


        #endregion
    }
}
