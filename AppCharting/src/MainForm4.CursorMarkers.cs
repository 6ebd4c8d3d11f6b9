/*
 * Lets the user click near a plotted point so that two marker series (indices 4 and 5) move onto
 * it, and shows that point's values in a status label. MarkSelectedPoints turns the mouse position
 * into an axis-value window and finds a matching bin. It stores the match in the shared
 * AppSettings fields GridIndex and ZoomIndex, then calls RefreshMarkersAndStatus, which places the
 * markers from those indices and formats the status text. The marker series must already hold a
 * point at index 0, which InitMarkerSeries adds. The checkbox handlers set series visibility and
 * the Series0Active/Series2Active flags that the refresh reads.
 */
using System;
using System.Windows.Forms.DataVisualization.Charting;

namespace App.Charting
{
    #region Using Directives
    using System.Drawing;
    using System.Windows.Forms;
    using Dew.Math;
    using Dew.Signal.Audio;
    #endregion

    public partial class MainForm4 : Form
    {
        #region Functions
        /// <summary>
        /// Builds a hit window of ±7 pixels horizontally and ±5 pixels vertically around the mouse,
        /// in axis units. For example, X=100 covers pixels 93 to 107 on the X axis.
        /// </summary>
        private void MarkSelectedPoints(int X, int Y)
        {
            int i;
            double XcoordinateMin;
            double XcoordinateMax;
            double YcoordinateMax;
            double YcoordinateMin;
            // If any pixel-to-value conversion fails, the method returns without touching the
            // markers or the shared indices.
            try
            {
                XcoordinateMin = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.PixelPositionToValue(X - 7);
                XcoordinateMax = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.PixelPositionToValue(X + 7);
                // Pixel Y grows downward, so Y+5 gives the lower axis value and Y-5 the upper one.
                YcoordinateMin = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.PixelPositionToValue(Y + 5);
                YcoordinateMax = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.PixelPositionToValue(Y - 5);
            }
            catch
            {
                return;
            }
            
            // Clicks change nothing unless tracking is on.
            if (AppSettings.IsTracking)
            {
                // In non-linear mode only X is tested, and each series must hold at least BinCount
                // points. Every bin is scanned without stopping, so the last bin inside the window
                // wins.
                if (!AppSettings.ActiveDisplayOptions.IsLinear)
                {
                    for (i = 0; i < AppSettings.BinCount; i++)
                    {
                        if (chart.Series[0].Points[i].XValue >= XcoordinateMin && chart.Series[0].Points[i].XValue <= XcoordinateMax)
                        {
                            AppSettings.GridIndex = i;
                            AppSettings.ZoomIndex = 0;
                        }
                        if (chart.Series[2].Points[i].XValue >= XcoordinateMin && chart.Series[1].Points[i].XValue <= XcoordinateMax)
                        {
                            AppSettings.CursorIndex = i;
                            AppSettings.ZoomIndex = 2;
                        }
                    }
                    // Both markers use GridIndex, so they sit on the same X bin of series 0 and
                    // series 2.
                    chart.Series[4].Points[0].SetValueXY(chart.Series[0].Points[AppSettings.GridIndex].XValue, chart.Series[0].Points[AppSettings.GridIndex].YValues[0]);
                    chart.Series[5].Points[0].SetValueXY(chart.Series[2].Points[AppSettings.GridIndex].XValue, chart.Series[2].Points[AppSettings.GridIndex].YValues[0]);
                }
                else
                {
                    // In linear mode only enabled series 0 to 3 are searched, and a hit needs both
                    // X and Y inside the window. The break ends only the inner loop, so a hit in a
                    // later series overrides one found in an earlier series.
                    for (int g = 0; g < 4; g++)
                    {
                        if (chart.Series[g].Enabled)
                        {
                            for (i = 0; i < AppSettings.BinCount; i++)
                            {
                                if (chart.Series[g].Points[i].XValue >= XcoordinateMin && chart.Series[g].Points[i].XValue <= XcoordinateMax &&
                                    chart.Series[g].Points[i].YValues[0] >= YcoordinateMin && chart.Series[g].Points[i].YValues[0] <= YcoordinateMax)
                                {
                                    AppSettings.GridIndex = i;
                                    AppSettings.ZoomIndex = g;

                                    break;
                                }
                            }
                        }
                    }
                    // If nothing was hit, the indices from an earlier click remain in use. If they
                    // are out of range for the chosen series, the method returns before
                    // refreshing.
                    try
                    {
                        chart.Series[4].Points[0].SetValueXY(chart.Series[AppSettings.ZoomIndex].Points[AppSettings.GridIndex].XValue, chart.Series[AppSettings.ZoomIndex].Points[AppSettings.GridIndex].YValues[0]);
                        // Linear mode shows a single marker, so the second marker is moved to (-1,
                        // 0).
                        chart.Series[5].Points[0].SetValueXY(-1, 0);
                    }
                    catch
                    {
                        return;
                    }
                }
                // The refresh recomputes the marker positions from the stored indices and rewrites
                // the status text.
                RefreshMarkersAndStatus();
            }
        }
        /// <summary>
        /// Adds starting points at (-205, -205) to series 4 and 5 and styles them as firebrick
        /// circles of size 10. Later code writes to Points[0], which these added points make valid.
        /// Any exception is swallowed, for example when the chart has fewer than six series.
        /// </summary>
        private void InitMarkerSeries()
        {
            try
            {
                for (int i = 4; i < 6; i++)
                {
                    chart.Series[i].Points.AddXY(-205, -205);
                    int TmpPoint = chart.Series[i].Points.AddXY(-205, -205);
                    chart.Series[i].Color = Color.Firebrick;
                    chart.Series[i].MarkerSize = 10;
                    chart.Series[i].MarkerStyle = MarkerStyle.Circle;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A GridIndex of -1 or below counts as no selection and leaves the markers where they are.
        /// Because the redraw calls sit inside the try, any exception also skips the redraw.
        /// </summary>
        private void RefreshMarkersAndStatus()
        {
            try
            {
                string outstr5;
                if (AppSettings.IsTracking)
                {
                    // In non-linear mode a marker whose series is inactive is moved to (0, 3000)
                    // instead of following the data.
                    if (AppSettings.GridIndex > -1 && !AppSettings.ActiveDisplayOptions.IsLinear)
                    {
                        if (AppSettings.ActiveDisplayOptions.Series0Active)
                        {
                            chart.Series[4].Points[0].SetValueXY(chart.Series[0].Points[AppSettings.GridIndex].XValue, chart.Series[0].Points[AppSettings.GridIndex].YValues[0]);
                        }
                        else
                        {
                            chart.Series[4].Points[0].SetValueXY(0, 3000);
                        }
                        if (AppSettings.ActiveDisplayOptions.Series2Active)
                        {
                            chart.Series[5].Points[0].SetValueXY(chart.Series[2].Points[AppSettings.GridIndex].XValue, chart.Series[2].Points[AppSettings.GridIndex].YValues[0]);
                        }
                        else
                        {
                            chart.Series[5].Points[0].SetValueXY(0, 3000);
                        }
                        // When both series are active, the status shows X, the filter name, both Y
                        // values and their difference. For example, Y values of -20 and -35 give
                        // 15.
                        if (AppSettings.ActiveDisplayOptions.Series0Active && AppSettings.ActiveDisplayOptions.Series2Active)
                        {
                            statusLabel2.Text = string.Format(EncodedStringTable.ReadPrefixedString(13536), chart.Series[0].Points[AppSettings.GridIndex].XValue, AppSettings.FilterNames[AppSettings.PhaseIndex], chart.Series[0].Points[AppSettings.GridIndex].YValues[0], chart.Series[2].Points[AppSettings.GridIndex].YValues[0], chart.Series[0].Points[AppSettings.GridIndex].YValues[0] - chart.Series[2].Points[AppSettings.GridIndex].YValues[0]);
                        }
                        if (!AppSettings.ActiveDisplayOptions.Series0Active && AppSettings.ActiveDisplayOptions.Series2Active)
                        {
                            // IsSeeking picks one of two format strings; both receive the same
                            // three arguments.
                            if (AppSettings.IsSeeking)
                            {
                                outstr5 = EncodedStringTable.ReadPrefixedString(13670);
                            }
                            else
                            {
                                outstr5 = EncodedStringTable.ReadPrefixedString(13741);
                            }
                            statusLabel2.Text = string.Format(outstr5, chart.Series[0].Points[AppSettings.GridIndex].XValue, AppSettings.FilterNames[AppSettings.PhaseIndex], chart.Series[2].Points[AppSettings.GridIndex].YValues[0]);
                        }
                        if (AppSettings.ActiveDisplayOptions.Series0Active && !AppSettings.ActiveDisplayOptions.Series2Active)
                        {
                            statusLabel2.Text = string.Format(EncodedStringTable.ReadPrefixedString(13818), chart.Series[0].Points[AppSettings.GridIndex].XValue, AppSettings.FilterNames[AppSettings.PhaseIndex], chart.Series[0].Points[AppSettings.GridIndex].YValues[0]);
                        }
                    }
                    else if (AppSettings.GridIndex > -1 && AppSettings.ActiveDisplayOptions.IsLinear)
                    {
                        // Linear mode follows the series chosen by the click (ZoomIndex) and names
                        // it with MenuLabels at that index.
                        chart.Series[4].Points[0].SetValueXY(chart.Series[AppSettings.ZoomIndex].Points[AppSettings.GridIndex].XValue, chart.Series[AppSettings.ZoomIndex].Points[AppSettings.GridIndex].YValues[0]);
                        statusLabel2.Text = string.Format(EncodedStringTable.ReadPrefixedString(13893), AppSettings.MenuLabels[AppSettings.ZoomIndex], chart.Series[AppSettings.ZoomIndex].Points[AppSettings.GridIndex].XValue, chart.Series[AppSettings.ZoomIndex].Points[AppSettings.GridIndex].YValues[0]);
                    }
                }
                // The chart and status bar are redrawn whether or not tracking is on.
                chart.Refresh();
                statusBar.Refresh();
            }
            catch
            {
            }
        }

        //Event Handler Functions
        private void OnSeries0CheckChanged(object sender, EventArgs e)
        {
            // Each of these handlers mirrors its checkbox into the matching series' Enabled flag
            // and dims the related label. In linear mode, Enabled also decides which series
            // MarkSelectedPoints searches.
            chart.Series[0].Enabled = gridCheck.Checked;
            captionLabel.Enabled = gridCheck.Checked;
        }
        private void OnSeries1CheckChanged(object sender, EventArgs e)
        {
            chart.Series[1].Enabled = series1CheckBox.Checked;
            footerLabel.Enabled = series1CheckBox.Checked;
        }
        private void OnSeries2AltCheckChanged(object sender, EventArgs e)
        {
            chart.Series[2].Enabled = series2AltCheckBox.Checked;
            series2AltLabel.Enabled = series2AltCheckBox.Checked;
        }
        private void OnSeries3CheckChanged(object sender, EventArgs e)
        {
            chart.Series[3].Enabled = markersCheck.Checked;
            series3Label.Enabled = markersCheck.Checked;
        }
        /// <summary>
        /// Like OnSeries0CheckChanged, this writes series 0's Enabled flag, so whichever event
        /// fires last decides it. It also sets Series0Active, which RefreshMarkersAndStatus uses to
        /// choose marker placement and status format, and enables colorCombo2 to match.
        /// </summary>
        private void OnRangeCheckChanged(object sender, EventArgs e)
        {
            chart.Series[0].Enabled = customRangeCheck.Checked;
            precisionLabel.Enabled = customRangeCheck.Checked;
            AppSettings.ActiveDisplayOptions.Series0Active = customRangeCheck.Checked;
            if (AppSettings.ActiveDisplayOptions.Series0Active)
            {
                colorCombo2.Enabled = true;
            }
            else
            {
                colorCombo2.Enabled = false;
            }
        }
        /// <summary>
        /// Sets Series2Active for the refresh logic and enables or disables colorCombo to match the
        /// checkbox.
        /// </summary>
        private void OnSeries2CheckChanged(object sender, EventArgs e)
        {
            chart.Series[2].Enabled = autoScaleCheck2.Checked;
            series2Label.Enabled = autoScaleCheck2.Checked;
            AppSettings.ActiveDisplayOptions.Series2Active = autoScaleCheck2.Checked;
            if (AppSettings.ActiveDisplayOptions.Series2Active)
            {
                colorCombo.Enabled = true;
            }
            else
            {
                colorCombo.Enabled = false;
            }
        }
        /// <summary>
        /// Resize and visibility changes reapply the visibility state only while autoRefresh is
        /// set.
        /// </summary>
        private void OnChartResized(object sender, EventArgs e)
        {
            if (autoRefresh)
            {
                ApplyVisibilityState();
            }
        }
        private void OnChartVisibleChanged(object sender, EventArgs e)
        {
            if (autoRefresh)
            {
                ApplyVisibilityState();
            }
        }
        #endregion
    }
}
