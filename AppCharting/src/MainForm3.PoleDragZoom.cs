/*
 * Handles two mouse-driven edits on MainForm3's pole-zero chart. RefreshPolarPoints moves the
 * selected root, and its linked conjugate if there is one, to the cursor in polar form, applying
 * the entry's lock and limit flags. It then writes the new position into the chart point, the
 * AppSettings entry and the matching complex vector in Data. OnChartMouseWheel zooms the chart
 * area about the cursor, bounds zoom-out by AppSettings.MarkerSize, and then resets the axis and
 * grid intervals so that about six divisions fit on each axis. RefreshPolarPoints expects
 * SelectedRootIndex, SelectedIsPole, MouseX and MouseY in AppSettings to be set before it is
 * called.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Dew.Math;
using Dew.Math.Units;

namespace App.Charting
{
    public partial class MainForm3 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds the new position as radius and angle so that locks can act on each part
        /// separately, then converts back to Cartesian for the chart and the data vectors.
        /// </summary>
        private void RefreshPolarPoints()
        {
            // A value of -1 means no root is selected, so nothing is moved.
            if (AppSettings.SelectedRootIndex == (-1)) return;
            // Series 0 holds zeros and series 1 holds poles. conjugateIndex stays -1 unless the
            // entry is conjugate-linked.
            int conjugateIndex = -1; int seriesIndex = 0;
            if (AppSettings.SelectedIsPole) seriesIndex = 1;//other
            // The empty else binds to the inner if, so the else-if below runs only for zeros and
            // never for unlinked poles.
            if (AppSettings.SelectedIsPole)
                if (AppSettings.PoleEntries[AppSettings.SelectedRootIndex].IsConjugateLinked)
                    conjugateIndex = VectorConversion.FindAdjacentIndex();
                else { }
            else if (AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].IsConjugateLinked)
                conjugateIndex = VectorConversion.FindAdjacentIndex();
            // The cursor position (MouseX, MouseY) is turned into polar form: Re holds the
            // radius and Im the angle.
            Dew.Math.TCplx cpval = Dew.Math.Units.Math387.CartToPolar(Dew.Math.Units.Math387.Cplx(AppSettings.MouseX, AppSettings.MouseY));
            // tcpval is the point's current polar position, read from the chart, and it supplies
            // the kept radius or angle when a lock is set.
            Dew.Math.TCplx tcpval = Dew.Math.Units.Math387.CartToPolar(Dew.Math.Units.Math387.Cplx(plotChart.Series[
                seriesIndex].Points[AppSettings.SelectedRootIndex].XValue,
                plotChart.Series[seriesIndex].Points[AppSettings.SelectedRootIndex].YValues[0]));
            if (AppSettings.SelectedIsPole)
            {
                // With the gain lock set, the old radius is kept, so dragging only turns the point
                // around the origin.
                if (AppSettings.PoleEntries[AppSettings.SelectedRootIndex].IsGainLocked)
                    cpval.Re = tcpval.Re;//scale
                if (AppSettings.PoleEntries[AppSettings.SelectedRootIndex].IsRadiusLimited)//prevent from autoscale
                {
                    // Runs after the gain lock, so even a locked radius above 1 is cut down to the
                    // unit circle.
                    if (cpval.Re > 1) cpval.Re = 1;
                }
                // With the frequency lock set, the old angle is kept, so dragging only changes the
                // radius. With both locks set, the point does not move.
                if (AppSettings.PoleEntries[AppSettings.SelectedRootIndex].IsFrequencyLocked)
                    cpval.Im = tcpval.Im;//angle
            }
            else
            {
                // Zeros follow the same lock order as poles, reading the flags from ZeroEntries.
                if (AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].IsGainLocked)
                    cpval.Re = tcpval.Re;//scale
                if (AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].IsRadiusLimited)
                {
                    if (cpval.Re > 1) cpval.Re = 1;
                }
                if (AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].IsFrequencyLocked)
                    cpval.Im = tcpval.Im;//angle
            }
            // This final clamp applies whatever the flags are. For example, with HandleRadius 1.5
            // and a cursor at radius 2, the radius becomes 1.5.
            if (cpval.Re > AppSettings.HandleRadius)
                cpval.Re = AppSettings.HandleRadius;
            // ShowValues receives the clamped radius and angle, not Cartesian values, along with
            // the conjugate index.
            ShowValues(cpval.Re, cpval.Im, conjugateIndex);
            Dew.Math.TCplx newpoint = Dew.Math.Units.Math387.PolarToCart(cpval);

            #region mod conjugate
            // The mirror across the real axis, for example (0.3, 0.4) becomes (0.3, -0.4). It is
            // used only if a linked conjugate was found.
            Dew.Math.TCplx cpoint = Dew.Math.Units.Math387.Conj(newpoint);
            #endregion

            System.Drawing.Color pointColor = System.Drawing.Color.Green;
            // Red marks a root on or outside the unit circle (radius ≥ 1). Green marks a root
            // inside it.
            if (cpval.Re >= 1d) pointColor = System.Drawing.Color.Red;
            plotChart.Series[seriesIndex].Points[AppSettings.SelectedRootIndex].XValue = newpoint.Re;
            plotChart.Series[seriesIndex].Points[AppSettings.SelectedRootIndex].YValues[0] = newpoint.Im;
            // For zeros only the border colour is set, always green. pointColor is used only for
            // poles.
            if (seriesIndex == 0) plotChart.Series[0].Points[AppSettings.SelectedRootIndex].BorderColor = System.Drawing.Color.Green;//inner always green
            else plotChart.Series[seriesIndex].Points[AppSettings.SelectedRootIndex].Color = pointColor;//colour
            if (AppSettings.SelectedIsPole)
            {
                // The entry value and the Data vector are written together so that they stay in
                // step with the chart point.
                AppSettings.PoleEntries[AppSettings.SelectedRootIndex].Value = newpoint;
                // Poly entries index the poly vector directly; other entries are offset by
                // DesignPoleCount in sync mode or DesignZeroCount otherwise, so the points before them
                // belong to the poly part.
                if (AppSettings.PoleEntries[AppSettings.SelectedRootIndex].IsEnabled)
                    Data.DenominatorPoly.CValues[AppSettings.SelectedRootIndex] = newpoint;
                else Data.Denominator.CValues[AppSettings.SelectedRootIndex - AppSettings.DesignPoleCount] = newpoint;
            }
            else
            {
                AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].Value = newpoint;
                // Mirrors the pole branch, using NumeratorPoly/Numerator and the DesignZeroCount
                // offset.
                if (AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].IsEnabled)
                    Data.NumeratorPoly.CValues[AppSettings.SelectedRootIndex] = newpoint;
                else Data.Numerator.CValues[AppSettings.SelectedRootIndex - AppSettings.DesignZeroCount] = newpoint;
            }
            // The conjugate point gets the mirrored value and the same colour rule as the dragged
            // point.
            if (conjugateIndex > -1)
            {
                plotChart.Series[seriesIndex].Points[conjugateIndex].XValue = cpoint.Re;
                plotChart.Series[seriesIndex].Points[conjugateIndex].YValues[0] = cpoint.Im;
                if (seriesIndex == 0)
                    plotChart.Series[seriesIndex].Points[conjugateIndex].BorderColor = System.Drawing.Color.Green;//inner always green
                else plotChart.Series[seriesIndex].Points[conjugateIndex].Color = pointColor;
                if (AppSettings.SelectedIsPole)
                {
                    AppSettings.PoleEntries[conjugateIndex].Value = cpoint;
                    // The conjugate's target vector follows the dragged entry's IsEnabled flag,
                    // which assumes both points of a pair are the same kind.
                    if (AppSettings.PoleEntries[AppSettings.SelectedRootIndex].IsEnabled)
                        Data.DenominatorPoly.CValues[conjugateIndex] = cpoint;
                    else Data.Denominator.CValues[conjugateIndex - AppSettings.DesignPoleCount] = cpoint;
                }
                else
                {
                    // The ZeroEntries value and the numerator vectors are updated for the
                    // conjugate in the same way as in the pole branch.
                    AppSettings.ZeroEntries[conjugateIndex].Value = cpoint;
                    if (AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].IsEnabled)
                        Data.NumeratorPoly.CValues[conjugateIndex] = cpoint;
                    else Data.Numerator.CValues[conjugateIndex - AppSettings.DesignZeroCount] = cpoint;
                }
            }
        }//eof

        //wheel, handles rescale on mouse wheel event
        private void OnChartMouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)//wheel rescale
        {
            // cf is the target number of grid divisions per axis, and also the starting divisor
            // for the interval search below.
            double cf = 6d;
            double minx = 0;
            double miny = 0;
            // If the pixel-to-value conversion throws, the wheel event is dropped with the axes
            // unchanged.
            try
            {
                minx = plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.PixelPositionToValue(e.X);//mouse position X as axis value
                miny = plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.PixelPositionToValue(e.Y);//mouse position Y as axis value
            }
            catch { return; }
            // Bounds are rounded to two decimals. 0.8333 is roughly 1/1.2, so zoom-out roughly
            // undoes one zoom-in step.
            int numoseplaces = 2;
            double numotherone = 0.8333;

            // Zoom in: each bound's distance from the cursor is divided by 1.2. For example, with
            // the cursor at x 0, a max of 1.2 becomes 1.0 and a min of -0.6 becomes -0.5.
            if (e.Delta > 0)
            {
                plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum
                    = VectorConversion.RoundTo(minx + (plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum - minx) / 1.2, numoseplaces);
                plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum = VectorConversion.RoundTo(minx - (minx - plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum) / 1.2, numoseplaces);
                plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum = VectorConversion.RoundTo(miny + (plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum - miny) / 1.2, numoseplaces);
                plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum = VectorConversion.RoundTo(miny - (miny - plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum) / 1.2, numoseplaces);
            }
            else
            {
                // Zoom out: the distance is divided by 0.8333, so a max of 1.0 with the cursor at
                // 0 gives 1.20005, rounded to 1.2. The bound changes only if the candidate's
                // magnitude is within MarkerSize.
                double candhormax = VectorConversion.RoundTo(minx + (plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum - minx) / numotherone, numoseplaces);
                if (System.Math.Abs(candhormax) <= AppSettings.MarkerSize)
                {
                    // When rounding leaves the bound unchanged, which happens with a span that is
                    // small compared with two decimals, dividing by 0.5 doubles the distance so
                    // that the wheel still widens the view. This doubled value skips the
                    // MarkerSize test.
                    if (candhormax != plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum)
                        plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum = candhormax;
                    else
                    {
                        candhormax = VectorConversion.RoundTo(minx + (plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum - minx) / 0.5, numoseplaces);
                        plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum = candhormax;
                    }
                }

                // The minimum is tested on one side only: the candidate must not fall below
                // -MarkerSize.
                double candhormin = VectorConversion.RoundTo(minx - (minx - plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum) / numotherone, numoseplaces);
                if (candhormin >= -AppSettings.MarkerSize)
                {
                    if (candhormin != plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum)
                        plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum = candhormin;
                    else
                    {
                        candhormin = VectorConversion.RoundTo(minx + (plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum - minx) / 0.5, numoseplaces);
                        plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum = candhormin;
                    }
                }

                // The Y maximum is compared without Abs, unlike the X maximum.
                double candvermax = VectorConversion.RoundTo(miny + (plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum - miny) / numotherone, numoseplaces);
                if (candvermax <= AppSettings.MarkerSize)
                {
                    if (candvermax != plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum)
                        plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum = candvermax;
                    else
                    {
                        candvermax = VectorConversion.RoundTo(miny + (plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum - miny) / 0.5, numoseplaces);
                        plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum = candvermax;
                    }
                }

                double candvermin = VectorConversion.RoundTo(miny - (miny - plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum) / numotherone, numoseplaces);
                if (candvermin >= -AppSettings.MarkerSize)
                {
                    if (candvermin != plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum)
                        plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum = candvermin;
                    else
                    {
                        candvermin = VectorConversion.RoundTo(miny + (plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum - miny) / 0.5, numoseplaces);
                        plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum = candvermin;
                    }
                }
            }

            // First guess at the grid step is span/6, rounded to two decimals.
            double numsofxplaces = VectorConversion.RoundTo(
                (plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum - plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum) / cf,
                numoseplaces);
            double numofyplaces = VectorConversion.RoundTo(
                (plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum - plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum) / cf,
                numoseplaces);

            // candix counts the steps that the rounded interval gives. Rounding can push it above
            // six: a span of 0.2 gives 0.0333, rounded to 0.03, which is about 6.67 steps.
            double candix =
                (plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum - plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum) / numsofxplaces;
            double candiy =
                (plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum - plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum) / numofyplaces;
            double dx1 = cf;
            double dx2 = cf;
            // Lowers the divisor by 0.1 per pass and recomputes the rounded interval from the
            // current span, until the interval yields at most six steps.
            while (candix > cf)
            {
                dx1 -= 0.1;
                numsofxplaces = VectorConversion.RoundTo(
                (plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum - plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum) / dx1,
                numoseplaces);
                candix =
                (plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum - plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum) / numsofxplaces;
            }
            // The same search is done for the Y axis with its own divisor, so X and Y can end up
            // with different intervals.
            while (candiy > cf)
            {
                dx2 -= 0.1;
                numofyplaces = VectorConversion.RoundTo(
                (plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum - plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum) / dx2,
                numoseplaces);
                candiy =
                (plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum - plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum) / numofyplaces;
            }
            // The X and Y intervals are applied only when the X interval is nonzero. The Y
            // interval has no separate check.
            if (numsofxplaces != 0)
            {
                plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.MajorGrid.Interval =
                     numsofxplaces;//adjust mesh
                plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Interval = numsofxplaces;
                plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.MajorGrid.Interval = numofyplaces;
                plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval = numofyplaces;
            }
        }//eof
    }//eoc
}//ens
