/*
 * Reacts to chart-form events by recomputing the filter curve, applying a sample-rate value and
 * its unit, and adjusting the chart's axes. Values flow from the combo boxes and inputs into
 * AppSettings and Data (rate, frequency range, sample grid), then into design calls on Data, then
 * into chart series refreshes and status updates. Which design path runs depends on
 * FilterSettings.Title matching one of two strings from EncodedStringTable (entries 2500 and 2636)
 * and on checkBoxComplex. ApplyValue is the shared step for rate changes: LoadCurve and
 * OnResetClicked both go through it, and it relies on ValidateValueText for the apply button
 * state. The two saved index fields are shared by the combo change handlers and OnMenuClosing.
 */
using System;
using System.Windows.Forms;

using Dew.Math;

namespace App.Charting
{
    public partial class MainForm3 : Form
    {
        /// <summary>
        /// Resets only when the form is ready and AppSettings.IsSmoothed is false; the two status
        /// updates are posted in either case.
        /// </summary>
        private void HandleLoad2( object sender, EventArgs e )
        {
            if (isReady && !AppSettings.IsSmoothed ) ResetState();
            UpdateStatus( EncodedStringTable.ReadPrefixedString( 30828 ) );
            UpdateStatus( EncodedStringTable.ReadPrefixedString( 31192 ) );
        }

        /// <summary>
        /// Clears the added pole and zero counts and the extra-polynomial flag, then copies control
        /// values into settings. It then recomputes the curves, redesigns the filter, rescales the
        /// axis and redraws. Status messages, point index items, selection state, series and marker
        /// styles follow, and parameter validation with argument 0 runs last.
        /// </summary>
        private void ResetState()
        {
            ResetState2();
            AppSettings.AddedPoleCount = 0;
            AppSettings.AddedZeroCount = 0;
            AppSettings.KeepExtraPolynomials = false;
            ApplyControlsToSettings();
            RecomputeCurves();
            Data.DesignFilter();
            UpdateAxisScale();
            RedrawSeries( false );
            // a holds the negated test, so UpdateChartSeries2 runs only when
            // QuantizationSettings.Mode equals 2; the same pattern appears in ComputeResults.
            bool a = !(FixedPointMath.QuantizationSettings.Mode == 2);
            if (!a) UpdateChartSeries2();
            UpdateStatus( EncodedStringTable.ReadPrefixedString( 30828 ) );
            UpdateStatus( EncodedStringTable.ReadPrefixedString( 31192 ) );
            UpdateStatus( EncodedStringTable.ReadPrefixedString( 31209 ) );
            UpdateStatus( EncodedStringTable.ReadPrefixedString( 31232 ) );
            // Point index items are refilled only under the entry-2500 title, the same title that
            // selects the polynomial or spectral path elsewhere.
            a = !(FilterSettings.Title == EncodedStringTable.ReadPrefixedString( 2500 ));
            if (!a) FillPointIndexItems();
            AppSettings.IsSelecting = false;
            ApplySeriesStyle( EncodedStringTable.ReadPrefixedString( 29880 ) );
            ApplyMarkerStyle( false );
            ValidateParameters( 0 );
        }

        /// <summary>
        /// Paint filter
        /// </summary>
        private void UpdateCurveView()
        {
            // The two title checks are separate ifs, not else-if; a title matching neither string
            // leaves the curve untouched.
            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString( 2500 ))
            {
                // Unchecked runs the polynomial design and checked runs the spectral measures;
                // either way, intervals and the chart series are refreshed afterwards.
                bool a = checkBoxComplex.Checked;
                if (!a)
                    Data.DesignPolynomialFilter( false );
                else
                    Data.ComputeSpectralMeasures( false, false );
                ComputeIntervals();
                UpdateChartSeries();
            }
            bool b = FilterSettings.Title == EncodedStringTable.ReadPrefixedString( 2636 );
            if (b)
            {
                // The section response is requested with true here, while ComputeResults passes
                // false for the same title.
                Vector V1 = Data.DesignSectionResponse( true );
                ComputeIntervals();
                UpdateChartSeries();
            }
        }

        /// <summary>
        /// Unlike UpdateCurveView, the axis scale, chart series and mode title are refreshed
        /// whatever the title, and ComputeIntervals is not called.
        /// </summary>
        private void UpdateCurveAndAxes()
        {
            bool a = FilterSettings.Title == EncodedStringTable.ReadPrefixedString( 2500 );
            if (a)
            {
                if (!checkBoxComplex.Checked)
                    Data.DesignPolynomialFilter( false );
                else
                    Data.ComputeSpectralMeasures( false, false );
            }
            bool b = FilterSettings.Title == EncodedStringTable.ReadPrefixedString( 2636 );
            if (b)
            {
                Vector V1 = Data.DesignSectionResponse( true );
            }
            UpdateAxisScale();
            UpdateChartSeries();
            UpdateModeTitle();
        }

        /// <summary>
        /// When namePassed is false, the running and selecting flags are also raised. IsProcessing
        /// is set back to false only at the end of either title branch. If the title matches
        /// neither string or a call throws into the empty catch, it keeps the value true.
        /// </summary>
        public void ComputeResults( bool namePassed )
        {
            RunState.IsProcessing = true;
            AppSettings.ShowGridLines = true;
            UpdateStatusText();
            bool a = namePassed;
            if (!a)
            {
                AppSettings.IsRunning = true;
                AppSettings.IsSelecting = true;
            }
            try
            {
                // In both checkbox cases, BuildSectionMatrix runs before the design call that
                // reads it.
                a = !(FilterSettings.Title == EncodedStringTable.ReadPrefixedString( 2500 ));
                if (!a)
                {
                    if (!checkBoxComplex.Checked)
                    {
                        Data.BuildSectionMatrix();
                        Data.DesignPolynomialFilter( false );
                    } else
                    {
                        Data.BuildSectionMatrix();
                        Data.ComputeSpectralMeasures( false, false );
                    }
                    UpdateChartSeries();
                    a = !(FixedPointMath.QuantizationSettings.Mode == 2);
                    if (!a) UpdateChartSeries2();
                    UpdatePeakLabels();
                    ComputeIntervals();
                    chart.Refresh();
                    plotChart.Refresh();
                    // ClearFlags(true) and ClearFlags(false) bracket the status update for this
                    // branch only.
                    ClearFlags( true );
                    UpdateStatus( EncodedStringTable.ReadPrefixedString( 30828 ) );
                    ClearFlags( false );
                    RunState.IsProcessing = false;
                } else
                {
                    a = !(FilterSettings.Title == EncodedStringTable.ReadPrefixedString( 2636 ));
                    if (!a)
                    {
                        // This branch skips BuildSectionMatrix and refreshes the peak labels after
                        // the main chart, not before it.
                        Data.DesignSectionResponse( false );
                        UpdateChartSeries();
                        a = !(FixedPointMath.QuantizationSettings.Mode == 2);
                        if (!a) UpdateChartSeries2();
                        ComputeIntervals();
                        chart.Refresh();
                        UpdatePeakLabels();
                        plotChart.Refresh();
                        RunState.IsProcessing = false;
                    }
                }
                // Runs after either branch, but is skipped if an earlier call threw.
                ValidateParameters( 0 );
            }
            catch { }
        }

        /// <summary>
        /// respond to value index change by remembering the index
        /// </summary>
        private void OnValueChanged( object sender, EventArgs e)
        {
            savedValueIndex = valueCombo.SelectedIndex;
        }

        /// <summary>
        /// respond to unit index change by remembering the index
        /// </summary>
        private void OnUnitChanged( object sender, EventArgs e)
        {
            savedUnitIndex = unitComboBox.SelectedIndex;
        }

        /// <summary>
        /// keep the dropdown open while the value or unit index has changed
        /// </summary>
        private void OnMenuClosing( object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Closing is cancelled when either current index differs from its saved value. The
            // saved values are then updated, so a later close with no further change goes through.
            // Example: saved 2 and 1, current 3 and 1, so the close is cancelled and the saved
            // values become 3 and 1.
            int cdStart = valueCombo.SelectedIndex;
            int caStart = unitComboBox.SelectedIndex;
            bool a = (savedValueIndex == cdStart) && (savedUnitIndex == caStart);
            if (!a)
            {                                                     // one changed
                e.Cancel = true;
                savedValueIndex = cdStart;
                savedUnitIndex = caStart;
            }
        }

        /// <summary>
        /// respond to value text changed by validating it
        /// </summary>
        private void OnValueTextChanged( object sender, EventArgs e)
        {
            ValidateValueText();
        }

        /// <summary>
        /// Check the value text and enable the apply button when it is valid
        /// </summary>
        private void ValidateValueText()
        {
            double i;
            try
            {
                i = Convert.ToDouble( valueCombo.Text );
            }
            catch
            {
                i = -1;
            }
                                                                  // is good number?
            if ( (i > 0) && (i < 20000) && (i == VectorConversion.RoundTo( i, 3 )) )
            {
                // Valid means strictly between 0 and 20000 and unchanged by
                // VectorConversion.RoundTo(i, 3). So 0 and 20000 are themselves rejected, as is -1
                // from a failed parse.
                validIcon.Visible = true;
                invalidIcon.Visible = false;
                applyButton.Enabled = true;
            } else
            {
                invalidIcon.Visible = true;
                validIcon.Visible = false;
                applyButton.Enabled = false;
            }
        }

        /// <summary>
        /// Apply the value and update units, titles and limits
        /// </summary>
        /// <param name="rate">new value, or -1 to keep the current text</param>
        private void ApplyValue( double rate )
        {
            double t;
            // -1 is the marker for keeping the current text; any other value, including 0, is
            // written into the combo first.
            bool a = rate != -1;
            if (a) valueCombo.Text = rate.ToString();
            ValidateValueText();
            // This conversion is not guarded, so text that ValidateValueText rejected as
            // non-numeric throws out of this method.
            t = Convert.ToDouble( valueCombo.Text );
            a = unitComboBox.SelectedIndex > 0;
            if (a)
            {
                // When the unit index is above 0 and half the value is below 10, the value is
                // multiplied by 1000 and the unit steps down once. Example: 15 at index 2 gives
                // 7.5 < 10, so the value becomes 15000 at index 1. Only one step is taken per
                // call.
                a = !(t / 2 < 10);
                if (!a)
                {
                    t *= 1000;
                    unitComboBox.SelectedIndex -= 1;
                }
            }
            Data.SampleRate = t;
            AppSettings.SamplingRate = t;
            // Writes the stored rate back so the combo shows the rescaled value.
            valueCombo.Text = Data.SampleRate.ToString();
            // Titles and labels take the unit name from FilterNames at AppSettings.Divisor, which
            // OnXAxisChanged sets from firstCombo, not from the unit combo's index.
            chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisX.Title = EncodedStringTable.ReadPrefixedString( 13154 ) + AppSettings.FilterNames[AppSettings.Divisor] + EncodedStringTable.ReadPrefixedString( 2910 );
            FirstGrid.Columns[1].HeaderText = EncodedStringTable.ReadPrefixedString( 2883 ) + AppSettings.FilterNames[AppSettings.Divisor] + EncodedStringTable.ReadPrefixedString( 2910 );
            DataGrid.Columns[1].HeaderText = EncodedStringTable.ReadPrefixedString( 2883 ) + AppSettings.FilterNames[AppSettings.Divisor] + EncodedStringTable.ReadPrefixedString( 2910 );
            unitLabel.Text = AppSettings.FilterNames[AppSettings.Divisor];
            pathLabel.Text = AppSettings.FilterNames[AppSettings.Divisor];
            // The scale is read after any unit step above, so it matches the final unit index.
            AppSettings.InputScale = AppSettings.ScaleSteps[unitComboBox.SelectedIndex];
            // The range-end limit is half the sample rate rounded to 2 places; for example, 44100
            // gives 22050.
            RangeEndInput.Maximum = Convert.ToDecimal( VectorConversion.RoundTo( Data.SampleRate / 2, 2 ) );
            // Example: rate 48, InputScale 1000 and Multiplier 1 give 48 × 1000 / 1 / 2 = 24000.
            AppSettings.InputOffset = Data.SampleRate * AppSettings.InputScale / AppSettings.Multiplier / 2;

            // Runs last, after the rate, scale and offset settings are written.
            ResetState3();
        }

        /// <summary>
        /// Loads the data for a new curve
        /// </summary>
        private void LoadCurve( double rate, string unitName)
        {
            // Sets the rate, then a frequency range from 0 to half the rate, and rebuilds the
            // sample grid from that range.
            Data.SampleRate = rate;
            AppSettings.SamplingRate = rate;
            Data.SetFrequencyRange( 0, Data.SampleRate / 2, Data.SampleRate);
            Data.BuildSampleGrid();
            // Combo items and the dropdown Closing handler are added only while isReady is false.
            bool a = !(isReady);
            if (a)
            {
                unitComboBox.Items.AddRange(AppSettings.FilterNames);
                valueCombo.Items.AddRange(AppSettings.ColorNames);
                menuDropDown.DropDown.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(OnMenuClosing);
            }
            // Searches FilterNames for unitName; if none matches, the loop ends with iT1 equal to
            // FilterNames.Length.
            int iT1 = 0;
            for (; iT1 < AppSettings.FilterNames.Length; iT1++)
                if (AppSettings.FilterNames[iT1] == unitName) break;
            unitComboBox.SelectedIndex = iT1;
            // ApplyValue may rescale the rate and lower the unit index, so the values read after
            // it reflect that adjustment.
            ApplyValue( Data.SampleRate);
            a = AppSettings.ActiveRender != null;
            if (a) AppSettings.ActiveRender.Close();
            VectorConversion.ConfigureItems();
            // Base frequency, phase index and base offset are copied only after ApplyValue has set
            // InputScale, SamplingRate and the unit index.
            AppSettings.BaseFrequency = AppSettings.InputScale;
            AppSettings.PhaseIndex = unitComboBox.SelectedIndex;
            AppSettings.BaseOffset = AppSettings.SamplingRate / 2;

            CloseConnection();
        }

        /// <summary>
        /// Process reset
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnResetClicked( object sender, EventArgs e)
        {
            // Passing -1 to ApplyValue re-applies the rate already in the combo text.
            AppSettings.KeepExtraPolynomials = false;
            ApplyValue( -1 );
            RebuildChart( true );
            RebuildChart( true );
            VectorConversion.ConfigureItems();
            AppSettings.BaseFrequency = AppSettings.InputScale;
            AppSettings.PhaseIndex = unitComboBox.SelectedIndex;
            AppSettings.BaseOffset = AppSettings.SamplingRate / 2;
            bool a = AppSettings.ActiveRender != null;
            if (a) AppSettings.ActiveRender.Close();

            CloseConnection();
        }

        /// <summary>
        /// Disable series on display toggle
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDisplayToggled( object sender, EventArgs e)
        {
            SetSeriesEnabled(false );
        }

        /// <summary>
        /// Make sure Y-axis minimum is a multiple of 10
        /// </summary>
        private void OnAxisYOffsetChanged( object sender, EventArgs e)
        {
            // C#'s % keeps the sign of the dividend. A minimum of -155 gives -5, so IntervalOffset
            // becomes 5 and labels start at -150; the remainder is rounded to 4 places first.
            double intervalOffset = VectorConversion.RoundTo(chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisY.Minimum % 10, 4 );
            chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisY.IntervalOffset = -intervalOffset;
        }

        /// <summary>
        /// Reset Amplitude Min & Max
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnResetAxisYClicked( object sender, EventArgs e)
        {
            try
            {
                ResetControls();
                // Restores a fixed amplitude view from -160 to 10, with grid lines every 10 and
                // labels every 20.
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisY.Maximum = 10;
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisY.Minimum = -160;
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisY.MajorGrid.Interval = 10;
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisY.Interval = 20;
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisY.IntervalOffset = 0;
                chart.Refresh();
            }
            catch { }
        }

        /// <summary>
        /// Apply the X-axis start and interval and redraw
        /// </summary>
        private void OnXAxisChanged( object sender, EventArgs e)
        {
            try
            {
                // Non-numeric text throws here, and the empty catch then leaves every later axis
                // and Data setting unchanged.
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisX.Minimum = Convert.ToDouble( inputCombo.Text );
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisX.MajorGrid.Interval = AppSettings.FrequencyTable[secondCombo.SelectedIndex];
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisX.Interval = AppSettings.FrequencyTable[secondCombo.SelectedIndex];
                // The axis always spans ten intervals; example: minimum 0 and interval 2000 give a
                // maximum of 20000.
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisX.Maximum = chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisX.Minimum + chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisX.Interval * 10;
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisX.IntervalOffset = 0;
                // Divisor also selects the unit name used in ApplyValue's titles, and Multiplier
                // converts axis values for Data.
                AppSettings.Multiplier = AppSettings.ScaleSteps[firstCombo.SelectedIndex];
                AppSettings.Divisor = firstCombo.SelectedIndex;
                AppSettings.TickCount = 10;
                // Axis limits are converted with Multiplier, while the sample rate is scaled by
                // the step for the unit combo's index.
                Data.SetFrequencyRange( chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisX.Minimum * AppSettings.Multiplier, chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisX.Maximum * AppSettings.Multiplier, Data.SampleRate * AppSettings.ScaleSteps[unitComboBox.SelectedIndex] );

                Data.PhaseLow = chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisX.Minimum * AppSettings.Multiplier;
                Data.PhaseHigh = chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisX.Maximum * AppSettings.Multiplier;
                // Overwrites the offset that ApplyValue derives from the rate with the axis
                // maximum; whichever handler runs last sets the value.
                AppSettings.InputOffset = chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisX.Maximum;
                // The grid is rebuilt from the new range before UpdateCurveView redesigns the
                // curve and the plot series are rebuilt.
                Data.BuildSampleGrid();
                UpdateCurveView();
                RebuildPlotSeries();
                UpdateChartPoint();
                chart.Refresh();
            }
            catch { }
        }
    } // MainForm3
}    // App.Charting
