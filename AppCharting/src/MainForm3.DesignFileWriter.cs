/*
 * Writes the current filter design and much of the window's state to a text report made of
 * sections, then appends a checksum line computed over everything written. SaveReport returns
 * early when no poles or zeros exist or the design failed, and can first ask for a target path
 * with the save dialog. It redirects Console output to a StreamWriter on AppSettings.OutputPath,
 * so every Console.Write and Console.WriteLine in the try block goes to the file, in a fixed
 * section order. After a successful write, the finally block closes the file, hashes its content,
 * appends the digest, and updates the window title, status line and recent-file list.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Dew.Math.Units;

namespace App.Charting
{
    public partial class MainForm3 : Form
    {
        /// <summary>
        /// askForFileName true shows the save dialog and stores the chosen path in
        /// AppSettings.OutputPath. False reuses whatever OutputPath already holds. If OutputPath is
        /// null, nothing is written and no status is shown.
        /// </summary>
        private void SaveReport(bool askForFileName)
        {
            StreamWriter osw_TextWriter;
            int i, j;
            // sout and sval hold the file text read back and its hash for the checksum line; fit
            // holds the profile text or its fallback.
            string sout, sval, fit;
            StreamWriter appendText;

            // All four counts at zero means there are no poles or zeros to save, so the method
            // reports through ShowStatus with code 1 and writes nothing. One nonzero count is
            // enough to continue.
            if (AppSettings.DesignPoleCount == 0 && AppSettings.AddedPoleCount == 0 && AppSettings.DesignZeroCount == 0 && AppSettings.AddedZeroCount == 0)
            {
                ShowStatus(EncodedStringTable.ReadPrefixedString(32863), 1);
                return;
            }
            // A failed design is refused with status code 2 before any dialog or file is touched.
            if (AppSettings.DesignFailed)
            {
                ShowStatus(EncodedStringTable.ReadPrefixedString(32966), 2);
                return;
            }

            // CloseConnection runs before the dialog and before the file is opened, on both the
            // dialog path and the direct path.
            CloseConnection();
            if (askForFileName)
            {
                SaveDialog.Filter = EncodedStringTable.ReadPrefixedString(33055);
                SaveDialog.InitialDirectory = AppSettings.InputPath;
                // FileName is cleared before the dialog opens, so an empty name afterwards means
                // no file was chosen. The method then returns and OutputPath keeps its previous
                // value. The DialogResult itself is not tested.
                SaveDialog.FileName = null;

                DialogResult rez = SaveDialog.ShowDialog();
                if (SaveDialog.FileName != "") AppSettings.OutputPath = SaveDialog.FileName;
                else return;
            }
            osw_TextWriter = null;
            if (AppSettings.OutputPath != null)
            {
                try
                {
                    // The append flag false truncates any existing file at OutputPath, so the
                    // report fully replaces earlier content.
                    osw_TextWriter = new StreamWriter(AppSettings.OutputPath, false);
                    // From here on, Console output goes to this writer. Every section below is
                    // written through Console rather than through osw_TextWriter directly.
                    Console.SetOut(osw_TextWriter);
                    // Each section follows one pattern: a heading line made of the ID 2037 piece
                    // plus a piece specific to that section, then its data, then a line holding
                    // the ID 33195 piece. Within a record, the ID 3870 piece follows each field
                    // except the last, which is followed by the ID 1338 piece.
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(2037) + EncodedStringTable.ReadPrefixedString(34303));
                    Console.WriteLine(AppSettings.GrowthFactor);
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(33195));
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(2037) + EncodedStringTable.ReadPrefixedString(34344));
                    // Divisor indexes FilterNames directly, so it must lie within that array's
                    // bounds or the write fails into the catch block.
                    Console.WriteLine(AppSettings.SamplingRate + EncodedStringTable.ReadPrefixedString(3870) + AppSettings.FilterNames[AppSettings.Divisor]);
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(33195));
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(2037) + EncodedStringTable.ReadPrefixedString(34371));

                    // A single record of eight fields: seven from FilterSettings and then
                    // AppSettings.IsSelecting as the closing field.
                    Console.Write(FilterSettings.Title + EncodedStringTable.ReadPrefixedString(3870));
                    Console.Write(FilterSettings.IsEnabled + EncodedStringTable.ReadPrefixedString(3870));
                    Console.Write(FilterSettings.ShapeName + EncodedStringTable.ReadPrefixedString(3870));
                    Console.Write(FilterSettings.FilterKind + EncodedStringTable.ReadPrefixedString(3870));
                    Console.Write(FilterSettings.RemezKind + EncodedStringTable.ReadPrefixedString(3870));
                    Console.Write(FilterSettings.StopbandAttenuation + EncodedStringTable.ReadPrefixedString(3870));
                    Console.Write(FilterSettings.PassbandRipple + EncodedStringTable.ReadPrefixedString(3870));
                    Console.Write(AppSettings.IsSelecting + EncodedStringTable.ReadPrefixedString(1338));

                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(33195));
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(2037) + EncodedStringTable.ReadPrefixedString(27075));

                    // The element count comes first, then the values. With an empty
                    // EdgeFrequencies only the count and its ID 3870 piece are written, and no ID
                    // 1338 piece closes the record.
                    Console.Write(FilterSettings.EdgeFrequencies.Length + EncodedStringTable.ReadPrefixedString(3870));
                    for (i = 0; i < FilterSettings.EdgeFrequencies.Length; i++)
                    {
                        if (i == FilterSettings.EdgeFrequencies.Length - 1) Console.Write(FilterSettings.EdgeFrequencies[i].ToString() + EncodedStringTable.ReadPrefixedString(1338));
                        else Console.Write(FilterSettings.EdgeFrequencies[i].ToString() + EncodedStringTable.ReadPrefixedString(3870));
                    }
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(33195));
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(2037) + EncodedStringTable.ReadPrefixedString(34420));
                    // The row count is written on its own line so that both column records below
                    // can be sized. For example, BandEdgeCount 3 gives two records of three values
                    // each, column 0 first.
                    Console.WriteLine(AppSettings.BandEdgeCount);
                    // BandTable is written column by column: all BandEdgeCount rows of column 0,
                    // then all rows of column 1. BandEdgeCount must not exceed the first dimension of
                    // the table.
                    for (j = 0; j < 2; j++)
                    {
                        for (i = 0; i < AppSettings.BandEdgeCount; i++)
                        {
                            if (i == AppSettings.BandEdgeCount - 1) Console.Write(AppSettings.BandTable[i, j].ToString() + EncodedStringTable.ReadPrefixedString(1338));
                            else Console.Write(AppSettings.BandTable[i, j].ToString() + EncodedStringTable.ReadPrefixedString(3870));
                        }
                    }
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(33195));
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(2037) + EncodedStringTable.ReadPrefixedString(34449));
                    // The four counts are written as design poles, design zeros, added poles,
                    // added zeros. The pole and zero tables later in the file use the sums
                    // DesignPoleCount + AddedPoleCount and DesignZeroCount + AddedZeroCount.
                    Console.Write(AppSettings.DesignPoleCount + EncodedStringTable.ReadPrefixedString(3870));
                    Console.Write(AppSettings.DesignZeroCount + EncodedStringTable.ReadPrefixedString(3870));
                    Console.Write(AppSettings.AddedPoleCount + EncodedStringTable.ReadPrefixedString(3870));
                    Console.Write(AppSettings.AddedZeroCount + EncodedStringTable.ReadPrefixedString(1338));
                    // SectionTotal gets a line of its own and sets the number of rows that follow.
                    Console.WriteLine(FilterDesigner.SectionTotal);
                    // Each row is the section's weight followed by six complex entries of
                    // SosMatrix row i, so there are seven fields per record. SectionTotal 2 gives
                    // 2 records and 14 fields.
                    for (i = 0; i < FilterDesigner.SectionTotal; i++)
                    {
                        Console.Write(FilterDesigner.SectionWeights.Values[i].ToString() + EncodedStringTable.ReadPrefixedString(3870));
                        for (j = 0; j < 6; j++)
                        {
                            if (j == 5) Console.Write(Math387.CplxToStr(FilterDesigner.SosMatrix.CValues[i, j], 4, 15) + EncodedStringTable.ReadPrefixedString(1338));
                            else Console.Write(Math387.CplxToStr(FilterDesigner.SosMatrix.CValues[i, j], 4, 15) + EncodedStringTable.ReadPrefixedString(3870));
                        }
                    }
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(33195));
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(2037) + EncodedStringTable.ReadPrefixedString(34478));
                    // NormalizeGain is followed by exactly three NormalizationValues on one
                    // record, so that array needs at least three elements.
                    Console.WriteLine(AppSettings.NormalizeGain.ToString());
                    Console.Write(AppSettings.NormalizationValues[0].ToString() + EncodedStringTable.ReadPrefixedString(3870));
                    Console.Write(AppSettings.NormalizationValues[1].ToString() + EncodedStringTable.ReadPrefixedString(3870));
                    Console.Write(AppSettings.NormalizationValues[2].ToString() + EncodedStringTable.ReadPrefixedString(1338));
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(33195));
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(2037) + EncodedStringTable.ReadPrefixedString(34515));

                    // The primary table holds DesignPoleCount + AddedPoleCount entries, and the secondary
                    // table holds DesignZeroCount + AddedZeroCount. The counts written in the earlier
                    // section let a reader size both tables.
                    for (i = 0; i < AppSettings.DesignPoleCount + AppSettings.AddedPoleCount; i++)
                    {
                        // Each pole record has seven fields in a fixed order: enabled flag, index,
                        // complex value, then four flags. The zero records below use the same
                        // layout.
                        Console.Write(AppSettings.PoleEntries[i].IsEnabled + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.PoleEntries[i].Index + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(Math387.CplxToStr(AppSettings.PoleEntries[i].Value, 4, 15) + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.PoleEntries[i].IsConjugateLinked + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.PoleEntries[i].IsFrequencyLocked + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.PoleEntries[i].IsGainLocked + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.PoleEntries[i].IsRadiusLimited + EncodedStringTable.ReadPrefixedString(1338));
                    }
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(33195));
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(2037) + EncodedStringTable.ReadPrefixedString(34526));
                    // Zero records mirror the pole layout, with their count taken as
                    // DesignZeroCount + AddedZeroCount from the earlier count section.
                    for (i = 0; i < AppSettings.DesignZeroCount + AppSettings.AddedZeroCount; i++)
                    {
                        Console.Write(AppSettings.ZeroEntries[i].IsEnabled + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.ZeroEntries[i].Index + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(Math387.CplxToStr(AppSettings.ZeroEntries[i].Value, 4, 15) + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.ZeroEntries[i].IsConjugateLinked + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.ZeroEntries[i].IsFrequencyLocked + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.ZeroEntries[i].IsGainLocked + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.ZeroEntries[i].IsRadiusLimited + EncodedStringTable.ReadPrefixedString(1338));
                    }
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(33195));
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(2037) + EncodedStringTable.ReadPrefixedString(34537));
                    // The filter order is written on its own line, followed by one record of three
                    // gain values.
                    Console.WriteLine(FilterDesigner.FilterOrder);

                    Console.Write(FilterDesigner.Gain + EncodedStringTable.ReadPrefixedString(3870));
                    Console.Write(FilterDesigner.BaseGain + EncodedStringTable.ReadPrefixedString(3870));
                    Console.Write(FilterDesigner.NumGain + EncodedStringTable.ReadPrefixedString(1338));

                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(33195));
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(2037) + EncodedStringTable.ReadPrefixedString(34582));
                    // The KeepExtraPolynomials flag comes before the two polynomial sections that
                    // follow.
                    Console.WriteLine(AppSettings.KeepExtraPolynomials);
                    // l counts values on the current output line, starting at 1, and drives the
                    // wrap after 10 values.
                    int l = 1;
                    // The numerator has AddedZeroCount + 1 values, one more than the count, so NumPolyB
                    // must hold at least that many.
                    for (i = 0; i < AppSettings.AddedZeroCount + 1; i++)
                    {
                        // When l passes 10, a line break is written and l restarts at 1. Because
                        // the separator below needs l > 1, a new line starts without a leading
                        // separator. For example, 25 values (AddedZeroCount 24) come out as lines
                        // of 10, 10 and 5.
                        if (l > 10)
                        {
                            Console.WriteLine();
                            l = 1;
                        }
                        // The separator goes before every value except the first value overall and
                        // the first value on each wrapped line.
                        if (i > 0 && l > 1) Console.Write(EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(Math387.CplxToStr(FilterDesigner.NumPolyB.CValues[i], 4, 15));
                        l++;
                    }
                    // The ID 1338 piece closes the last coefficient line, and the section end
                    // marker follows on the same WriteLine.
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(1338) + EncodedStringTable.ReadPrefixedString(33195));
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(2037) + EncodedStringTable.ReadPrefixedString(34621));
                    l = 1;
                    // The denominator uses AddedPoleCount + 1 values and the same 10-per-line
                    // wrapping. Its counter is reset first so its line breaks do not depend on the
                    // numerator's.
                    for (i = 0; i < AppSettings.AddedPoleCount + 1; i++)
                    {
                        if (l > 10)
                        {
                            Console.WriteLine();
                            l = 1;
                        }
                        if (i > 0 && l > 1) Console.Write(EncodedStringTable.ReadPrefixedString(3870));
                        // DenPolyB must hold at least AddedPoleCount + 1 values, mirroring the
                        // numerator requirement.
                        Console.Write(Math387.CplxToStr(FilterDesigner.DenPolyB.CValues[i], 4, 15));
                        l++;
                    }
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(1338) + EncodedStringTable.ReadPrefixedString(33195));
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(2037) + EncodedStringTable.ReadPrefixedString(34664));
                    // A single line holding the drag toggle state and the last status message.
                    Console.WriteLine(dragToggle.Checked + EncodedStringTable.ReadPrefixedString(3870) + AppSettings.LastMessage);
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(33195));
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(2037) + EncodedStringTable.ReadPrefixedString(34703));
                    // The selected indexes of the four selectors, the complex check box and the
                    // active tab go onto one line in this order. A selector with nothing selected
                    // writes -1.
                    Console.WriteLine(filterTypeCombo.SelectedIndex + EncodedStringTable.ReadPrefixedString(3870) +
                    typeCombo.SelectedIndex + EncodedStringTable.ReadPrefixedString(3870) +
                    kindCombo.SelectedIndex + EncodedStringTable.ReadPrefixedString(3870) +
                    ChannelSelector.SelectedIndex + EncodedStringTable.ReadPrefixedString(3870) +
                    checkBoxComplex.Checked + EncodedStringTable.ReadPrefixedString(3870) +
                    mainTabs.SelectedIndex);
                    string sCalculatedPhaseCorrection;
                    // An empty or null text box is replaced by the string read with ID 33676, so
                    // that field is never blank in the report.
                    if (ValueBox.Text == "" || ValueBox.Text == null)
                        sCalculatedPhaseCorrection = EncodedStringTable.ReadPrefixedString(33676);
                    else
                        sCalculatedPhaseCorrection = ValueBox.Text;
                    // A single line of five fields mixing text box contents, check box states and
                    // AppSettings.FontSize.
                    Console.WriteLine(firstTextBox.Text + EncodedStringTable.ReadPrefixedString(3870) +
                                     noLimitCheck.Checked + EncodedStringTable.ReadPrefixedString(3870) +
                                     sCalculatedPhaseCorrection + EncodedStringTable.ReadPrefixedString(3870) +
                                     autoUpdateCheck.Checked + EncodedStringTable.ReadPrefixedString(3870) +
                                     AppSettings.FontSize);

                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(33195));
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(2037) + EncodedStringTable.ReadPrefixedString(34724));
                    // Fifteen quantization settings go onto one line, in the fixed order shown,
                    // closed by the end of the WriteLine rather than by the ID 1338 piece.
                    Console.WriteLine(FixedPointMath.QuantizationSettings.Mode + EncodedStringTable.ReadPrefixedString(3870) +
                                      FixedPointMath.QuantizationSettings.IsEnabled + EncodedStringTable.ReadPrefixedString(3870) +
                                      FixedPointMath.QuantizationSettings.WordBits + EncodedStringTable.ReadPrefixedString(3870) +
                                      FixedPointMath.QuantizationSettings.LogInput + EncodedStringTable.ReadPrefixedString(3870) +
                                      FixedPointMath.QuantizationSettings.Revision + EncodedStringTable.ReadPrefixedString(3870) +
                                      FixedPointMath.QuantizationSettings.FractionScale + EncodedStringTable.ReadPrefixedString(3870) +
                                      FixedPointMath.QuantizationSettings.UpperBound + EncodedStringTable.ReadPrefixedString(3870) +
                                      FixedPointMath.QuantizationSettings.LowerBound + EncodedStringTable.ReadPrefixedString(3870) +
                                      FixedPointMath.QuantizationSettings.Tolerance + EncodedStringTable.ReadPrefixedString(3870) +
                                      FixedPointMath.QuantizationSettings.Threshold + EncodedStringTable.ReadPrefixedString(3870) +
                                      FixedPointMath.QuantizationSettings.Span + EncodedStringTable.ReadPrefixedString(3870) +
                                      FixedPointMath.QuantizationSettings.UseSaturation + EncodedStringTable.ReadPrefixedString(3870) +
                                      FixedPointMath.QuantizationSettings.RoundResult + EncodedStringTable.ReadPrefixedString(3870) +
                                      FixedPointMath.QuantizationSettings.ShowDetails + EncodedStringTable.ReadPrefixedString(3870) +
                                      FixedPointMath.QuantizationSettings.Strict);
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(33195));
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(2037) + EncodedStringTable.ReadPrefixedString(34765));
                    // Two flags on one line, followed by a separate line of sixteen display
                    // options.
                    Console.WriteLine(AppSettings.IsSeeking + EncodedStringTable.ReadPrefixedString(3870) + AppSettings.IsMuted);
                    // The field order mixes flags and margins: ten Show flags, left and right
                    // margins, ShowStatus, top and bottom margins, then LineIndex.
                    Console.WriteLine(AppSettings.ActiveDisplayOptions.ShowGrid + EncodedStringTable.ReadPrefixedString(3870) +
                                      AppSettings.ActiveDisplayOptions.ShowAxes + EncodedStringTable.ReadPrefixedString(3870) +
                                      AppSettings.ActiveDisplayOptions.ShowMarkers + EncodedStringTable.ReadPrefixedString(3870) +
                                      AppSettings.ActiveDisplayOptions.ShowTitle + EncodedStringTable.ReadPrefixedString(3870) +
                                      AppSettings.ActiveDisplayOptions.ShowFrame + EncodedStringTable.ReadPrefixedString(3870) +
                                      AppSettings.ActiveDisplayOptions.ShowValues + EncodedStringTable.ReadPrefixedString(3870) +
                                      AppSettings.ActiveDisplayOptions.ShowUnits + EncodedStringTable.ReadPrefixedString(3870) +
                                      AppSettings.ActiveDisplayOptions.ShowHelp + EncodedStringTable.ReadPrefixedString(3870) +
                                      AppSettings.ActiveDisplayOptions.ShowTicks + EncodedStringTable.ReadPrefixedString(3870) +
                                      AppSettings.ActiveDisplayOptions.ShowMinorTicks + EncodedStringTable.ReadPrefixedString(3870) +
                                      AppSettings.ActiveDisplayOptions.LeftMargin + EncodedStringTable.ReadPrefixedString(3870) +
                                      AppSettings.ActiveDisplayOptions.RightMargin + EncodedStringTable.ReadPrefixedString(3870) +
                                      AppSettings.ActiveDisplayOptions.ShowStatus + EncodedStringTable.ReadPrefixedString(3870) +
                                      AppSettings.ActiveDisplayOptions.TopMargin + EncodedStringTable.ReadPrefixedString(3870) +
                                      AppSettings.ActiveDisplayOptions.BottomMargin + EncodedStringTable.ReadPrefixedString(3870) +
                                      AppSettings.ActiveDisplayOptions.LineIndex);

                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(33195));
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(2037) + EncodedStringTable.ReadPrefixedString(34812));
                    // LabelCount is written first and also bounds the loop, so ChannelSlots must
                    // hold at least LabelCount entries.
                    Console.WriteLine(AppSettings.LabelCount);

                    for (i = 0; i < AppSettings.LabelCount; i++)
                    {
                        // Each slot yields one record of eighteen fields: nine slot values, five
                        // Lcg values, then four Spec values.
                        Console.Write(AppSettings.ChannelSlots[i].IsDefault + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.ChannelSlots[i].ShapeName + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.ChannelSlots[i].Period + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.ChannelSlots[i].Amplitude + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.ChannelSlots[i].Step + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.ChannelSlots[i].Gain + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.ChannelSlots[i].Angle + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.ChannelSlots[i].LastDegrees + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.ChannelSlots[i].IsComplex + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.ChannelSlots[i].Lcg.StateReal + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.ChannelSlots[i].Lcg.StateImag + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.ChannelSlots[i].Lcg.Modulus + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.ChannelSlots[i].Lcg.Multiplier + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.ChannelSlots[i].Lcg.Increment + EncodedStringTable.ReadPrefixedString(3870));

                        // An empty or null Spec.FileName is replaced by the string read with ID
                        // 35089, so the file-name field is never blank.
                        if (AppSettings.ChannelSlots[i].Spec.FileName != "" &&
                            AppSettings.ChannelSlots[i].Spec.FileName != null)
                            Console.Write(AppSettings.ChannelSlots[i].Spec.FileName + EncodedStringTable.ReadPrefixedString(3870));
                        else
                            Console.Write(EncodedStringTable.ReadPrefixedString(35089) + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.ChannelSlots[i].Spec.FilterIndex + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.ChannelSlots[i].Spec.Delay + EncodedStringTable.ReadPrefixedString(3870));
                        Console.Write(AppSettings.ChannelSlots[i].Spec.Order + EncodedStringTable.ReadPrefixedString(1338));
                    }
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(33195));

                    try
                    {
                        // Any exception while reading the profile file, including a missing file
                        // or bad path, is swallowed and replaced by the fallback string read with
                        // ID 16680. The report is therefore still written.
                        fit = File.ReadAllText(AppSettings.ProfilePath + EncodedStringTable.ReadPrefixedString(17262));
                    }
                    catch
                    {
                        fit = EncodedStringTable.ReadPrefixedString(16680);
                    }
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(2037) + EncodedStringTable.ReadPrefixedString(34863));
                    // The character count of the text is written before the text itself, so the
                    // extent of this possibly multi-line block is known ahead of its content.
                    Console.WriteLine(fit.Length);
                    Console.WriteLine(fit);

                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(33195));
                    // This final line follows the last section's end marker and ends the report
                    // body before the checksum is appended.
                    Console.WriteLine(EncodedStringTable.ReadPrefixedString(33882));
                }
                catch
                {
                    // Any exception during writing lands here. Status code 2 is shown, the partial
                    // file is closed and left on disk, and the writer is set to null. The finally
                    // block runs after this return, and the null writer makes it skip the checksum
                    // and title updates.
                    ShowStatus(EncodedStringTable.ReadPrefixedString(33921), 2);
                    if (osw_TextWriter != null) osw_TextWriter.Close();
                    osw_TextWriter = null;
                    return;
                }
                finally
                {
                    // A non-null writer here means the try block finished without an exception,
                    // since the catch block nulls it on failure.
                    if (osw_TextWriter != null)
                    {
                        // Closing first flushes buffered output, so the read-back below sees every
                        // line written through Console.
                        osw_TextWriter.Close();
                        sout = File.ReadAllText(AppSettings.OutputPath);
                        // The hash covers the whole file text with the string read with ID 33980
                        // appended to it. The checksum line added next is not part of the hashed
                        // text, so recomputing it requires dropping that final line first.
                        sval = LicenseValidator.ComputeSha1Hex(sout + EncodedStringTable.ReadPrefixedString(33980));

                        using (appendText = File.AppendText(AppSettings.OutputPath))
                        {
                            // The checksum line is the ID 33995 piece followed by the hex digest,
                            // appended after the report body.
                            appendText.WriteLine(EncodedStringTable.ReadPrefixedString(33995) + sval);
                        }
                        // The window title is built from TitleText, PrefixText and the file name
                        // without its directory. Only the final piece differs, depending on
                        // whether PrefixText equals the string read with ID 12872.
                        if (AppSettings.PrefixText == EncodedStringTable.ReadPrefixedString(12872)) Text = AppSettings.TitleText + EncodedStringTable.ReadPrefixedString(2031) + AppSettings.PrefixText + EncodedStringTable.ReadPrefixedString(29709) + Path.GetFileName(AppSettings.OutputPath) + EncodedStringTable.ReadPrefixedString(2910);
                        else Text = AppSettings.TitleText + EncodedStringTable.ReadPrefixedString(2031) + AppSettings.PrefixText + EncodedStringTable.ReadPrefixedString(29709) + Path.GetFileName(AppSettings.OutputPath) + EncodedStringTable.ReadPrefixedString(34006);

                        // On success, status code 0 is shown, ShowGridLines is cleared and the
                        // saved path is added to the recent-file list.
                        ShowStatus(EncodedStringTable.ReadPrefixedString(34051), 0);
                        AppSettings.ShowGridLines = false;
                        PushRecentFile(AppSettings.OutputPath);

                    }
                }
            }
        }
    }
}
