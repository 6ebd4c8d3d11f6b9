/*
 * Loads a saved settings file into the form, either from a path in the recent-files list or from
 * one picked in the open dialog. LoadSettings reads the text and hands it to TryParseSettings.
 * TryParseSettings checks a SHA-1 hash stored at the end of the text, parses a fixed sequence of
 * named sections, and then pushes the loaded values into the controls, grids and chart.
 * LoadSettings uses the result to set the status message, the output path, the recent-file list
 * and the window title. The shared isReady flag is false while parsing, is set true once controls
 * are filled, and is also set true by LoadSettings after a failed parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using Dew.Signal.Audio;
using Dew.Math;
using Dew.Signal;

namespace App.Charting
{
    public partial class MainForm3 : Form
    {
        private CheckBox EnableOptionCheckBox;
        private CheckBox EnableCheck;
        private CheckBox FirstModeCheck;
        private CheckBox SecondModeCheck;
        private NumericUpDown LowerLimitUpDown;
        private NumericUpDown RangeEndInput;
        private Button MenuButton;
        private ComboBox PointCountCombo;
        private NumericUpDown numericWindowSize;
        private OpenFileDialog fileDialog;
        private NumericUpDown MaxValueInput;
        private NumericUpDown MinValueInput;
        private ComboBox SourceSelector;
        private ComboBox ChartTypeSelector;
        /// <summary>
        /// Indexed 0 to 3 by the four recent-file handlers, so it must hold at least four entries
        /// whenever those menu items can be clicked.
        /// </summary>
        private string[] recentFiles;
        private void OnRecentFile0Click(object sender, EventArgs e) { LoadSettings(recentFiles[0]); }
        private void OnRecentFile1Click(object sender, EventArgs e) { LoadSettings(recentFiles[1]); }
        private void OnRecentFile2Click(object sender, EventArgs e) { LoadSettings(recentFiles[2]); }
        private void OnRecentFile3Click(object sender, EventArgs e) { LoadSettings(recentFiles[3]); }
        /// <summary>
        /// A null path tells LoadSettings to ask for a file through the dialog instead of using a
        /// stored path.
        /// </summary>
        private void OnOpenDialogClick(object sender, EventArgs e) { LoadSettings(null); }
        private void LoadSettings(string filePath)
        {
            string content = null;
            bool parsed;
            // ShowDialog's result is ignored; a cancelled dialog leaves FileName empty, so the
            // read below is skipped, content stays null and nothing else changes.
            if (filePath == null)
            {
                this.fileDialog.Filter = EncodedStringTable.ReadPrefixedString(34104);
                this.fileDialog.InitialDirectory = AppSettings.InputPath;
                // FileName is cleared first so that a cancel cannot reuse the previously loaded
                // file.
                this.fileDialog.FileName = (string)null;
                this.fileDialog.ShowDialog();
            }
            else this.fileDialog.FileName = filePath;
            try
            {
                if (this.fileDialog.FileName != "") content = File.ReadAllText(this.fileDialog.FileName);
            }
            catch
            {
                // A read failure leaves content null, so only this level 3 status is shown and
                // settings, path and title stay as they were.
                ShowStatus(EncodedStringTable.ReadPrefixedString(34167), 3);
            }
            if (content != null)
            {
                parsed = this.TryParseSettings(content);
                if (parsed)
                {
                    // Parsing succeeded: the file becomes the current output path, moves into the
                    // recent list, and is named in the title.
                    ShowStatus(EncodedStringTable.ReadPrefixedString(29654), 0);
                    AppSettings.ShowGridLines = false;
                    AppSettings.OutputPath = this.fileDialog.FileName;
                    this.PushRecentFile(AppSettings.OutputPath);
                    // Both title forms share the title text, prefix and file name and differ only
                    // in the closing text, chosen by whether PrefixText equals one table string.
                    if (AppSettings.PrefixText == EncodedStringTable.ReadPrefixedString(12872)) this.Text = (AppSettings.TitleText + EncodedStringTable.ReadPrefixedString(2031) + AppSettings.PrefixText + EncodedStringTable.ReadPrefixedString(29709) + Path.GetFileName(this.fileDialog.FileName) + EncodedStringTable.ReadPrefixedString(2910));
                    else this.Text = AppSettings.TitleText + EncodedStringTable.ReadPrefixedString(2031) + AppSettings.PrefixText + EncodedStringTable.ReadPrefixedString(29709) + System.IO.Path.GetFileName(this.fileDialog.FileName) + EncodedStringTable.ReadPrefixedString(34006);
                }
                else
                {
                    // On a failed parse the message depends on IsCalibrated; the output path is
                    // dropped and isReady is restored, because TryParseSettings set it false.
                    if (!AppSettings.IsCalibrated) ShowStatus(EncodedStringTable.ReadPrefixedString(34222), 2);
                    else ShowStatus(EncodedStringTable.ReadPrefixedString(29714), 2);
                    AppSettings.OutputPath = null;
                    this.isReady = true;
                }
            }
        }
        /// <summary>
        /// Returns false as soon as the hash check or any section fails, leaving isReady false; on
        /// success it fills the controls and returns true.
        /// </summary>
        private bool TryParseSettings(string content)
        {
            this.isReady = false;
            int markerIndex;
            string storedHash;
            string computedHash;
            if (content.Contains(EncodedStringTable.ReadPrefixedString(33995)))
            {
                // Only the first occurrence of the marker is used; everything from there to the
                // end is hash plus line end.
                markerIndex = content.IndexOf(EncodedStringTable.ReadPrefixedString(33995));
                // The stored hash starts right after the marker and stops before the line end
                // that closes the file.
                storedHash = content.Substring(markerIndex + EncodedStringTable.ReadPrefixedString(33995).Length, content.Length - (markerIndex + EncodedStringTable.ReadPrefixedString(33995).Length + Environment.NewLine.Length));
                // The content is cut at the marker so the hash covers only the text before it.
                // Example: length 100, marker at 60 with length 5, newline length 2 gives a stored
                // hash from 65 of length 100 − 67 = 33, and the content keeps characters 0 to 59.
                content = content.Remove(markerIndex, content.Length - markerIndex);
                // The string from the table is appended before hashing, so the stored value must
                // have been computed over the same content plus that suffix.
                computedHash = LicenseValidator.ComputeSha1Hex(content + EncodedStringTable.ReadPrefixedString(33980));
                if (computedHash != storedHash) return false;
            }
            else return false;
            // Rows the writer ended with this line end are read as lines.
            content = content.Replace(EncodedStringTable.ReadPrefixedString(1338), Environment.NewLine);
            // A required marker must be present before any section is parsed; the sections are
            // then tried in this fixed order and the first one that fails stops the rest.
            if (!content.Contains(EncodedStringTable.ReadPrefixedString(33882))) return false;
            else if (!ParseSection(EncodedStringTable.ReadPrefixedString(34303), content)) return false;
            else if (!ParseSection(EncodedStringTable.ReadPrefixedString(34344), content)) return false;
            else if (!ParseSection(EncodedStringTable.ReadPrefixedString(34371), content)) return false;
            else if (!ParseSection(EncodedStringTable.ReadPrefixedString(27075), content)) return false;
            else if (!ParseSection(EncodedStringTable.ReadPrefixedString(34420), content)) return false;
            else if (!ParseSection(EncodedStringTable.ReadPrefixedString(34449), content)) return false;
            else if (!ParseSection(EncodedStringTable.ReadPrefixedString(34478), content)) return false;
            else if (!ParseSection(EncodedStringTable.ReadPrefixedString(34515), content)) return false;
            else if (!ParseSection(EncodedStringTable.ReadPrefixedString(34526), content)) return false;
            else if (!ParseSection(EncodedStringTable.ReadPrefixedString(34537), content)) return false;
            else if (!ParseSection(EncodedStringTable.ReadPrefixedString(34582), content)) return false;
            else if (!ParseSection(EncodedStringTable.ReadPrefixedString(34621), content)) return false;
            else if (!ParseSection(EncodedStringTable.ReadPrefixedString(34664), content)) return false;
            else if (!ParseSection(EncodedStringTable.ReadPrefixedString(34703), content)) return false;
            else if (!ParseSection(EncodedStringTable.ReadPrefixedString(34724), content)) return false;
            else if (!ParseSection(EncodedStringTable.ReadPrefixedString(34765), content)) return false;
            else if (!ParseSection(EncodedStringTable.ReadPrefixedString(34812), content)) return false;
            else if (!ParseSection(EncodedStringTable.ReadPrefixedString(34863), content)) return false;
            else
            {
                // IsSmoothed is held true only while the normalization controls and marker are set
                // from the loaded values, then cleared.
                AppSettings.IsSmoothed = true;
                this.EnableOptionCheckBox.Checked = AppSettings.NormalizeGain;
                this.UpdateMarker(AppSettings.NormalizeGain, false);
                this.LowerLimitUpDown.Text = AppSettings.NormalizationValues[0].ToString();
                this.RangeEndInput.Text = AppSettings.NormalizationValues[1].ToString();
                AppSettings.IsSmoothed = false;
                this.ChartTypeSelector.SelectedIndex = FixedPointMath.QuantizationSettings.Mode;
                // Convert.ToInt16 turns the negated flag into 0 or 1, so an enabled setting
                // selects item 0 and a disabled one item 1.
                this.SourceSelector.SelectedIndex = (int)Convert.ToInt16(!FixedPointMath.QuantizationSettings.IsEnabled);
                // Values must fit the control's Minimum and Maximum, otherwise setting Value
                // throws.
                this.MinValueInput.Value = (decimal)Convert.ToInt16(FixedPointMath.QuantizationSettings.WordBits);
                this.MaxValueInput.Value = (decimal)Convert.ToInt16(FixedPointMath.QuantizationSettings.Revision);
                this.numericWindowSize.Value = (decimal)AppSettings.FontSize;
                // isReady is set before the grids and chart are rebuilt, so those calls run with
                // the form marked ready.
                this.isReady = true;
                this.FillPhaseGrid();
                this.FillMagnitudeGrid();
                this.RebuildPlotSeries();
                this.ApplySeriesStyle(AppSettings.LastMessage);
                this.SetToggleState(AppSettings.UseDefaults);
                this.UpdateChart();
                AppSettings.IsRunning = false;
                this.UpdateStatus(EncodedStringTable.ReadPrefixedString(30828));
                this.UpdateStatus(EncodedStringTable.ReadPrefixedString(31192));
                // The point list is filled one of two ways depending on FilterSettings.Title;
                // either way it must end up with at least one item for the SelectedIndex of 0
                // below.
                if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500)) this.FillPointIndexItems();
                else this.FillDefaultItems();
                this.PointCountCombo.SelectedIndex = 0;
                this.SetControlsEnabled(EncodedStringTable.ReadPrefixedString(28129));
                this.ResetControls();
                // In mode 2 the mode checkboxes, the option checkbox and the menu button are
                // disabled and the status text is refreshed; any other mode enables them again.
                // Both paths leave EnableCheck checked.
                if (FixedPointMath.QuantizationSettings.Mode == 2)
                {
                    this.UpdateStatusText();
                    this.SecondModeCheck.Enabled = false;
                    this.FirstModeCheck.Enabled = false;
                    this.EnableCheck.Checked = true;
                    this.EnableOptionCheckBox.Enabled = false;
                    this.MenuButton.Enabled = false;
                }
                else
                {
                    this.SecondModeCheck.Enabled = true;
                    this.FirstModeCheck.Enabled = true;
                    this.EnableCheck.Checked = true;
                    this.EnableOptionCheckBox.Enabled = true;
                    this.MenuButton.Enabled = true;
                }
                return true;
            }
        }
    }
}
