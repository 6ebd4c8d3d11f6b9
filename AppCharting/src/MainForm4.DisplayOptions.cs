using System;
using System.Collections.Generic;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Dew.Math;
using Dew.Signal;
using Dew.Signal.Audio;

namespace App.Charting {
public partial class MainForm4 : System.Windows.Forms.Form {

    /// <summary>
    /// Which control group is live depends on linearRadio. In linear mode the four display
    /// checkboxes are restored from settings and enabled, and the range and colour controls are
    /// disabled. Otherwise the reverse holds: only the two range checkboxes and their dependent
    /// combos and labels are live. Any exception thrown here is caught and ignored, so a failure
    /// partway through leaves the remaining controls unchanged.
    /// </summary>
    private void ApplyVisibilityState() {
        try {
            if (linearRadio.Checked) {
                gridCheck.Checked         = AppSettings.ActiveDisplayOptions.ShowGrid;
                series1CheckBox.Checked   = AppSettings.ActiveDisplayOptions.ShowSeries1;
                series2AltCheckBox.Checked = AppSettings.ActiveDisplayOptions.ShowSeries2Alt;
                markersCheck.Checked      = AppSettings.ActiveDisplayOptions.ShowMarkers;

                gridCheck.Enabled         = true;
                series1CheckBox.Enabled   = true;
                series2AltCheckBox.Enabled = true;
                markersCheck.Enabled      = true;

                // These use the stored flags, which match the checkboxes just assigned above, so
                // each label is greyed out exactly when its checkbox is unticked.
                captionLabel.Enabled      = AppSettings.ActiveDisplayOptions.ShowGrid;
                footerLabel.Enabled       = AppSettings.ActiveDisplayOptions.ShowSeries1;
                series2AltLabel.Enabled   = AppSettings.ActiveDisplayOptions.ShowSeries2Alt;
                series3Label.Enabled      = AppSettings.ActiveDisplayOptions.ShowMarkers;

                // Disable other controls
                customRangeCheck.Enabled  = false;
                autoScaleCheck2.Enabled   = false;
                colorCombo2.Enabled       = false;
                colorCombo.Enabled        = false;
                precisionLabel.Enabled    = false;
                series2Label.Enabled      = false;
                overrideCheck.Enabled     = false;

                // The caption texts come from EncodedStringTable entries chosen by mode; the else
                // branch reads a different pair of entries.
                thresholdLabel.Text       = EncodedStringTable.ReadPrefixedString(12423);
                triggerLabel.Text         = EncodedStringTable.ReadPrefixedString(13980);

                // Show active series
                chart.Series[0].Enabled = gridCheck.Checked;
                chart.Series[1].Enabled = series1CheckBox.Checked;
                chart.Series[2].Enabled = series2AltCheckBox.Checked;
                chart.Series[3].Enabled = markersCheck.Checked;

                // The mode is written back before SetChartMode so that the call below and later
                // saves see the mode the radio selected.
                AppSettings.ActiveDisplayOptions.IsLinear = true;
                SetControlsEnabled(false);

            } else {
                gridCheck.Enabled         = false;
                series1CheckBox.Enabled   = false;
                series2AltCheckBox.Enabled = false;
                markersCheck.Enabled      = false;

                captionLabel.Enabled      = false;
                footerLabel.Enabled       = false;
                series2AltLabel.Enabled   = false;
                series3Label.Enabled      = false;

                thresholdLabel.Text       = EncodedStringTable.ReadPrefixedString(13177);
                triggerLabel.Text         = EncodedStringTable.ReadPrefixedString(13995);

                overrideCheck.Enabled     = true;
                customRangeCheck.Enabled  = true;
                autoScaleCheck2.Enabled   = true;

                // The combo boxes and labels below are enabled only while their matching range
                // checkbox is ticked.
                customRangeCheck.Checked  = AppSettings.ActiveDisplayOptions.Series0Active;
                autoScaleCheck2.Checked   = AppSettings.ActiveDisplayOptions.Series2Active;

                // Enable other controls
                colorCombo2.Enabled       = AppSettings.ActiveDisplayOptions.Series0Active;
                colorCombo.Enabled        = AppSettings.ActiveDisplayOptions.Series2Active;
                precisionLabel.Enabled    = AppSettings.ActiveDisplayOptions.Series0Active;
                series2Label.Enabled      = AppSettings.ActiveDisplayOptions.Series2Active;

                // Show active series
                chart.Series[0].Enabled = customRangeCheck.Checked;
                chart.Series[2].Enabled = autoScaleCheck2.Checked;

                AppSettings.ActiveDisplayOptions.IsLinear = false;
                SetControlsEnabled(true);
            }

            // This runs after either branch, using the flag that branch just stored.
            SetChartMode(AppSettings.ActiveDisplayOptions.IsLinear);
        } catch {
        }
    }
    /// <summary>
    /// Transient flags are reset, the combo item lists are filled, every control is copied from the
    /// active display options, and then the buffers and chart are rebuilt. The item lists must be
    /// added before any SelectedIndex is assigned; otherwise the assignment is out of range and the
    /// shared catch skips every later step.
    /// </summary>
    public void PopulateControls() {
        try {
            
            AppSettings.FilterText  = "";
            AppSettings.IsExporting = false;
            AppSettings.IsSaved     = false;
            
            // Load combo boxes
            modeCombo.Items.AddRange(AppSettings.ButtonLabels);
            colorCombo2.Items.AddRange(AppSettings.ShortcutNames);
            colorCombo.Items.AddRange(AppSettings.ShortcutNames);
            axisCombo.Items.AddRange(AppSettings.TooltipNames);
            styleCombo.Items.AddRange(AppSettings.TooltipNames);
            
            linearRadio.Checked    = AppSettings.ActiveDisplayOptions.IsLinear;
            logRadio.Checked       = !AppSettings.ActiveDisplayOptions.IsLinear;
            
            gridCheck.Checked          = AppSettings.ActiveDisplayOptions.ShowGrid;
            series1CheckBox.Checked    = AppSettings.ActiveDisplayOptions.ShowSeries1;
            series2AltCheckBox.Checked = AppSettings.ActiveDisplayOptions.ShowSeries2Alt;
            markersCheck.Checked       = AppSettings.ActiveDisplayOptions.ShowMarkers;

            customRangeCheck.Checked   = AppSettings.ActiveDisplayOptions.Series0Active;
            autoScaleCheck2.Checked    = AppSettings.ActiveDisplayOptions.Series2Active;

            colorCombo2.SelectedIndex  = AppSettings.ActiveDisplayOptions.Color2Index;
            colorCombo.SelectedIndex   = AppSettings.ActiveDisplayOptions.ColorIndex;
            overrideCheck.Checked      = AppSettings.ActiveDisplayOptions.Override;

            // RoundResult true selects the first range entry and false selects the second.
            if (FixedPointMath.QuantizationSettings.RoundResult) rangeCombo.SelectedIndex = 0; else rangeCombo.SelectedIndex = 1;
            bitsInput.Value = System.Convert.ToInt16(FixedPointMath.QuantizationSettings.Tolerance);

            fixedCheck.Checked         = AppSettings.ActiveDisplayOptions.Fixed;
            showLabelsCheck.Checked    = AppSettings.ActiveDisplayOptions.ShowLabels;

            axisCombo.SelectedIndex    = AppSettings.ActiveDisplayOptions.AxisIndex;
            styleCombo.SelectedIndex   = AppSettings.ActiveDisplayOptions.StyleIndex;
            modeCombo.SelectedIndex    = AppSettings.ActiveDisplayOptions.ModeIndex;

            // A ratio of 1.0 sizes the buffers from the restored mode and places WriteIndex at the
            // end of the new buffer, equal to BinCount.
            RebuildSeries(1.0);    

            // The series and points are rebuilt before ApplyVisibilityState, so its Enabled flags
            // apply to series that already hold data.
            RebuildChartSeries();
            RefreshChartPoints();
            ApplyVisibilityState();

            // This brings the label combos into line with showLabelsCheck and stores their current
            // selections.
            UpdateDependentControls();
        } catch {
        }
   
    } // PopulateControls
    
    /// <summary>
    /// Every display control is copied back into ActiveDisplayOptions, mirroring PopulateControls.
    /// The quantization controls, rangeCombo and bitsInput, are not saved here.
    /// </summary>
    public void SaveControlsToSettings() {
        AppSettings.ActiveDisplayOptions.IsLinear       = linearRadio.Checked;
            
        AppSettings.ActiveDisplayOptions.ShowGrid       = gridCheck.Checked;
        AppSettings.ActiveDisplayOptions.ShowSeries1    = series1CheckBox.Checked;
        AppSettings.ActiveDisplayOptions.ShowSeries2Alt = series2AltCheckBox.Checked;
        AppSettings.ActiveDisplayOptions.ShowMarkers    = markersCheck.Checked;

        AppSettings.ActiveDisplayOptions.Series0Active    = customRangeCheck.Checked;
        AppSettings.ActiveDisplayOptions.Series2Active     = autoScaleCheck2.Checked;
        AppSettings.ActiveDisplayOptions.Color2Index    = colorCombo2.SelectedIndex;
        AppSettings.ActiveDisplayOptions.ColorIndex     = colorCombo.SelectedIndex;
        AppSettings.ActiveDisplayOptions.Override       = overrideCheck.Checked;
        
        AppSettings.ActiveDisplayOptions.Fixed          = fixedCheck.Checked;
        AppSettings.ActiveDisplayOptions.ShowLabels     = showLabelsCheck.Checked;

        AppSettings.ActiveDisplayOptions.AxisIndex      = axisCombo.SelectedIndex;
        AppSettings.ActiveDisplayOptions.StyleIndex     = styleCombo.SelectedIndex;
        AppSettings.ActiveDisplayOptions.ModeIndex      = modeCombo.SelectedIndex;

    } // SaveControlsToSettings

    #region event handlers

    /// <summary>
    /// The dependent controls are refreshed only while autoRefresh is set.
    /// </summary>
    private void OnGridToggled(object sender, System.EventArgs e) {
        if (autoRefresh) UpdateDependentControls();
    }

    /// <summary>
    /// The two label combos and their captions are enabled only while showLabelsCheck is ticked.
    /// The flag and both selections are stored at once, so the settings stay current without a call
    /// to SaveControlsToSettings.
    /// </summary>
    private void UpdateDependentControls() {
        axisCombo.Enabled  = showLabelsCheck.Checked;
        styleCombo.Enabled = showLabelsCheck.Checked;
        minLabel.Enabled   = showLabelsCheck.Checked;
        styleLabel.Enabled = showLabelsCheck.Checked;

        AppSettings.ActiveDisplayOptions.ShowLabels = showLabelsCheck.Checked;
        AppSettings.ActiveDisplayOptions.AxisIndex  = axisCombo.SelectedIndex;
        AppSettings.ActiveDisplayOptions.StyleIndex = styleCombo.SelectedIndex;
    }

    private void SaveComboSelection(object sender, System.EventArgs e) {
        AppSettings.ActiveDisplayOptions.AxisIndex = axisCombo.SelectedIndex;
    }

    private void SaveSecondComboSelection(object sender, System.EventArgs e) {
        AppSettings.ActiveDisplayOptions.StyleIndex = styleCombo.SelectedIndex;
    }

    /// <summary>
    /// The window vector is rebuilt with BinCount elements from the name at colorCombo2's index,
    /// and originX is passed by reference. A SelectedIndex of -1 would make the ShortcutNames
    /// lookup throw.
    /// </summary>
    private void ApplyFirstItemSelection(object sender, System.EventArgs e) {
        firstVector = SpectrumAnalyzer.WindowFunctions.CreateWindow(ref originX, AppSettings.BinCount, AppSettings.ShortcutNames[colorCombo2.SelectedIndex]);
    }
    
    private void ApplySecondItemSelection(object sender, System.EventArgs e) {
        secondVector = SpectrumAnalyzer.WindowFunctions.CreateWindow(ref originY, AppSettings.BinCount, AppSettings.ShortcutNames[colorCombo.SelectedIndex]);
    }

    /// <summary>
    /// The write position is kept as a fraction across a size change. It is computed before
    /// RebuildSeries changes BinCount: WriteIndex 256 of 512 gives 0.5, and a new size of 1024 then
    /// gives WriteIndex 512. IsLoaded is cleared and the calling thread sleeps 100 ms before the
    /// buffers are replaced.
    /// </summary>
    private void RecalculateProgress(object sender, System.EventArgs e) {
        double isrc = System.Convert.ToDouble(AppSettings.WriteIndex) / System.Convert.ToDouble(AppSettings.BinCount);
        AppSettings.IsLoaded = false;

        Thread.Sleep(100);

        RebuildSeries(isrc);
    }

    // Reinitializes the buffers for the selected size
    private void RebuildSeries(double pIsrc) {
        // The mode index is stored first. BinCount is then parsed from the label text at that
        // index, so a label of "1024" gives 1024 bins.
        AppSettings.ActiveDisplayOptions.ModeIndex = modeCombo.SelectedIndex;

        // Array sizes
        AppSettings.BinCount = System.Convert.ToInt16(AppSettings.ButtonLabels[modeCombo.SelectedIndex]);

        // Destinations
        AppSettings.TimeVector      = new Vector(AppSettings.BinCount * 2);
        // Each complex destination is created with twice BinCount elements and flagged complex
        // just below.
        AppSettings.FrequencyVector = new Vector(AppSettings.BinCount * 2);

        // Set to complex
        AppSettings.TimeVector.Complex      = true;
        AppSettings.FrequencyVector.Complex = true;

        // Real vectors
        AppSettings.MagnitudeVector = new Vector(AppSettings.BinCount);
        AppSettings.PhaseVector     = new Vector(AppSettings.BinCount);

        // The history matrix is sized BinCount by MaxHistory and discards any earlier contents.
        dataMatrix = new Matrix(AppSettings.BinCount, AppSettings.MaxHistory);
        
        VectorConversion.InitializeItems();

        //////////////
        // Update display
        RefreshChartPoints();

        SetChartMode(AppSettings.ActiveDisplayOptions.IsLinear);

        // Clip Isrc at 1.0
        if (pIsrc > 1.0) pIsrc = 1.0;

        // The fraction is clipped above at 1.0, so WriteIndex never exceeds BinCount. Math.Round
        // rounds halves to even: BinCount 3 with a fraction of 0.5 gives 1.5, which rounds to 2.
        AppSettings.WriteIndex = System.Convert.ToInt16(System.Math.Round(AppSettings.BinCount * pIsrc));
        // The grid position restarts at zero for the new buffers.
        AppSettings.GridIndex = 0; 
    }

    /// <summary>
    /// All points are cleared, then each series is refilled with BinCount points using the bin
    /// index as x. The clearing loop removes the head points of series 0 and 2 together, and of
    /// series 1 and 3 while series 1 still has points. Any exception is caught and ignored, so the
    /// refill may stop partway.
    /// </summary>
    private void RefreshChartPoints() {
        try {
            while (chart.Series[0].Points.Count != 0) {
                chart.Series[0].Points.RemoveAt(0);
                chart.Series[2].Points.RemoveAt(0);

                if (chart.Series[1].Points.Count != 0) {
                    chart.Series[1].Points.RemoveAt(0);
                    chart.Series[3].Points.RemoveAt(0);                
                }
            }
            
            // Only the first BinCount complex entries are read, which stay in range of vectors
            // created by RebuildSeries.
            for (int a = 0; a < AppSettings.BinCount; a += 1) {
                chart.Series[0].Points.AddXY(a, AppSettings.TimeVector.CValues[a].Re);
                chart.Series[1].Points.AddXY(a, AppSettings.TimeVector.CValues[a].Im);

                chart.Series[2].Points.AddXY(a, AppSettings.FrequencyVector.CValues[a].Re);
                chart.Series[3].Points.AddXY(a, AppSettings.FrequencyVector.CValues[a].Im);         
            }

            // The marker series is set up after all four data series hold their points.
            InitMarkerSeries();
        } catch {
        }
    }
    
    #endregion
}

}
