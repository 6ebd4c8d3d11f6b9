using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Dew.Math;
using Dew.Signal;
using Dew.Signal.Audio;

namespace App.Charting
{
    public partial class MainForm3 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Rebuilds the zero series (Series[0]) and pole series (Series[1]) of plotChart, together
        /// with AppSettings.ZeroEntries and PoleEntries, from the current filter design. Which
        /// branch runs depends on FilterSettings.Title matching one of two table strings.
        /// User-added zeros and poles are then appended after the design ones, and the labels,
        /// status and chart are refreshed. Passing true for skipSeriesUpdate skips the initial
        /// UpdateChartSeries call.
        /// </summary>
        private void RedrawSeries(bool skipSeriesUpdate)
        {
            int idx, section, zeroCount, poleCount;
            Dew.Math.Vector roots, numCoeffs, denCoeffs;
            int srcIdx;
            Dew.Math.Vector extraZeros, extraPoles;

            // One flag variable is reused for every branch test below, so each test overwrites it.
            bool flag = skipSeriesUpdate;

            if (!flag)
                UpdateChartSeries();

            // The two Title checks are independent ifs rather than else-if, so each is evaluated
            // on its own against a different table string.
            flag = FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500);

            if (flag)
            {
                // When checked, the roots are computed section by section from SosMatrix.
                // Otherwise the existing NumeratorPoly and DenominatorPoly are reshaped and
                // plotted as they stand.
                flag = checkBoxComplex.Checked;
                if (flag)
                {
                    zeroCount = 0;
                    poleCount = 0;
                    roots = new Dew.Math.Vector();
                    numCoeffs = new Dew.Math.Vector();
                    denCoeffs = new Dew.Math.Vector();

                    // Both polynomials are replaced with complex vectors sized at four slots per
                    // section, and each section's roots are written at consecutive indices into
                    // them.
                    Data.NumeratorPoly = new Dew.Math.Vector(FilterDesigner.SectionTotal * 4);
                    Data.NumeratorPoly.Complex = true;
                    Data.DenominatorPoly = new Dew.Math.Vector(FilterDesigner.SectionTotal * 4);
                    Data.DenominatorPoly.Complex = true;

                    // Each SosMatrix row holds one section: columns 0 to 2 are taken as numerator
                    // coefficients and columns 3 to 5 as denominator coefficients. zeroCount and
                    // poleCount run across all sections, so section 1's roots continue where
                    // section 0's stopped.
                    for (section = 0; section < FilterDesigner.SectionTotal; section++)
                    {
                        numCoeffs.GetRow(FilterDesigner.SosMatrix, section, 0, 3);
                        roots = Data.ComputeQuarticRoots(numCoeffs);

                        for (idx = 0; idx < roots.Length; idx++)
                        {
                            plotChart.Series[0].Points[zeroCount].SetValueXY(roots.CValues[idx].Re, roots.CValues[idx].Im);

                            // The section number is stored as section + 1, so design roots are
                            // numbered from 1. Placeholder slots use -1, and appended user roots
                            // use 0 with a final argument of false.
                            AppSettings.ZeroEntries[zeroCount] = new AppSettings.ComplexEntry(roots.CValues[idx], false, false, section + 1, true);

                            Data.NumeratorPoly.CValues[zeroCount] = roots.CValues[idx];

                            zeroCount++;
                        }

                        denCoeffs.GetRow(FilterDesigner.SosMatrix, section, 3, 3);
                        roots = Data.ComputeQuarticRoots(denCoeffs);

                        for (idx = 0; idx < roots.Length; idx++)
                        {
                            plotChart.Series[1].Points[poleCount].SetValueXY(roots.CValues[idx].Re, roots.CValues[idx].Im);

                            AppSettings.PoleEntries[poleCount] = new AppSettings.ComplexEntry(roots.CValues[idx], true, true, section + 1, true);

                            Data.DenominatorPoly.CValues[poleCount] = roots.CValues[idx];

                            poleCount++;
                        }
                    }

                    // These counts mark where the design roots end. The appended zeros and poles
                    // further down are placed starting at them.
                    AppSettings.DesignZeroCount = zeroCount;
                    AppSettings.DesignPoleCount = poleCount;

                    // Every slot from the design count up to BufferSize is overwritten with a
                    // point at (-100, -100) and a Data.OneC entry tagged -1. This stops values
                    // from an earlier, larger design from remaining in the series.
                    for (idx = AppSettings.DesignZeroCount; idx < AppSettings.BufferSize; idx++)
                    {
                        plotChart.Series[0].Points[idx].SetValueXY(-100, -100);

                        AppSettings.ZeroEntries[idx] = new AppSettings.ComplexEntry(Data.OneC, false, false, -1, true);
                    }

                    for (idx = AppSettings.DesignPoleCount; idx < AppSettings.BufferSize; idx++)
                    {
                        plotChart.Series[1].Points[idx].SetValueXY(-100, -100);

                        AppSettings.PoleEntries[idx] = new AppSettings.ComplexEntry(Data.OneC, true, true, -1, true);
                    }
                }
                else
                {
                    // Both polynomials are replaced in place through ref, and their new lengths
                    // become the design counts below.
                    Data.ConcatPhasorColumns(ref Data.DenominatorPoly);
                    Data.ConcatPhasorColumns(ref Data.NumeratorPoly);
                    AppSettings.DesignZeroCount = Data.NumeratorPoly.Length;

                    // If there are more roots than BufferSize, nothing is plotted and the entries
                    // are left unchanged. DesignZeroCount still holds the oversized length, and the
                    // appended points further down start from it.
                    if (AppSettings.DesignZeroCount <= AppSettings.BufferSize)
                    {
                        for (idx = 0; idx < AppSettings.DesignZeroCount; idx++)
                        {
                            plotChart.Series[0].Points[idx].SetValueXY(Data.NumeratorPoly.CValues[idx].Re, Data.NumeratorPoly.CValues[idx].Im);

                            AppSettings.ZeroEntries[idx] = new AppSettings.ComplexEntry(Data.NumeratorPoly.CValues[idx], false, false, 1, true);
                        }

                        for (idx = AppSettings.DesignZeroCount; idx < AppSettings.BufferSize; idx++)
                        {
                            plotChart.Series[0].Points[idx].SetValueXY(-100, -100);

                            AppSettings.ZeroEntries[idx] = new AppSettings.ComplexEntry(Data.OneC, false, false, -1, true);
                        }

                        // DesignPoleCount is set only inside this branch. When the numerator is too
                        // long, it keeps its value from an earlier call.
                        AppSettings.DesignPoleCount = Data.DenominatorPoly.Length;

                        for (idx = 0; idx < AppSettings.DesignPoleCount; idx++)
                        {
                            plotChart.Series[1].Points[idx].SetValueXY(Data.DenominatorPoly.CValues[idx].Re, Data.DenominatorPoly.CValues[idx].Im);

                            AppSettings.PoleEntries[idx] = new AppSettings.ComplexEntry(Data.DenominatorPoly.CValues[idx], true, true, 1, true);
                        }

                        for (idx = AppSettings.DesignPoleCount; idx < AppSettings.BufferSize; idx++)
                        {
                            plotChart.Series[1].Points[idx].SetValueXY(-100, -100);
                            AppSettings.PoleEntries[idx] = new AppSettings.ComplexEntry(Data.OneC, true, true, -1, true);
                        }
                    }
                }

                // The stability check runs after the design roots have been written, for either
                // checkbox state.
                Data.CheckStability();
            }

            flag = FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636);

            if (flag)
            {
                // In this mode only the zeros are plotted. Every pole slot is filled with a
                // placeholder, but DesignPoleCount is not reset here.
                AppSettings.DesignZeroCount = Data.NumeratorPoly.Length;
                // The test is inverted so that plotting happens only when the zeros fit within
                // BufferSize.
                flag = AppSettings.DesignZeroCount > AppSettings.BufferSize;

                if (!flag)
                {
                    for (idx = 0; idx < AppSettings.DesignZeroCount; idx++)
                    {
                        plotChart.Series[0].Points[idx].SetValueXY(Data.NumeratorPoly.CValues[idx].Re, Data.NumeratorPoly.CValues[idx].Im);

                        AppSettings.ZeroEntries[idx] = new AppSettings.ComplexEntry(Data.NumeratorPoly.CValues[idx], false, false, 1, true);
                    }

                    for (idx = AppSettings.DesignZeroCount; idx < AppSettings.BufferSize; idx++)
                    {
                        plotChart.Series[0].Points[idx].SetValueXY(-100, -100);

                        AppSettings.ZeroEntries[idx] = new AppSettings.ComplexEntry(Data.OneC, false, false, -1, true);
                    }

                    // Unlike the branch above, this loop covers the whole buffer for poles rather
                    // than starting from a count.
                    for (idx = 0; idx < AppSettings.BufferSize; idx++)
                    {
                        plotChart.Series[1].Points[idx].SetValueXY(-100, -100);

                        AppSettings.PoleEntries[idx] = new AppSettings.ComplexEntry(Data.OneC, true, true, -1, true);
                    }
                }
            }

            // srcIdx walks the source vector from 0 while idx walks the chart points from the
            // design count.
            srcIdx = 0;
            flag = AppSettings.AddedZeroCount > 0;

            if (flag)
            {
                // The extra zeros are appended after the regular ones, starting at index
                // DesignZeroCount. DesignZeroCount + AddedZeroCount must not exceed the number of points,
                // because these indices are not checked against BufferSize.
                extraZeros = new Dew.Math.Vector(AppSettings.AddedZeroCount * 2);
                extraZeros.Complex = true;
                // The first AddedZeroCount values go through ConcatResidueColumns in a scratch vector
                // twice their size, and the result is copied back into Data.Numerator before
                // plotting.
                extraZeros.Copy(Data.Numerator, 0, 0, AppSettings.AddedZeroCount);
                Data.ConcatResidueColumns(ref extraZeros);
                Data.Numerator.Copy(extraZeros, 0, 0, AppSettings.AddedZeroCount);

                // For example, with DesignZeroCount 4 and AddedZeroCount 2, points 4 and 5 take
                // Numerator values 0 and 1, and their entries are tagged with section 0.
                for (idx = AppSettings.DesignZeroCount; idx < (AppSettings.DesignZeroCount + AppSettings.AddedZeroCount); idx++)
                {
                    plotChart.Series[0].Points[idx].SetValueXY(Data.Numerator.CValues[srcIdx].Re, Data.Numerator.CValues[srcIdx].Im);

                    AppSettings.ZeroEntries[idx] = new AppSettings.ComplexEntry(Data.Numerator.CValues[srcIdx], false, false, 0, false);

                    srcIdx++;
                }
            }

            flag = AppSettings.AddedPoleCount > 0;

            if (flag)
            {
                // The poles go through the same steps as the added zeros: a complex scratch vector
                // twice AddedPoleCount long, ConcatResidueColumns, and a copy back into
                // Data.Denominator.
                extraPoles = new Dew.Math.Vector(AppSettings.AddedPoleCount * 2);
                extraPoles.Complex = true;
                extraPoles.Copy(Data.Denominator, 0, 0, AppSettings.AddedPoleCount);
                Data.ConcatResidueColumns(ref extraPoles);
                Data.Denominator.Copy(extraPoles, 0, 0, AppSettings.AddedPoleCount);
                // This reset is needed because the added-zero loop may have left srcIdx past 0.
                srcIdx = 0;

                // Added poles start at DesignPoleCount. In the zero-only mode that value is left
                // over from an earlier call.
                for (idx = AppSettings.DesignPoleCount; idx < (AppSettings.DesignPoleCount + AppSettings.AddedPoleCount); idx++)
                {
                    plotChart.Series[1].Points[idx].SetValueXY(Data.Denominator.CValues[srcIdx].Re, Data.Denominator.CValues[srcIdx].Im);

                    AppSettings.PoleEntries[idx] = new AppSettings.ComplexEntry(Data.Denominator.CValues[srcIdx], true, true, 0, false);

                    srcIdx++;
                }

                // Stability is checked again here only when poles were appended, after
                // Data.Denominator holds the transformed values.
                Data.CheckStability();
            }

            // The labels, status text and repaint come last, so they reflect every point value set
            // above.
            UpdatePeakLabels();
            UpdateStatus(EncodedStringTable.ReadPrefixedString(30828));
            // Refresh forces the chart to repaint immediately with the updated point values.
            plotChart.Refresh();
        }
    }
}
