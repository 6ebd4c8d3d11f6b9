/*
 * Turns left-button chart clicks into either a pan of the unlocked axes or a drag of a selected
 * point in series 2, and copies computed curves back into the chart. HandleChartMouse converts the
 * click into X, Y and Y2 axis values and stores them in AppSettings, which the pan and drag code
 * both read. It then shifts and clamps the axis windows and passes the new X window to Data before
 * redrawing. When a point is selected it edits series 2, copies every point of that series into
 * AppSettings.BandTable and runs a fixed chain of recalculation calls. UpdateChartSeries goes the
 * other way, copying Data's arrays into series 0 and 1 in display units.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace App.Charting {
    public partial class MainForm3 : Form {
        /// <summary>
        /// Handles a chart click. The left button pans the unlocked axes or, if a point is
        /// selected, drags it and recalculates every response. Any other button only updates point
        /// tracking.
        /// </summary>
        private void HandleChartMouse(object sender, MouseEventArgs e2) {
            // d, e and f hold the click in X, Y and Y2 axis units; a, b and c hold the pan deltas;
            // h is the selected index; i, j and k are the selected point and its two neighbours.
            double a, b, c, d, e, f, g;
            int h;
            DataPoint i, j, k;

            if (AppSettings.IsTriggered) chart.Focus();
            a = 0;
            
            // Get the mouse clicked position inside the data bounds
            if (e2.Button == MouseButtons.Left) {
                // Any exception from the area lookup or the pixel conversion ends the handler
                // before any setting or axis changes.
                try {
                    d = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.PixelPositionToValue(e2.X);
                    e = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.PixelPositionToValue(e2.Y);
                    f = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.PixelPositionToValue(e2.Y);
                    
                    // Only X and Y are range-checked, so the Y2 value is stored even when it lies
                    // outside AxisY2's window. A click outside the X or Y window returns with
                    // nothing changed.
                    if (d >= chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum && d <= chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum && e >= chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum && e <= chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum) {
                        AppSettings.MouseX = d;
                        AppSettings.MouseY = e;
                        AppSettings.MouseY2 = f;
                        // The pan deltas are stored reference minus click position, rounded to
                        // whole units for X and Y2 and to 0.1 for Y. For example, a DragStartX of
                        // 1000 and a click at 950 give a = 50, so the X window shifts up by 50.
                        a = VectorConversion.RoundTo((AppSettings.DragStartX - AppSettings.MouseX), 0);
                        b = VectorConversion.RoundTo((AppSettings.DragStartY - AppSettings.MouseY), 1);
                        c = VectorConversion.RoundTo((AppSettings.DragStartY2 - AppSettings.MouseY2), 0);
                    }
                    else return;
                }
                catch {
                    return;
                }

                // Panning is skipped while ShowLabels is set. ShowLabels is switched on when a
                // point is selected and cleared at the end only when ShowMarkers is off.
                if (!AppSettings.ShowLabels) {
                    g = AppSettings.InputScale / AppSettings.Multiplier;
                    if (!AppSettings.ShowMarkers || AppSettings.SelectedId == -1) {
                        if (!LockToggleOne.Checked && autoRadio.Checked) {
                            // X moves from the drag-start window, not the current one. For
                            // example, DragStartAxisMin 100 and a = 50 give a new minimum of 150.
                            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum = AppSettings.DragStartAxisMin + a;
                            // If the shifted minimum falls below -InputOffset, it is pinned there
                            // and the maximum keeps its old value. Otherwise the maximum shifts by
                            // the same a and is capped at +InputOffset.
                            if (chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum < -AppSettings.InputOffset) chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum = -AppSettings.InputOffset;
                            else {
                                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum = AppSettings.DragStartAxisMax + a;
                                if (chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum >= AppSettings.InputOffset) chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum = AppSettings.InputOffset;
                            }
                        }

                        if (!LockToggleThree.Checked) {
                            // Unlike X, Y is shifted from its current bounds, and the result is
                            // rounded to 0.1. IntervalOffset is set to the same delta so the
                            // gridlines move with the window.
                            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum = VectorConversion.RoundTo(b + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum, 1);
                            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum = VectorConversion.RoundTo(b + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum, 1);
                            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.IntervalOffset = VectorConversion.RoundTo(b, 1);

                            // Y bounds
                            if (chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum < AppSettings.MinRange) {
                                // Pinning keeps a span of exactly ten intervals. For example,
                                // MinRange -100 and Interval 10 give a window from -100 to 0, with
                                // the offset reset so the gridlines start at the edge.
                                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum = AppSettings.MinRange;
                                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval * 10 + AppSettings.MinRange;
                                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.IntervalOffset = 0;
                            }
                            else {
                                // The top clamp mirrors the bottom one: Maximum becomes MaxLevelDb
                                // and Minimum is placed ten intervals below it.
                                if (chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum > AppSettings.MaxLevelDb) {
                                    chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Maximum = AppSettings.MaxLevelDb;
                                    chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Minimum = AppSettings.MaxLevelDb - chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Interval * 10;
                                    chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.IntervalOffset = 0;
                                }
                            }
                        }

                        if (!LockToggleTwo.Checked) {
                            // Y2 pans from its current bounds by c and keeps the same ten-interval
                            // clamping, against ScaleMinimum and ScaleMaximum.
                            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Minimum += VectorConversion.RoundTo(c, 1);
                            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Maximum += VectorConversion.RoundTo(c, 1);
                            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.IntervalOffset = VectorConversion.RoundTo(c, 1);

                            // Y2 bounds
                            if (chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Minimum < AppSettings.ScaleMinimum) {
                                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Minimum = AppSettings.ScaleMinimum;
                                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Maximum = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Interval * 10 + AppSettings.ScaleMinimum;
                                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.IntervalOffset = 0;
                            }
                            else {
                                if (chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Maximum > AppSettings.ScaleMaximum) {
                                    chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Maximum = AppSettings.ScaleMaximum;
                                    chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Minimum = AppSettings.ScaleMaximum - chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Interval * 10;
                                    chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.IntervalOffset = 0;
                                }
                            }
                        }

                        // Frequency domain
                        try {
                            if (!LockToggleOne.Checked && autoRadio.Checked) {
                                // Data receives the window scaled by Multiplier, which is the
                                // inverse of the division used for display in UpdateChartSeries.
                                // The third argument depends on unitComboBox's selection, so a
                                // selection index outside ScaleSteps throws and ends in the catch
                                // below.
                                Data.SetFrequencyRange(chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum * AppSettings.Multiplier, chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum * AppSettings.Multiplier, Data.SampleRate * AppSettings.ScaleSteps[unitComboBox.SelectedIndex]);
                                // The phase limits stay in display units, and BuildSampleGrid runs
                                // only after the range and both limits are set.
                                Data.PhaseLow = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum;
                                Data.PhaseHigh = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum;
                                chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.IntervalOffset = 0;
                                Data.BuildSampleGrid();
                            }
                            // Runs whether or not X was allowed to move, so Y-only pans are
                            // redrawn too.
                            UpdateCurveView();
                        }
                        catch {
                            ShowStatus(EncodedStringTable.ReadPrefixedString(31093), 2);
                        }
                    }
                }

                // Select data point
                if (AppSettings.SelectedId > -1) {
                    // After this, the SizeAll test below also passes whenever a point is selected,
                    // so the same click that selects a point goes straight into the edit path.
                    AppSettings.ShowLabels = true;
                    Cursor = Cursors.SizeAll;
                }
                
                // Select data point and update data point value
                if (Cursor == Cursors.SizeAll && AppSettings.SelectedId > -1) {
                    h = AppSettings.SelectedId;
                    // Only interior points can be dragged. Index 0 and BandEdgeCount-1 are anchors,
                    // and this check also keeps the neighbour reads at SelectedId±1 inside the
                    // series.
                    if (h > 0 && h < AppSettings.BandEdgeCount - 1) {
                        // Series 2 holds the editable points; i and k are the neighbours that
                        // bound how far j may move.
                        i = chart.Series[2].Points[AppSettings.SelectedId - 1];
                        j = chart.Series[2].Points[AppSettings.SelectedId];
                        k = chart.Series[2].Points[AppSettings.SelectedId + 1];

                        // This is an even-index test. For odd h, h/2 ends in .5, and Math.Round's
                        // round-to-even never doubles back to h. For example, h = 3 gives 1.5,
                        // which rounds to 2 and doubles to 4. Both branches place X the same way
                        // and differ only in the flag passed to AdjustFilterPoint.
                        if (h == 2 * Math.Round(Convert.ToDouble(h) / 2)) {
                            // The dragged X must stay more than MinEdgeGap away from both
                            // neighbours. Otherwise it snaps to MinEdgeGap+1 from the nearer
                            // side. For example, with neighbours at 100 and 200, a step of 5 and a
                            // click at 103, the point lands at 106.
                            if (AppSettings.MouseX > i.XValue + AppSettings.MinEdgeGap && AppSettings.MouseX < k.XValue - AppSettings.MinEdgeGap) j.XValue = AppSettings.MouseX;
                            else {
                                if (AppSettings.MouseX < i.XValue + AppSettings.MinEdgeGap) j.XValue = i.XValue + AppSettings.MinEdgeGap + 1;
                                else j.XValue = k.XValue - AppSettings.MinEdgeGap - 1;
                            }
                            // AdjustFilterPoint receives the point by reference together with its
                            // index and parity, after X has already been constrained.
                            AdjustFilterPoint(ref j, h, true);
                        }
                        else {
                            if (AppSettings.MouseX > i.XValue + AppSettings.MinEdgeGap && AppSettings.MouseX < k.XValue - AppSettings.MinEdgeGap) j.XValue = AppSettings.MouseX;
                            else {
                                if (AppSettings.MouseX < i.XValue + AppSettings.MinEdgeGap) j.XValue = i.XValue + AppSettings.MinEdgeGap + 1;
                                else j.XValue = k.XValue - AppSettings.MinEdgeGap - 1;
                            }
                            AdjustFilterPoint(ref j, h, false);
                        }
                        
                        // Update array
                        for (int l = 0; l < AppSettings.BandEdgeCount; l++) {
                            AppSettings.BandTable[l, 0] = chart.Series[2].Points[l].XValue * AppSettings.Multiplier;
                            AppSettings.BandTable[l, 1] = chart.Series[2].Points[l].YValues[0];
                        }

                        // Check slope loss at lower and upper band edge
                        UpdatePlotPoints();
                    }

                    // Calculate the impulse response and update the plot
                    try {
                        // Reset variable(s)
                        ResetState2();
                        // The recalculation also runs when an end point is selected, even though
                        // no point moved. The counters and flag are cleared first so the chain
                        // below starts from the same state every time.
                        AppSettings.AddedPoleCount = 0;
                        AppSettings.AddedZeroCount = 0;
                        AppSettings.KeepExtraPolynomials = false;

                        // Magnitude response
                        ApplyControlsToSettings();

                        // Refers to Tab #2 (Transient Response)
                        RecomputeCurves();

                        // Phase response
                        Data.DesignFilter();

                        // Step response
                        if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500)) ToggleSampleCount(true);
                        else ToggleSampleCount(false);

                        // Smooth the impulse in time domain plot
                        AppSettings.IsSelecting = false;
                        // IsSelecting is cleared just before this redraw.
                        RedrawSeries(false);

                        // Update pole-zero table
                        if (FixedPointMath.QuantizationSettings.Mode == 2) UpdateChartSeries2();

                        // Auto coefficients
                        ValidateSetup();

                        // Length slider
                        ComputeIntervals();
                        // The remaining calls run in a fixed order. Polynomial items are refilled
                        // only when Title matches one of the two compared strings; any other title
                        // leaves them unchanged.
                        ApplyMarkerStyle(false);

                        // Update polynomial coefficients
                        if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500)) FillPointIndexItems();
                        else if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636)) FillDefaultItems();

                        // Update plot scaling
                        UpdateStatusText();

                        // Ladder plot
                        ClearFlags(false);

                        // Re-draw data points
                        ValidateParameters(0);
                    }
                    catch {
                        // A failure anywhere in the recalculation stops the remaining steps. The
                        // edited points stay in BandTable, and only a status message is shown.
                        ShowStatus(EncodedStringTable.ReadPrefixedString(31130), 2);
                    }
                }
            }
            else {
                // Non-left buttons never pan or edit; they only move the tracking points to the
                // cursor and re-enable the series.
                UpdateTrackingPoints(e2.X, e2.Y);
                SetSeriesEnabled(true);
            }

            // Clearing ShowLabels here lets the next left click pan again when markers are hidden.
            if (!AppSettings.ShowMarkers) AppSettings.ShowLabels = false;
        }

        /// <summary>
        /// Copies SampleCount samples from Data into series 0 and 1, which must each hold at least
        /// that many points. Series 0 always shows LogMagnitude.
        /// </summary>
        private void UpdateChartSeries() {
            for (int a = 0; a < AppSettings.SampleCount; a++) {
                // X is divided by Multiplier for display, the inverse of the scaling applied when
                // writing BandTable.
                chart.Series[0].Points[a].XValue = Data.FreqAxis.Values[a] / AppSettings.Multiplier;
                chart.Series[1].Points[a].XValue = Data.FreqAxis.Values[a] / AppSettings.Multiplier;
                chart.Series[0].Points[a].YValues[0] = Data.LogMagnitude.Values[a];
                // LineWidth picks the source array for series 1. Any value other than 1, 2 or 3
                // leaves series 1's Y values as they were, while X is still updated.
                if (AppSettings.LineWidth == 1) chart.Series[1].Points[a].YValues[0] = Data.GroupDelay.Values[a];
                if (AppSettings.LineWidth == 2) chart.Series[1].Points[a].YValues[0] = Data.DeltaSpan.Values[a];
                if (AppSettings.LineWidth == 3) chart.Series[1].Points[a].YValues[0] = Data.SumRe.Values[a];
            }

            // Update x axis title
            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Title = EncodedStringTable.ReadPrefixedString(13154) + AppSettings.FilterNames[AppSettings.Divisor] + EncodedStringTable.ReadPrefixedString(2910);
            // Writing XValue and YValues directly does not redraw on its own; Refresh forces the
            // chart to repaint with the new values and axis title.
            chart.Refresh();
        }
    }
}
