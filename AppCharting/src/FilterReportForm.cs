/*
 * Shows a live text report of the current filter design in a Windows Forms window. The data comes
 * from shared static state in AppSettings, FilterDesigner, FilterSettings and FixedPointMath. On
 * load the form sets its fonts, fills the toolbar combo box and starts a worker thread. About
 * every 250 ms that thread marshals RefreshCallback onto the UI thread, where SafeUpdateReport
 * runs UpdateReport. UpdateReport picks one of three report builders from the combo index, and
 * each builder concatenates smaller builders for quantization, rate, channel, section, polynomial
 * and delay text. The text box is rewritten only when the built text or its kind differs from what
 * is already shown; the Edit toggle pauses this so typed changes survive. Save writes the box
 * contents to a file through the console writer, Copy puts the selection on the clipboard, and
 * closing the form aborts the worker thread.
 */
namespace App.Charting {
    using Dew.Math;
    using Dew.Signal;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    public class FilterReportForm : Form {
        /// <summary>
        /// Created in the Load handler and handed to refreshThread; it always targets RefreshLoop.
        /// </summary>
        private ThreadStart refreshThreadStart;
        /// <summary>
        /// Runs RefreshLoop for the whole life of the form. Nothing sets IsBackground, so it is a
        /// foreground thread that would keep the process running if the Closing handler did not
        /// abort it.
        /// </summary>
        private Thread refreshThread;
        /// <summary>
        /// Public multicast delegate that the worker thread invokes on each tick. Load subscribes
        /// SafeUpdateReport; any other handler added here also runs on the UI thread every tick, in
        /// subscription order.
        /// </summary>
        public FilterReportForm.RefreshHandler RefreshCallback;
        /// <summary>
        /// Set to DateTime.Now inside the header format call, so it always equals the time stamped
        /// into the most recent header.
        /// </summary>
        private DateTime reportTime;
        /// <summary>
        /// Rebuilt from scratch whenever the display changes: first the kind and title parts are
        /// joined, then the kind and timestamp are appended.
        /// </summary>
        private string reportHeader;
        /// <summary>
        /// Null for the plain text view, "Response" or "Coefficients" for the other three views. It
        /// is compared with lastReportKind so that a view switch forces a redraw even when the body
        /// text is identical.
        /// </summary>
        private string reportKind;
        /// <summary>
        /// Holds reportKind as it was at the last redraw. Indices 2 and 3 both use "Coefficients",
        /// so switching between those two views redraws only if the body text differs.
        /// </summary>
        private string lastReportKind;
        private ToolStrip toolStrip;
        private ToolStripButton saveButton;
        private ToolStripSeparator separator1;
        private ToolStripButton copyButton;
        private ToolStripSeparator separator2;
        private RichTextBox reportTextBox;
        private ToolStripComboBox targetComboBox;
        private ToolStripButton editButton;
        private SaveFileDialog saveFileDialog;
        /// <summary>
        /// Body text at the last redraw, without the header. The string != operator compares
        /// contents, so a rebuilt but identical text does not trigger a redraw.
        /// </summary>
        private string lastReportText = null;
        /// <summary>
        /// Body text built on the current tick. If no combo branch matches, for example while
        /// SelectedIndex is -1, it keeps the previous tick's value.
        /// </summary>
        private string reportText = null;
        private IContainer components = null;

        /// <summary>
        /// Only the controls are created here; fonts, combo items, the first report and the worker
        /// thread all wait until the Load event.
        /// </summary>
        public FilterReportForm() {
            this.InitializeComponent();
        }

        /// <summary>
        /// The steps here run in a fixed order. The combo box is still empty when UpdateReport is
        /// called, so SelectedIndex is -1, no builder runs, reportText and reportKind both stay
        /// null, and the redraw test is false. The first visible report therefore comes from the
        /// worker thread's first tick, after index 0 has been selected.
        /// </summary>
        private void FilterReportForm_Load(object sender, EventArgs e) {
            // Font size scales with the label offset and inversely with zoom. For example,
            // BaseFontSize 10 at DpiScale 1 gives 0.85 × 10 / 1 = 8.5 pt, and at DpiScale 2 gives 4.25 pt.
            // The toolbar uses the unscaled ratio, 10 / 1 = 10 pt.
            this.Font = new Font(EncodedStringTable.ReadPrefixedString(538), Convert.ToSingle(0.85 * AppSettings.BaseFontSize / AppSettings.DpiScale), FontStyle.Regular);
            this.reportTextBox.Font = new Font(EncodedStringTable.ReadPrefixedString(538), Convert.ToSingle(0.85 * AppSettings.BaseFontSize / AppSettings.DpiScale), FontStyle.Regular);
            // The toolbar and its combo box use a different font-name entry from the report text
            // and skip the 0.85 factor, so they stay larger than the report text at the same
            // settings.
            this.toolStrip.Font = new Font(EncodedStringTable.ReadPrefixedString(790), Convert.ToSingle(AppSettings.BaseFontSize / AppSettings.DpiScale), FontStyle.Regular);
            this.targetComboBox.Font = new Font(EncodedStringTable.ReadPrefixedString(790), Convert.ToSingle(AppSettings.BaseFontSize / AppSettings.DpiScale), FontStyle.Regular);
            // WhiteSmoke marks the read-only state; editButton_Click switches between this and
            // White when editing is toggled.
            this.reportTextBox.BackColor = System.Drawing.Color.WhiteSmoke;
            this.UpdateReport();
            // The order of FilterTypeNames fixes the meaning of indices 0 to 3 that UpdateReport
            // and saveButton_Click switch on.
            this.targetComboBox.Items.AddRange(FilterTypeNames);
            // No SelectedIndexChanged handler is wired, so this selection causes no rebuild by
            // itself; the next tick picks it up.
            this.targetComboBox.SelectedIndex = 0;
            this.refreshThreadStart = new ThreadStart(this.RefreshLoop);
            this.refreshThread = new Thread(this.refreshThreadStart);
            // The handler is subscribed before the thread starts, so the first Invoke already has
            // a target.
            this.RefreshCallback += new RefreshHandler(this.SafeUpdateReport);
            this.refreshThread.Start();
        }

        /// <summary>
        /// Nothing is rebuilt while the Edit button is checked, which keeps typed changes in the
        /// box. Otherwise the whole report is rebuilt on every tick, and the comparison below
        /// decides only whether the display is redrawn.
        /// </summary>
        private void UpdateReport() {
            if (!this.editButton.Checked) {
                // The four combo indices are tested one after another as separate ifs. The
                // selected index reaches its own branch and sets both the body and the kind.
                if (this.targetComboBox.SelectedIndex == 0) {
                    this.reportText = this.BuildTextReport();
                    this.reportKind = null;
                }
                if (this.targetComboBox.SelectedIndex == 1) {
                    this.reportText = this.BuildLibraryReport("Response");
                    this.reportKind = "Response";
                }
                if (this.targetComboBox.SelectedIndex == 2) {
                    this.reportText = this.BuildLibraryReport("Coefficients");
                    this.reportKind = "Coefficients";
                }
                // The fourth view builds a different body but reuses the "Coefficients" kind of
                // index 2.
                if (this.targetComboBox.SelectedIndex == 3) {
                    this.reportText = this.BuildAwgReport();
                    this.reportKind = "Coefficients";
                }
                // A redraw happens when the body changed to a non-null value, or when the kind
                // changed. A builder that returns null under an unchanged kind leaves the old text
                // on screen. Switching from index 0 (kind null) to index 1 ("Response") always
                // redraws, even if both bodies were equal.
                if (((this.lastReportText != this.reportText) && (this.reportText != null)) || (this.lastReportKind != this.reportKind)) {
                    FilterReportForm form1 = this;
                    // The header starts with the kind and then the title, prefix and subtitle
                    // texts from AppSettings, separated and ended by table entries.
                    string[] textArray1 = new string[7] { this.reportKind, AppSettings.TitleText, EncodedStringTable.ReadPrefixedString(2031), AppSettings.PrefixText, EncodedStringTable.ReadPrefixedString(2031), AppSettings.SubtitleText, EncodedStringTable.ReadPrefixedString(2042) };
                    form1.reportHeader = string.Concat(textArray1);
                    // The assignment inside the argument list updates reportTime to the same
                    // moment that is printed. The pattern prints the day, the abbreviated month
                    // name and a four-digit year, then 24-hour time with no leading zero on the
                    // hour.
                    this.reportHeader = this.reportHeader + this.reportKind + string.Format(" for {0:d-MMM-yyyy} {0:H:mm:ss}", this.reportTime = DateTime.Now);
                    // Assigning Text replaces any selection and scroll position, so a redraw moves
                    // the view back to the top.
                    this.reportTextBox.Text = this.reportHeader + this.reportText;
                    this.reportTextBox.Refresh();
                    // These two assignments record what is now shown, so the next tick's
                    // comparison is made against this display.
                    this.lastReportText = this.reportText;
                    this.lastReportKind = this.reportKind;
                }
            }
        }

        /// <summary>
        /// Abort interrupts RefreshLoop wherever it is, typically in Sleep or while waiting on
        /// Invoke. Without it the foreground worker thread would outlive the form.
        /// </summary>
        private void FilterReportForm_Closing(object sender, CancelEventArgs e) {
            this.refreshThread.Abort();
        }

        /// <summary>
        /// This loop has no exit and ends only when the thread is aborted. Control.Invoke blocks
        /// until the UI thread has run the callback, so all report building happens on the UI
        /// thread and ticks never overlap. The pause is counted from the end of each callback, so
        /// the period is 250 ms plus the build time.
        /// </summary>
        private void RefreshLoop() {
            while (true) {
                this.reportTextBox.Invoke(this.RefreshCallback);
                Thread.Sleep(250);
            }
        }

        /// <summary>
        /// Control.Invoke passes an exception from the callback back to the calling thread, where
        /// it would end RefreshLoop. Swallowing every exception here means a failing build only
        /// skips that tick, and the last shown report stays on screen.
        /// </summary>
        private void SafeUpdateReport() {
            try {
                this.UpdateReport();
            } catch {
            }
        }

        /// <summary>
        /// Builds the plain text view. When there is no designed order and no added poles or zeros,
        /// it returns a single fixed message instead of a report. Otherwise it writes a
        /// quantization line, the title, title-specific details, and finally the delay part.
        /// </summary>
        private string BuildTextReport() {
            string str = EncodedStringTable.ReadPrefixedString(2060);
            if ((FilterDesigner.FilterOrder == 0) && (AppSettings.AddedPoleCount == 0) && (AppSettings.AddedZeroCount == 0)) {
                return EncodedStringTable.ReadPrefixedString(2113);
            }
            // Quantization modes 0, 1 and 2 each add one descriptive line. Any other mode value
            // adds nothing here.
            if (FixedPointMath.QuantizationSettings.Mode == 0) {
                str = str + EncodedStringTable.ReadPrefixedString(2174);
            } else if (FixedPointMath.QuantizationSettings.Mode == 1) {
                str = str + EncodedStringTable.ReadPrefixedString(2283);
            } else if (FixedPointMath.QuantizationSettings.Mode == 2) {
                // In mode 2 the line reports two bit counts: WordBits - Revision - 1, and Revision
                // itself. For example, WordBits 16 and Revision 15 give 0 and 15, and WordBits 16
                // and Revision 12 give 3 and 12.
                str = str + EncodedStringTable.ReadPrefixedString(2392) + (FixedPointMath.QuantizationSettings.WordBits - FixedPointMath.QuantizationSettings.Revision - 1) + EncodedStringTable.ReadPrefixedString(2461) + FixedPointMath.QuantizationSettings.Revision + EncodedStringTable.ReadPrefixedString(2464);
            }
            str = str + EncodedStringTable.ReadPrefixedString(2469) + FilterSettings.Title + EncodedStringTable.ReadPrefixedString(2042);
            // Only two title values get detail lines, compared against table entries. Any other
            // title gets just the quantization, title and delay text.
            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500)) {
                // The type and shape lines appear only when the program is neither selecting nor
                // initialized; in those states one fixed line takes their place.
                if (!(AppSettings.IsSelecting || AppSettings.IsInitialized)) {
                    str = str + EncodedStringTable.ReadPrefixedString(2507) + this.GetFilterTypeName() + EncodedStringTable.ReadPrefixedString(2042);
                    str = str + EncodedStringTable.ReadPrefixedString(2530) + FilterSettings.ShapeName + EncodedStringTable.ReadPrefixedString(2042);
                } else {
                    str = str + EncodedStringTable.ReadPrefixedString(2549);
                }
                // This suffix line, built from FilterSettings.IsEnabled, is written only when not
                // busy and the order is positive. The IsStable line below has no such condition.
                if (!AppSettings.IsBusy && (FilterDesigner.FilterOrder > 0)) {
                    str = str + EncodedStringTable.ReadPrefixedString(2598) + this.GetTypeSuffix(FilterSettings.IsEnabled) + EncodedStringTable.ReadPrefixedString(2042);
                }
                str = str + EncodedStringTable.ReadPrefixedString(2617) + this.GetTypeSuffix(AppSettings.IsStable) + EncodedStringTable.ReadPrefixedString(2042);
                str = str + this.BuildRateLines();
                if (!(AppSettings.IsSelecting || AppSettings.IsInitialized)) {
                    str = str + this.BuildChannelLines();
                }
                // IsEnabled selects per-section coefficient blocks; otherwise the numerator and
                // denominator polynomials are listed.
                if (FilterSettings.IsEnabled) {
                    str = str + this.BuildSectionCoefficientText();
                } else {
                    str = str + this.BuildPolynomialText();
                }
            }
            // The second title adds a FontSize line, has no suffix lines, and always lists
            // polynomials; BuildPolynomialText prints no denominator for this title.
            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636)) {
                if (!(AppSettings.IsSelecting || AppSettings.IsInitialized)) {
                    str = str + EncodedStringTable.ReadPrefixedString(2507) + this.GetFilterTypeName() + EncodedStringTable.ReadPrefixedString(2042);
                    str = str + EncodedStringTable.ReadPrefixedString(2530) + FilterSettings.ShapeName + EncodedStringTable.ReadPrefixedString(2042);
                    str = str + EncodedStringTable.ReadPrefixedString(2643) + AppSettings.FontSize + EncodedStringTable.ReadPrefixedString(2042);
                } else {
                    str = str + EncodedStringTable.ReadPrefixedString(2549);
                }
                str = str + this.BuildRateLines();
                if (!(AppSettings.IsSelecting || AppSettings.IsInitialized)) {
                    str = str + this.BuildChannelLines();
                }
                str = str + this.BuildPolynomialText();
            }
            // BuildDelayText returns null when there are no added poles or zeros, and
            // concatenating null in C# adds nothing, so the report simply ends after the title
            // part.
            str = str + this.BuildDelayText();
            return str;
        }

        /// <summary>
        /// Maps the current title and filter kinds to a display name. For the first title only
        /// FilterKind matters, and the four basic kinds are covered. For the second title each name
        /// needs a matching RemezKind as well. Any other combination returns null, which prints as
        /// an empty name; for example, the second title with ftLowpass and rmtHilbert gives null.
        /// </summary>
        private string GetFilterTypeName() {
            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500)) {
                if (FilterSettings.FilterKind == TFilterType.ftLowpass) {
                    return EncodedStringTable.ReadPrefixedString(2700);
                }
                if (FilterSettings.FilterKind == TFilterType.ftHighpass) {
                    return EncodedStringTable.ReadPrefixedString(2715);
                }
                if (FilterSettings.FilterKind == TFilterType.ftBandpass) {
                    return EncodedStringTable.ReadPrefixedString(2732);
                }
                if (FilterSettings.FilterKind == TFilterType.ftBandstop) {
                    return EncodedStringTable.ReadPrefixedString(2749);
                }
            }
            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636)) {
                if ((FilterSettings.FilterKind == TFilterType.ftLowpass) && (FilterSettings.RemezKind == TRemezType.rmtBandPass)) {
                    return EncodedStringTable.ReadPrefixedString(2700);
                }
                if ((FilterSettings.FilterKind == TFilterType.ftHighpass) && (FilterSettings.RemezKind == TRemezType.rmtBandPass)) {
                    return EncodedStringTable.ReadPrefixedString(2715);
                }
                if ((FilterSettings.FilterKind == TFilterType.ftBandpass) && (FilterSettings.RemezKind == TRemezType.rmtBandPass)) {
                    return EncodedStringTable.ReadPrefixedString(2732);
                }
                if ((FilterSettings.FilterKind == TFilterType.ftBandstop) && (FilterSettings.RemezKind == TRemezType.rmtBandPass)) {
                    return EncodedStringTable.ReadPrefixedString(2749);
                }
                if ((FilterSettings.FilterKind == TFilterType.ftMultiBand) && (FilterSettings.RemezKind == TRemezType.rmtBandPass)) {
                    return EncodedStringTable.ReadPrefixedString(2766);
                }
                if ((FilterSettings.FilterKind == TFilterType.ftMultiBand) && (FilterSettings.RemezKind == TRemezType.rmtHilbert)) {
                    return EncodedStringTable.ReadPrefixedString(2785);
                }
                if ((FilterSettings.FilterKind == TFilterType.ftMultiBand) && (FilterSettings.RemezKind == TRemezType.rmtDifferentiator)) {
                    return EncodedStringTable.ReadPrefixedString(2800);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null when FilterOrder is 0, so the caller appends nothing. Otherwise it writes a
        /// header row with three column labels, then one numbered line per band taken from
        /// BandTable.
        /// </summary>
        private string BuildChannelLines() {
            if (FilterDesigner.FilterOrder == 0) {
                return null;
            }
            string str = null;
            int num1 = 1;
            // Divisor indexes FilterNames directly. An out-of-range Divisor throws here, and
            // SafeUpdateReport discards the exception and skips the tick.
            string name = AppSettings.FilterNames[AppSettings.Divisor];
            str = str + string.Format(EncodedStringTable.ReadPrefixedString(2829), EncodedStringTable.ReadPrefixedString(2874), EncodedStringTable.ReadPrefixedString(2883) + name + EncodedStringTable.ReadPrefixedString(2910), EncodedStringTable.ReadPrefixedString(2913));
            // The channel table is read in row pairs: row i holds a range start and row i+1 its
            // end, and the second column of row i is the value. BandEdgeCount 6 gives three lines
            // numbered 1 to 3. Both edges are divided by InputScale and rounded to 2 places.
            for (int index1 = 0; index1 < AppSettings.BandEdgeCount; index1 += 2) {
                // num1++ is a post-increment, so numbering starts at 1. The third format argument
                // is printed unscaled. An odd BandEdgeCount makes the last pass read one row
                // beyond the count; for example, 5 reads rows 4 and 5.
                str = str + string.Format(EncodedStringTable.ReadPrefixedString(2944), num1++, VectorConversion.RoundTo(AppSettings.BandTable[index1, 0] / AppSettings.InputScale, 2.0).ToString() + EncodedStringTable.ReadPrefixedString(2999) + VectorConversion.RoundTo(AppSettings.BandTable[index1 + 1, 0] / AppSettings.InputScale, 2.0).ToString(), AppSettings.BandTable[index1, 1]);
            }
            return str;
        }

        /// <summary>
        /// Builds the same band table as BuildChannelLines, with each line led by prefix; the
        /// header and the closing line carry it twice. Unlike BuildChannelLines there is no
        /// FilterOrder guard, so the header and closing lines appear even when the table has no
        /// bands.
        /// </summary>
        private string BuildPrefixedChannelLines(string prefix) {
            string str = null;
            int num1 = 1;
            string name = AppSettings.FilterNames[AppSettings.Divisor];
            // A leading table entry comes before the doubled prefix. The header uses its own
            // format entry but the same three column labels and unit name as the unprefixed table.
            str = str + EncodedStringTable.ReadPrefixedString(2042) + prefix + prefix + string.Format(EncodedStringTable.ReadPrefixedString(3004), EncodedStringTable.ReadPrefixedString(2874), EncodedStringTable.ReadPrefixedString(2883) + name + EncodedStringTable.ReadPrefixedString(2910), EncodedStringTable.ReadPrefixedString(2913));
            for (int index1 = 0; index1 < AppSettings.BandEdgeCount; index1 += 2) {
                str = str + prefix + string.Format(EncodedStringTable.ReadPrefixedString(3049), num1++, VectorConversion.RoundTo(AppSettings.BandTable[index1, 0] / AppSettings.InputScale, 2.0).ToString() + EncodedStringTable.ReadPrefixedString(2999) + VectorConversion.RoundTo(AppSettings.BandTable[index1 + 1, 0] / AppSettings.InputScale, 2.0).ToString(), AppSettings.BandTable[index1, 1]);
            }
            // The table is closed by the prefix twice plus a final entry, matching the opening
            // line.
            return (str + prefix + prefix + EncodedStringTable.ReadPrefixedString(2042));
        }

        /// <summary>
        /// Builds the rate, order and optional gain-normalization lines for the plain text view.
        /// SamplingRate is printed as stored, without the InputScale factor.
        /// </summary>
        private string BuildRateLines() {
            // SamplingRate is followed directly by the unit name chosen by Divisor.
            string str = EncodedStringTable.ReadPrefixedString(3106) + AppSettings.SamplingRate + AppSettings.FilterNames[AppSettings.Divisor] + EncodedStringTable.ReadPrefixedString(2042);
            // No order line is written while busy or when FilterOrder is 0.
            if (!AppSettings.IsBusy && (FilterDesigner.FilterOrder > 0)) {
                // While selecting with the first title, DesignZeroCount is reported as the order
                // instead of FilterOrder.
                str = (AppSettings.IsSelecting && (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))) ? (str + EncodedStringTable.ReadPrefixedString(3149) + AppSettings.DesignZeroCount.ToString() + EncodedStringTable.ReadPrefixedString(2042)) : (str + EncodedStringTable.ReadPrefixedString(3149) + FilterDesigner.FilterOrder.ToString() + EncodedStringTable.ReadPrefixedString(2042));
            }
            // Only the third entry (index 2) of NormalizationValues is reported, placed through a
            // format string from the table.
            if (AppSettings.NormalizeGain) {
                str = str + string.Format(EncodedStringTable.ReadPrefixedString(3180), AppSettings.NormalizationValues[2]);
            }
            return str;
        }

        /// <summary>
        /// Builds the rate lines for the library views. Here the rate is multiplied by InputScale,
        /// while BuildChannelLines divides its band edges by InputScale. For example, SamplingRate
        /// 48 and InputScale 1000 print 48000.
        /// </summary>
        private string BuildPrefixedRateLines(string prefix) {
            string str = prefix + string.Format(EncodedStringTable.ReadPrefixedString(3241), AppSettings.SamplingRate * AppSettings.InputScale);
            // Unlike BuildRateLines, this checks only IsBusy and not FilterOrder, so an order of 0
            // is still printed.
            if (!AppSettings.IsBusy) {
                if (AppSettings.IsSelecting && (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))) {
                    str = str + prefix + EncodedStringTable.ReadPrefixedString(3274) + AppSettings.DesignZeroCount.ToString() + EncodedStringTable.ReadPrefixedString(3293);
                } else {
                    str = str + prefix + EncodedStringTable.ReadPrefixedString(3274) + FilterDesigner.FilterOrder.ToString() + EncodedStringTable.ReadPrefixedString(3293);
                }
            }
            if (AppSettings.NormalizeGain) {
                // The prefix is joined into the format string itself, so the prefix text is also
                // parsed as part of the format.
                str = str + string.Format(prefix + EncodedStringTable.ReadPrefixedString(3298), AppSettings.NormalizationValues[2]);
            }
            return str;
        }

        /// <summary>
        /// Builds the rate lines for the fourth view. The type word defaults to entry 3347 and
        /// becomes entry 3360 in mode 1; mode 2 keeps the default here, while the section and
        /// polynomial builders switch to a third entry for mode 2.
        /// </summary>
        private string BuildAwgRateLines() {
            string str = EncodedStringTable.ReadPrefixedString(3347);
            if (FixedPointMath.QuantizationSettings.Mode == 1) {
                str = EncodedStringTable.ReadPrefixedString(3360);
            }
            string str2 = EncodedStringTable.ReadPrefixedString(3371);
            // The type word is placed in front of the rate format, so it becomes part of the
            // string that string.Format parses. The rate is scaled by InputScale, as in
            // BuildPrefixedRateLines.
            str2 = str2 + string.Format(str + EncodedStringTable.ReadPrefixedString(3414), AppSettings.SamplingRate * AppSettings.InputScale);
            if (!AppSettings.IsBusy) {
                if (AppSettings.IsSelecting && (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))) {
                    str2 = str2 + EncodedStringTable.ReadPrefixedString(3447) + AppSettings.DesignZeroCount.ToString() + EncodedStringTable.ReadPrefixedString(3293);
                } else {
                    str2 = str2 + EncodedStringTable.ReadPrefixedString(3447) + FilterDesigner.FilterOrder.ToString() + EncodedStringTable.ReadPrefixedString(3293);
                }
            }
            if (AppSettings.NormalizeGain) {
                str2 = str2 + string.Format(EncodedStringTable.ReadPrefixedString(3496), AppSettings.NormalizationValues[2]);
            }
            return str2;
        }

        /// <summary>
        /// Lists the second-order sections, numbered from 1. In mode 2 the rows come from
        /// SosMatrixC and each value is also shown in fixed-point form; other modes read SosMatrix
        /// and add a per-section weight line. Each matrix row is split into its first three and
        /// last three entries, which are printed as two separate lines.
        /// </summary>
        private string BuildSectionCoefficientText() {
            string str = EncodedStringTable.ReadPrefixedString(2042);
            string separator;
            // Both vectors are reused for every section; GetRow refills them from the chosen
            // matrix on each pass.
            Vector vector1 = new Vector();
            Vector vector2 = new Vector();
            if (FixedPointMath.QuantizationSettings.Mode == 2) {
                // The first and last section gains are printed once, above all sections. With
                // SectionTotal 0 the index becomes -1 and this throws, which drops the whole tick.
                str = str + string.Format(EncodedStringTable.ReadPrefixedString(3557), FilterDesigner.SectionGains.Values[0], FilterDesigner.SectionGains.Values[FilterDesigner.SectionTotal - 1]);
            }
            for (int index1 = 0; index1 < FilterDesigner.SectionTotal; index1++) {
                str = str + EncodedStringTable.ReadPrefixedString(3658) + (index1 + 1).ToString() + EncodedStringTable.ReadPrefixedString(2042);
                if (FixedPointMath.QuantizationSettings.Mode != 2) {
                    str = str + string.Format(EncodedStringTable.ReadPrefixedString(3675), FilterDesigner.SectionWeights.Values[index1]);
                    // Column offset 0 with length 3 fills vector1 from the row's first three
                    // entries; offset 3 fills vector2 from the next three.
                    vector1.GetRow(FilterDesigner.SosMatrix, index1, 0, 3);
                    vector2.GetRow(FilterDesigner.SosMatrix, index1, 3, 3);
                } else {
                    vector1.GetRow(FilterDesigner.SosMatrixC, index1, 0, 3);
                    vector2.GetRow(FilterDesigner.SosMatrixC, index1, 3, 3);
                }
                // half 0 prints vector1 and half 1 prints vector2, each after its own label. The
                // labels differ between mode 2 and the other modes.
                for (int half = 0; half < 2; half++) {
                    if (half == 0) {
                        if (FixedPointMath.QuantizationSettings.Mode == 2) {
                            str = str + EncodedStringTable.ReadPrefixedString(3708);
                        } else {
                            str = str + EncodedStringTable.ReadPrefixedString(3721);
                        }
                    } else {
                        if (FixedPointMath.QuantizationSettings.Mode == 2) {
                            str = str + EncodedStringTable.ReadPrefixedString(3732);
                        } else {
                            str = str + EncodedStringTable.ReadPrefixedString(3745);
                        }
                    }
                    for (int index2 = 0; index2 < 3; index2++) {
                        // The first two values are followed by one separator entry and the third
                        // by another, so each half line ends differently from how its values are
                        // joined.
                        separator = (index2 < 2) ? EncodedStringTable.ReadPrefixedString(2999) : EncodedStringTable.ReadPrefixedString(3756);
                        if (half == 0) {
                            str = str + VectorConversion.FormatComplex(vector1.CValues[index2], false) + separator;
                        } else {
                            str = str + VectorConversion.FormatComplex(vector2.CValues[index2], false) + separator;
                        }
                    }
                    if (FixedPointMath.QuantizationSettings.Mode == 2) {
                        str = str + EncodedStringTable.ReadPrefixedString(3759);
                        // In mode 2 the same three values are repeated through FormatFixedPoint,
                        // scaled by FractionScale, on the same line after a separating entry.
                        for (int index3 = 0; index3 < 3; index3++) {
                            separator = (index3 < 2) ? EncodedStringTable.ReadPrefixedString(2999) : EncodedStringTable.ReadPrefixedString(3756);
                            if (half == 0) {
                                str = str + this.FormatFixedPoint(vector1.CValues[index3]) + separator;
                            } else {
                                str = str + this.FormatFixedPoint(vector2.CValues[index3]) + separator;
                            }
                        }
                    }
                    str = str + EncodedStringTable.ReadPrefixedString(2042);
                }
                // A blank entry after each section keeps the section blocks apart.
                str = str + EncodedStringTable.ReadPrefixedString(2042);
            }
            return str;
        }

        /// <summary>
        /// Builds three array declarations for the fourth view: one with per-section weights, one
        /// with the real parts of every section's six coefficients, and one with the imaginary
        /// parts. In mode 2 each value is Re or Im times FractionScale, rounded with Math.Round,
        /// which rounds halves to even. Mode 2 also appends the first and last section gains.
        /// </summary>
        private string BuildAwgSectionArrays() {
            Vector vector1 = new Vector();
            Vector vector2 = new Vector();
            string str = null;
            string str2 = null;
            // The type word used in every declaration is 3347 by default, 3360 in mode 1 and 3768
            // in mode 2.
            string str3 = EncodedStringTable.ReadPrefixedString(3347);
            int num2;
            if (FixedPointMath.QuantizationSettings.Mode == 1) {
                str3 = EncodedStringTable.ReadPrefixedString(3360);
            }
            if (FixedPointMath.QuantizationSettings.Mode == 2) {
                str3 = EncodedStringTable.ReadPrefixedString(3768);
            }
            // This opening line carries SectionTotal. The mode-2 branch below assigns str afresh,
            // so this line appears only in the other modes.
            str = EncodedStringTable.ReadPrefixedString(3783) + FilterDesigner.SectionTotal + EncodedStringTable.ReadPrefixedString(3830);
            if (FixedPointMath.QuantizationSettings.Mode != 2) {
                str = str + str3 + EncodedStringTable.ReadPrefixedString(3837) + FilterDesigner.SectionTotal + EncodedStringTable.ReadPrefixedString(3858);
                str2 = str3 + EncodedStringTable.ReadPrefixedString(3837) + FilterDesigner.SectionTotal + EncodedStringTable.ReadPrefixedString(3858);
                // str2 becomes blanks exactly as wide as the declaration start, so wrapped values
                // line up under the first value. A 20-character declaration start gives a 20-space
                // indent.
                str2 = new string(' ', str2.Length);
                for (int index1 = 0; index1 < FilterDesigner.SectionTotal; index1++) {
                    if (index1 > 0) {
                        // Six values fit on each line. Index 6 starts a new line with the
                        // line-break entry and the indent, while indices 1 to 5 get a plain
                        // separator.
                        if ((index1 % 6) == 0) {
                            str = str + EncodedStringTable.ReadPrefixedString(3865) + str2;
                        } else {
                            str = str + EncodedStringTable.ReadPrefixedString(3870);
                        }
                    }
                    str = str + string.Format(EncodedStringTable.ReadPrefixedString(3873), FilterDesigner.SectionWeights.Values[index1]);
                }
                str = str + EncodedStringTable.ReadPrefixedString(3890);
            } else {
                // In mode 2 the weight array starts fresh with the mode-2 type word and holds the
                // literal 1 for every section instead of SectionWeights.
                str = str3 + EncodedStringTable.ReadPrefixedString(3837) + FilterDesigner.SectionTotal + EncodedStringTable.ReadPrefixedString(3858);
                str2 = new string(' ', str.Length);
                for (int index2 = 0; index2 < FilterDesigner.SectionTotal; index2++) {
                    if (index2 > 0) {
                        if ((index2 % 6) == 0) {
                            str = str + EncodedStringTable.ReadPrefixedString(3865) + str2;
                        } else {
                            str = str + EncodedStringTable.ReadPrefixedString(3870);
                        }
                    }
                    str = str + string.Format(EncodedStringTable.ReadPrefixedString(3873), 1);
                }
                str = str + EncodedStringTable.ReadPrefixedString(3890);
            }
            str = str + EncodedStringTable.ReadPrefixedString(3897);
            // The real-part array is declared with SectionTotal in its header. str2 is recomputed
            // because this declaration start has a different width from the weight array's.
            str = str + str3 + EncodedStringTable.ReadPrefixedString(3950) + FilterDesigner.SectionTotal + EncodedStringTable.ReadPrefixedString(3965);
            str2 = str3 + EncodedStringTable.ReadPrefixedString(3950) + FilterDesigner.SectionTotal + EncodedStringTable.ReadPrefixedString(3965);
            str2 = new string(' ', str2.Length);
            for (int index3 = 0; index3 < FilterDesigner.SectionTotal; index3++) {
                if (FixedPointMath.QuantizationSettings.Mode != 2) {
                    vector1.GetRow(FilterDesigner.SosMatrix, index3, 0, 3);
                    vector2.GetRow(FilterDesigner.SosMatrix, index3, 3, 3);
                } else {
                    vector1.GetRow(FilterDesigner.SosMatrixC, index3, 0, 3);
                    vector2.GetRow(FilterDesigner.SosMatrixC, index3, 3, 3);
                }
                // 12 is passed to FormatNumber for each non-mode-2 value.
                num2 = 12;
                str = str + EncodedStringTable.ReadPrefixedString(3978);
                // Positions 0 to 2 come from vector1 and positions 3 to 5 from vector2 at index -
                // 3. After position 5 a row-closing entry and the indent are added, so each
                // section occupies one row of six. For example, Re 0.25 with FractionScale 32768
                // prints 8192 in mode 2.
                for (int index4 = 0; index4 < 6; index4++) {
                    if (index4 < 3) {
                        if (FixedPointMath.QuantizationSettings.Mode == 2) {
                            str = str + Math.Round(vector1.CValues[index4].Re * FixedPointMath.QuantizationSettings.FractionScale) + EncodedStringTable.ReadPrefixedString(3870);
                        } else {
                            str = str + VectorConversion.FormatNumber(vector1.CValues[index4].Re, num2) + EncodedStringTable.ReadPrefixedString(3870);
                        }
                    } else if (index4 == 5) {
                        if (FixedPointMath.QuantizationSettings.Mode == 2) {
                            str = str + Math.Round(vector2.CValues[index4 - 3].Re * FixedPointMath.QuantizationSettings.FractionScale) + EncodedStringTable.ReadPrefixedString(3981) + str2;
                        } else {
                            str = str + VectorConversion.FormatNumber(vector2.CValues[index4 - 3].Re, num2) + EncodedStringTable.ReadPrefixedString(3981) + str2;
                        }
                    } else {
                        if (FixedPointMath.QuantizationSettings.Mode == 2) {
                            str = str + Math.Round(vector2.CValues[index4 - 3].Re * FixedPointMath.QuantizationSettings.FractionScale) + EncodedStringTable.ReadPrefixedString(3870);
                        } else {
                            str = str + VectorConversion.FormatNumber(vector2.CValues[index4 - 3].Re, num2) + EncodedStringTable.ReadPrefixedString(3870);
                        }
                    }
                }
            }
            // TrimEnd with an empty character array trims whitespace, which removes the indent
            // added after the last row. Remove then drops three more characters before the closing
            // entry is appended.
            str = str.TrimEnd(new char[0]);
            str = str.Remove(str.Length - 3);
            str = str + EncodedStringTable.ReadPrefixedString(3988);
            str = str + EncodedStringTable.ReadPrefixedString(3997);
            // The imaginary-part array repeats the real-part walk, reading Im instead of Re, with
            // the same wrapping and trimming.
            str = str + str3 + EncodedStringTable.ReadPrefixedString(4060) + FilterDesigner.SectionTotal + EncodedStringTable.ReadPrefixedString(3965);
            str2 = str3 + EncodedStringTable.ReadPrefixedString(4060) + FilterDesigner.SectionTotal + EncodedStringTable.ReadPrefixedString(3965);
            str2 = new string(' ', str2.Length);
            for (int index5 = 0; index5 < FilterDesigner.SectionTotal; index5++) {
                if (FixedPointMath.QuantizationSettings.Mode != 2) {
                    vector1.GetRow(FilterDesigner.SosMatrix, index5, 0, 3);
                    vector2.GetRow(FilterDesigner.SosMatrix, index5, 3, 3);
                } else {
                    vector1.GetRow(FilterDesigner.SosMatrixC, index5, 0, 3);
                    vector2.GetRow(FilterDesigner.SosMatrixC, index5, 3, 3);
                }
                num2 = 12;
                str = str + EncodedStringTable.ReadPrefixedString(3978);
                for (int index6 = 0; index6 < 6; index6++) {
                    if (index6 < 3) {
                        if (FixedPointMath.QuantizationSettings.Mode == 2) {
                            str = str + Math.Round(vector1.CValues[index6].Im * FixedPointMath.QuantizationSettings.FractionScale) + EncodedStringTable.ReadPrefixedString(3870);
                        } else {
                            str = str + VectorConversion.FormatNumber(vector1.CValues[index6].Im, num2) + EncodedStringTable.ReadPrefixedString(3870);
                        }
                    } else if (index6 == 5) {
                        if (FixedPointMath.QuantizationSettings.Mode == 2) {
                            str = str + Math.Round(vector2.CValues[index6 - 3].Im * FixedPointMath.QuantizationSettings.FractionScale) + EncodedStringTable.ReadPrefixedString(3981) + str2;
                        } else {
                            str = str + VectorConversion.FormatNumber(vector2.CValues[index6 - 3].Im, num2) + EncodedStringTable.ReadPrefixedString(3981) + str2;
                        }
                    } else {
                        if (FixedPointMath.QuantizationSettings.Mode == 2) {
                            str = str + Math.Round(vector2.CValues[index6 - 3].Im * FixedPointMath.QuantizationSettings.FractionScale) + EncodedStringTable.ReadPrefixedString(3870);
                        } else {
                            str = str + VectorConversion.FormatNumber(vector2.CValues[index6 - 3].Im, num2) + EncodedStringTable.ReadPrefixedString(3870);
                        }
                    }
                }
            }
            str = str.TrimEnd(new char[0]);
            str = str.Remove(str.Length - 3);
            str = str + EncodedStringTable.ReadPrefixedString(4075);
            // Mode 2 appends the first and last section gains as separate lines; as above, this
            // needs at least one section.
            if (FixedPointMath.QuantizationSettings.Mode == 2) {
                str = str + EncodedStringTable.ReadPrefixedString(4086) + FilterDesigner.SectionGains.Values[0] + EncodedStringTable.ReadPrefixedString(3293);
                str = str + EncodedStringTable.ReadPrefixedString(4135) + FilterDesigner.SectionGains.Values[FilterDesigner.SectionTotal - 1] + EncodedStringTable.ReadPrefixedString(3293);
            }
            return str;
        }

        /// <summary>
        /// Library-view counterpart of BuildAwgSectionArrays. It writes a weight list, or the
        /// literal 1 per section in mode 2, wrapped six per line, then every section's six complex
        /// coefficients through FormatComplex. Even in mode 2 the coefficients are printed
        /// unscaled; only the two gain lines at the end depend on the mode.
        /// </summary>
        private string BuildPrefixedSectionArrays(string prefix) {
            Vector vector1 = new Vector();
            Vector vector2 = new Vector();
            string str = null;
            if (FixedPointMath.QuantizationSettings.Mode != 2) {
                str = prefix + EncodedStringTable.ReadPrefixedString(4186);
                for (int index1 = 0; index1 < FilterDesigner.SectionTotal; index1++) {
                    if (index1 > 0) {
                        if ((index1 % 6) == 0) {
                            str = str + EncodedStringTable.ReadPrefixedString(4209);
                        } else {
                            str = str + EncodedStringTable.ReadPrefixedString(3870);
                        }
                    }
                    str = str + string.Format(EncodedStringTable.ReadPrefixedString(3873), FilterDesigner.SectionWeights.Values[index1]);
                }
                // The closing entry plus the prefix and a second entry end the weight list and
                // open the coefficient list.
                str = str + EncodedStringTable.ReadPrefixedString(4222) + prefix + EncodedStringTable.ReadPrefixedString(4229);
            } else {
                str = prefix + EncodedStringTable.ReadPrefixedString(4186);
                for (int index2 = 0; index2 < FilterDesigner.SectionTotal; index2++) {
                    if (index2 > 0) {
                        if ((index2 % 6) == 0) {
                            str = str + EncodedStringTable.ReadPrefixedString(4209);
                        } else {
                            str = str + EncodedStringTable.ReadPrefixedString(3870);
                        }
                    }
                    str = str + string.Format(EncodedStringTable.ReadPrefixedString(3873), 1);
                }
                str = str + EncodedStringTable.ReadPrefixedString(4222) + prefix + EncodedStringTable.ReadPrefixedString(4229);
            }
            for (int index3 = 0; index3 < FilterDesigner.SectionTotal; index3++) {
                if (FixedPointMath.QuantizationSettings.Mode != 2) {
                    vector1.GetRow(FilterDesigner.SosMatrix, index3, 0, 3);
                    vector2.GetRow(FilterDesigner.SosMatrix, index3, 3, 3);
                } else {
                    vector1.GetRow(FilterDesigner.SosMatrixC, index3, 0, 3);
                    vector2.GetRow(FilterDesigner.SosMatrixC, index3, 3, 3);
                }
                // Each section's six values come from vector1 then vector2, and the last of the
                // six is followed by its own entry, so each section ends differently from how its
                // values are joined. The coefficient list is not wrapped every six values; only
                // the weight list is.
                for (int index4 = 0; index4 < 6; index4++) {
                    if (index4 < 3) {
                        str = str + VectorConversion.FormatComplex(vector1.CValues[index4], false) + EncodedStringTable.ReadPrefixedString(3870);
                    } else if (index4 == 5) {
                        str = str + VectorConversion.FormatComplex(vector2.CValues[index4 - 3], false) + EncodedStringTable.ReadPrefixedString(4242);
                    } else {
                        str = str + VectorConversion.FormatComplex(vector2.CValues[index4 - 3], false) + EncodedStringTable.ReadPrefixedString(3870);
                    }
                }
            }
            str = str + EncodedStringTable.ReadPrefixedString(4222);
            if (FixedPointMath.QuantizationSettings.Mode == 2) {
                str = str + prefix + EncodedStringTable.ReadPrefixedString(4253) + FilterDesigner.SectionGains.Values[0] + EncodedStringTable.ReadPrefixedString(3293);
                str = str + prefix + EncodedStringTable.ReadPrefixedString(4296) + FilterDesigner.SectionGains.Values[FilterDesigner.SectionTotal - 1] + EncodedStringTable.ReadPrefixedString(3293);
            }
            return str;
        }

        /// <summary>
        /// Lists the numerator and, for the first title only, the denominator polynomial. It
        /// returns null when both design counts are 0. The try/catch turns any failure, such as
        /// reading past the end of NumPoly or DenPoly, into null, so only this part vanishes from
        /// the report.
        /// </summary>
        private string BuildPolynomialText() {
            if ((AppSettings.DesignZeroCount == 0) && (AppSettings.DesignPoleCount == 0)) {
                return null;
            }
            // With DesignFailed set, a fixed message replaces the coefficients.
            if (AppSettings.DesignFailed) {
                return EncodedStringTable.ReadPrefixedString(4341);
            }
            try {
                string str = "";
                if ((FixedPointMath.QuantizationSettings.Mode == 2) && (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))) {
                    // The MeanValue line is printed only in mode 2 with the first title, ahead of
                    // the gain.
                    str = str + string.Format(EncodedStringTable.ReadPrefixedString(4414), AppSettings.MeanValue);
                }
                str = str + string.Format(EncodedStringTable.ReadPrefixedString(4465), FilterDesigner.Gain);
                if (AppSettings.DesignZeroCount > 0) {
                    str = str + EncodedStringTable.ReadPrefixedString(4496);
                    // A polynomial of order n has n + 1 coefficients, so indices run
                    // 0..DesignZeroCount.
                    for (int index1 = 0; index1 < (AppSettings.DesignZeroCount + 1); index1++) {
                        if (FixedPointMath.QuantizationSettings.Mode == 2) {
                            // In mode 2 each coefficient row shows the complex value and its
                            // FormatFixedPoint form side by side; other modes show only the
                            // complex value.
                            str = str + string.Format(EncodedStringTable.ReadPrefixedString(4531), index1, VectorConversion.FormatComplex(FilterDesigner.NumPoly.CValues[index1], true), this.FormatFixedPoint(FilterDesigner.NumPoly.CValues[index1]));
                        } else {
                            str = str + string.Format(EncodedStringTable.ReadPrefixedString(4580), index1, VectorConversion.FormatComplex(FilterDesigner.NumPoly.CValues[index1], true));
                        }
                    }
                    // The shorter polynomial is padded with zeros up to the longer one's length.
                    // For example, DesignZeroCount 2 and DesignPoleCount 4 give real entries 0..2 and zeros
                    // at 3 and 4.
                    if ((AppSettings.DesignZeroCount + 1) < (AppSettings.DesignPoleCount + 1)) {
                        for (int index2 = AppSettings.DesignZeroCount + 1; index2 < (AppSettings.DesignPoleCount + 1); index2++) {
                            if (FixedPointMath.QuantizationSettings.Mode == 2) {
                                str = str + string.Format(EncodedStringTable.ReadPrefixedString(4617), index2, 0);
                            } else {
                                str = str + string.Format(EncodedStringTable.ReadPrefixedString(4664), index2, 0);
                            }
                        }
                    }
                }
                // The second title never gets a denominator here, even when DesignPoleCount is
                // positive.
                if ((FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500)) && (AppSettings.DesignPoleCount > 0)) {
                    str = str + EncodedStringTable.ReadPrefixedString(4701);
                    for (int index3 = 0; index3 < (AppSettings.DesignPoleCount + 1); index3++) {
                        if (FixedPointMath.QuantizationSettings.Mode == 2) {
                            str = str + string.Format(EncodedStringTable.ReadPrefixedString(4740), index3, VectorConversion.FormatComplex(FilterDesigner.DenPoly.CValues[index3], true), this.FormatFixedPoint(FilterDesigner.DenPoly.CValues[index3]));
                        } else {
                            str = str + string.Format(EncodedStringTable.ReadPrefixedString(4789), index3, VectorConversion.FormatComplex(FilterDesigner.DenPoly.CValues[index3], true));
                        }
                    }
                    // Mirror of the numerator padding: a denominator shorter than the numerator is
                    // filled with zero rows up to DesignZeroCount.
                    if ((AppSettings.DesignPoleCount + 1) < (AppSettings.DesignZeroCount + 1)) {
                        for (int index4 = AppSettings.DesignPoleCount + 1; index4 < (AppSettings.DesignZeroCount + 1); index4++) {
                            if (FixedPointMath.QuantizationSettings.Mode == 2) {
                                str = str + string.Format(EncodedStringTable.ReadPrefixedString(4740), index4, 0);
                            } else {
                                str = str + string.Format(EncodedStringTable.ReadPrefixedString(4789), index4, 0);
                            }
                        }
                    }
                }
                return str;
            } catch {
                return null;
            }
        }

        /// <summary>
        /// Library-view version of the polynomial listing. The gain is printed as an absolute value
        /// and the coefficients are comma-joined and wrapped six per line. As in
        /// BuildPolynomialText, any exception yields null, but DesignFailed returns the message
        /// without the prefix.
        /// </summary>
        private string BuildPrefixedPolynomialText(string prefix) {
            if ((AppSettings.DesignZeroCount == 0) && (AppSettings.DesignPoleCount == 0)) {
                return null;
            }
            if (AppSettings.DesignFailed) {
                return EncodedStringTable.ReadPrefixedString(4341);
            }
            try {
                string str = prefix + string.Format(EncodedStringTable.ReadPrefixedString(4826), Math.Abs(FilterDesigner.Gain));
                double num1 = 1.0;
                // For the second title a negative gain moves its sign into the numerator: Gain -2
                // with a coefficient 0.5 prints gain 2 and coefficient -0.5. For the first title
                // the factor stays 1, so only the gain's magnitude appears.
                if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636)) {
                    if (FilterDesigner.Gain < 0.0) {
                        num1 = -1.0;
                    }
                }
                if (AppSettings.DesignZeroCount > 0) {
                    str = str + prefix + EncodedStringTable.ReadPrefixedString(4859);
                    for (int index1 = 0; index1 < (AppSettings.DesignZeroCount + 1); index1++) {
                        if (index1 > 0) {
                            // Indices 1 to 5 are joined by a plain separator; index 6, 12 and so
                            // on start a new line through the wrap entry.
                            if ((index1 % 6) == 0) {
                                str = str + EncodedStringTable.ReadPrefixedString(4209);
                            } else {
                                str = str + EncodedStringTable.ReadPrefixedString(3870);
                            }
                        }
                        str = str + string.Format(EncodedStringTable.ReadPrefixedString(4888), index1, VectorConversion.FormatComplex(num1 * FilterDesigner.NumPoly.CValues[index1], true));
                    }
                    if ((AppSettings.DesignZeroCount + 1) < (AppSettings.DesignPoleCount + 1)) {
                        for (int index2 = AppSettings.DesignZeroCount + 1; index2 < (AppSettings.DesignPoleCount + 1); index2++) {
                            str = str + string.Format(EncodedStringTable.ReadPrefixedString(4895), index2, 0);
                        }
                    }
                    str = str + EncodedStringTable.ReadPrefixedString(4222);
                }
                if ((FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500)) && (AppSettings.DesignPoleCount > 0)) {
                    str = str + prefix + EncodedStringTable.ReadPrefixedString(4904);
                    for (int index3 = 0; index3 < (AppSettings.DesignPoleCount + 1); index3++) {
                        if (index3 > 0) {
                            if ((index3 % 6) == 0) {
                                str = str + EncodedStringTable.ReadPrefixedString(4209);
                            } else {
                                str = str + EncodedStringTable.ReadPrefixedString(3870);
                            }
                        }
                        str = str + string.Format(EncodedStringTable.ReadPrefixedString(4888), index3, VectorConversion.FormatComplex(FilterDesigner.DenPoly.CValues[index3], true));
                    }
                    if ((AppSettings.DesignPoleCount + 1) < (AppSettings.DesignZeroCount + 1)) {
                        for (int index4 = AppSettings.DesignPoleCount + 1; index4 < (AppSettings.DesignZeroCount + 1); index4++) {
                            str = str + string.Format(EncodedStringTable.ReadPrefixedString(4895), index4, 0);
                        }
                    }
                    str = str + EncodedStringTable.ReadPrefixedString(4222);
                    // In mode 2 both of these lines use MeanValue, under the same labels that
                    // BuildPrefixedSectionArrays uses for the first and last section gains.
                    if (FixedPointMath.QuantizationSettings.Mode == 2) {
                        str = str + prefix + EncodedStringTable.ReadPrefixedString(4253) + AppSettings.MeanValue + EncodedStringTable.ReadPrefixedString(3293);
                        str = str + prefix + EncodedStringTable.ReadPrefixedString(4296) + AppSettings.MeanValue + EncodedStringTable.ReadPrefixedString(3293);
                    }
                }
                return str;
            } catch {
                return null;
            }
        }

        /// <summary>
        /// Builds the polynomial arrays for the fourth view. Each coefficient is written as a pair
        /// of real and imaginary parts, one pair per line, under a declaration that carries the
        /// design count. The type word follows the mode as in BuildAwgSectionArrays, and the sign
        /// of a negative gain moves into the numerator for the second title, as in
        /// BuildPrefixedPolynomialText.
        /// </summary>
        private string BuildAwgPolynomialText() {
            if ((AppSettings.DesignZeroCount == 0) && (AppSettings.DesignPoleCount == 0)) {
                return null;
            }
            if (AppSettings.DesignFailed) {
                return EncodedStringTable.ReadPrefixedString(4341);
            }
            string str = EncodedStringTable.ReadPrefixedString(3347);
            if (FixedPointMath.QuantizationSettings.Mode == 1) {
                str = EncodedStringTable.ReadPrefixedString(3360);
            }
            if (FixedPointMath.QuantizationSettings.Mode == 2) {
                str = EncodedStringTable.ReadPrefixedString(3768);
            }
            try {
                string text2 = "";
                string str2 = null;
                if ((FixedPointMath.QuantizationSettings.Mode == 2) && (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))) {
                    text2 = text2 + string.Format(EncodedStringTable.ReadPrefixedString(4937), AppSettings.MeanValue);
                }
                text2 = text2 + string.Format(EncodedStringTable.ReadPrefixedString(4996), Math.Abs(FilterDesigner.Gain));
                double num1 = 1.0;
                if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636)) {
                    if (FilterDesigner.Gain < 0.0) {
                        num1 = -1.0;
                    }
                }
                // 12 is the digit argument passed to every FormatNumber call below.
                int num2 = 12;
                if (AppSettings.DesignZeroCount > 0) {
                    text2 = text2 + EncodedStringTable.ReadPrefixedString(5041);
                    text2 = text2 + str + EncodedStringTable.ReadPrefixedString(5102) + AppSettings.DesignZeroCount + EncodedStringTable.ReadPrefixedString(5125);
                    // str2 is the same declaration text turned into blanks of equal length, used
                    // to indent every coefficient after the first.
                    str2 = str + EncodedStringTable.ReadPrefixedString(5102) + AppSettings.DesignZeroCount + EncodedStringTable.ReadPrefixedString(5125);
                    str2 = new string(' ', str2.Length);
                    for (int index1 = 0; index1 < (AppSettings.DesignZeroCount + 1); index1++) {
                        if (index1 > 0) {
                            text2 = text2 + EncodedStringTable.ReadPrefixedString(3865) + str2;
                        }
                        if (FixedPointMath.QuantizationSettings.Mode == 2) {
                            // In mode 2 both parts are multiplied by the sign factor and
                            // FractionScale, then rounded with Math.Round. For example, -1 × 0.5 ×
                            // 32768 prints -16384.
                            text2 = text2 + EncodedStringTable.ReadPrefixedString(3978) + Math.Round(num1 * FilterDesigner.NumPoly.CValues[index1].Re * FixedPointMath.QuantizationSettings.FractionScale) + EncodedStringTable.ReadPrefixedString(2999) + Math.Round(num1 * FilterDesigner.NumPoly.CValues[index1].Im * FixedPointMath.QuantizationSettings.FractionScale) + EncodedStringTable.ReadPrefixedString(5140);
                        } else {
                            text2 = text2 + EncodedStringTable.ReadPrefixedString(3978) + VectorConversion.FormatNumber(num1 * FilterDesigner.NumPoly.CValues[index1].Re, num2) + EncodedStringTable.ReadPrefixedString(2999) + VectorConversion.FormatNumber(num1 * FilterDesigner.NumPoly.CValues[index1].Im, num2) + EncodedStringTable.ReadPrefixedString(5140);
                        }
                    }
                    if ((AppSettings.DesignZeroCount + 1) < (AppSettings.DesignPoleCount + 1)) {
                        for (int index2 = AppSettings.DesignZeroCount + 1; index2 < (AppSettings.DesignPoleCount + 1); index2++) {
                            // Padding pairs are written with FormatNumber in every mode, including
                            // mode 2 where the real rows are rounded integers.
                            text2 = text2 + EncodedStringTable.ReadPrefixedString(3865) + str2 + EncodedStringTable.ReadPrefixedString(3978) + VectorConversion.FormatNumber(0.0, num2) + EncodedStringTable.ReadPrefixedString(2999) + VectorConversion.FormatNumber(0.0, num2) + EncodedStringTable.ReadPrefixedString(5140);
                        }
                    }
                    text2 = text2 + EncodedStringTable.ReadPrefixedString(3890);
                }
                if ((FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500)) && (AppSettings.DesignPoleCount > 0)) {
                    text2 = text2 + EncodedStringTable.ReadPrefixedString(5143);
                    text2 = text2 + str + EncodedStringTable.ReadPrefixedString(5214) + AppSettings.DesignPoleCount + EncodedStringTable.ReadPrefixedString(5125);
                    str2 = str + EncodedStringTable.ReadPrefixedString(5214) + AppSettings.DesignPoleCount + EncodedStringTable.ReadPrefixedString(5125);
                    str2 = new string(' ', str2.Length);
                    for (int index3 = 0; index3 < (AppSettings.DesignPoleCount + 1); index3++) {
                        if (index3 > 0) {
                            text2 = text2 + EncodedStringTable.ReadPrefixedString(3865) + str2;
                        }
                        // The denominator is read without the sign factor, so only the numerator
                        // changes sign for a negative gain.
                        if (FixedPointMath.QuantizationSettings.Mode == 2) {
                            text2 = text2 + EncodedStringTable.ReadPrefixedString(3978) + Math.Round(FilterDesigner.DenPoly.CValues[index3].Re * FixedPointMath.QuantizationSettings.FractionScale) + EncodedStringTable.ReadPrefixedString(2999) + Math.Round(FilterDesigner.DenPoly.CValues[index3].Im * FixedPointMath.QuantizationSettings.FractionScale) + EncodedStringTable.ReadPrefixedString(5140);
                        } else {
                            text2 = text2 + EncodedStringTable.ReadPrefixedString(3978) + VectorConversion.FormatNumber(FilterDesigner.DenPoly.CValues[index3].Re, num2) + EncodedStringTable.ReadPrefixedString(2999) + VectorConversion.FormatNumber(FilterDesigner.DenPoly.CValues[index3].Im, num2) + EncodedStringTable.ReadPrefixedString(5140);
                        }
                    }
                    if ((AppSettings.DesignPoleCount + 1) < (AppSettings.DesignZeroCount + 1)) {
                        for (int index4 = AppSettings.DesignPoleCount + 1; index4 < (AppSettings.DesignZeroCount + 1); index4++) {
                            text2 = text2 + EncodedStringTable.ReadPrefixedString(3865) + str2 + EncodedStringTable.ReadPrefixedString(3978) + VectorConversion.FormatNumber(0.0, num2) + EncodedStringTable.ReadPrefixedString(2999) + VectorConversion.FormatNumber(0.0, num2) + EncodedStringTable.ReadPrefixedString(5140);
                        }
                    }
                    text2 = text2 + EncodedStringTable.ReadPrefixedString(3890);
                }
                return text2;
            } catch {
                return null;
            }
        }

        /// <summary>
        /// Lists the added numerator and denominator (NumPolyB and DenPolyB) with their gain,
        /// zero-padding the shorter polynomial as the design listing does. Unlike the polynomial
        /// builders, the catch here returns the text built so far, so a failure halfway keeps the
        /// lines already written.
        /// </summary>
        private string BuildDelayText() {
            if ((AppSettings.AddedZeroCount == 0) && (AppSettings.AddedPoleCount == 0)) {
                return null;
            }
            string str = EncodedStringTable.ReadPrefixedString(5241);
            // With AddedPoleCount zero, a different heading string is used.
            if (AppSettings.AddedPoleCount == 0) {
                str = EncodedStringTable.ReadPrefixedString(5346);
            }
            try {
                str = str + string.Format(EncodedStringTable.ReadPrefixedString(5451), FilterDesigner.NumGain);
                if (AppSettings.AddedZeroCount > 0) {
                    str = str + EncodedStringTable.ReadPrefixedString(5486);
                    for (int index1 = 0; index1 < (AppSettings.AddedZeroCount + 1); index1++) {
                        str = str + string.Format(EncodedStringTable.ReadPrefixedString(4580), index1, VectorConversion.FormatComplex(FilterDesigner.NumPolyB.CValues[index1], true));
                    }
                    // A numerator shorter than the denominator is padded with zero rows up to
                    // AddedPoleCount; for example, AddedZeroCount 1 and AddedPoleCount 3 add zeros
                    // at indices 2 and 3.
                    if ((AppSettings.AddedZeroCount + 1) < (AppSettings.AddedPoleCount + 1)) {
                        for (int index2 = AppSettings.AddedZeroCount + 1; index2 < (AppSettings.AddedPoleCount + 1); index2++) {
                            str = str + string.Format(EncodedStringTable.ReadPrefixedString(4580), index2, 0);
                        }
                    }
                    str = str + EncodedStringTable.ReadPrefixedString(2042);
                }
                if (AppSettings.AddedPoleCount > 0) {
                    str = str + EncodedStringTable.ReadPrefixedString(5519);
                    for (int index3 = 0; index3 < (AppSettings.AddedPoleCount + 1); index3++) {
                        str = str + string.Format(EncodedStringTable.ReadPrefixedString(4789), index3, VectorConversion.FormatComplex(FilterDesigner.DenPolyB.CValues[index3], true));
                    }
                    if ((AppSettings.AddedPoleCount + 1) < (AppSettings.AddedZeroCount + 1)) {
                        for (int index4 = AppSettings.AddedPoleCount + 1; index4 < (AppSettings.AddedZeroCount + 1); index4++) {
                            str = str + string.Format(EncodedStringTable.ReadPrefixedString(4789), index4, 0);
                        }
                    }
                }
                return str;
            } catch {
                return str;
            }
        }

        /// <summary>
        /// Library-view version of the delay listing. It has no try/catch, so an exception here
        /// reaches SafeUpdateReport and the whole tick is skipped, not just this part.
        /// </summary>
        private string BuildPrefixedDelayText(string prefix) {
            if ((AppSettings.AddedZeroCount == 0) && (AppSettings.AddedPoleCount == 0)) {
                return null;
            }
            string str = null;
            // The prefix is joined into the format string itself before NumGain is inserted.
            str = str + string.Format(prefix + EncodedStringTable.ReadPrefixedString(5556), FilterDesigner.NumGain);
            if (AppSettings.AddedZeroCount > 0) {
                str = str + prefix + EncodedStringTable.ReadPrefixedString(5599);
                // Entries are joined by a plain separator with no six-per-line wrapping, unlike
                // the prefixed polynomial listing.
                for (int index1 = 0; index1 < (AppSettings.AddedZeroCount + 1); index1++) {
                    if (index1 > 0) {
                        str = str + EncodedStringTable.ReadPrefixedString(3870);
                    }
                    str = str + string.Format(EncodedStringTable.ReadPrefixedString(4888), index1, VectorConversion.FormatComplex(FilterDesigner.NumPolyB.CValues[index1], true));
                }
                if ((AppSettings.AddedZeroCount + 1) < (AppSettings.AddedPoleCount + 1)) {
                    for (int index2 = AppSettings.AddedZeroCount + 1; index2 < (AppSettings.AddedPoleCount + 1); index2++) {
                        str = str + string.Format(EncodedStringTable.ReadPrefixedString(4895), index2, 0);
                    }
                }
                str = str + EncodedStringTable.ReadPrefixedString(4222);
            }
            if (AppSettings.AddedPoleCount > 0) {
                str = str + prefix + EncodedStringTable.ReadPrefixedString(5632);
                for (int index3 = 0; index3 < (AppSettings.AddedPoleCount + 1); index3++) {
                    if (index3 > 0) {
                        str = str + EncodedStringTable.ReadPrefixedString(3870);
                    }
                    str = str + string.Format(EncodedStringTable.ReadPrefixedString(4888), index3, VectorConversion.FormatComplex(FilterDesigner.DenPolyB.CValues[index3], true));
                }
                if ((AppSettings.AddedPoleCount + 1) < (AppSettings.AddedZeroCount + 1)) {
                    for (int index4 = AppSettings.AddedPoleCount + 1; index4 < (AppSettings.AddedZeroCount + 1); index4++) {
                        str = str + string.Format(EncodedStringTable.ReadPrefixedString(4895), index4, 0);
                    }
                }
                str = str + EncodedStringTable.ReadPrefixedString(4222);
            }
            return str;
        }

        /// <summary>
        /// Builds the delay arrays for the fourth view. The layout matches BuildAwgPolynomialText,
        /// but both arrays use the same declared size and there is no rounding for mode 2. The type
        /// word is 3347 by default and 3360 in mode 1; mode 2 keeps the default. There is no
        /// try/catch, so failures propagate to SafeUpdateReport.
        /// </summary>
        private string BuildAwgDelayText() {
            if ((AppSettings.AddedZeroCount == 0) && (AppSettings.AddedPoleCount == 0)) {
                return null;
            }
            string str = null;
            string str2 = EncodedStringTable.ReadPrefixedString(3347);
            if (FixedPointMath.QuantizationSettings.Mode == 1) {
                str2 = EncodedStringTable.ReadPrefixedString(3360);
            }
            string text2 = null;
            int num2 = 12;
            text2 = text2 + EncodedStringTable.ReadPrefixedString(5669);
            // The type word is placed in front of the format entry, so it becomes part of the
            // string that string.Format parses.
            text2 = text2 + string.Format(str2 + EncodedStringTable.ReadPrefixedString(5784), FilterDesigner.NumGain);
            // Both delay arrays are declared with the larger of the two orders, so they match in
            // size. For example, AddedZeroCount 3 and AddedPoleCount 5 both declare 5.
            int num1 = AppSettings.AddedPoleCount;
            if (AppSettings.AddedZeroCount > AppSettings.AddedPoleCount) {
                num1 = AppSettings.AddedZeroCount;
            }
            text2 = text2 + EncodedStringTable.ReadPrefixedString(5825);
            if (AppSettings.AddedZeroCount > 0) {
                // str serves twice: first as the declaration text, then, after the blank-out
                // below, as the indent for continuation lines.
                str = str2 + EncodedStringTable.ReadPrefixedString(5892) + num1 + EncodedStringTable.ReadPrefixedString(5919);
                text2 = text2 + str2 + EncodedStringTable.ReadPrefixedString(5892) + num1 + EncodedStringTable.ReadPrefixedString(5919);
                str = new string(' ', str.Length);
                for (int index1 = 0; index1 < (AppSettings.AddedZeroCount + 1); index1++) {
                    if (index1 > 0) {
                        text2 = text2 + EncodedStringTable.ReadPrefixedString(3865) + str;
                    }
                    text2 = text2 + EncodedStringTable.ReadPrefixedString(3978) + VectorConversion.FormatNumber(FilterDesigner.NumPolyB.CValues[index1].Re, num2) + EncodedStringTable.ReadPrefixedString(2999) + VectorConversion.FormatNumber(FilterDesigner.NumPolyB.CValues[index1].Im, num2) + EncodedStringTable.ReadPrefixedString(5140);
                }
                if ((AppSettings.AddedZeroCount + 1) < (AppSettings.AddedPoleCount + 1)) {
                    for (int index2 = AppSettings.AddedZeroCount + 1; index2 < (AppSettings.AddedPoleCount + 1); index2++) {
                        text2 = text2 + EncodedStringTable.ReadPrefixedString(3865) + str + EncodedStringTable.ReadPrefixedString(3978) + VectorConversion.FormatNumber(0.0, num2) + EncodedStringTable.ReadPrefixedString(2999) + VectorConversion.FormatNumber(0.0, num2) + EncodedStringTable.ReadPrefixedString(5140);
                    }
                }
                text2 = text2 + EncodedStringTable.ReadPrefixedString(3890);
            }
            // This heading is written even when AddedPoleCount is zero.
            text2 = text2 + EncodedStringTable.ReadPrefixedString(5143);
            if (AppSettings.AddedPoleCount > 0) {
                str = str2 + EncodedStringTable.ReadPrefixedString(5936) + num1 + EncodedStringTable.ReadPrefixedString(5919);
                text2 = text2 + str2 + EncodedStringTable.ReadPrefixedString(5936) + num1 + EncodedStringTable.ReadPrefixedString(5919);
                str = new string(' ', str.Length);
                for (int index3 = 0; index3 < (AppSettings.AddedPoleCount + 1); index3++) {
                    if (index3 > 0) {
                        text2 = text2 + EncodedStringTable.ReadPrefixedString(3865) + str;
                    }
                    text2 = text2 + EncodedStringTable.ReadPrefixedString(3978) + VectorConversion.FormatNumber(FilterDesigner.DenPolyB.CValues[index3].Re, num2) + EncodedStringTable.ReadPrefixedString(2999) + VectorConversion.FormatNumber(FilterDesigner.DenPolyB.CValues[index3].Im, num2) + EncodedStringTable.ReadPrefixedString(5140);
                }
                if ((AppSettings.AddedPoleCount + 1) < (AppSettings.AddedZeroCount + 1)) {
                    for (int index4 = AppSettings.AddedPoleCount + 1; index4 < (AppSettings.AddedZeroCount + 1); index4++) {
                        text2 = text2 + EncodedStringTable.ReadPrefixedString(3865) + str + EncodedStringTable.ReadPrefixedString(3978) + VectorConversion.FormatNumber(0.0, num2) + EncodedStringTable.ReadPrefixedString(2999) + VectorConversion.FormatNumber(0.0, num2) + EncodedStringTable.ReadPrefixedString(5140);
                    }
                }
                text2 = text2 + EncodedStringTable.ReadPrefixedString(3890);
            }
            return text2;
        }

        /// <summary>
        /// Builds a library view. processName labels the report and is also passed as the prefix of
        /// the band table, while the table string 5967 prefixes every other line. Unlike
        /// BuildTextReport, the detail gates check only IsSelecting and not IsInitialized, and the
        /// suffix line built from IsEnabled has no busy or order condition.
        /// </summary>
        private string BuildLibraryReport(string processName) {
            string str = EncodedStringTable.ReadPrefixedString(5967);
            string text2 = EncodedStringTable.ReadPrefixedString(2042) + processName + EncodedStringTable.ReadPrefixedString(5978);
            if (!AppSettings.IsSelecting) {
                // The band table is added near the top whenever not selecting. For the second
                // title it is added again after the rate lines, so that title shows the table
                // twice when not selecting.
                text2 = text2 + this.BuildPrefixedChannelLines(processName);
            }
            if (FixedPointMath.QuantizationSettings.Mode == 0) {
                text2 = text2 + str + EncodedStringTable.ReadPrefixedString(6031);
            } else if (FixedPointMath.QuantizationSettings.Mode == 1) {
                text2 = text2 + str + EncodedStringTable.ReadPrefixedString(6134);
            } else if (FixedPointMath.QuantizationSettings.Mode == 2) {
                // Same bit-count arithmetic as the text view: WordBits - Revision - 1, then
                // Revision. For example, 16 and 12 give 3 and 12.
                text2 = text2 + str + EncodedStringTable.ReadPrefixedString(6237) + (FixedPointMath.QuantizationSettings.WordBits - FixedPointMath.QuantizationSettings.Revision - 1) + EncodedStringTable.ReadPrefixedString(2461) + FixedPointMath.QuantizationSettings.Revision + EncodedStringTable.ReadPrefixedString(6296);
            }
            text2 = text2 + str + EncodedStringTable.ReadPrefixedString(6305) + FilterSettings.Title + EncodedStringTable.ReadPrefixedString(6340);
            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500)) {
                if (!AppSettings.IsSelecting) {
                    text2 = text2 + str + EncodedStringTable.ReadPrefixedString(6347) + this.GetFilterTypeName() + EncodedStringTable.ReadPrefixedString(6340);
                    text2 = text2 + str + EncodedStringTable.ReadPrefixedString(6374) + FilterSettings.ShapeName + EncodedStringTable.ReadPrefixedString(6340);
                } else {
                    text2 = text2 + str + EncodedStringTable.ReadPrefixedString(6397);
                }
                text2 = text2 + str + EncodedStringTable.ReadPrefixedString(6454) + this.GetTypeSuffix(FilterSettings.IsEnabled) + EncodedStringTable.ReadPrefixedString(6340);
                text2 = text2 + str + EncodedStringTable.ReadPrefixedString(6477) + this.GetTypeSuffix(AppSettings.IsStable) + EncodedStringTable.ReadPrefixedString(6340);
                text2 = text2 + this.BuildPrefixedRateLines(str);
                // As in the text view, IsEnabled chooses section arrays over the polynomial
                // listing, but here the prefixed builders are used.
                if (FilterSettings.IsEnabled) {
                    text2 = text2 + this.BuildPrefixedSectionArrays(str);
                } else {
                    text2 = text2 + this.BuildPrefixedPolynomialText(str);
                }
            }
            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636)) {
                if (!AppSettings.IsSelecting) {
                    text2 = text2 + str + EncodedStringTable.ReadPrefixedString(6347) + this.GetFilterTypeName() + EncodedStringTable.ReadPrefixedString(6340);
                    text2 = text2 + str + EncodedStringTable.ReadPrefixedString(6374) + FilterSettings.ShapeName + EncodedStringTable.ReadPrefixedString(6340);
                } else {
                    text2 = text2 + str + EncodedStringTable.ReadPrefixedString(6397);
                }
                text2 = text2 + str + EncodedStringTable.ReadPrefixedString(6500) + AppSettings.FontSize + EncodedStringTable.ReadPrefixedString(3293);
                text2 = text2 + this.BuildPrefixedRateLines(str);
                if (!AppSettings.IsSelecting) {
                    text2 = text2 + this.BuildPrefixedChannelLines(processName);
                }
                text2 = text2 + this.BuildPrefixedPolynomialText(str);
            }
            // The delay part is appended for any title; it is null and adds nothing when there are
            // no added poles or zeros.
            text2 = text2 + this.BuildPrefixedDelayText(str);
            return text2;
        }

        /// <summary>
        /// Builds the fourth view with the same outline as BuildLibraryReport: an optional band
        /// table, a quantization line, then title details. It uses the array builders whose
        /// declarations depend on the type word, with "Coefficients" fixed as the band-table
        /// prefix.
        /// </summary>
        private string BuildAwgReport() {
            string text2 = EncodedStringTable.ReadPrefixedString(6525);
            if (!AppSettings.IsSelecting) {
                text2 = text2 + this.BuildPrefixedChannelLines("Coefficients");
            }
            if (FixedPointMath.QuantizationSettings.Mode == 0) {
                text2 = text2 + EncodedStringTable.ReadPrefixedString(6584);
            } else if (FixedPointMath.QuantizationSettings.Mode == 1) {
                text2 = text2 + EncodedStringTable.ReadPrefixedString(6691);
            } else if (FixedPointMath.QuantizationSettings.Mode == 2) {
                text2 = text2 + EncodedStringTable.ReadPrefixedString(6798) + (FixedPointMath.QuantizationSettings.WordBits - FixedPointMath.QuantizationSettings.Revision - 1) + EncodedStringTable.ReadPrefixedString(2461) + FixedPointMath.QuantizationSettings.Revision + EncodedStringTable.ReadPrefixedString(6296);
            }
            text2 = text2 + EncodedStringTable.ReadPrefixedString(6861) + FilterSettings.Title + EncodedStringTable.ReadPrefixedString(6340);
            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500)) {
                if (!AppSettings.IsSelecting) {
                    text2 = text2 + EncodedStringTable.ReadPrefixedString(6900) + this.GetFilterTypeName() + EncodedStringTable.ReadPrefixedString(6340);
                    text2 = text2 + EncodedStringTable.ReadPrefixedString(6931) + FilterSettings.ShapeName + EncodedStringTable.ReadPrefixedString(6340);
                } else {
                    text2 = text2 + EncodedStringTable.ReadPrefixedString(6958);
                }
                text2 = text2 + EncodedStringTable.ReadPrefixedString(7019) + this.GetTypeSuffix(FilterSettings.IsEnabled) + EncodedStringTable.ReadPrefixedString(6340);
                text2 = text2 + EncodedStringTable.ReadPrefixedString(7046) + this.GetTypeSuffix(AppSettings.IsStable) + EncodedStringTable.ReadPrefixedString(6340);
                text2 = text2 + this.BuildAwgRateLines();
                // Each branch writes its own heading entry before the arrays, so the heading names
                // whichever form follows.
                if (FilterSettings.IsEnabled) {
                    text2 = text2 + EncodedStringTable.ReadPrefixedString(7073);
                    text2 = text2 + this.BuildAwgSectionArrays();
                } else {
                    text2 = text2 + EncodedStringTable.ReadPrefixedString(7118);
                    text2 = text2 + this.BuildAwgPolynomialText();
                }
            }
            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636)) {
                if (!AppSettings.IsSelecting) {
                    text2 = text2 + EncodedStringTable.ReadPrefixedString(6900) + this.GetFilterTypeName() + EncodedStringTable.ReadPrefixedString(6340);
                    text2 = text2 + EncodedStringTable.ReadPrefixedString(6931) + FilterSettings.ShapeName + EncodedStringTable.ReadPrefixedString(6340);
                } else {
                    text2 = text2 + EncodedStringTable.ReadPrefixedString(6958);
                }
                text2 = text2 + EncodedStringTable.ReadPrefixedString(7165) + AppSettings.FontSize + EncodedStringTable.ReadPrefixedString(3293);
                text2 = text2 + this.BuildAwgRateLines();
                if (!AppSettings.IsSelecting) {
                    text2 = text2 + this.BuildPrefixedChannelLines("Coefficients");
                }
                text2 = text2 + this.BuildAwgPolynomialText();
            }
            text2 = text2 + this.BuildAwgDelayText();
            return text2;
        }

        /// <summary>
        /// Scales a complex value by FractionScale for display without rounding; the format entries
        /// decide how many digits appear. A non-negative real part gets a leading entry first. An
        /// imaginary part with magnitude at most 1e-7 counts as zero, and only the real part is
        /// printed.
        /// </summary>
        private string FormatFixedPoint(TCplx value) {
            double num1 = 1E-07;
            string text2 = "";
            if (value.Re >= 0.0) {
                text2 = EncodedStringTable.ReadPrefixedString(2031);
            }
            if (Math.Abs(value.Im) > num1) {
                if (value.Im > 0.0) {
                    return string.Format(text2 + EncodedStringTable.ReadPrefixedString(7196), value.Re * FixedPointMath.QuantizationSettings.FractionScale, value.Im * FixedPointMath.QuantizationSettings.FractionScale);
                }
                // A negative imaginary part is printed as its absolute value under a separate
                // format, so the sign comes from that format text. For example, (0.5, -0.25) with
                // FractionScale 32768 passes 16384 and 8192.
                return string.Format(text2 + EncodedStringTable.ReadPrefixedString(7217), value.Re * FixedPointMath.QuantizationSettings.FractionScale, Math.Abs(value.Im) * FixedPointMath.QuantizationSettings.FractionScale);
            }
            return string.Format(text2 + EncodedStringTable.ReadPrefixedString(7238), value.Re * FixedPointMath.QuantizationSettings.FractionScale);
        }

        /// <summary>
        /// Returns "_int" for true and "_float" for false. Callers pass FilterSettings.IsEnabled or
        /// AppSettings.IsStable and print the result after a label.
        /// </summary>
        private string GetTypeSuffix(bool isInteger) {
            if (isInteger) {
                return "_int";
            }
            return "_float";
        }

        /// <summary>
        /// The Checked state is flipped here in code. While checked, UpdateReport skips all work,
        /// the box is editable on a white background, and the combo is disabled so the view cannot
        /// change. After unchecking, the typed text stays until the built text or kind differs from
        /// what was last drawn, because lastReportText was not updated by the edits.
        /// </summary>
        private void editButton_Click(object sender, EventArgs e) {
            this.editButton.Checked = !this.editButton.Checked;
            if (this.editButton.Checked) {
                this.reportTextBox.ReadOnly = false;
                this.reportTextBox.BackColor = System.Drawing.Color.White;
                this.targetComboBox.Enabled = false;
            } else {
                this.reportTextBox.ReadOnly = true;
                this.reportTextBox.BackColor = System.Drawing.Color.WhiteSmoke;
                this.targetComboBox.Enabled = true;
            }
        }

        private void saveButton_Click(object sender, EventArgs e) {
            // Only one filter entry exists, but FilterIndex is still set to the view index plus 1.
            this.saveFileDialog.Filter = "txt files (*.txt)|*.txt";
            // The default folder is AppSettings.InputPath; views 1 to 3 replace it with a fixed
            // subfolder of the application's startup folder, one per view.
            this.saveFileDialog.InitialDirectory = AppSettings.InputPath;
            this.saveFileDialog.FileName = null;
            this.saveFileDialog.FilterIndex = this.targetComboBox.SelectedIndex + 1;
            if (this.targetComboBox.SelectedIndex == 1) {
                this.saveFileDialog.InitialDirectory = Application.StartupPath + @"\SSP300";
            }
            if (this.targetComboBox.SelectedIndex == 2) {
                this.saveFileDialog.InitialDirectory = Application.StartupPath + @"\EFC300";
            }
            if (this.targetComboBox.SelectedIndex == 3) {
                this.saveFileDialog.InitialDirectory = Application.StartupPath + @"\AWG";
            }
            DialogResult ret1 = this.saveFileDialog.ShowDialog();
            TextWriter consoleWriterOld = null;
            // The text is taken from the box, not rebuilt, so it includes any hand edits and the
            // header as currently shown.
            string targetString = this.reportTextBox.Text;
            // FileName was cleared before the dialog, so a cancelled dialog leaves it empty and
            // nothing is written.
            if (this.saveFileDialog.FileName != "") {
                try {
                    // Passing false to StreamWriter overwrites an existing file. Console.SetOut
                    // then sends all Console output in the process to this writer, and the report
                    // is written through it one character at a time.
                    consoleWriterOld = new StreamWriter(this.saveFileDialog.FileName, false);
                    Console.SetOut(consoleWriterOld);
                    for (int charIx = 0; charIx < targetString.Length; charIx++) {
                        Console.Write(targetString[charIx]);
                    }
                } catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException) {
                    MessageBox.Show(ex.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    if (consoleWriterOld != null) consoleWriterOld.Close();
                    consoleWriterOld = null;
                } finally {
                    if (consoleWriterOld != null) {
                        consoleWriterOld.Close();
                        // This confirmation appears only when the whole text was written.
                        MessageBox.Show("Report Saved", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }

        /// <summary>
        /// Only the current selection is copied, not the whole report; with nothing selected the
        /// selection text is empty.
        /// </summary>
        private void copyButton_Click(object sender, EventArgs e) {
            Clipboard.SetDataObject(this.reportTextBox.SelectedText);
        }

        /// <summary>
        /// Standard disposal: components is released only when disposing and when it has been
        /// assigned, then the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar with Save, a separator, Copy, Edit, a separator and the view combo,
        /// above a read-only, non-wrapping rich text box that fills the rest. The text box is added
        /// before the toolbar, so in docking order the toolbar takes the top edge and the filled
        /// box takes what remains. The Load and Closing handlers that start and stop the refresh
        /// thread are wired here.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager manager1 = new ComponentResourceManager(typeof(FilterReportForm));
            this.toolStrip = new ToolStrip();
            this.saveButton = new ToolStripButton();
            this.separator1 = new ToolStripSeparator();
            this.copyButton = new ToolStripButton();
            this.editButton = new ToolStripButton();
            this.separator2 = new ToolStripSeparator();
            this.targetComboBox = new ToolStripComboBox();
            this.reportTextBox = new RichTextBox();
            this.saveFileDialog = new SaveFileDialog();
            this.toolStrip.SuspendLayout();
            base.SuspendLayout();
            ToolStripItemCollection items1 = this.toolStrip.Items;
            ToolStripItem[] toolStripItemArray1 = new ToolStripItem[] { this.saveButton, this.separator1, this.copyButton, this.editButton, this.separator2, this.targetComboBox };
            items1.AddRange(toolStripItemArray1);
            this.toolStrip.Location = new Point(0, 0);
            this.toolStrip.Name = "ToolBarForm";
            this.toolStrip.RenderMode = ToolStripRenderMode.System;
            this.toolStrip.Size = new Size(0x18b, 0x19);
            this.toolStrip.TabIndex = 1;
            this.toolStrip.Text = "toolStrip1";
            this.saveButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.saveButton.Image = (Image) manager1.GetObject("toolBarButtonSave.Image");
            this.saveButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveButton.Name = "Save";
            this.saveButton.Size = new Size(0x17, 0x16);
            this.saveButton.Text = "Save";
            this.saveButton.ToolTipText = "Save this report to a file";
            this.saveButton.Click += new EventHandler(this.saveButton_Click);
            this.separator1.Name = "toolBarButtonSep1";
            this.separator1.Size = new Size(6, 0x19);
            this.copyButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.copyButton.Image = (Image) manager1.GetObject("toolBarButtonCopy.Image");
            this.copyButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.copyButton.Name = "Copy";
            this.copyButton.Size = new Size(0x17, 0x16);
            this.copyButton.Text = "Copy";
            this.copyButton.Click += new EventHandler(this.copyButton_Click);
            this.editButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.editButton.Image = (Image) manager1.GetObject("toolBarButtonPaste.Image");
            this.editButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.editButton.Name = "Edit";
            this.editButton.Size = new Size(0x1f, 0x16);
            this.editButton.Text = "Edit";
            this.editButton.ToolTipText = "Enable editing";
            this.editButton.Click += new EventHandler(this.editButton_Click);
            this.separator2.Name = "toolBarButtonSep4";
            this.separator2.Size = new Size(6, 0x19);
            this.targetComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.targetComboBox.Name = "toolBarComboNumberBase";
            this.targetComboBox.Size = new Size(0x79, 0x19);
            this.targetComboBox.ToolTipText = "Execution Environment";
            this.reportTextBox.BackColor = System.Drawing.Color.WhiteSmoke;
            this.reportTextBox.BorderStyle = BorderStyle.FixedSingle;
            this.reportTextBox.Dock = DockStyle.Fill;
            this.reportTextBox.Location = new Point(0, 0x19);
            this.reportTextBox.Name = "TbForm";
            this.reportTextBox.ReadOnly = true;
            this.reportTextBox.Size = new Size(0x18b, 0x163);
            this.reportTextBox.TabIndex = 0;
            this.reportTextBox.Text = "";
            this.reportTextBox.WordWrap = false;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(0x18b, 0x17c);
            base.Controls.Add(this.reportTextBox);
            base.Controls.Add(this.toolStrip);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "OutputForm";
            this.Text = "Report";
            base.Closing += new CancelEventHandler(this.FilterReportForm_Closing);
            base.Load += new EventHandler(this.FilterReportForm_Load);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// The position of each name is the combo index that UpdateReport and saveButton_Click act
        /// on: 0 is the plain text view and 1 to 3 are the three other report layouts. Reordering
        /// these entries changes which builder each name selects.
        /// </summary>
        public static string[] FilterTypeNames = new string[] { "Text", "BELLARIA Filter Simulation Library", "Arm_Biquad_Private_FIR_Library", "TargetFEC_AWG_WFFF_Library" };

        /// <summary>
        /// Parameterless delegate type for RefreshCallback; Control.Invoke calls it with no
        /// arguments on the control's thread.
        /// </summary>
        public delegate void RefreshHandler();
    }
}
