/*
 * Sets up and rescales the axes of one chart area, looked up by the same encoded key every time.
 * RebuildChart picks an X grid step from FrequencyTable so that a whole number of steps spans
 * about half the sample rate. It then resets the Y axis, feeds the sample rate and unit scale into
 * Data, recomputes, and either applies a preset or rebuilds the series. On zoom,
 * FindNearestGridLines moves each axis one entry along its step table, and ApplyAxisScales
 * re-frames X, Y and Y2 around the clicked point. ApplyAxisScales reads TickCount, Multiplier and
 * Divisor as RebuildChart last wrote them into AppSettings.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace App.Charting
{
    public partial class MainForm3 : Form
    {
        /// <summary>
        /// The one chart whose first named chart area every method here reads and writes.
        /// </summary>
        private Chart chart;
        private ComboBox filterTypeCombo;
        private ComboBox ChannelSelector;
        private ComboBox unitComboBox;
        /// <summary>
        /// When checked, the X step stays fixed while zooming; the X step also changes only when
        /// autoRadio is checked.
        /// </summary>
        private CheckBox LockToggleOne;
        /// <summary>
        /// When checked, the primary Y step stays fixed while zooming.
        /// </summary>
        private CheckBox LockToggleThree;
        private RadioButton autoRadio;
        /// <summary>
        /// When checked, the secondary Y2 step stays fixed while zooming.
        /// </summary>
        private CheckBox LockToggleTwo;


        /// <summary>
        /// applyPreset chooses between loading a named preset with a spectrum or state reset, or
        /// only rebuilding the plotted series.
        /// </summary>
        private void RebuildChart(bool applyPreset)
        {
            Int32 i;
            double ONEPERIODpoints = 0;
            AppSettings.TickCount = 10;
            // Scans from the end of the table for the first step where half the sample rate holds
            // at least TickCount steps. For example, with SampleRate 1000 and steps ending {…, 50,
            // 100}, 100 gives 5 and 50 gives 10, so the loop stops at 50.
            for (i = AppSettings.FrequencyTable.Length - 1; i >= 0; i--)
            {
                ONEPERIODpoints = (Data.SampleRate / (2.0 * AppSettings.FrequencyTable[i]));
                if (ONEPERIODpoints >= AppSettings.TickCount) break;
            }
            // When the step found holds more than ten steps, the scan is repeated with a threshold
            // of 8.
            if (ONEPERIODpoints > 10)
            {
                AppSettings.TickCount = 8;
                for (i = AppSettings.FrequencyTable.Length - 1; i >= 0; i--)
                {
                    ONEPERIODpoints = (Data.SampleRate / (2.0 * AppSettings.FrequencyTable[i]));
                    if (ONEPERIODpoints >= AppSettings.TickCount) break;
                }
            }
            // If no entry met the threshold, the loop leaves i at -1 while ONEPERIODpoints still
            // holds the value for index 0, so i is pulled back to that entry.
            if (i == -1) i = 0;



            // TickCount becomes the rounded step count. Convert.ToInt16 throws OverflowException
            // above 32767.
            AppSettings.TickCount = System.Convert.ToInt16(Math.Round(ONEPERIODpoints));

            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.MajorGrid.Interval = AppSettings.FrequencyTable[i];
            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval = AppSettings.FrequencyTable[i];
            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum = 0.00;
            // The maximum is step × count, roughly half the sample rate: 50 × 10 = 500 in the
            // example above.
            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum = AppSettings.FrequencyTable[i] * AppSettings.TickCount;

            // The top of Y and its grid step reuse the tick count, while labels are spaced every
            // 20 from -160.
            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum = AppSettings.TickCount;
            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum = -160;
            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.MajorGrid.Interval = AppSettings.TickCount;


            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval = 20;


            AppSettings.Multiplier = AppSettings.InputScale;

            // The selected unit index is stored as Divisor; ApplyAxisScales later uses it to pick
            // the filter name shown in the X title.
            AppSettings.Divisor = unitComboBox.SelectedIndex;

            ApplyValue(Data.SampleRate);


            UpdateAxisScale();
            // The frequency range is set from the scaled sample rate before the grid is built and
            // the curves are recomputed, in that order.
            Data.SetFrequencyRange(0, (Data.SampleRate * AppSettings.Multiplier) / (2.0), (Data.SampleRate * AppSettings.Multiplier));
            Data.BuildSampleGrid();
            ApplyControlsToSettings();
            RecomputeCurves();


            if (applyPreset)
            {

                // The preset name comes from the channel list or the unit list, depending on
                // whether the filter title matches the encoded string.
                if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636))
                    ApplyPreset(AppSettings.ChannelNames[ChannelSelector.SelectedIndex]);
                else
                    ApplyPreset(AppSettings.UnitNames[filterTypeCombo.SelectedIndex]);
            }
            else
            {
                RebuildPlotSeries();

            }
            // MinEdgeGap is one hundredth of the X span, floored at 1. A span of 500 gives 5, and
            // a span of 50 gives 0.5, which is raised to 1.
            AppSettings.MinEdgeGap = (chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum - chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum) / 100;
            if (AppSettings.MinEdgeGap < 1.0) AppSettings.MinEdgeGap = 1.0;

            if (applyPreset)
            {
                // With no designed poles or zeros but some added ones, only the spectrum is reset.
                // Otherwise the state is reset, the series style is reapplied and the toggles are
                // turned on.
                if ((AppSettings.DesignPoleCount == 0) && (AppSettings.DesignZeroCount == 0) && ((AppSettings.AddedZeroCount > 0) || (AppSettings.AddedPoleCount > 0)))
                {
                    ResetSpectrum();
                }
                else
                {
                    ResetState();
                    ApplySeriesStyle(EncodedStringTable.ReadPrefixedString(29880));
                    SetToggleState(true);
                }
            }
        }


        private void FindNearestGridLines(double xValue, double yValue, double y2Value, bool zoomIn) //установка параметров графиков
        {
            // Converts the point into grid cells from each axis minimum. With minimum 0, interval
            // 50 and xValue 125, xOffset is 2.5. Only the Y offsets are made absolute.
            double xOffset = (xValue - chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum) /
                                                       chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval;
            double yOffset = Math.Abs((yValue - chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum) /
                                                       chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval);
            double y2Offset = Math.Abs((y2Value - chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Minimum) /
                                                       chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Interval);


            int i, j = 0, k = 0, l = 0;
            // Finds the table index whose entry exactly equals the current interval. The last
            // match wins, and if none matches the index stays 0.
            for (i = 0; i < AppSettings.FrequencyTable.Length; i++)
                if (AppSettings.FrequencyTable[i] == chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval) j = i;

            for (i = 0; i < AppSettings.ShortTimeTable.Length; i++)
                if (AppSettings.ShortTimeTable[i] == chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval) k = i;

            for (i = 0; i < AppSettings.LongTimeTable.Length; i++)
                if (AppSettings.LongTimeTable[i] == chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Interval) l = i;

            // Zooming in moves each unlocked axis one entry lower in its table, and zooming out
            // one entry higher; ApplyAxisScales clamps the result.
            if (zoomIn)
            {
                if (!LockToggleThree.Checked) k--;
                if (!LockToggleTwo.Checked) l--;
                if (!LockToggleOne.Checked)
                    if (autoRadio.Checked) j--;
            }
            else
            {
                if (!LockToggleThree.Checked) k++;
                if (!LockToggleTwo.Checked) l++;
                if (!LockToggleOne.Checked)
                    if (autoRadio.Checked) j++;
            }


            ApplyAxisScales(xValue, xOffset, yValue, y2Value, yOffset, j, k, l);
        }

        private void ApplyAxisScales(double xCenter, double xOffset, double yCenter, double y2Center, double yOffset, int xIndex, int yIndex, int y2Index)
        {
            // The limit used to bound the X range is half the sample rate, scaled by the selected
            // unit's step and divided by Multiplier.
            double frequencyfactor = AppSettings.ScaleSteps[unitComboBox.SelectedIndex] / AppSettings.Multiplier;

            double a;
            double temp1 = 0, temp2 = 0;
            // Indices stepped one past either end are brought back inside their table. The Y2
            // index is also lowered by one when it exceeds CurrentStep.
            if (xIndex == -1) xIndex++;
            if (yIndex == -1) yIndex++;
            if (y2Index == -1) y2Index++;
            if (xIndex == AppSettings.FrequencyTable.Length) xIndex--;
            if (yIndex == AppSettings.ShortTimeTable.Length) yIndex--;
            if (y2Index == AppSettings.LongTimeTable.Length) y2Index--;
            if (y2Index > AppSettings.CurrentStep) y2Index--;
            try
            {
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval = AppSettings.FrequencyTable[xIndex];
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval = AppSettings.ShortTimeTable[yIndex];
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Interval = AppSettings.LongTimeTable[y2Index];
                
                // xOffset is capped so the clicked point never sits beyond the last tick.
                if (xOffset > AppSettings.TickCount)
                    xOffset = AppSettings.TickCount;

                // Keeps the clicked point at the same cell fraction under the new step. Center
                // 125, offset 2.5, step 20 and TickCount 10 give 75 to 275.
                temp1 = Math.Round((xCenter - chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval * xOffset));
                temp2 = Math.Round((xCenter + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval * (AppSettings.TickCount - xOffset)));

                // When the left edge falls below the negative limit, the right edge is recomputed
                // less temp1, and the left edge is pinned to the limit.
                if (temp1 < -frequencyfactor * Data.SampleRate / 2.0)
                {
                    temp2 = Math.Round((xCenter + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval * (AppSettings.TickCount - xOffset)) - temp1);
                    temp1 = -frequencyfactor * Data.SampleRate / 2.0;
                }

                // When the right edge passes the limit by more than one step, the previous table
                // entry becomes the step, and the range is rebuilt from the left edge as TickCount
                // steps.
                if (temp2 > frequencyfactor * Data.SampleRate / 2.0 + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval)
                {
                    chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval = AppSettings.FrequencyTable[xIndex - 1];
                    temp2 = temp1 + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval * AppSettings.TickCount;
                }


                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum = temp1;
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum = temp2;
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.MajorGrid.Interval = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval;

                // The title shows the filter name picked by Divisor.
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Title = "Time (s) \n A/D - " + AppSettings.FilterNames[AppSettings.Divisor] + " Hz";

                // Recomputed here, the same way as in RebuildChart, because the X span has just
                // changed.
                AppSettings.MinEdgeGap = (chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum - chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum) / 100;
                if (AppSettings.MinEdgeGap < 1.0) AppSettings.MinEdgeGap = 1.0;

                temp1 = Math.Round((yCenter - chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval * yOffset));
                // The primary Y range is framed the same way as X, but spans GridDivisions cells
                // and is held between MinRange and MaxLevelDb.
                temp2 = Math.Round((yCenter + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval * (AppSettings.GridDivisions - yOffset)));

                if (temp1 < AppSettings.MinRange)
                {
                    temp2 = Math.Round((yCenter + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval * (AppSettings.GridDivisions - yOffset)));
                    temp1 = AppSettings.MinRange;
                }

                if (temp2 > AppSettings.MaxLevelDb)
                {
                    chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval = AppSettings.ShortTimeTable[yIndex];
                    temp2 = AppSettings.MaxLevelDb;
                }
                // RoundTo gets 1 when the Y step is below 1, and 0 otherwise.
                a = 0; if (chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval < 1) a = 1;
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum = VectorConversion.RoundTo(temp1, a);
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum = VectorConversion.RoundTo(temp2, a);
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.MajorGrid.Interval = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval;
                // Setting the offset to 0 puts the grid lines and labels at multiples of the
                // interval measured from the new minimum.
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.IntervalOffset = 0;


                //second

                temp1 = Math.Round((y2Center - chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Interval * yOffset));
                // Y2 reuses the primary yOffset, so both vertical axes keep the point at the same
                // cell fraction. Its range is held between ScaleMinimum and ScaleMaximum and
                // rounded with 0.
                temp2 = Math.Round((y2Center + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Interval * (AppSettings.GridDivisions - yOffset)));
                
                if (temp1 < AppSettings.ScaleMinimum)
                {
                    temp2 = Math.Round((y2Center + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Interval * (AppSettings.GridDivisions - yOffset)));
                    temp1 = AppSettings.ScaleMinimum;
                }
                if (temp2 > AppSettings.ScaleMaximum)
                {
                    chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Interval = AppSettings.LongTimeTable[y2Index];
                    temp2 = AppSettings.ScaleMaximum;
                }
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Minimum = VectorConversion.RoundTo(temp1, 0);
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Maximum = VectorConversion.RoundTo(temp2, 0);
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.MajorGrid.Interval = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Interval;

                
                // Redraws the chart once, after all three axes are set, inside the try block.
                chart.Refresh();                
            }
            catch
            {

            }
           
        }
    }
}
