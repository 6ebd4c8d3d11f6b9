/*
 * Exports the chart as an image to the clipboard or a file, exports its series values as delimited
 * text, and handles the form's quantization and override controls. Image export briefly adds a
 * title and a white background to the chart, renders it, then restores a transparent background
 * and removes the title. Data export redirects Console to a StreamWriter on the chosen file and
 * writes rows read straight from the chart's series. The control handlers write into AppSettings
 * and FixedPointMath.QuantizationSettings, which other code reads back; for example, IsSeeking
 * chooses the image title in non-linear mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using Dew.Math;


namespace App.Charting
{
    public partial class MainForm4 : Form
    {
        /// <summary>
        /// SaveType is compared with table strings: one value sends a PNG to the clipboard, and
        /// four others pick a file format. Any other value still opens the dialog, but nothing is
        /// saved.
        /// </summary>
        void ExportChartImage(string SaveType)
        {
            try
            {
                // The title suffix has a default for linear mode. Non-linear mode replaces it, and
                // IsSeeking replaces it again.
                string StrType = EncodedStringTable.ReadPrefixedString(11631);

                if (!AppSettings.ActiveDisplayOptions.IsLinear)
                {
                    StrType = EncodedStringTable.ReadPrefixedString(11561);
                    if (AppSettings.IsSeeking)
                    {
                        StrType = EncodedStringTable.ReadPrefixedString(14019);
                    }
                }

                chart.BackColor = Color.White;
                chart.Titles.Add(EncodedStringTable.ReadPrefixedString(14076) + StrType);
                // The title font size is scaled by the inverse of the zoom so the printed title
                // stays a steady size; a DpiScale of zero would give a non-finite size and the catch
                // below would report it.
                chart.Titles[0].Font = new Font(EncodedStringTable.ReadPrefixedString(13505), Convert.ToSingle(AppSettings.BaseFontSize / AppSettings.DpiScale), FontStyle.Bold);
                
                if (SaveType == EncodedStringTable.ReadPrefixedString(14014))
                {
                    // The PNG is rendered into memory, decoded, and copied into a new Bitmap, so
                    // the clipboard image does not depend on the decoded image or the stream, both
                    // of which are disposed right after.
                    MemoryStream stream = new MemoryStream();
                    try
                    {
                        chart.SaveImage(stream, System.Drawing.Imaging.ImageFormat.Png);
                        using (Image decoded = Image.FromStream(stream))
                            Clipboard.SetDataObject(new Bitmap(decoded));
                    }
                    finally
                    {
                        if (stream != null) stream.Dispose();
                    }
                }
                else
                {
                    // FilterIndex is 1-based, so values 1 to 4 preselect the entry matching
                    // SaveType. The format written below comes from SaveType, not from the entry
                    // the user finally selects.
                    saveDialog.Filter = EncodedStringTable.ReadPrefixedString(14105);
                    saveDialog.InitialDirectory = AppSettings.InputPath;
                    // Clearing FileName means a cancelled dialog leaves an empty name, which the
                    // check below treats as nothing to save. The DialogResult itself is never
                    // consulted.
                    saveDialog.FileName = null;
                    if (SaveType == EncodedStringTable.ReadPrefixedString(9001))
                    {
                        saveDialog.FilterIndex = 1;
                    }
                    if (SaveType == EncodedStringTable.ReadPrefixedString(9051))
                    {
                        saveDialog.FilterIndex = 2;
                    }
                    if (SaveType == EncodedStringTable.ReadPrefixedString(9101))
                    {
                        saveDialog.FilterIndex = 3;
                    }
                    if (SaveType == EncodedStringTable.ReadPrefixedString(9149))
                    {
                        saveDialog.FilterIndex = 4;
                    }
                    DialogResult result = saveDialog.ShowDialog();
                if (saveDialog.FileName != "")
                {
                    if (SaveType == EncodedStringTable.ReadPrefixedString(9001)) chart.SaveImage(saveDialog.FileName, System.Drawing.Imaging.ImageFormat.Png);
                    if (SaveType == EncodedStringTable.ReadPrefixedString(9051)) chart.SaveImage(saveDialog.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                    if (SaveType == EncodedStringTable.ReadPrefixedString(9101)) chart.SaveImage(saveDialog.FileName, System.Drawing.Imaging.ImageFormat.Gif);
                    if (SaveType == EncodedStringTable.ReadPrefixedString(9149)) chart.SaveImage(saveDialog.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
                }
                }

                // The background and title are restored here, after either the clipboard or the
                // file path has finished.
                chart.BackColor = Color.Transparent;
                chart.Titles.RemoveAt(0);
            }
            catch
            {
                ShowStatus(EncodedStringTable.ReadPrefixedString(14220), 2);
            }
        }

        /// <summary>
        /// Asks for a file, builds a header whose lines each start with DLim, then writes one row
        /// per point through a redirected Console. A second delimiter, plus extra lines before and
        /// after the rows, are used when the second filter entry was chosen.
        /// </summary>
        private void ExportDataToFile(object sender, EventArgs e)
        {

            saveDialog.Filter = EncodedStringTable.ReadPrefixedString(14247);
            saveDialog.InitialDirectory = AppSettings.InputPath;
            saveDialog.FileName = null;
            saveDialog.FilterIndex = 1;
            saveDialog.ShowDialog();

            StreamWriter ExportText = null;

            string OutputString = "";

            string InsertIntoBody = "";

            string SepType = "";

            string DLim = EncodedStringTable.ReadPrefixedString(14372);
            if (saveDialog.FilterIndex == 2)
            {
                DLim = EncodedStringTable.ReadPrefixedString(14379);
            }
            // The header is built even if the dialog was cancelled; in that case nothing is
            // written.
            OutputString = DLim + AppSettings.TitleText + AppSettings.SubtitleText + EncodedStringTable.ReadPrefixedString(2042);
            OutputString = OutputString + DLim + string.Format(EncodedStringTable.ReadPrefixedString(2045), DateTime.Now);
            OutputString = OutputString + DLim + EncodedStringTable.ReadPrefixedString(14386);
            OutputString = OutputString + DLim + EncodedStringTable.ReadPrefixedString(2042);

            // The column header depends on display mode. In non-linear mode it includes the filter
            // name at PhaseIndex.
            if (!AppSettings.ActiveDisplayOptions.IsLinear)
            {
                string sDLim = OutputString;
                string[] sA = { sDLim, DLim, EncodedStringTable.ReadPrefixedString(13154), AppSettings.FilterNames[AppSettings.PhaseIndex], EncodedStringTable.ReadPrefixedString(14427) };
                OutputString = string.Concat(sA);
            }            
            else OutputString = OutputString + DLim + EncodedStringTable.ReadPrefixedString(14480);

            if (saveDialog.FileName != "")
            {
                try
                {
                    ExportText = new StreamWriter(saveDialog.FileName, false);
                    // From here on, every Console.Write and WriteLine in this method goes to the
                    // file.
                    Console.SetOut(ExportText);
                    Console.WriteLine(OutputString);
                    if (saveDialog.FilterIndex == 2) Console.WriteLine(EncodedStringTable.ReadPrefixedString(14525));
                    if (!AppSettings.ActiveDisplayOptions.IsLinear)
                    {
                        // Writes BinCount rows, each holding the X and Y of series 0 and the Y of
                        // series 2. For example, BinCount 256 gives rows 0 to 255, so both series
                        // need at least that many points.
                        for (int i = 0; i < AppSettings.BinCount; i++)
                        {
                            if (saveDialog.FilterIndex == 2)
                                Console.Write(String.Format(EncodedStringTable.ReadPrefixedString(14548), chart.Series[0].Points[i].XValue, chart.Series[0].Points[i].YValues[0], chart.Series[2].Points[i].YValues[0]));
                            else
                                Console.Write(String.Format(EncodedStringTable.ReadPrefixedString(14611), chart.Series[0].Points[i].XValue, chart.Series[0].Points[i].YValues[0], chart.Series[2].Points[i].YValues[0]));
                        }
                    }
                    else
                    {                                            
                        // Convert.ToInt16 rounds each axis limit to the nearest whole number,
                        // rounding halves to even. It throws OverflowException outside the short
                        // range, and the catch below does not take that exception. For example,
                        // limits 0 and 1023 give 1024 rows, since both ends are included.
                        int iLowerEndPoint = Convert.ToInt16(chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Minimum);
                        int iUpperEndPoint = Convert.ToInt16(chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.Maximum);
                        for (int i = iLowerEndPoint; i <= iUpperEndPoint; i++)
                        {
                            // Each row pairs the Y values of series 0 and 1 as one complex number,
                            // and those of series 2 and 3 as another, both formatted by
                            // FormatComplex.
                            SepType = FormatComplex(VectorConversion.MakeComplex(chart.Series[0].Points[i].YValues[0], chart.Series[1].Points[i].YValues[0]));
                            InsertIntoBody = FormatComplex(VectorConversion.MakeComplex(chart.Series[2].Points[i].YValues[0], chart.Series[3].Points[i].YValues[0]));
                            if (saveDialog.FilterIndex == 2)
                                Console.Write(String.Format(EncodedStringTable.ReadPrefixedString(14672), i, SepType, InsertIntoBody));
                            else
                                Console.Write(String.Format(EncodedStringTable.ReadPrefixedString(14699), i, SepType, InsertIntoBody));
                        }
                    }
                    if (saveDialog.FilterIndex == 2)
                    {
                        Console.WriteLine(EncodedStringTable.ReadPrefixedString(14724));
                    }
                }
                catch (Exception err) when (err is IOException || err is UnauthorizedAccessException)
                {                   
                    // Only IO and access errors are caught. Closing and nulling the writer stops
                    // the finally block from reporting success.
                    MessageBox.Show(err.Message, EncodedStringTable.ReadPrefixedString(7486), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (ExportText != null) ExportText.Close();
                    ExportText = null;
                }
                finally
                {
                    // The success message is shown only when the writer was created and no
                    // IOException was thrown while writing.
                    if (ExportText != null)
                    {
                        ExportText.Close();
                        MessageBox.Show(EncodedStringTable.ReadPrefixedString(7513), EncodedStringTable.ReadPrefixedString(7486), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }                
            }
        }

        /// <summary>
        /// Chooses among three format strings by the imaginary part, so tiny rounding residue
        /// prints as a plain real number.
        /// </summary>
        string FormatComplex(TCplx CplxParam)
        {
            double ErrThreshold = 1e-7;
            // An imaginary part of 5e-8 is within the threshold and takes the real-only format,
            // while 0.001 takes one of the complex formats.
            if (Math.Abs(CplxParam.Im) > ErrThreshold)
            {
                if (CplxParam.Im > 0) return string.Format(EncodedStringTable.ReadPrefixedString(14729), CplxParam.Re, CplxParam.Im);

                // A negative imaginary part goes to its own format with its magnitude: for
                // example, Im -0.5 passes 0.5.
                return string.Format(EncodedStringTable.ReadPrefixedString(14762), CplxParam.Re, Math.Abs(CplxParam.Im));
            }

            return string.Format(EncodedStringTable.ReadPrefixedString(14795), CplxParam.Re);
        }

        private void OnPlaceholderClick(object sender, EventArgs e)
        {
        }

        private void OnRangeSelectionChanged(object sender, EventArgs e)
        {
            // Index 0 turns rounding on. Any other index, including -1 when nothing is selected,
            // turns it off.
            if ((rangeCombo.SelectedIndex) == 0) FixedPointMath.QuantizationSettings.RoundResult = true;
            else FixedPointMath.QuantizationSettings.RoundResult = false;
        }

        private void OnBitsChanged(object sender, EventArgs e)
        {
            ValidateBitsInput();
        }

        /// <summary>
        /// Colours the bits input by validity and, when autoRefresh is set, applies a valid value
        /// to the quantization settings.
        /// </summary>
        private void ValidateBitsInput()
        {
            int value = 0;
            try
            {
                // Conversion throws OverflowException outside the short range. The assignment then
                // never happens, so value is still 0 and the catch marks the input red.
                value = Convert.ToInt16(bitsInput.Value);
            }
            catch
            {
                if (value == 0) bitsInput.ForeColor = Color.Red;
                return;
            }

            // A value below WordBits is marked red and changes no settings.
            if (value < FixedPointMath.QuantizationSettings.WordBits) bitsInput.ForeColor = Color.Red;
            else
            {
                bitsInput.ForeColor = Color.Green;
                if (autoRefresh)
                {
                    FixedPointMath.QuantizationSettings.Tolerance = value;
                    // The limits are those of a signed word of the given width: for example, value
                    // 8 gives a threshold of 127 and a span of -128.
                    FixedPointMath.QuantizationSettings.Threshold = Math.Pow(2, value - 1) - 1;
                    FixedPointMath.QuantizationSettings.Span = (-Math.Pow(2, (value - 1)));
                }
            }
        }

        private void OnOverrideChecked(object sender, EventArgs e)
        {
            ApplyOverride(overrideCheck.Checked);
        }

        /// <summary>
        /// In non-linear mode, turns the override on or off by rewriting display flags, colours,
        /// channel rounding and the mute and seeking flags, then syncing controls from them.
        /// </summary>
        private void ApplyOverride(bool enabled)
        {
            int i;

            // In linear mode the toggle changes nothing, whatever state the checkbox shows.
            if (AppSettings.ActiveDisplayOptions.IsLinear) return;

            if (enabled == true)
            {
                modeCombo.SelectedIndex = 0;
                modeCombo.Enabled = false;
                AppSettings.IsSeeking = true;
                // A fresh BinCount by MaxHistory matrix replaces the previous one, discarding its
                // contents.
                dataMatrix = new Matrix(AppSettings.BinCount, AppSettings.MaxHistory);
                AppSettings.ActiveDisplayOptions.Series0Active = false;
                AppSettings.ActiveDisplayOptions.Series2Active = true;
                AppSettings.ActiveDisplayOptions.Color2Index = 7;
                AppSettings.ActiveDisplayOptions.ColorIndex = 7;
                // Controls are synced from the flags just set: with Series0Active false,
                // customRangeCheck is unchecked and colorCombo2 disabled.
                customRangeCheck.Checked = AppSettings.ActiveDisplayOptions.Series0Active;
                colorCombo2.Enabled = AppSettings.ActiveDisplayOptions.Series0Active;
                precisionLabel.Enabled = false;
                autoScaleCheck2.Checked = AppSettings.ActiveDisplayOptions.Series2Active;
                colorCombo2.SelectedIndex = AppSettings.ActiveDisplayOptions.Color2Index;
                colorCombo.SelectedIndex = AppSettings.ActiveDisplayOptions.ColorIndex;
                AppSettings.ActiveDisplayOptions.QuantOptSet = true;
                // Every slot up to LabelCount loses rounding, except slots whose ShapeName
                // matches, which get rounding with a resolution of 0.125.
                for (i = 0; i < AppSettings.LabelCount; i++)
                {
                    AppSettings.ChannelSlots[i].EnableRounding = false;
                    if (AppSettings.ChannelSlots[i].ShapeName == EncodedStringTable.ReadPrefixedString(14808))
                    {
                        AppSettings.ChannelSlots[i].EnableRounding = true;
                        AppSettings.ChannelSlots[i].Resolution = 0.125;
                    }
                }
                AppSettings.IsMuted = true;
                this.Text = EncodedStringTable.ReadPrefixedString(14831);
            }
            else
            {
                // Turning the override off does not restore the colours, the matrix or the
                // per-slot rounding set above.
                modeCombo.Enabled = true;
                AppSettings.ActiveDisplayOptions.Series0Active = true;
                AppSettings.ActiveDisplayOptions.Series2Active = true;
                customRangeCheck.Checked = true;
                colorCombo2.Enabled = AppSettings.ActiveDisplayOptions.Series0Active;
                colorCombo.Enabled = AppSettings.ActiveDisplayOptions.Series2Active;
                AppSettings.IsSeeking = false;
                AppSettings.IsMuted = false;
                AppSettings.ActiveDisplayOptions.QuantOptSet = false;
                if (!AppSettings.ActiveDisplayOptions.IsLinear) this.Text = EncodedStringTable.ReadPrefixedString(13214);
            }
        }

        private void ShowWarning()
        {
            ShowStatus(EncodedStringTable.ReadPrefixedString(14922), 2);
        }

        private void ShowInfo()
        {
            ShowStatus(EncodedStringTable.ReadPrefixedString(12835), 0);
        }

        private void UpdateFixedState()
        {
            // When saved, the mode is forced to index 0, and fixedCheck is forced on and locked.
            if (AppSettings.IsSaved)
            {
                modeCombo.SelectedIndex = 0;
                modeCombo.Enabled = false;
                fixedCheck.Checked = true;
                fixedCheck.Enabled = false;
            }
            else
            {
                // Re-enabling leaves fixedCheck's checked state as it was.
                modeCombo.Enabled = true;
                fixedCheck.Enabled = true;
            }
        }

        private void RefreshStatus()
        {
            // Chart points are updated first so that the markers refreshed last match them.
            UpdateChartPoints();

            statusLabel.Text = EncodedStringTable.ReadPrefixedString(14971) + AppSettings.HeadIndex.ToString();

            // Refresh repaints the status bar at once, so the new head index shows before marker
            // work runs.
            statusBar.Refresh();

            RefreshMarkersAndStatus();
        }

        private void UpdateBitsRange()
        {
            if (FixedPointMath.QuantizationSettings.Mode == 2)
            {
                // Raising Minimum also raises a NumericUpDown Value that is below it up to
                // WordBits.
                bitsInput.Minimum = (decimal)FixedPointMath.QuantizationSettings.WordBits;
                bitsInput.Enabled = true;
                rangeCombo.Enabled = true;
            }
            else
            {
                bitsInput.Enabled = false;
                rangeCombo.Enabled = false;
            }
            UpdateStatusText();
            // Cache use is switched off after any mode change.
            AppSettings.UseCache = false;
        }

        private void ComputeFirstResult()
        {               
            // The product of TimeVector and firstVector goes with originX to the processor, and
            // the result becomes MagnitudeVector. ComputeSecondResult does the same with
            // FrequencyVector, secondVector and originY through the copy variant.
            AppSettings.MagnitudeVector = channelProcessor.ComputeSpectrum(AppSettings.TimeVector * firstVector, originX);
        }

        private void ComputeSecondResult()
        {            
            AppSettings.PhaseVector = channelProcessor.ComputeSpectrumCopy(AppSettings.FrequencyVector * secondVector, originY);
        }       
    }
}
