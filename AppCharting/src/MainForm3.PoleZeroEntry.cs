/*
 * Checks user-typed grid cells and colours them by validity, and places or moves pole and zero
 * points on the chart from the numeric inputs. OnInputChanged is the entry point: it checks the
 * two mode boxes and, when either is set, VectorConversion.HasValidBounds, before calling
 * PlotRoots. In add mode PlotRoots appends one root, or two when ChainCheck is on, to the entry
 * table, the coefficient array and the chart series. In edit mode (EnableCheck) it moves the
 * selected root and its chained partner instead. Both paths share the counters and selection
 * fields in AppSettings, which must stay in step with the slots written.
 */
using System.Linq;

namespace App.Charting
{
    public partial class MainForm3 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Which grid gets coloured depends on which of two table strings FilterSettings.Title
        /// matches: the first colours FirstGrid, the second DataGrid. When the title matches
        /// neither, no cell is styled and the method reports the value as valid.
        /// </summary>
        private bool ColorCellByValidity(int rowIndex, int columnIndex, string value)
        {
            bool isValid = false;

            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))
            {
                // Column 1 holds a comma-separated pair and column 2 a single level. For any other
                // column isValid stays false, so the cell turns red.
                if (columnIndex == 1)
                    isValid = IsValidPoint(value, rowIndex, true);

                if (columnIndex == 2)
                    isValid = IsValidPoint(value, rowIndex, false);

                // Each call replaces the cell's style with a new one: red text for invalid, green
                // for valid, on a white background in both cases.
                if (!isValid)
                    FirstGrid.Rows[rowIndex].Cells[columnIndex].Style = new System.Windows.Forms.DataGridViewCellStyle() { ForeColor = System.Drawing.Color.Red, BackColor = System.Drawing.Color.White };
                else
                    FirstGrid.Rows[rowIndex].Cells[columnIndex].Style = new System.Windows.Forms.DataGridViewCellStyle() { ForeColor = System.Drawing.Color.Green, BackColor = System.Drawing.Color.White };

                return isValid;
            }

            // Same checks as the block above; only the grid being styled differs.
            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636))
            {
                if (columnIndex == 1)
                    isValid = IsValidPoint(value, rowIndex, true);

                if (columnIndex == 2)
                    isValid = IsValidPoint(value, rowIndex, false);

                if (!isValid)
                    DataGrid.Rows[rowIndex].Cells[columnIndex].Style = new System.Windows.Forms.DataGridViewCellStyle() { ForeColor = System.Drawing.Color.Red, BackColor = System.Drawing.Color.White };
                else
                    DataGrid.Rows[rowIndex].Cells[columnIndex].Style = new System.Windows.Forms.DataGridViewCellStyle() { ForeColor = System.Drawing.Color.Green, BackColor = System.Drawing.Color.White };

                return isValid;
            }

            return true;
        }

        /// <summary>
        /// For a pair, the text must split into two numbers, and each must lie within limits taken
        /// from AppSettings.ChannelGains around this row's slots. A single value must be a level
        /// within a fixed range.
        /// </summary>
        private bool IsValidPoint(string text, int rowIndex, bool isPair)
        {
            if (isPair)
            {
                double re, im;
                // Exactly one comma is required, so "1.5,,2" fails here. "1.5, 2 3" passes this
                // check but splits into three parts and fails the length test below.
                if (text.Count(ch => ch == ',') != 1)
                    return false;

                // Spaces, commas and tabs all separate, and empty pieces are dropped, so "1.5 ,
                // 2.25" yields the two parts "1.5" and "2.25".
                string[] parts = text.Split(new char[] { ' ', ',', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length != 2)
                    return false;

                try
                {
                    // A parse failure of any kind is caught and reported as invalid rather than
                    // thrown.
                    re = System.Convert.ToDouble(parts[0]);
                    im = System.Convert.ToDouble(parts[1]);
                }
                catch
                {
                    return false;
                }

                // Row r owns gain slots 2r and 2r+1. The real part must lie between slot 2r-1 (or
                // 0 for row 0) and slot 2r+2. For row 1 that is between ChannelGains[1] and
                // ChannelGains[4].
                int gainIndex = rowIndex * 2;
                double lower = (gainIndex - 1 == -1) ? 0 : AppSettings.ChannelGains[gainIndex - 1];
                // Past BandEdgeCount there is no following slot, so the upper bound falls back to half
                // the sample rate; with a rate of 8000 the last edge may reach 4000.
                double upper = (gainIndex + 2 < AppSettings.BandEdgeCount) ? AppSettings.ChannelGains[gainIndex + 2] : (Data.SampleRate / 2);
                // The value must also equal VectorConversion.RoundTo(re, 2), so any value that
                // rounding changes is rejected.
                if (re < lower || re > upper || re != VectorConversion.RoundTo(re, 2))
                    return false;

                // The second number is checked against the neighbours of slot 2r+1: from slot 2r
                // up to slot 2r+2, or half the sample rate. For row 0 that is ChannelGains[0] to
                // ChannelGains[2].
                gainIndex++;
                lower = AppSettings.ChannelGains[gainIndex - 1];
                upper = (gainIndex + 1 < AppSettings.BandEdgeCount) ? AppSettings.ChannelGains[gainIndex + 1] : (Data.SampleRate / 2);
                if (im < lower || im > upper || im != VectorConversion.RoundTo(im, 2))
                    return false;

                return true;
            }

            double level;
            try
            {
                // A single value is the level column. Parse failures count as invalid.
                level = System.Convert.ToDouble(text);
            }
            catch
            {
                return false;
            }

            // The level must lie between AppSettings.MinLevelDb and 0.001, and must equal its
            // RoundTo value at three places.
            if (level < AppSettings.MinLevelDb || level > 0.001 || level != VectorConversion.RoundTo(level, 3))
                return false;

            // Zero is rejected only when the title matches the first table string; under other
            // titles it passes.
            if (level == 0 && FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))
                return false;

            return true;
        }

        /// <summary>
        /// Focus moves only when the button is enabled; otherwise focus stays where it was.
        /// </summary>
        private void FocusStartButton(object sender, System.EventArgs e)
        {
            if (StartButton.Enabled)
                StartButton.Focus();
        }

        private void OnInputChanged(object sender, System.EventArgs e)
        {
            // With neither mode box checked, PlotRoots runs at once and takes its edit path. With
            // either box checked, the bounds must pass first, or a status message at level 2 is
            // shown and nothing is plotted.
            if (FirstModeCheck.Checked == false && SecondModeCheck.Checked == false)
                PlotRoots();
            else
                if (VectorConversion.HasValidBounds() == true)
                    PlotRoots();
                else
                    ShowStatus(EncodedStringTable.ReadPrefixedString(31587), 2);
        }

        private void PlotRoots()
        {
            // MakePhasorPair turns the two input fields into roots[0] and roots[1]. roots[1] is
            // used only when ChainCheck links a second point.
            Dew.Math.TCplx[] roots;
            // Add path: new roots are appended after the design roots, and the method returns
            // before the edit path and the run-state check.
            if (FirstModeCheck.Checked || SecondModeCheck.Checked)
            {
                roots = MakePhasorPair(System.Convert.ToDouble(RealInput.Text), System.Convert.ToDouble(EndUpDown.Text));

                // FirstModeCheck takes precedence: when it is checked, zeros are added even if
                // SecondModeCheck is also on. Poles are added only with SecondModeCheck alone.
                if (!FirstModeCheck.Checked)
                {
                    // Primary entries are offset by DesignPoleCount, while Denominator.CValues uses the
                    // bare AddedPoleCount. The entry, the coefficient and the chart point must all be
                    // written before AddedPoleCount is incremented so they share one index.
                    AppSettings.PoleEntries[AppSettings.DesignPoleCount + AppSettings.AddedPoleCount] = new AppSettings.ComplexEntry(roots[0], true, true, 0, false);
                    Data.Denominator.CValues[AppSettings.AddedPoleCount] = roots[0];
                    ((System.Windows.Forms.DataVisualization.Charting.Series)plotChart.Series[1]).Points[AppSettings.DesignPoleCount + AppSettings.AddedPoleCount].SetValueXY(roots[0].Re, roots[0].Im);

                    // The combo item is added only when no pole or zero has been added yet, so
                    // repeated adds do not duplicate it.
                    if (AppSettings.AddedPoleCount == 0 && AppSettings.AddedZeroCount == 0) PointCountCombo.Items.Add(EncodedStringTable.ReadPrefixedString(31634));
                    AppSettings.AddedPoleCount++;

                    // The chained root goes into the next slot, using the count just incremented.
                    // For example, with DesignPoleCount 4 and AddedPoleCount 0, roots[0] goes to
                    // entry 4 and coefficient 0, and roots[1] to entry 5 and coefficient 1. The
                    // count ends at 2 and SelectedRootIndex at 5.
                    if (ChainCheck.Checked == true)
                    {
                        AppSettings.PoleEntries[AppSettings.DesignPoleCount + AppSettings.AddedPoleCount] = new AppSettings.ComplexEntry(roots[1], true, true, 0, false);
                        Data.Denominator.CValues[AppSettings.AddedPoleCount] = roots[1];
                        ((System.Windows.Forms.DataVisualization.Charting.Series)plotChart.Series[1]).Points[AppSettings.DesignPoleCount + AppSettings.AddedPoleCount].SetValueXY(roots[1].Re, roots[1].Im);
                        AppSettings.AddedPoleCount++;
                    }

                    // SelectedRootIndex marks the last point written, so later edits move that point;
                    // SelectedIsPole records that it is a pole.
                    AppSettings.SelectedRootIndex = AppSettings.DesignPoleCount + AppSettings.AddedPoleCount - 1;
                    AppSettings.SelectedIsPole = true;
                }
                else
                {
                    // Mirror of the pole branch: zeros use ZeroEntries, Numerator and chart
                    // Series[0], while poles use Series[1].
                    AppSettings.ZeroEntries[AppSettings.DesignZeroCount + AppSettings.AddedZeroCount] = new AppSettings.ComplexEntry(roots[0], false, false, 0, false);
                    Data.Numerator.CValues[AppSettings.AddedZeroCount] = roots[0];
                    ((System.Windows.Forms.DataVisualization.Charting.Series)plotChart.Series[0]).Points[AppSettings.DesignZeroCount + AppSettings.AddedZeroCount].SetValueXY(roots[0].Re, roots[0].Im);

                    if (AppSettings.AddedPoleCount == 0 && AppSettings.AddedZeroCount == 0) PointCountCombo.Items.Add(EncodedStringTable.ReadPrefixedString(31634));
                    AppSettings.AddedZeroCount++;

                    if (ChainCheck.Checked == true)
                    {
                        AppSettings.ZeroEntries[AppSettings.DesignZeroCount + AppSettings.AddedZeroCount] = new AppSettings.ComplexEntry(roots[1], false, false, 0, false);
                        Data.Numerator.CValues[AppSettings.AddedZeroCount] = roots[1];
                        ((System.Windows.Forms.DataVisualization.Charting.Series)plotChart.Series[0]).Points[AppSettings.DesignZeroCount + AppSettings.AddedZeroCount].SetValueXY(roots[1].Re, roots[1].Im);
                        AppSettings.AddedZeroCount++;
                    }

                    // Same as the pole branch, using DesignZeroCount and AddedZeroCount; SelectedIsPole false
                    // marks the selection as a zero.
                    AppSettings.SelectedRootIndex = AppSettings.DesignZeroCount + AppSettings.AddedZeroCount - 1;
                    AppSettings.SelectedIsPole = false;
                }

                // Once the data is written, the marker and chart point are updated and the chart
                // is redrawn before results are recomputed, so the display matches the new arrays.
                UpdateMarker(EnableOptionCheckBox.Checked, true);
                UpdateChartPoint();
                plotChart.Refresh();
                ComputeResults(false);

                // The stability check and its status text run only when the title matches the
                // first table string.
                if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))
                {
                    Data.CheckStability();
                    UpdateStatus(EncodedStringTable.ReadPrefixedString(30828));
                }

                return;
            }

            // Edit path: it resets the input colours to black and then moves the selected point,
            // if any.
            if (EnableCheck.Checked)
            {
                UpdateMarker(EnableOptionCheckBox.Checked, false);

                EndUpDown.ForeColor = System.Drawing.Color.Black;
                RealInput.ForeColor = System.Drawing.Color.Black;
                LowerLimitUpDown.ForeColor = System.Drawing.Color.Black;
                RangeEndInput.ForeColor = System.Drawing.Color.Black;
                ResultLabel.ForeColor = System.Drawing.Color.Black;

                chart.Refresh();

                // A SelectedRootIndex of -1 means no point is selected, so only the results are
                // recomputed.
                if (AppSettings.SelectedRootIndex > -1)
                {
                    // How the gain text is stored depends on the section index and the title.
                    // Under the first title: index > 0 with filtering enabled sets a section
                    // weight at index-1, index 0 sets NumGain, and anything else sets Gain. Under
                    // the second title, only index > 0 with non-empty text sets Gain.
                    int index = GetSelectedRootSection();
                    if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))
                    {
                        if (index > 0 && FilterSettings.IsEnabled)
                            FilterDesigner.SectionWeights.Values[index - 1] = System.Convert.ToDouble(InputCombo.Text);
                        else
                            if (index == 0)
                                FilterDesigner.NumGain = System.Convert.ToDouble(InputCombo.Text);
                            else
                                FilterDesigner.Gain = System.Convert.ToDouble(InputCombo.Text);
                    }
                    else
                    {
                        if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636))
                        {
                            if (index > 0)
                            {
                                if (InputCombo.Text != "")
                                    FilterDesigner.Gain = System.Convert.ToDouble(InputCombo.Text);
                            }
                        }
                    }
                    // This applies under any title, so index 0 always updates NumGain.
                    if (index == 0)
                        FilterDesigner.NumGain = System.Convert.ToDouble(InputCombo.Text);

                    roots = MakePhasorPair(System.Convert.ToDouble(RealInput.Text), System.Convert.ToDouble(EndUpDown.Text));
                    // pairIndex stays -1 unless chaining is on. It is used only when greater than
                    // 0, so a partner at slot 0 is never moved.
                    int pairIndex = -1;
                    if (ChainCheck.Checked == true) pairIndex = VectorConversion.FindAdjacentIndex();

                    // Series index follows the add path's layout: 1 for poles, 0 for zeros.
                    int seriesIndex = 0;
                    if (AppSettings.SelectedIsPole) seriesIndex = 1;

                    // The chart point moves only when the section index isn't -1, while the entry
                    // and coefficient updates below run regardless.
                    if (index != -1)
                    {
                        ((System.Windows.Forms.DataVisualization.Charting.Series)plotChart.Series[seriesIndex]).Points[AppSettings.SelectedRootIndex].XValue = roots[0].Re;
                        ((System.Windows.Forms.DataVisualization.Charting.Series)plotChart.Series[seriesIndex]).Points[AppSettings.SelectedRootIndex].YValues[0] = roots[0].Im;
                    }

                    if (AppSettings.SelectedIsPole)
                    {
                        // An entry whose Index field is -1 keeps its stored value, though its
                        // coefficient slot may still be updated.
                        if (AppSettings.PoleEntries[AppSettings.SelectedRootIndex].Index != -1)
                            AppSettings.PoleEntries[AppSettings.SelectedRootIndex].Value = roots[0];

                        if (index == 0)
                        {
                            // With index 0 the coefficient slot is SelectedRootIndex minus the entry
                            // offset. The length check skips entries that have no coefficient
                            // slot.
                            if (AppSettings.SelectedRootIndex - AppSettings.DesignPoleCount < Data.Denominator.Length)
                                Data.Denominator.CValues[AppSettings.SelectedRootIndex - AppSettings.DesignPoleCount] = roots[0];
                        }
                        else
                        {
                            // For other indexes the poly arrays are addressed by SelectedRootIndex
                            // directly, with no offset.
                            if (AppSettings.SelectedRootIndex < Data.DenominatorPoly.Length)
                                Data.DenominatorPoly.CValues[AppSettings.SelectedRootIndex] = roots[0];
                        }
                    }
                    else
                    {
                        if (AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].Index != -1)
                            AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].Value = roots[0];

                        // Same offset rule as the pole branch, using DesignZeroCount and the
                        // numerator arrays.
                        if (index == 0)
                        {
                            if (AppSettings.SelectedRootIndex - AppSettings.DesignZeroCount < Data.Numerator.Length)
                                Data.Numerator.CValues[AppSettings.SelectedRootIndex - AppSettings.DesignZeroCount] = roots[0];
                        }
                        else
                        {
                            if (AppSettings.SelectedRootIndex < Data.NumeratorPoly.Length)
                                Data.NumeratorPoly.CValues[AppSettings.SelectedRootIndex] = roots[0];
                        }
                    }

                    // The partner's writes have no length checks, so pairIndex must be a valid
                    // slot in the series, the entry table and the chosen coefficient array.
                    if (pairIndex > 0)
                    {
                        ((System.Windows.Forms.DataVisualization.Charting.Series)plotChart.Series[seriesIndex]).Points[pairIndex].XValue = roots[1].Re;
                        ((System.Windows.Forms.DataVisualization.Charting.Series)plotChart.Series[seriesIndex]).Points[pairIndex].YValues[0] = roots[1].Im;
                        if (AppSettings.SelectedIsPole)
                        {
                            AppSettings.PoleEntries[pairIndex].Value = roots[1];

                            if (index == 0)
                                Data.Denominator.CValues[pairIndex - AppSettings.DesignPoleCount] = roots[1];
                            else
                                Data.DenominatorPoly.CValues[pairIndex] = roots[1];
                        }
                        else
                        {
                            AppSettings.ZeroEntries[pairIndex].Value = roots[1];
                            if (index == 0)
                                Data.Numerator.CValues[pairIndex - AppSettings.DesignZeroCount] = roots[1];
                            else
                                Data.NumeratorPoly.CValues[pairIndex] = roots[1];
                        }
                    }
                }
                // Results are recomputed even when no point is selected, so gain edits alone still
                // take effect.
                ComputeResults(false);

                if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))
                {
                    Data.CheckStability();
                    UpdateStatus(EncodedStringTable.ReadPrefixedString(30828));
                }
            }

            // Reached from the edit path, or when no path ran at all. If UpdateRunState(false)
            // fails, Start is disabled and a status message at level 0 is shown.
            if (!UpdateRunState(false))
            {
                StartButton.Enabled = false;
                ShowStatus(EncodedStringTable.ReadPrefixedString(12835), 0);
            }
        }

        /// <summary>
        /// Resetting only re-runs ValidateParameters; no chart or point data is cleared here.
        /// </summary>
        private void OnResetButtonClick(object sender, System.EventArgs e)
        {
            ValidateParameters();
        }

        /// <summary>
        /// The menu item shares the button's behaviour.
        /// </summary>
        private void OnResetMenuClick(object sender, System.EventArgs e)
        {
            ValidateParameters();
        }
    }
}
