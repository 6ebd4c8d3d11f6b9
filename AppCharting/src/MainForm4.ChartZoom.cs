/*
 * Fits the chart's X and Y axes around a chosen point and turns mouse-wheel motion into zoom
 * requests. AdjustAxes takes grid steps from index-addressed step tables in AppSettings and builds
 * a range around the given centre. It narrows that range by moving to earlier table entries until
 * it fits the limits, then writes minimum, maximum and grid interval onto one chart area.
 * ActiveDisplayOptions.IsLinear picks the tables and bounds used, and only the non-linear branch
 * stores MinEdgeGap and passes the scaled X range to channelProcessor. OnChartMouseWheel converts
 * the cursor pixel to axis values and hands them, with the wheel direction, to ZoomAtPoint.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Windows.Forms.DataVisualization.Charting;

namespace App.Charting
{
    public partial class MainForm4 : Form
    {

        /// <summary>
        /// iX and iY are the centre values, W1 and W2 say how many steps of each range lie below
        /// the centre, and ix and iy index the step tables. The X range spans xLoop steps: xMin =
        /// iX - step*W1 and xMax = iX + step*(xLoop - W1), so step 5, W1 4, xLoop 10 and iX 30 give
        /// 10..60.
        /// </summary>
        private void AdjustAxes(double iX, double W1, double iY, double W2, int ix, int iy)
        {
            double xMax = 0;
            double xMin = 0;
            double yMax = 0;
            double yMin = 0;
            int digits;

            // The X range has ten steps in the linear view and eight in the other; Y uses ten in
            // both.
            int xLoop = 10;
            if (!AppSettings.ActiveDisplayOptions.IsLinear)
                xLoop = 8;
            int yLoop = 10;

            // An index one past either end of its table is pulled back in, so a caller may step
            // off an end by one; any index further out throws at the table lookup and ends in the
            // empty catch.
            if (ix == -1) ix++;
            if (iy == -1) iy++;

            if (ix == AppSettings.FrequencyTable.Length) ix--;
            // The Y table depends on the view mode, so the upper clamp checks the length of the
            // table that mode uses.
            if (!AppSettings.ActiveDisplayOptions.IsLinear)
            {
                if (iy == AppSettings.ShortTimeTable.Length) iy--;
            }
            else
            {
                if (iy == AppSettings.TimeBaseTable.Length) iy--;
            }
            try
            {
                // The X step is set on the axis first because every X bound below reads it back
                // from the axis, not from the table.
                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval = AppSettings.FrequencyTable[ix];
                
                if (!autoScaleCheckBox.Checked)
                {
                    if (AppSettings.ActiveDisplayOptions.IsLinear)
                        chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval = AppSettings.TimeBaseTable[iy];
                    else
                        chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval = AppSettings.ShortTimeTable[iy];
                }
                //check Bounds
                xMin = Math.Round(iX - chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval * W1);
                xMax = Math.Round(iX + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval * (xLoop - W1));

                if (AppSettings.ActiveDisplayOptions.IsLinear)
                {
                    // A range starting below zero is moved right by the overshoot, keeping its
                    // width: xMin -5 and xMax 45 become 0..50.
                    if (xMin < 0 )
                    {
                        xMax = Math.Round(iX + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval * (xLoop - W1) - xMin);
                        xMin = 0;
                    }
                }
                else
                {
                    // The non-linear view allows X down to minus half the SamplingRate; xMax is
                    // raised by subtracting xMin, and xMin is then set to that floor.
                    if (xMin < -AppSettings.SamplingRate / 2d)
                    {
                        xMax = Math.Round(iX + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval * (xLoop - W1) - xMin);
                        xMin = -AppSettings.SamplingRate / 2d;
                    }
                }
                if (AppSettings.ActiveDisplayOptions.IsLinear)
                {
                    if (xMax > AppSettings.BinCount)
                    {
                        // Earlier FrequencyTable entries are tried, stopping before index 0, until
                        // xMax fits within BinCount. Each pass rebuilds xMax from xMin plus a full
                        // xLoop of steps, so W1 no longer shapes the upper bound.
                        for (int a = 1; ix - a > 0 && xMax > AppSettings.BinCount; a++)
                        {
                            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval = AppSettings.FrequencyTable[ix - a];
                            xMax = xMin + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval * xLoop;
                        }
                    }
                    chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum = xMin;
                    chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum = xMax;
                    // The major grid takes the final step, which may differ from the one chosen at
                    // the start.
                    chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.MajorGrid.Interval = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval;
                    chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Title = EncodedStringTable.ReadPrefixedString(13476);

                    if (!autoScaleCheckBox.Checked)
                    {
                        chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval = AppSettings.TimeBaseTable[iy];
                        yMin = VectorConversion.RoundTo(iY - chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval * W2, 1d);
                        yMax = VectorConversion.RoundTo(iY + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval * (yLoop - W2), 1d);

                        // Y is narrowed the same way through TimeBaseTable, stopping before index
                        // 0, until both bounds sit between LowerLimit and UpperLimit; unlike X,
                        // each pass keeps the W2 split around iY.
                        for (int a = 1; iy - a > 0 && (yMax > AppSettings.UpperLimit || yMin < AppSettings.LowerLimit); a++)
                        {
                            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval = AppSettings.TimeBaseTable[iy - a];
                            yMin = VectorConversion.RoundTo(iY - chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval * W2, 1d);
                            yMax = VectorConversion.RoundTo(iY + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval * (yLoop - W2), 1d);
                        }

                        // The digit count given to RoundTo is 1 when the final Y step is below 1
                        // and 0 otherwise.
                        digits = 0;
                        if (chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval < 1)
                            digits = 1;
                        chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum = VectorConversion.RoundTo(yMin, digits);
                        chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum = VectorConversion.RoundTo(yMax, digits);

                        chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.MajorGrid.Interval = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval;
                        chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.IntervalOffset = 0;
                    }
                }
                else
                {
                    // Only one step down is tried here, unlike the loop in the discrete view. At
                    // index 0 there is no smaller step, so the range stays oversized.
                    if (ix > 0 && xMax > AppSettings.BaseOffset + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval)
                    {
                        // Only one earlier FrequencyTable entry is tried here, and xMax is rebuilt
                        // from xMin in the same way as in the linear loop.
                        chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval = AppSettings.FrequencyTable[ix - 1];
                        xMax = xMin + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval * xLoop;

                    }
                    chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum = xMin;
                    chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum = xMax;
                    chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.MajorGrid.Interval = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval;
                    // The X title ends with the FilterNames entry at PhaseIndex.
                    chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Title = "Frequency" + "  (x" + AppSettings.FilterNames[AppSettings.PhaseIndex] + "Hz)";

                    // MinEdgeGap is one hundredth of the visible X width, at least 1: a 0..50
                    // range gives 0.5, which is raised to 1.
                    AppSettings.MinEdgeGap = (chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum - chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum) / 100;
                    if (AppSettings.MinEdgeGap < 1) AppSettings.MinEdgeGap = 1;

                    // These Y bounds use the current AxisY.Interval whatever the auto scale box
                    // shows. The first span is GridDivisions steps, while the loop below rebuilds
                    // it with yLoop steps.
                    yMin = Math.Round(iY - chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval * W2);
                    yMax = Math.Round(iY + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval * (AppSettings.GridDivisions - W2));

                    // Narrowing through ShortTimeTable stops before index 0, or once yMax is at
                    // most MaxLevelDb + 100 and yMin is at least MinRange - 100.
                    for (int a = 1; iy - a > 0 && (yMax > AppSettings.MaxLevelDb + 100 || yMin < AppSettings.MinRange - 100); a++)
                    {
                        chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval = AppSettings.ShortTimeTable[iy - a];
                        yMin = VectorConversion.RoundTo(iY - chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval * W2, 1d);
                        yMax = VectorConversion.RoundTo(iY + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval * (yLoop - W2), 1d);
                    }

                    digits = 0;
                    if (chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval < 1)
                        digits = 1;
                    chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum = VectorConversion.RoundTo(yMin, digits);
                    chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum = VectorConversion.RoundTo(yMax, digits);

                    chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.MajorGrid.Interval = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval;
                    chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.IntervalOffset = 0;

                    // The final X axis bounds are multiplied by BaseFrequency before being passed
                    // on, with SamplingRate times InputScale as the third argument.
                    channelProcessor.Configure(
                        chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum * AppSettings.BaseFrequency,
                        chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum * AppSettings.BaseFrequency,
                        AppSettings.SamplingRate * AppSettings.InputScale);
                }
                // This line is reached only when every step above succeeded; an exception jumps to
                // the empty catch and leaves whatever axis properties were already set.
                chart.Refresh();
            }
            catch
            {
            };
        }

        /// <summary>
        /// The cursor is mapped to axis values before any zoom, so the zoom centres on the data
        /// point under the mouse.
        /// </summary>
        private void OnChartMouseWheel(object sender, MouseEventArgs e)
        {
            double x = 0;
            double y = 0;

            try
            {
                x = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.PixelPositionToValue(e.X);
                y = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.PixelPositionToValue(e.Y);
            }
            catch
            {
                // A throw while converting the pixel position ends the handler without zooming.
                return;
            }

            // Any positive delta zooms in. A zero or negative delta zooms out.
            if (e.Delta > 0)//wheel up
                ZoomAtPoint(x, y, true);
            else
                ZoomAtPoint(x, y, false);
        }

    }
}
