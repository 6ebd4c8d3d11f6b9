/*
 * Reads one named section out of a design file's text and applies its values to the form's
 * controls, the application settings, the filter designer and the quantization settings. The
 * section starts at a header made of a table prefix plus the section name and ends at the first
 * end marker after it. Each line is split into fields and handled by whichever branch's table
 * entry equals the section name. The header line is skipped, so the first data line is numbered 2,
 * and several branches use fixed line numbers or subtract an offset to index arrays. The
 * polynomial branches write into vectors that are created only when the pole/zero count section is
 * read, so the order in which sections are parsed matters.
 */
namespace App.Charting
{
    public partial class MainForm3 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns true when the section was read up to its end marker. Returns false when the
        /// header or marker is missing, when the calibration check fails, or when any exception is
        /// thrown. Values assigned before a failing field stay applied, because nothing is rolled
        /// back.
        /// </summary>
        private bool ParseSection(string sectionName, string content) {
            // The header searched for is the table prefix directly followed by the section name,
            // matched at its first occurrence in the content.
            string sectionHeader = EncodedStringTable.ReadPrefixedString(2037) + sectionName;
            string line = EncodedStringTable.ReadPrefixedString(34900);
            int index, count;
            int lineNumber = 0;
            int start = content.IndexOf(sectionHeader);
            // Returning here leaves every setting untouched, including the calibration flag, which
            // is reset only further down.
            if (start == -1) return false;
            // The search begins at the header, so the first end marker after the header closes
            // this section.
            int end = content.IndexOf(EncodedStringTable.ReadPrefixedString(33195), start);
            if (end == -1) return false;
            // The slice is widened past the marker so that the marker line falls inside the slice
            // and the read loop can stop on it.
            end = end + EncodedStringTable.ReadPrefixedString(33195).Length;
            // The slice runs from the header's first character through the end of the marker.
            string section = content.Substring(start, end - start);
            System.IO.StringReader reader;
            reader = new System.IO.StringReader(section);
            // With RemoveEmptyEntries, runs of separators yield no empty fields, so field
            // positions count only non-empty tokens.
            string[] separators = { EncodedStringTable.ReadPrefixedString(3870) };
            string extraText = null;
            // This counter lives across lines within one call and starts at 0 on every call, so
            // the values of a multi-line polynomial fill the vector in order.
            int polyIndex = 0;
            // Reset on every call that finds the section; only the growth factor mismatch branch
            // sets it back to true.
            AppSettings.IsCalibrated = false;
            try
            {
                // The loop stops only on a line exactly equal to the marker. If the slice runs out
                // first, ReadLine yields null, the Split below throws, and the catch turns that
                // into false.
                while ((line = reader.ReadLine()) != EncodedStringTable.ReadPrefixedString(33195))
                {
                    lineNumber++;
                    string[] fields = line.Split(separators, System.StringSplitOptions.RemoveEmptyEntries);
                    // On the first pass the line is the header itself, so it is replaced by the
                    // next line and the numbering advances, which makes the first data line number
                    // 2.
                    if (lineNumber == 1)
                    {
                        line = reader.ReadLine();
                        fields = line.Split(separators, System.StringSplitOptions.RemoveEmptyEntries);
                        lineNumber++;
                        // A header followed directly by the marker counts as a successful, empty
                        // section.
                        if (line == EncodedStringTable.ReadPrefixedString(33195)) return true;
                    }
                    if (sectionName == EncodedStringTable.ReadPrefixedString(34303))
                    {
                        // The whole line is parsed as a number and compared exactly with the
                        // stored factor. Any difference shows the warning, sets the calibration
                        // flag and stops parsing with false.
                        if (AppSettings.GrowthFactor != System.Convert.ToDouble(line))
                        {
                            System.Windows.Forms.MessageBox.Show(this, EncodedStringTable.ReadPrefixedString(34911), AppSettings.TitleText, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                            AppSettings.IsCalibrated = true;
                            return false;
                        }
                    }
                    // Each line supplies a number and a text field for one LoadCurve call, so a
                    // section of n data lines loads n curves.
                    if (sectionName == EncodedStringTable.ReadPrefixedString(34344)) LoadCurve(System.Convert.ToDouble(fields[0]), fields[1]);
                    if (sectionName == EncodedStringTable.ReadPrefixedString(34371))
                    {
                        FilterSettings.Title = fields[0];
                        FilterSettings.IsEnabled = System.Convert.ToBoolean(fields[1]);
                        FilterSettings.ShapeName = fields[2];
                        // Enum.Parse is case-sensitive here and accepts either a member name or a
                        // numeric string. An unknown name throws, which ends parsing with false.
                        FilterSettings.FilterKind = (Dew.Signal.TFilterType)System.Enum.Parse(typeof(Dew.Signal.TFilterType), fields[3]);
                        FilterSettings.RemezKind = (Dew.Signal.TRemezType)System.Enum.Parse(typeof(Dew.Signal.TRemezType), fields[4]);
                        FilterSettings.StopbandAttenuation = System.Convert.ToDouble(fields[5]);
                        FilterSettings.PassbandRipple = System.Convert.ToDouble(fields[6]);
                        // Every line of this section overwrites the same settings, so the last
                        // line wins.
                        AppSettings.IsSelecting = System.Convert.ToBoolean(fields[7]);
                    }
                    if (sectionName == EncodedStringTable.ReadPrefixedString(27075))
                    {
                        // Field 0 holds the count and the values follow it. For example, "3 0.1
                        // 0.2 0.3" gives the array {0.1, 0.2, 0.3}. A count larger than the
                        // remaining fields throws on the missing index.
                        count = System.Convert.ToInt16(fields[0]);
                        FilterSettings.EdgeFrequencies = new double[count];
                        for (index = 0; index < count; index++) FilterSettings.EdgeFrequencies[index] = System.Convert.ToDouble(fields[index + 1]);
                    }
                    if (sectionName == EncodedStringTable.ReadPrefixedString(34420))
                    {
                        if (lineNumber == 2) AppSettings.BandEdgeCount = System.Convert.ToInt16(line);
                        else
                            if (lineNumber == 3)
                            {
                                for (index = 0; index < AppSettings.BandEdgeCount; index++) AppSettings.BandTable[index, 0] = System.Convert.ToDouble(fields[index]);
                            }
                            else
                                if (lineNumber == 4)
                                {
                                    for (index = 0; index < AppSettings.BandEdgeCount; index++) AppSettings.BandTable[index, 1] = System.Convert.ToDouble(fields[index]);
                                }
                    }
                    if (sectionName == EncodedStringTable.ReadPrefixedString(34449))
                    {
                        if (lineNumber == 2)
                        {
                            // These four counts also decide whether the pole and zero sections
                            // read any rows and how long the polynomial vectors are.
                            AppSettings.DesignPoleCount = System.Convert.ToInt16(fields[0]);
                            AppSettings.DesignZeroCount = System.Convert.ToInt16(fields[1]);
                            AppSettings.AddedPoleCount = System.Convert.ToInt16(fields[2]);
                            AppSettings.AddedZeroCount = System.Convert.ToInt16(fields[3]);
                            // The vector length is (AddedZeroCount + 1) * 2. For example,
                            // AddedZeroCount = 3 gives 8 complex slots, which the polynomial
                            // section later fills through the shared counter.
                            FilterDesigner.NumPolyB = new Dew.Math.Vector((AppSettings.AddedZeroCount + 1) * 2);
                            FilterDesigner.NumPolyB.Complex = true;
                            FilterDesigner.DenPolyB = new Dew.Math.Vector((AppSettings.AddedPoleCount + 1) * 2);
                            FilterDesigner.DenPolyB.Complex = true;
                        }
                        if (lineNumber == 3)
                            FilterDesigner.SectionTotal = System.Convert.ToInt16(fields[0]);
                        if (lineNumber >= 4 && FilterDesigner.SectionTotal > 0)
                        {
                            index = lineNumber - 4;
                            FilterDesigner.SectionWeights.Values.set_Items(index, System.Convert.ToDouble(fields[0]));
                            for (int column = 0; column < 6; column++) FilterDesigner.SosMatrix.CValues.set_Items(index, column, Dew.Math.Units.Math387.StrToCplx(fields[column + 1]));
                        }
                    }
                    if (sectionName == EncodedStringTable.ReadPrefixedString(34478))
                    {
                        if (lineNumber == 2) AppSettings.NormalizeGain = System.Convert.ToBoolean(fields[0]);
                        if (lineNumber == 3)
                        {
                            AppSettings.NormalizationValues[0] = System.Convert.ToDouble(fields[0]);
                            AppSettings.NormalizationValues[1] = System.Convert.ToDouble(fields[1]);
                            AppSettings.NormalizationValues[2] = System.Convert.ToDouble(fields[2]);
                        }
                    }
                    if (sectionName == EncodedStringTable.ReadPrefixedString(34515))
                    {
                        // Rows are read only when the design and added pole counts sum to a
                        // positive number.
                        if (AppSettings.DesignPoleCount + AppSettings.AddedPoleCount > 0)
                        {
                            // The first data line (number 2) fills entry 0. Each row carries seven
                            // fields in a fixed order: enabled flag, index, complex value, then
                            // four lock and link flags.
                            index = lineNumber - 2;
                            AppSettings.PoleEntries[index].IsEnabled = System.Convert.ToBoolean(fields[0]);
                            AppSettings.PoleEntries[index].Index = System.Convert.ToInt16(fields[1]);
                            AppSettings.PoleEntries[index].Value = Dew.Math.Units.Math387.StrToCplx(fields[2]);
                            AppSettings.PoleEntries[index].IsConjugateLinked = System.Convert.ToBoolean(fields[3]);
                            AppSettings.PoleEntries[index].IsFrequencyLocked = System.Convert.ToBoolean(fields[4]);
                            AppSettings.PoleEntries[index].IsGainLocked = System.Convert.ToBoolean(fields[5]);
                            AppSettings.PoleEntries[index].IsRadiusLimited = System.Convert.ToBoolean(fields[6]);
                        }
                    }
                    if (sectionName == EncodedStringTable.ReadPrefixedString(34526))
                    {
                        if (AppSettings.DesignZeroCount + AppSettings.AddedZeroCount > 0)
                        {
                            index = lineNumber - 2;
                            AppSettings.ZeroEntries[index].IsEnabled = System.Convert.ToBoolean(fields[0]);
                            AppSettings.ZeroEntries[index].Index = System.Convert.ToInt16(fields[1]);
                            AppSettings.ZeroEntries[index].Value = Dew.Math.Units.Math387.StrToCplx(fields[2]);
                            AppSettings.ZeroEntries[index].IsConjugateLinked = System.Convert.ToBoolean(fields[3]);
                            AppSettings.ZeroEntries[index].IsFrequencyLocked = System.Convert.ToBoolean(fields[4]);
                            AppSettings.ZeroEntries[index].IsGainLocked = System.Convert.ToBoolean(fields[5]);
                            AppSettings.ZeroEntries[index].IsRadiusLimited = System.Convert.ToBoolean(fields[6]);
                        }
                    }
                    if (sectionName == EncodedStringTable.ReadPrefixedString(34537))
                    {
                        if (lineNumber == 2) FilterDesigner.FilterOrder = System.Convert.ToInt16(fields[0]);
                        if (lineNumber == 3)
                        {
                            FilterDesigner.Gain = System.Convert.ToDouble(fields[0]);
                            FilterDesigner.BaseGain = System.Convert.ToDouble(fields[1]);
                            FilterDesigner.NumGain = System.Convert.ToDouble(fields[2]);
                        }
                    }
                    if (sectionName == EncodedStringTable.ReadPrefixedString(34582))
                    {
                        if (lineNumber == 2) AppSettings.KeepExtraPolynomials = System.Convert.ToBoolean(fields[0]);
                        if (lineNumber > 2)
                        {
                            for (index = 0; index < fields.Length; index++) FilterDesigner.NumPolyB.CValues.set_Items(polyIndex++, Dew.Math.Units.Math387.StrToCplx(fields[index]));
                        }
                    }
                    if (sectionName == EncodedStringTable.ReadPrefixedString(34621))
                    {
                        for (index = 0; index < fields.Length; index++) FilterDesigner.DenPolyB.CValues.set_Items(polyIndex++, Dew.Math.Units.Math387.StrToCplx(fields[index]));
                    }
                    if (sectionName == EncodedStringTable.ReadPrefixedString(34664))
                    {
                        // Every line overwrites the same two settings, so the last line wins.
                        AppSettings.UseDefaults = System.Convert.ToBoolean(fields[0]);
                        AppSettings.LastMessage = fields[1];
                    }
                    if (sectionName == EncodedStringTable.ReadPrefixedString(34703))
                    {
                        if (lineNumber == 2)
                        {
                            // Assigning SelectedIndex or Checked can raise the controls' change
                            // events while parsing is still in progress. An index outside a
                            // combo's item range throws, which ends parsing with false.
                            filterTypeCombo.SelectedIndex = System.Convert.ToInt16(fields[0]);
                            typeCombo.SelectedIndex = System.Convert.ToInt16(fields[1]);
                            kindCombo.SelectedIndex = System.Convert.ToInt16(fields[2]);
                            ChannelSelector.SelectedIndex = System.Convert.ToInt16(fields[3]);
                            checkBoxComplex.Checked = System.Convert.ToBoolean(fields[4]);
                            mainTabs.SelectedIndex = System.Convert.ToInt16(fields[5]);
                        }
                        if (lineNumber == 3)
                        {
                            // The two text fields are copied into the text boxes as raw strings,
                            // without conversion.
                            firstTextBox.Text = fields[0];
                            noLimitCheck.Checked = System.Convert.ToBoolean(fields[1]);
                            ValueBox.Text = fields[2];
                            autoUpdateCheck.Checked = System.Convert.ToBoolean(fields[3]);
                            AppSettings.FontSize = System.Convert.ToInt16(fields[4]);
                        }
                    }
                    if (sectionName == EncodedStringTable.ReadPrefixedString(34724))
                    {
                        // A single line of fifteen fields in fixed order. A line with fewer fields
                        // throws on the missing index.
                        FixedPointMath.QuantizationSettings.Mode = System.Convert.ToInt16(fields[0]);
                        FixedPointMath.QuantizationSettings.IsEnabled = System.Convert.ToBoolean(fields[1]);
                        FixedPointMath.QuantizationSettings.WordBits = System.Convert.ToInt16(fields[2]);
                        FixedPointMath.QuantizationSettings.LogInput = System.Convert.ToDouble(fields[3]);
                        FixedPointMath.QuantizationSettings.Revision = System.Convert.ToInt16(fields[4]);
                        FixedPointMath.QuantizationSettings.FractionScale = System.Convert.ToDouble(fields[5]);
                        FixedPointMath.QuantizationSettings.UpperBound = System.Convert.ToDouble(fields[6]);
                        FixedPointMath.QuantizationSettings.LowerBound = System.Convert.ToDouble(fields[7]);
                        FixedPointMath.QuantizationSettings.Tolerance = System.Convert.ToDouble(fields[8]);
                        FixedPointMath.QuantizationSettings.Threshold = System.Convert.ToDouble(fields[9]);
                        FixedPointMath.QuantizationSettings.Span = System.Convert.ToDouble(fields[10]);
                        FixedPointMath.QuantizationSettings.UseSaturation = System.Convert.ToBoolean(fields[11]);
                        FixedPointMath.QuantizationSettings.RoundResult = System.Convert.ToBoolean(fields[12]);
                        FixedPointMath.QuantizationSettings.ShowDetails = System.Convert.ToBoolean(fields[13]);
                        FixedPointMath.QuantizationSettings.Strict = System.Convert.ToBoolean(fields[14]);
                    }
                    if (sectionName == EncodedStringTable.ReadPrefixedString(34765))
                    {
                        if (lineNumber == 2)
                        {
                            AppSettings.IsSeeking = System.Convert.ToBoolean(fields[0]);
                            AppSettings.IsMuted = System.Convert.ToBoolean(fields[1]);
                        }
                        if (lineNumber == 3)
                        {
                            AppSettings.ActiveDisplayOptions.ShowGrid = System.Convert.ToBoolean(fields[0]);
                            AppSettings.ActiveDisplayOptions.ShowAxes = System.Convert.ToBoolean(fields[1]);
                            AppSettings.ActiveDisplayOptions.ShowMarkers = System.Convert.ToBoolean(fields[2]);
                            AppSettings.ActiveDisplayOptions.ShowTitle = System.Convert.ToBoolean(fields[3]);
                            AppSettings.ActiveDisplayOptions.ShowFrame = System.Convert.ToBoolean(fields[4]);
                            AppSettings.ActiveDisplayOptions.ShowValues = System.Convert.ToBoolean(fields[5]);
                            AppSettings.ActiveDisplayOptions.ShowUnits = System.Convert.ToBoolean(fields[6]);
                            AppSettings.ActiveDisplayOptions.ShowHelp = System.Convert.ToBoolean(fields[7]);
                            AppSettings.ActiveDisplayOptions.ShowTicks = System.Convert.ToBoolean(fields[8]);
                            AppSettings.ActiveDisplayOptions.ShowMinorTicks = System.Convert.ToBoolean(fields[9]);
                            AppSettings.ActiveDisplayOptions.LeftMargin = System.Convert.ToInt16(fields[10]);
                            AppSettings.ActiveDisplayOptions.RightMargin = System.Convert.ToInt16(fields[11]);
                            AppSettings.ActiveDisplayOptions.ShowStatus = System.Convert.ToBoolean(fields[12]);
                            AppSettings.ActiveDisplayOptions.TopMargin = System.Convert.ToInt16(fields[13]);
                            AppSettings.ActiveDisplayOptions.BottomMargin = System.Convert.ToInt16(fields[14]);
                            AppSettings.ActiveDisplayOptions.LineIndex = System.Convert.ToInt16(fields[15]);
                        }
                    }
                    if (sectionName == EncodedStringTable.ReadPrefixedString(34812))
                    {
                        if (lineNumber == 2) AppSettings.LabelCount = System.Convert.ToInt16(fields[0]);
                        if (lineNumber >= 3)
                        {
                            index = lineNumber - 3;
                            AppSettings.ChannelSlots[index].IsDefault = System.Convert.ToBoolean(fields[0]);
                            AppSettings.ChannelSlots[index].ShapeName = fields[1];
                            AppSettings.ChannelSlots[index].Period = System.Convert.ToDouble(fields[2]);
                            AppSettings.ChannelSlots[index].Amplitude = System.Convert.ToDouble(fields[3]);
                            AppSettings.ChannelSlots[index].Step = System.Convert.ToDouble(fields[4]);
                            AppSettings.ChannelSlots[index].Gain = System.Convert.ToDouble(fields[5]);
                            AppSettings.ChannelSlots[index].Angle = System.Convert.ToDouble(fields[6]);
                            AppSettings.ChannelSlots[index].LastDegrees = System.Convert.ToDouble(fields[7]);
                            AppSettings.ChannelSlots[index].IsComplex = System.Convert.ToBoolean(fields[8]);
                            AppSettings.ChannelSlots[index].Lcg.StateReal = System.Convert.ToDouble(fields[9]);
                            AppSettings.ChannelSlots[index].Lcg.StateImag = System.Convert.ToDouble(fields[10]);
                            AppSettings.ChannelSlots[index].Lcg.Modulus = System.Convert.ToDouble(fields[11]);
                            AppSettings.ChannelSlots[index].Lcg.Multiplier = System.Convert.ToDouble(fields[12]);
                            AppSettings.ChannelSlots[index].Lcg.Increment = System.Convert.ToDouble(fields[13]);
                            // A field equal to table entry 35089 is stored as an empty file name.
                            // Any other value is stored unchanged.
                            if (fields[14] == EncodedStringTable.ReadPrefixedString(35089))
                                AppSettings.ChannelSlots[index].Spec.FileName = "";
                            else
                                AppSettings.ChannelSlots[index].Spec.FileName = fields[14];
                            AppSettings.ChannelSlots[index].Spec.FilterIndex = System.Convert.ToInt16(fields[15]);
                            AppSettings.ChannelSlots[index].Spec.Delay = System.Convert.ToInt16(fields[16]);
                            AppSettings.ChannelSlots[index].Spec.Order = System.Convert.ToInt16(fields[17]);
                        }
                    }
                    if (sectionName == EncodedStringTable.ReadPrefixedString(34863))
                    {
                        if (lineNumber == 2) count = System.Convert.ToInt16(fields[0]);
                        if (lineNumber >= 3) extraText = extraText + line + EncodedStringTable.ReadPrefixedString(1338);
                    }
                }
                // The collected text is written only after the marker has been reached, to a path
                // built from the profile directory and table entry 17262. WriteAllText replaces
                // any existing file.
                if (sectionName == EncodedStringTable.ReadPrefixedString(34863)) System.IO.File.WriteAllText(AppSettings.ProfilePath + EncodedStringTable.ReadPrefixedString(17262), extraText);
                return true;
            }
            catch
            {
                // Every exception, whether from a format, overflow, enum or index error or from
                // the file write, is reported only as false.
                return false;
            }
        }
    }
}
