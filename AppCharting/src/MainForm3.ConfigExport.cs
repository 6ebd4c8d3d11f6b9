/*
 * Part of MainForm3 that drives the design controls, keeps range inputs and the Run button in
 * step, saves and loads a line-based settings profile, and writes text exports. Generate calls
 * ApplyFormatToControls, sets IsStable, calls ComputeResults and updates the status text, then can
 * re-show overlay series 7 and 8, which the overlay checkbox also toggles. LoadConfig and
 * SaveConfig share one layout: four setting lines, then four recent-file entries, each followed by
 * the table string 1338. ExportData points Console output at the chosen file, then writes either
 * the chart samples or the pole and zero lists.
 */
using System;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace App.Charting
{    
    public partial class MainForm3 : Form
    {
        #region GUI

        /// <summary>
        /// Showing the overlay also calls UpdateChartSeries2 so series 7 and 8 get fresh data;
        /// hiding only disables the two series and leaves their points as they are.
        /// </summary>
        private void SetOverlaySeriesVisible(bool visible)
        {
            if (visible)
            {
                plotChart.Series[7].Enabled = true;
                plotChart.Series[8].Enabled = true;
                UpdateChartSeries2();
            }
            else
            {
                plotChart.Series[7].Enabled = false;
                plotChart.Series[8].Enabled = false;
            }
        }

        private void OnOverlayCheckedChanged(object sender, EventArgs e)
        {
            SetOverlaySeriesVisible(OverlayCheckBox.Checked);
        }

        private void OnGenerateClicked(object sender, EventArgs e)
        {
            bool notch = false;
            // Only source index 0 sets the flag passed as the fourth argument of
            // ApplyFormatToControls.
            if (SourceSelector.SelectedIndex == 0) notch = true;        

            AppSettings.UseCache = true;
            try
            {
                // If applying the format throws, the run is abandoned silently: UseCache has
                // already been set, but IsStable and IsDesigned stay unchanged.
                ApplyFormatToControls(ChartTypeSelector.SelectedIndex, Convert.ToInt16(MinValueInput.Value), Convert.ToInt16(MaxValueInput.Value), notch, 40d);
            }
            catch
            {
                return;
            }

            // IsStable is set before ComputeResults(true) runs, and only when
            // ApplyFormatToControls returned normally.
            AppSettings.IsStable = true;
            ComputeResults(true);

            UpdateStatusText();
            
            // The overlay is re-shown only when the chart type index is above 0 and the box is
            // checked, so series 7 and 8 are refreshed from the results just computed.
            if (ChartTypeSelector.SelectedIndex > 0 && OverlayCheckBox.Checked == true) SetOverlaySeriesVisible(OverlayCheckBox.Checked);
            // IsDesigned is set last and is reached only on the path that did not return early.
            RunState.IsDesigned = true;                      
        }

        /// <summary>
        /// The inputs count as valid only when MaxValueInput is below MinValueInput, e.g. Min 60
        /// and Max 20 turn both green, while Min 20 and Max 60 leave Max red. Run is disabled first
        /// and re-enabled only on the valid path when isReady is true.
        /// </summary>
        private void ValidateRanges()
        {
            
            int nonExLimit = 0;
            int exLimit = 0;

            RunButton.Enabled = false;

            try
            {
                // Convert.ToInt16 throws OverflowException for a value outside -32768..32767,
                // which sends control to the catch.
                nonExLimit = Convert.ToInt16(MinValueInput.Value);
                exLimit = Convert.ToInt16(MaxValueInput.Value);
            }
            catch
            {
                try
                {
                    // If the first conversion failed, nonExLimit is still 0, so Min is marked red;
                    // otherwise the failure came from Max.
                    if (nonExLimit == 0) MinValueInput.ForeColor = System.Drawing.Color.Red;
                    else MaxValueInput.ForeColor = System.Drawing.Color.Red;
                }
                catch { }                
                return;
            }

            
            if (exLimit >= nonExLimit)
            {
                MinValueInput.ForeColor = System.Drawing.Color.Green;
                MaxValueInput.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                MaxValueInput.ForeColor = System.Drawing.Color.Green;
                MinValueInput.ForeColor = System.Drawing.Color.Green;

                if (isReady) RunButton.Enabled = true;
            }            
        }

        private void OnMinValueChanged(object sender, EventArgs e)
        {
            ValidateRanges();
        }

        private void OnMaxValueChanged(object sender, EventArgs e)
        {
            ValidateRanges();
        }

        /// <summary>
        /// Enables Run without calling ValidateRanges or checking isReady.
        /// </summary>
        private void OnEnableRunClicked(object sender, EventArgs e)
        {
            RunButton.Enabled = true;
        }

        private void OnChartTypeSelected(object sender, EventArgs e)
        {
            UpdateChartTypeState();
        }

        private void UpdateChartTypeState()
        {
            // Switching to chart type 2 is refused while unsaved changes or AddedPoleCount or
            // AddedZeroCount entries exist; the selector index is not reverted.
            if (ChartTypeSelector.SelectedIndex == 2)
            {
                // Only chart type 2 is guarded. CloseConnection runs only after this check passes.
                if (AppSettings.NormalizeGain || AppSettings.AddedPoleCount > 0 || AppSettings.AddedZeroCount > 0)
                {
                    MessageBox.Show(this, EncodedStringTable.ReadPrefixedString(35098), AppSettings.TitleText, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                CloseConnection();
            }
            // OptionsGroup is disabled for every chart type and is re-enabled only for type 2.
            OptionsGroup.Enabled = false;
            if (ChartTypeSelector.SelectedIndex == 2)
            {
                ValidateRanges();
                // The source selector is locked when FilterSettings.Title matches the table string
                // 2636.
                if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636)) SourceSelector.Enabled = false;
                else SourceSelector.Enabled = true;
                OptionsGroup.Enabled = true;
            }
            if (ChartTypeSelector.SelectedIndex == 2)
                OverlayCheckBox.Enabled = true;
            else
            {
                // If the box was checked, unchecking it raises OnOverlayCheckedChanged, which
                // hides series 7 and 8.
                OverlayCheckBox.Checked = false;
                OverlayCheckBox.Enabled = false;
            }

            // Run is enabled whenever the chosen type differs from QuantizationSettings.Mode and
            // isReady holds, regardless of the outcome of the range check.
            if (ChartTypeSelector.SelectedIndex != FixedPointMath.QuantizationSettings.Mode && isReady) RunButton.Enabled = true;
                                  
        }

        private void RefreshPathBoxes()
        {
            InputPathBox.Text = AppSettings.InputPath;
            OutputPathBox.Text = AppSettings.ExportPath;
        }

        private void OnRefreshPathsClicked(object sender, EventArgs e)
        {
            RefreshPathBoxes();
        }

        private void OnBrowseInputClicked(object sender, EventArgs e)
        {
            // The dialog is seeded with the current path, and SelectedPath is tested instead of
            // the DialogResult, so a cancelled dialog normally writes the same path back.
            FolderDialog.SelectedPath = AppSettings.InputPath;
            DialogResult result = FolderDialog.ShowDialog();
            if (FolderDialog.SelectedPath != null)
            {
                AppSettings.InputPath = FolderDialog.SelectedPath;
                RefreshPathBoxes();
            }
        }

        private void OnBrowseOutputClicked(object sender, EventArgs e)
        {
            // Same flow as the input browse, applied to ExportPath.
            FolderDialog.SelectedPath = AppSettings.ExportPath;
            DialogResult result = FolderDialog.ShowDialog();
            if (FolderDialog.SelectedPath != null)
            {
                AppSettings.ExportPath = FolderDialog.SelectedPath;
                RefreshPathBoxes();
            }
        }

        private void OnSourceSelectionChanged(object sender, EventArgs e)
        {
            // IsLocked is updated before UpdateCurveAndAxes runs.
            UpdateDisplayMode();
            UpdateCurveAndAxes();
        }

        private void UpdateDisplayMode()
        {
            // Axis index 0 unlocks and every other index locks.
            if (AxisCombo.SelectedIndex == 0) AppSettings.IsLocked = false;
            else AppSettings.IsLocked = true;
        }

        #endregion

        #region Settings File

        /// <summary>
        /// The profile is read from ProfilePath plus the table string 35252. The separator is
        /// turned into newlines so StringReader returns one field per line. A missing file or
        /// unreadable text goes to the catch, which restores the default paths and turns auto scale
        /// off. RefreshRecentMenu runs in every case.
        /// </summary>
        private void LoadConfig()
        {
            string allStr = null;
            try
            {
                allStr = File.ReadAllText(AppSettings.ProfilePath + EncodedStringTable.ReadPrefixedString(35252));
                if (allStr != null)
                {
                    StringReader stringReader = new StringReader(allStr.Replace(EncodedStringTable.ReadPrefixedString(1338), Environment.NewLine));
                    string inputPath, exportPath, suffixText, autoScale;
                    // ReadLine returns null once the text runs out, so a short file yields null
                    // fields instead of an exception.
                    inputPath = stringReader.ReadLine();
                    exportPath = stringReader.ReadLine();
                    suffixText = stringReader.ReadLine();
                    autoScale = stringReader.ReadLine();

                    // LOAD PATHS
                    if (Directory.Exists(inputPath)) AppSettings.InputPath = inputPath;
                    else AppSettings.InputPath = Application.StartupPath + EncodedStringTable.ReadPrefixedString(29124);
                    if (Directory.Exists(exportPath)) AppSettings.ExportPath = exportPath;
                    else AppSettings.ExportPath = Application.StartupPath + EncodedStringTable.ReadPrefixedString(29143);
                    AppSettings.SuffixText = suffixText;
                    // Convert.ToBoolean gives false for a null string and accepts "True" or
                    // "False" in any case. Any other text throws FormatException, and the catch
                    // then resets the paths after SuffixText has already been assigned.
                    AppSettings.AutoScaleEnabled = Convert.ToBoolean(autoScale);
                    
                    // Fills the first four recentFiles slots; entries past the end of the text
                    // become null.
                    for (int ii = 0; ii < 4; ii++) recentFiles[ii] = stringReader.ReadLine();
                }
            }
            catch
            {
                AppSettings.InputPath = Application.StartupPath + EncodedStringTable.ReadPrefixedString(29124);
                AppSettings.ExportPath = Application.StartupPath + EncodedStringTable.ReadPrefixedString(29143);
                AppSettings.AutoScaleEnabled = false;
            }
            finally
            {
                RefreshRecentMenu();
            }
        }

        private void SaveConfig()
        {
            string allStr;

            // The fields are written in the order LoadConfig reads them back. A bool concatenates
            // as "True" or "False", which Convert.ToBoolean parses. Every field, the last
            // included, is followed by the separator.
            allStr = AppSettings.InputPath + EncodedStringTable.ReadPrefixedString(1338) + AppSettings.ExportPath + EncodedStringTable.ReadPrefixedString(1338) + AppSettings.PrefixText + EncodedStringTable.ReadPrefixedString(1338) + AppSettings.AutoScaleEnabled + EncodedStringTable.ReadPrefixedString(1338);
            // A null recent entry concatenates as an empty string, so four slots are always
            // written.
            for (int ii = 0; ii < 4; ii++) allStr = allStr + recentFiles[ii] + EncodedStringTable.ReadPrefixedString(1338);
            
            try
            {
                // Write failures are swallowed and the previous profile, if any, is left as it
                // was.
                File.WriteAllText(AppSettings.ProfilePath + EncodedStringTable.ReadPrefixedString(35252), allStr);
            }
            catch
            {
            }            
        }
        
        #endregion

        #region Other FUNCTIONS

        private void OnShowDetailsClicked(object sender, EventArgs e)
        {
            // The assignment inside the test stores either the open AboutForm or null. When none
            // is open, a new one is created and shown; otherwise the existing one is brought into
            // focus.
            if ((AppSettings.ActiveChannelState = FindOpenForm(typeof(AboutForm)) as AboutForm) == null)
            {
                AppSettings.ActiveChannelState = new AboutForm();
                AppSettings.ActiveChannelState.Show();
            }
            else AppSettings.ActiveChannelState.Select();
        }

        private void OnOpenHelpClicked(object sender, EventArgs e)
        {
            // The target comes from the table string 35287. Any start failure is reported through
            // ShowStatus with level 3 instead of being thrown.
            System.Diagnostics.Process pp = new System.Diagnostics.Process();
            try
            {
                pp.StartInfo.FileName = EncodedStringTable.ReadPrefixedString(35287);
                Boolean result = pp.Start();

            }
            catch (Exception ex)
            {
                ShowStatus(ex.Message, 3);
            }
        }

        private void OnOpenAppFolderClicked(object sender, EventArgs e)
        {
            System.Diagnostics.Process pp = new System.Diagnostics.Process();
            try
            {

                pp.StartInfo.FileName = Application.StartupPath + EncodedStringTable.ReadPrefixedString(35386);
                pp.Start();
            }
            catch (Exception ex)
            {                
                ShowStatus(ex.Message, 3);
            }
        }

        private void OnExportDataClicked(object sender, EventArgs e)
        {
            ExportData(false);
        }

        private void OnExportWithChartClicked(object sender, EventArgs e)
        {
            ExportData(true);
        }

        private void ViewSignalsToolStripButtonClick(object sender, EventArgs e)
        {
            // Passes true when no OutputPath has been set yet; the right view menu item always
            // passes true.
            SaveReport(AppSettings.OutputPath == null);
        }

        private void rightViewMenuItemClick(object sender, EventArgs e)
        {
            SaveReport(true);
        }

        private void ExportData(bool withChart)
        {            
            SaveDialog.Filter = EncodedStringTable.ReadPrefixedString(35431);
            SaveDialog.InitialDirectory = Application.StartupPath + EncodedStringTable.ReadPrefixedString(29124);
            // FileName is cleared first so that a cancelled dialog leaves it empty and the check
            // below skips writing.
            SaveDialog.FileName = null;
            DialogResult a = SaveDialog.ShowDialog();
            
            if (SaveDialog.FileName != "")
            {
                StreamWriter sw = null;
                try
                {
                    sw = new StreamWriter(SaveDialog.FileName, false);
                    // From here every Console.WriteLine goes to sw.
                    Console.SetOut(sw);
                    // Header line with the title, prefix and subtitle, followed by a timestamp
                    // line built from DateTime.Now.
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(2037) + AppSettings.TitleText + EncodedStringTable.ReadPrefixedString(2031) + AppSettings.PrefixText + EncodedStringTable.ReadPrefixedString(2031) + AppSettings.SubtitleText + EncodedStringTable.ReadPrefixedString(2042));
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(2037) + string.Format(EncodedStringTable.ReadPrefixedString(2045), DateTime.Now));
                    if (withChart)
                    {
                        Console.WriteLine(EncodedStringTable.ReadPrefixedString(35496));
                        // Column headings are the X, Y and Y2 axis titles of the chart area named
                        // by the table string 8380.
                        Console.WriteLine(chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Title + EncodedStringTable.ReadPrefixedString(35559) + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.Title + EncodedStringTable.ReadPrefixedString(35559) + chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Title + EncodedStringTable.ReadPrefixedString(35559));
                        // Each row takes X and the first Y from chart.Series[0] and a second value
                        // from chart.Series[1]. Both series need at least SampleCount points, or
                        // indexing throws an exception that the IO-only filter below does not
                        // catch.
                        for (int ii = 0; ii < AppSettings.SampleCount; ii++)
                        {
                            string freq = chart.Series[0].Points[ii].XValue.ToString();
                            string nonEx = chart.Series[0].Points[ii].YValues[0].ToString();
                            string ex = chart.Series[1].Points[ii].YValues[0].ToString();
                            Console.WriteLine(freq + EncodedStringTable.ReadPrefixedString(15395) + nonEx + EncodedStringTable.ReadPrefixedString(15395) + ex);
                        }
                        Console.WriteLine(EncodedStringTable.ReadPrefixedString(35564));
                    }
                    else
                    {
                        // Pole groups are read from plotChart.Series[1] and zero groups from
                        // plotChart.Series[0]; each point's X and first Y go through MakeComplex
                        // and FormatComplex. Each group is written between its own header and
                        // footer lines and is skipped when its count is 0.
                        Console.WriteLine(EncodedStringTable.ReadPrefixedString(35645));
                        if (AppSettings.DesignPoleCount > 0)
                        {
                            Console.WriteLine(EncodedStringTable.ReadPrefixedString(35690));
                            for (int ii = 0; ii < AppSettings.DesignPoleCount; ii++)
                                Console.WriteLine(VectorConversion.FormatComplex(VectorConversion.MakeComplex(plotChart.Series[1].Points[ii].XValue, plotChart.Series[1].Points[ii].YValues[0]), true));
                            Console.WriteLine(EncodedStringTable.ReadPrefixedString(35711));
                        }
                        if (AppSettings.AddedPoleCount > 0)
                        {
                            Console.WriteLine(EncodedStringTable.ReadPrefixedString(35746));
                            // The second group of plotChart.Series[1] starts right after the
                            // first, so points 0..DesignPoleCount-1 and
                            // DesignPoleCount..DesignPoleCount+AddedPoleCount-1 are stored back to back. For
                            // example, DesignPoleCount 3 and AddedPoleCount 2 give indices 0-2, then 3-4.
                            for (int ii = AppSettings.DesignPoleCount; ii < AppSettings.DesignPoleCount + AppSettings.AddedPoleCount; ii++)
                                Console.WriteLine(VectorConversion.FormatComplex(VectorConversion.MakeComplex(plotChart.Series[1].Points[ii].XValue, plotChart.Series[1].Points[ii].YValues[0]), true));
                            Console.WriteLine(EncodedStringTable.ReadPrefixedString(35767));
                        }
                        if (AppSettings.DesignZeroCount > 0)
                        {
                            Console.WriteLine(EncodedStringTable.ReadPrefixedString(35802));
                            for (int ii = 0; ii < AppSettings.DesignZeroCount; ii++)
                                Console.WriteLine(VectorConversion.FormatComplex(VectorConversion.MakeComplex(plotChart.Series[0].Points[ii].XValue, plotChart.Series[0].Points[ii].YValues[0]), true));
                            Console.WriteLine(EncodedStringTable.ReadPrefixedString(35823));
                        }
                        if (AppSettings.AddedZeroCount > 0)
                        {
                            Console.WriteLine(EncodedStringTable.ReadPrefixedString(35858));
                            // Same layout on plotChart.Series[0]: the DesignZeroCount points come
                            // first, then AddedZeroCount more. For example, DesignZeroCount 4 and AddedZeroCount
                            // 1 give indices 0-3, then 4.
                            for (int ii = AppSettings.DesignZeroCount; ii < AppSettings.DesignZeroCount + AppSettings.AddedZeroCount; ii++)
                                Console.WriteLine(VectorConversion.FormatComplex(VectorConversion.MakeComplex(plotChart.Series[0].Points[ii].XValue, plotChart.Series[0].Points[ii].YValues[0]), true));
                            Console.WriteLine(EncodedStringTable.ReadPrefixedString(35879));
                        }
                        Console.WriteLine(EncodedStringTable.ReadPrefixedString(35914));
                    }
                    
                }
                catch (Exception ex) when (ex is System.IO.IOException || ex is UnauthorizedAccessException)
                {
                    MessageBox.Show(EncodedStringTable.ReadPrefixedString(35977) + ex.Message);
                    return;
                }
                finally
                {
                    // Runs on every exit path, including the return in the catch, so the file
                    // handle is released.
                    if(sw != null) sw.Close();
                }                
            }
        }
        #endregion
        
    }
}
