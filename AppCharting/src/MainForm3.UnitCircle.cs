/*
 * Handles the mouse and window events for a form with two charts. Wheel zooming on `chart` changes
 * the frequency and phase range in `Data` and then rebuilds its sample grid. `SetSeriesEnabled`
 * parks the single-point marker series 3 and 4 on `chart`, or moves them onto points of series 0
 * and 1. `BuildCircleSeries` fills `plotChart` so that most of its series hold
 * `AppSettings.BufferSize` points. `UpdatePolarPlot` and `ClearSeriesPoints` depend on that count.
 * Closing the form can prompt to save, then saves the configuration, closes the other open forms
 * and exits the application.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Dew.Math;
using Dew.Math.Units;
using Dew.Signal.Audio;

namespace App.Charting
{
    public partial class MainForm3 : Form
    {
        /// <summary>
        /// Turns the wheel position into X, Y and Y2 axis values, zooms the grid lines around that
        /// point, and then pushes the new X range into `Data` before redrawing.
        /// </summary>
        private void OnChartMouseWheel2(object sender, MouseEventArgs e)
        {
            double xCursor = 0, yCursor = 0, yCursor2 = 0;
            // If any pixel-to-value conversion throws, the wheel event is ignored and nothing is
            // zoomed.
            try
            {
                xCursor = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.PixelPositionToValue(e.X);
                yCursor = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.PixelPositionToValue(e.Y);
                yCursor2 = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.PixelPositionToValue(e.Y);
            }
            catch
            {
                return;
            }
            // A positive `Delta` passes true to `FindNearestGridLines`; zero or a negative delta
            // passes false.
            if (e.Delta > 0)
                FindNearestGridLines(xCursor, yCursor, yCursor2, true);
            else
                FindNearestGridLines(xCursor, yCursor, yCursor2, false);
            // The axis bounds are scaled by `Multiplier` before `Data` gets them; for example, an
            // axis of 2 to 8 with a `Multiplier` of 1000 gives 2000 to 8000. The third argument
            // scales the sample rate by the step of the unit chosen in `unitComboBox`. The phase
            // bounds keep the unscaled axis values.
            Data.SetFrequencyRange(chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum*AppSettings.Multiplier, chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum*AppSettings.Multiplier, Data.SampleRate * AppSettings.ScaleSteps[unitComboBox.SelectedIndex] );
            Data.PhaseLow = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum;
            Data.PhaseHigh = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum;
            // The range and phase bounds have to be set before the grid is rebuilt, and the view
            // is refreshed only after that.
            Data.BuildSampleGrid();
            UpdateCurveView();
        }


        /// <summary>
        /// Keeps each of marker series 3 and 4 at one point, parked at (`SamplingRate`, -205).
        /// `SetSeriesEnabled` reads and moves `Points[0]`, so it depends on that single point. Only
        /// series 3's count is checked, so the code assumes series 4 holds the same number of
        /// points.
        /// </summary>
        private void InitializeMarkers()
        {
            if (chart.Series[3].Points.Count != 0)
            {
                chart.Series[3].Points.RemoveAt(0);
                chart.Series[4].Points.RemoveAt(0);
            }
            for (int i = 3;i<5;i++)
            {
                chart.Series[i].Points.AddXY(AppSettings.SamplingRate, -205.0);
                chart.Series[i].Color = System.Drawing.Color.Firebrick;
                chart.Series[i].MarkerSize = 10;
                chart.Series[i].MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Circle;
            }
        }

        /// <summary>
        /// Shows markers only when `enable` is true and both `legendPanel` and `controlPanel` are
        /// hidden. In every other case, both markers return to the parked position and `IsVisible`
        /// is cleared. Any exception, such as an index beyond the available points, is swallowed.
        /// </summary>
        private void SetSeriesEnabled(bool enable)
        {
            try
            {
                if (enable && !legendPanel.Visible && !controlPanel.Visible)
                {
                    // Each marker's visibility mirrors its source series: marker 3 follows series
                    // 0 and marker 4 follows series 1.
                    if (chart.Series[0].Enabled)
                        chart.Series[3].Enabled = true;
                    else
                        chart.Series[3].Enabled = false;
                    if (chart.Series[1].Enabled)
                        chart.Series[4].Enabled = true;
                    else
                        chart.Series[4].Enabled = false;
                    // The markers are placed only on the call that moves them from hidden to
                    // visible. Calls after that leave their positions alone until they are hidden
                    // again. Marker 3 sits on series 0 at `PreviousIndex`, and marker 4 sits on
                    // series 1 at `ProcessedCount`.
                    if (!AppSettings.IsVisible)
                    {
                        chart.Series[3].Points[0].SetValueXY(chart.Series[0].Points[AppSettings.PreviousIndex].XValue, chart.Series[0].Points[AppSettings.PreviousIndex].YValues[0]);
                        chart.Series[4].Points[0].SetValueXY(chart.Series[1].Points[AppSettings.ProcessedCount].XValue, chart.Series[1].Points[AppSettings.ProcessedCount].YValues[0]);
                        chart.Refresh();

                    }
                    AppSettings.IsVisible = true;
                }
                else
                {
                    chart.Series[3].Points[0].SetValueXY(AppSettings.SamplingRate, -205);
                    chart.Series[4].Points[0].SetValueXY(AppSettings.SamplingRate, -205);
                    AppSettings.IsVisible = false;
                    chart.Refresh();
                }
            }
            catch
            {
            }
        }

        private void FitToScreen()
        {
            // For example, on a screen 1080 pixels high the limit is 1030. If height minus 50
            // falls below 10, the full screen height is used instead.
            AppSettings.MaximumIndex = Screen.FromControl(this).Bounds.Height - 50;
            if (AppSettings.MaximumIndex < 10)
                AppSettings.MaximumIndex = Screen.FromControl(this).Bounds.Height;
            AppSettings.PeakIndex = Screen.FromControl(this).Bounds.Width;
            // The excess is measured before any resize. For example, a form 1100 high against a
            // limit of 1030 gives 70, which the form loses and the inner splitter gains.
            int heightExcess = this.Size.Height - AppSettings.MaximumIndex;
            Location = new System.Drawing.Point(100, 1);
            if (this.Size.Height > AppSettings.MaximumIndex)
            {
                Size = new System.Drawing.Size(this.Size.Width, this.Size.Height - heightExcess);
                innerSplitContainer.SplitterDistance += heightExcess;
                // `plotChart` is made square, with each side equal to the space left below the
                // inner splitter.
                plotChart.Size = new System.Drawing.Size(outerSplitContainer.Size.Height - innerSplitContainer.SplitterDistance, outerSplitContainer.Size.Height - innerSplitContainer.SplitterDistance);
            }
        }

        /// <summary>
        /// Asks about saving only when `ShowGridLines` is set and `PrefixText` differs from the
        /// stored string. Yes saves the report, No continues, and Cancel stops the close before the
        /// configuration is saved.
        /// </summary>
        private void OnFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (AppSettings.ShowGridLines && AppSettings.PrefixText != EncodedStringTable.ReadPrefixedString(12840))
            {
                lastDialogResult = AskSaveChanges(EncodedStringTable.ReadPrefixedString(30741));
                if (lastDialogResult == System.Windows.Forms.DialogResult.Yes)
                    SaveReport(true);
                if (lastDialogResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }        
            }
            SaveConfig();
            // Repeatedly invokes `CloseSecondForm` on this form's thread until only one open form
            // remains. The loop ends only if each call reduces the count. The delegate is created
            // once and then reused.
            while (System.Windows.Forms.Application.OpenForms.Count > 1)
            {
                if (updateInvoker == null)
                    updateInvoker = new System.Windows.Forms.MethodInvoker(CloseSecondForm);
                object ignore = this.Invoke(updateInvoker);
            }
            // Mono's Application.Exit raises Closing on this form again: handle it once.
            this.Closing -= new System.ComponentModel.CancelEventHandler(this.OnFormClosing);
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// Redraws the orange guide series 5 and 6 on `plotChart` for the selected root, which is a
        /// pole or a zero depending on `SelectedIsPole`. It writes by index to `BufferSize` points,
        /// so it needs `BuildCircleSeries` to have run with the same size. Any exception is
        /// swallowed.
        /// </summary>
        private void UpdatePolarPlot()
        {
            // With no lock set, both values stay 0, so series 5 collapses to a circle of radius 0
            // at the origin.
            double verticalLine = 0, angle = 0;
            bool line1Err = false, line2Err = false;
            try
            {
                if (AppSettings.SelectedIsPole)
                {
                    if (AppSettings.PoleEntries[AppSettings.SelectedRootIndex].IsGainLocked)
                    {
                        verticalLine = Math387.CAbs(AppSettings.PoleEntries[AppSettings.SelectedRootIndex].Value);
                        line1Err = true;
                    }
                    if (AppSettings.PoleEntries[AppSettings.SelectedRootIndex].IsFrequencyLocked)
                    {
                        // `CartToPolar` returns magnitude and phase in one complex value, and the
                        // phase is read from its `Im` part.
                        var polar = Math387.CartToPolar(AppSettings.PoleEntries[AppSettings.SelectedRootIndex].Value);
                        angle = polar.Im;
                        line2Err = true;
                    }
                }
                else
                {
                    if (AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].IsGainLocked)
                    {
                        verticalLine = Math387.CAbs(AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].Value);
                        line1Err = true;
                    }
                    if (AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].IsFrequencyLocked)
                    {
                        var polar = Math387.CartToPolar(AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].Value);
                        angle = polar.Im;
                        line2Err = true;
                    }
                }
                Vector angles = new Vector();
                // A frequency lock turns the ramp into radial distances: with `BufferSize` 200,
                // the values run from 0 to 9.95 in steps of 0.05. Otherwise the ramp holds angles
                // spaced 2π/(N−1) apart, so the last of the N values is exactly 2π.
                if (line2Err)
                    angles = MtxExpr.Ramp(AppSettings.BufferSize, 0, 10d / (AppSettings.BufferSize));
                else
                    angles = MtxExpr.Ramp(AppSettings.BufferSize, 0, Data.TwoPi / (AppSettings.BufferSize - 1));
                for (int i = 0; i < AppSettings.BufferSize; i++)
                {
                    // Each pass first resets series 6 to the radius-100 circle. It stays a circle
                    // unless the frequency-lock branch below overwrites it.
                    plotChart.Series[6].Points[i].SetValueXY(100 * Math.Cos(angles.Values[i]), 100 * Math.Sin(angles.Values[i]));
                    if (line2Err)
                    {
                        plotChart.Series[5].Points[i].SetValueXY(angles.Values[i] * Math.Cos(angle), angles.Values[i] * Math.Sin(angle));
                        // When armed, series 6 becomes the ray at `-angle`, mirroring series 5
                        // across the real axis.
                        if (AppSettings.IsArmed)
                            plotChart.Series[6].Points[i].SetValueXY(angles.Values[i] * Math.Cos(-angle), angles.Values[i] * Math.Sin(-angle));
                    }
                    else
                        plotChart.Series[5].Points[i].SetValueXY(verticalLine * Math.Cos(angles.Values[i]), verticalLine * Math.Sin(angles.Values[i]));
                }
                plotChart.Refresh();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Switches only between the sizes 200 and 500. Any other size, or a request that is
        /// already met, leaves everything unchanged. The size is set before `ClearSeriesPoints`, so
        /// the rebuild uses the new count.
        /// </summary>
        private void ToggleSampleCount(bool reduce)
        {
            if (reduce)
            {
                if (AppSettings.BufferSize == 500)
                {
                    AppSettings.BufferSize = 200;
                    ClearSeriesPoints();
                }
            }
            else
            {
                if (AppSettings.BufferSize == 200)
                {
                    AppSettings.BufferSize = 500;
                    ClearSeriesPoints();
                }
            }
        }

        /// <summary>
        /// Removes points from series 0–2 and 5–8 in lockstep while series 0 has any, which assumes
        /// that every one of these series has the same count. It then removes exactly the two
        /// points `BuildCircleSeries` gave each of series 3 and 4, and rebuilds everything.
        /// </summary>
        private void ClearSeriesPoints()
        {
            while (plotChart.Series[0].Points.Count != 0)
            {
                plotChart.Series[0].Points.RemoveAt(0);
                plotChart.Series[1].Points.RemoveAt(0);
                plotChart.Series[2].Points.RemoveAt(0);
                plotChart.Series[5].Points.RemoveAt(0);
                plotChart.Series[6].Points.RemoveAt(0);
                plotChart.Series[7].Points.RemoveAt(0);
                plotChart.Series[8].Points.RemoveAt(0);
            }
            plotChart.Series[3].Points.RemoveAt(0);
            plotChart.Series[3].Points.RemoveAt(0);
            plotChart.Series[4].Points.RemoveAt(0);
            plotChart.Series[4].Points.RemoveAt(0);
            BuildCircleSeries();
        }

        /// <summary>
        /// Fills series 0, 1, 2, 5, 6, 7 and 8 with `BufferSize` points each. Series 0, 1, 7 and 8
        /// receive placeholder points at (-100, -100). Series 2 is the unit circle, and series 5
        /// and 6 are radius-100 circles that `UpdatePolarPlot` later rewrites.
        /// </summary>
        private void BuildCircleSeries()
        {
            double angle = 0;
            for (int i = 0; i < AppSettings.BufferSize; ++i)
            {
                plotChart.Series[0].Points.AddXY(-100, -100);
                plotChart.Series[1].Points.AddXY(-100, -100);

                // The angle is advanced before each point is added, so point i sits at
                // (i+1)·2π/(N−1). With N = 200, the first point lies at about 0.0316 rad and the
                // last lies slightly past one full turn.
                angle += 2 * Math.PI / (AppSettings.BufferSize - 1);
                plotChart.Series[2].Points.AddXY(Math.Cos(angle), Math.Sin(angle));
                plotChart.Series[5].Points.AddXY(100 * Math.Cos(angle), 100 * Math.Sin(angle));
                plotChart.Series[6].Points.AddXY(100 * Math.Cos(angle), 100 * Math.Sin(angle));
                plotChart.Series[7].Points.AddXY(-100, -100);
                plotChart.Series[8].Points.AddXY(-100, -100);
            }
            ApplyMarkerStyle(false);
            // Series 3 and 4 each get exactly two points, making dashed horizontal and vertical
            // lines from −`HandleRadius` to +`HandleRadius`. `ClearSeriesPoints` removes exactly
            // those two points.
            int absoluteIndex = plotChart.Series[3].Points.AddXY(-AppSettings.HandleRadius, 0);
            plotChart.Series[3].Points.AddXY(AppSettings.HandleRadius, 0);
            absoluteIndex = plotChart.Series[4].Points.AddXY(0, -AppSettings.HandleRadius);
            plotChart.Series[4].Points.AddXY(0, AppSettings.HandleRadius);
            plotChart.Series[2].Color = System.Drawing.Color.Gray;
            plotChart.Series[3].Color = System.Drawing.Color.FromArgb(90, 130, 130, 130);
            plotChart.Series[4].Color = System.Drawing.Color.FromArgb(90, 130, 130, 130);
            plotChart.Series[3].BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            plotChart.Series[3].BorderWidth = 2;
            plotChart.Series[4].BorderWidth = 2;
            plotChart.Series[4].BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            plotChart.Series[5].Color = System.Drawing.Color.Orange;
            plotChart.Series[6].Color = System.Drawing.Color.Orange;
        }

        private void HandleResize()
        {
            // Does nothing while the form is minimized. Otherwise it records the height in
            // `dragStartY` and moves the outer splitter down by one pixel on every resize.
            if (WindowState != FormWindowState.Minimized)
            {
                // These locals hide the form's `Width` and `Height` properties inside this block.
                int Width = this.Size.Width;
                int Height = this.Size.Height;
                dragStartY = Height;
                outerSplitContainer.SplitterDistance += 1;
            }

        }

        public void OnFormResize(object sender, System.EventArgs e)
        {
            HandleResize();
        }

        /// <summary>
        /// Returns true when the value 0 on the Y axis lies strictly between the values 5 pixels
        /// below and 5 pixels above `y`, that is, when the pointer is within about 5 pixels of the
        /// y = 0 line. `x` is not used, and a failed conversion returns false.
        /// </summary>
        private bool IsWithinAxisRange(int x, int y)
        {
            double yPixelConv1, yPixelConv2;
            try
            {
                yPixelConv1 = plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.PixelPositionToValue(y + 5);
                yPixelConv2 = plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.PixelPositionToValue(y - 5);
            }
            catch
            {
                return false;
            }
            // Screen Y grows downward, so `y + 5` maps to the lower value. A pointer exactly on
            // the zero line gives a negative value here and a positive one above it.
            if ((yPixelConv1 < 0 && yPixelConv2 > 0))
                return true;
            else
                return false;
        }
    }
}
