/*
 * Copies a filter's zeros and poles into two scatter series of a chart and into the designer's
 * complex vectors, then labels coincident roots and refreshes the results. UpdateChart picks its
 * source from FilterSettings.Title: for one title it takes the roots of second-order sections or
 * the stored design entries, and for another only the stored zeros. Added zeros and poles are then
 * appended after the design block, and unused chart points are parked off-plot. The two labelling
 * methods sort the rounded roots and tag each group of near-equal roots with its count. Two
 * splitter handlers share drag-start fields, set on the first Moving event of a drag, to resize
 * the square chart.
 */
using Dew.Math.Units;
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Dew.Signal.Audio;
using Dew.Signal.Units;
using Dew.Math;


namespace App.Charting
{
    public partial class MainForm3 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.SplitContainer outerSplitContainer;
       
       
        private System.Windows.Forms.SplitContainer innerSplitContainer;
        private System.Windows.Forms.DataVisualization.Charting.Chart plotChart;
       

        private System.Windows.Forms.CheckBox checkBoxComplex;
        /// <summary>
        /// Gates the splitter handlers: while false, OnSplitterMoved resizes the chart but leaves
        /// innerSplitContainer.SplitterDistance as it is.
        /// </summary>
        private bool isReady = false;
        /// <summary>
        /// Cursor Y and outer splitter distance captured at the start of a drag, compared against
        /// in OnSplitterMoved.
        /// </summary>
        private int dragStartY;
        private int dragStartDistance;
        private bool awaitingDragStart = true;
        private DialogResult lastDialogResult;
        private bool fileDragAccepted;
        private MethodInvoker updateInvoker;
        private int savedValueIndex;
        private int savedUnitIndex;
        private int lastFirstIndex;
        private int lastSecondIndex;
        /// <summary>
        /// A NumberFormatInfo built with its constructor is culture-invariant, so the multiplicity
        /// counts in point labels print the same under any UI culture.
        /// </summary>
        private NumberFormatInfo numberFormat=new NumberFormatInfo();
        public FilterDesigner Data;
        private void UpdateChart()
        {
            // Runs before any series point is moved, so the chart and designer vectors are rebuilt
            // from scratch on every call.
            ToggleSampleCount(false);
            int i, j;
            // First title: roots come either from the SOS matrix, when checkBoxComplex is ticked,
            // or from the stored design entries.
            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))
            {
                if (checkBoxComplex.Checked)
                {
                    // Running output indices for zeros (series 0) and poles (series 1); they are
                    // not reset per section, so the roots of section k are written right after
                    // those of section k-1.
                    int lBmin = 0, lBmax = 0;
                    Vector vecCorrt;
                    Vector vecNum = default(Vector);
                    Vector vecDen = default(Vector);
                    // Vectors are sized SectionTotal * 4 complex slots; with no sections they are
                    // left as they were and the loop below does nothing.
                    if (FilterDesigner.SectionTotal>0)
                    {
                       Data.NumeratorPoly= new Vector(FilterDesigner.SectionTotal * 4);
                        Data.NumeratorPoly.Complex=true;

                        Data.DenominatorPoly= new Vector(FilterDesigner.SectionTotal * 4);
                        Data.DenominatorPoly.Complex=true;
                        
                    }
                    for (i = 0; i < FilterDesigner.SectionTotal; i++)
                    {
                        vecNum.GetRow(FilterDesigner.SosMatrix, i, 0, 3);
                        vecCorrt = Data.ComputeQuarticRoots(vecNum);

                        for (j = 0; j < vecCorrt.Length; j++)
                        {
                            // Each root is plotted at (Re, Im) and stored at the same running
                            // index in the designer vector, keeping chart point n and CValues[n]
                            // in step.
                            plotChart.Series[0].Points[lBmin].SetValueXY(vecCorrt.CValues[j].Re, vecCorrt.CValues[j].Im);
                            Data.NumeratorPoly.CValues[lBmin] = vecCorrt.CValues[j];
                            lBmin++;
                        }
                        vecDen.GetRow(FilterDesigner.SosMatrix, i, 3, 3);
                        vecCorrt = Data.ComputeQuarticRoots(vecDen);
                        for (j = 0; j < vecCorrt.Length; j++)
                        {
                            plotChart.Series[1].Points[lBmax].SetValueXY(vecCorrt.CValues[j].Re, vecCorrt.CValues[j].Im);
                            Data.DenominatorPoly.CValues[lBmax] = vecCorrt.CValues[j];
                            lBmax++;
                        }
                    }
                }
                else
                {
                    // Stored entries path: the vectors are reallocated to the design counts, and
                    // values are copied only when the zero count fits inside BufferSize.
                    Data.NumeratorPoly = new Vector(AppSettings.DesignZeroCount * 2);
                    Data.NumeratorPoly.Complex = true;
                    Data.DenominatorPoly = new Vector(AppSettings.DesignPoleCount * 2);
                    Data.DenominatorPoly.Complex = true;
                    if (AppSettings.DesignZeroCount <= AppSettings.BufferSize)
                    {
                        for (i = 0; i < AppSettings.DesignZeroCount; i++)
                        {
                            Data.NumeratorPoly.CValues[i] = AppSettings.ZeroEntries[i].Value;
                            plotChart.Series[0].Points[i].SetValueXY(Data.NumeratorPoly.CValues[i].Re, Data.NumeratorPoly.CValues[i].Im);
                        }
                        for (i = 0; i < AppSettings.DesignPoleCount; i++)
                        {
                            Data.DenominatorPoly.CValues[i] = AppSettings.PoleEntries[i].Value;
                            plotChart.Series[1].Points[i].SetValueXY(Data.DenominatorPoly.CValues[i].Re, Data.DenominatorPoly.CValues[i].Im);
                        }
                    }
                }
                // Stability is checked once NumeratorPoly and DenominatorPoly hold the new roots.
                Data.CheckStability();
            }

            // Second title: only zeros are taken from the entries, and DenominatorPoly is reset to
            // a 2-slot complex vector.
            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636))
            {
                Data.NumeratorPoly = new Vector(AppSettings.DesignZeroCount* 2);
                Data.NumeratorPoly.Complex = true;
                Data.DenominatorPoly = new Vector(2);
                Data.DenominatorPoly.Complex = true;
                if (AppSettings.DesignZeroCount <= AppSettings.BufferSize)
                {
                    for (i = 0; i < AppSettings.DesignZeroCount; i++)
                    {
                        Data.NumeratorPoly.CValues[i] = AppSettings.ZeroEntries[i].Value;
                        plotChart.Series[0].Points[i].SetValueXY(Data.NumeratorPoly.CValues[i].Re, Data.NumeratorPoly.CValues[i].Im);
                    }
                }

            }
            int lIndxBmin = 0;
            if (AppSettings.AddedZeroCount > 0)
            {
                // lIndxBmin restarts at 0 for Numerator, but the chart index continues from
                // DesignZeroCount. These entries therefore sit after the first block in the series
                // while starting fresh in their own vector.
                Data.Numerator = new Vector(AppSettings.AddedZeroCount * 2);
                Data.Numerator.Complex = true;

                for (i = AppSettings.DesignZeroCount; i < AppSettings.DesignZeroCount + AppSettings.AddedZeroCount; i++)
                {
                    Data.Numerator.CValues[lIndxBmin] = AppSettings.ZeroEntries[i].Value;
                    plotChart.Series[0].Points[i].SetValueXY(Data.Numerator.CValues[lIndxBmin].Re, Data.Numerator.CValues[lIndxBmin].Im);
                    lIndxBmin++;
                }

            }
            // Added poles follow the same pattern as added zeros: chart index continues from
            // DesignPoleCount while Denominator restarts at 0, and stability is rechecked
            // afterwards.
            if (AppSettings.AddedPoleCount > 0)
            {
                Data.Denominator = new Vector(AppSettings.AddedPoleCount * 2);
                Data.Denominator.Complex = true;
                lIndxBmin = 0;
                for (i = AppSettings.DesignPoleCount; i < AppSettings.DesignPoleCount + AppSettings.AddedPoleCount; i++)
                {
                    Data.Denominator.CValues[lIndxBmin] = AppSettings.PoleEntries[i].Value;
                    plotChart.Series[1].Points[i].SetValueXY(Data.Denominator.CValues[lIndxBmin].Re, Data.Denominator.CValues[lIndxBmin].Im);
                    lIndxBmin++;
                }
                Data.CheckStability();
            }
            //erase the rest
            for (i = AppSettings.DesignZeroCount + AppSettings.AddedZeroCount; i < AppSettings.BufferSize; i++)
            {
                plotChart.Series[0].Points[i].SetValueXY(-100, -100);
                AppSettings.ZeroEntries[i] = new AppSettings.ComplexEntry(Data.OneC, false, false, -1, true);
            }
            // Same parking for poles, but their reset entries use true, true as the two flags
            // where zeros use false, false.
            for (i = AppSettings.DesignPoleCount + AppSettings.AddedPoleCount; i < AppSettings.BufferSize; i++)
            {
                plotChart.Series[1].Points[i].SetValueXY(-100, -100);
                AppSettings.PoleEntries[i] = new AppSettings.ComplexEntry(Data.OneC, true, true, -1, true);
            }
            // Labels are computed after all points are placed and the leftovers parked, since they
            // read PoleEntries and ZeroEntries directly.
            UpdatePeakLabels();
            UpdateStatus(EncodedStringTable.ReadPrefixedString(30828));
            plotChart.Refresh();

            // A second-title design with only design zeros, no added roots and no selection in
            // progress goes through ResetState instead of ComputeResults. HistoryLength is set to
            // 500 for that call and restored right after, so the stored setting survives.
            if (!AppSettings.IsSelecting && (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636) && AppSettings.DesignZeroCount > 0 && AppSettings.AddedZeroCount == 0 && AppSettings.AddedPoleCount == 0))
            {
                int tempIn;
                tempIn = AppSettings.HistoryLength;
                AppSettings.HistoryLength = 500;
                ResetState();
                AppSettings.HistoryLength = tempIn;
            }
            else
            {
                ComputeResults(false);
            }
            // MarkerSize is set after the results are recomputed, right before UpdateAxisScale2.
            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636))
                AppSettings.MarkerSize =3;
            else
                AppSettings.MarkerSize =1.5;

            UpdateAxisScale2();
        }
        /// <summary>
        /// Poles are labelled first and zeros second; each pass writes only to its own series.
        /// </summary>
        private void UpdatePeakLabels()
        {
            LabelSeriesOnePeaks();
            LabelSeriesTwoPeaks();
        }
        /// <summary>
        /// Labels each group of near-equal poles (series 1) with its size; a pole that matches no
        /// other gets a null label.
        /// </summary>
        private void LabelSeriesOnePeaks()
        {
            TVecInt indxT = new TVecInt();
            int i, ii;
            int cnt = AppSettings.DesignPoleCount + AppSettings.AddedPoleCount;
            if (cnt == 0)
                return;
            Vector vecSleft = new Vector(cnt);
            Vector vecSrt = new Vector(2 * cnt);
            vecSrt.Complex = true;
            for (ii = 0; ii < cnt; ii++)
            {
                // Each pole is passed through RoundComplex with 1000 before sorting, and
                // SortAscend records each value's original index in indxT.
                vecSrt.CValues[ii] = VectorConversion.RoundComplex(AppSettings.PoleEntries[ii].Value, 1000);
            }

            TVec names = vecSrt.SortAscend(0, cnt, indxT);
            // Because the first sorted value starts as temp, iteration 0 always counts it, so the
            // else branch never writes to index -1.
            TCplx temp = vecSrt.CValues[0];
            int lCount = 0;
            for (i = 0; i < cnt; i++)
            {
                // Tolerance is 0.01 here but 0.005 for zeros. On a break, the finished run's count
                // goes to the last sorted index of that run. Example: sorted a, a, b gives
                // vecSleft[1] = 2; the final run of b has count 1 and is not written.
                if (Math387.CAbs(vecSrt.CValues[i] - temp) < 0.01)
                    lCount++;
                else
                {
                    temp = vecSrt.CValues[i];
                    vecSleft.Values[i - 1] = (double)lCount;
                    lCount = 1;
                }
            }
            // After the loop i equals cnt, so a final run longer than one is stored at index cnt -
            // 1.
            if (lCount > 1)
                vecSleft.Values[i - 1] = (double)lCount;
            for (ii = 0; ii < cnt; ii++)
            {

                // indxT maps the sorted position back to the pole's chart point, so only one point
                // per group (the last in sorted order) shows the count; the others get null.
                if (vecSleft.Values[ii] > 1)
                    plotChart.Series[1].Points[indxT.IValues[ii]].Label = vecSleft.Values[ii].ToString(numberFormat) + EncodedStringTable.ReadPrefixedString(31169);
                else
                    plotChart.Series[1].Points[indxT.IValues[ii]].Label = null;
            }
        }
        /// <summary>
        /// Mirror of LabelSeriesOnePeaks for zeros on series 0, with a tighter 0.005 grouping
        /// tolerance and a different label suffix.
        /// </summary>
        private void LabelSeriesTwoPeaks()
        {
            TVecInt indxT = new TVecInt();
            int i, ii;
            int cnt = AppSettings.DesignZeroCount + AppSettings.AddedZeroCount;
            if (cnt == 0)
                return;
            Vector vecS = new Vector(cnt);
            Vector vecSrt = new Vector(2 * cnt);
            vecSrt.Complex = true;

            for (ii = 0; ii < cnt; ii++)
            {
                vecSrt.CValues[ii] = VectorConversion.RoundComplex(AppSettings.ZeroEntries[ii].Value, 1000);
            }

            TVec names = vecSrt.SortAscend(0, cnt, indxT);
            TCplx temp = vecSrt.CValues[0];
            int lCount = 0;
            for (i = 0; i < cnt; i++)
            {
                if (Math387.CAbs(vecSrt.CValues[i] - temp) < 0.005)
                    lCount++;
                else
                {
                    temp = vecSrt.CValues[i];
                    // The run count is stored at the last sorted index of the run, as for poles; a
                    // single isolated zero keeps its default value and gets no label.
                    vecS.Values[i - 1] = (double)lCount;
                    lCount = 1;
                }
            }
            if (lCount > 1)
                vecS.Values[i - 1] = (double)lCount;
            for (ii = 0; ii < cnt; ii++)
            {

                if (vecS.Values[ii] > 1)
                    plotChart.Series[0].Points[indxT.IValues[ii]].Label = vecS.Values[ii].ToString(numberFormat) + EncodedStringTable.ReadPrefixedString(31172);
                else
                    plotChart.Series[0].Points[indxT.IValues[ii]].Label = null;
            }

        }
        /// <summary>
        /// Captures the cursor and splitter start once per drag. awaitingDragStart is re-armed only by
        /// OnSplitterMoved, so later Moving events in the same drag keep the first values.
        /// </summary>
        private void OnSplitterMoving(object sender, System.Windows.Forms.SplitterCancelEventArgs e)
        {
            if (awaitingDragStart == true)
            {
                dragStartY = e.MouseCursorY;
                dragStartDistance = outerSplitContainer.SplitterDistance;
                awaitingDragStart = false;

            }
        }
        private void OnSplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            // Re-arms the capture so the next drag's first Moving event records a fresh start
            // position.
            awaitingDragStart = true;
            try
            {
                // The branch depends on whether the drag began above the inner splitter's current
                // distance; both branches undock the chart so it can be sized explicitly.
                if (dragStartY < innerSplitContainer.SplitterDistance)
                {
                    plotChart.Dock = System.Windows.Forms.DockStyle.None;
                    // New inner distance = current + (dragStartDistance - e.X). Example: 300 +
                    // (400 - 350) = 350; it is applied only when positive and isReady is set.
                    int lTemp = innerSplitContainer.SplitterDistance + Convert.ToInt32(dragStartDistance - e.X);
                    if (isReady && lTemp > 0)
                    {
                        innerSplitContainer.SplitterDistance = innerSplitContainer.SplitterDistance +
                        Convert.ToInt32(dragStartDistance - e.X);
                    }
                    // The chart is kept square, with its side set to the outer height minus the
                    // inner splitter distance. Example: 600 - 350 gives 250 by 250.
                    plotChart.Size = new System.Drawing.Size(outerSplitContainer.Size.Height - innerSplitContainer.SplitterDistance,
                        outerSplitContainer.Size.Height - innerSplitContainer.SplitterDistance);
                }
                else
                {
                    plotChart.Dock = System.Windows.Forms.DockStyle.None;

                    // lTemp = outer height minus (outer width - SplitX). Example: 600 - (900 -
                    // 700) = 400, which leaves a 200 by 200 chart below.
                    int lTemp = outerSplitContainer.Size.Height - Convert.ToInt32(outerSplitContainer.Size.Width - e.SplitX);
                    if (isReady && lTemp > 0)
                        innerSplitContainer.SplitterDistance = lTemp;
                    plotChart.Size = new System.Drawing.Size(outerSplitContainer.Size.Height - innerSplitContainer.SplitterDistance,
                        outerSplitContainer.Size.Height - innerSplitContainer.SplitterDistance);
                }
            }
            catch { }
        }
        private void OnOuterSplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            int lTemp = Convert.ToInt32(innerSplitContainer.Size.Height - e.SplitY);
        }

    }
}
