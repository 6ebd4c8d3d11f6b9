/*
 * Merges and rebuilds the numerator and denominator value lists of a filter design, and drives the
 * form controls around that work. ResetSpectrum runs only after an OK confirmation; it sets the
 * counts in AppSettings to 0, sets the FilterDesigner gains to 1.0, sets the title to entry 2500
 * and parks the marker through UpdateMarker. ComputeSpectrum merges design and added values,
 * dropping Data.HalfC, into new design lists and balances their counts under title entry 2500. It
 * then clears the added counts, picks the response point closest to 0 dB and rebuilds the response
 * according to the title. A pending marker offset set by UpdateMarker scales the gain once in
 * ComputeSpectrum and is cleared there. ApplyWindowSize checks a numeric field, and
 * OnOpenReportClicked opens or reuses a FunctionTable window.
 */
using Dew.Math;
using Dew.Math.Units;
using Dew.Signal;
using Dew.Signal.Audio;
using System;
using System.Windows.Forms;
using System.Drawing;

namespace App.Charting
{
    public partial class MainForm3 : Form
    {
        /// <summary>
        /// enabled and keepMarker choose between showing the marker at the stored offsets and
        /// parking it at (0, -205). keepMarker leaves NormalizeGain and the marker point alone. The
        /// options box is re-enabled only when the marker is also moved.
        /// </summary>
        private void UpdateMarker
            (bool enabled, bool keepMarker)
        {
            // When disabled, the option checkbox is cleared and the options group is disabled
            // whatever keepMarker says; only the NormalizeGain flag and the marker point depend on
            // keepMarker.
            if (!enabled)
            {
                EnableOptionCheckBox.Checked = false;
                if (!keepMarker)
                {
                    AppSettings.NormalizeGain = false;
                    // Point 0 of series 6 is the marker; parking it uses fixed coordinates, not
                    // NormalizationValues.
                    chart.Series[6].Points[0].SetValueXY(0, -205);
                }
                OptionsGroupBox.Enabled = false;
            }
            else
            {
                // With enabled true and keepMarker true nothing here changes, so the call only
                // reruns ValidateParameters.
                if (!keepMarker)
                {
                    AppSettings.NormalizeGain = true;
                    // NormalizationValues[1] becomes X and [0] becomes Y; ComputeSpectrum later
                    // reads [2] as the gain factor while NormalizeGain is set.
                    chart.Series[6].Points[0].SetValueXY(AppSettings.NormalizationValues[1],
                        AppSettings.NormalizationValues[0]);
                    OptionsGroupBox.Enabled = true;
                }
            }
            // Runs on every path, including the enabled and keepMarker case where nothing else is
            // touched.
            ValidateParameters();
        }

        private void OnValueChanged3(object sender, EventArgs e)
        {
            // Value changes are ignored while isReady is false, so the setting is neither checked
            // nor stored then.
            if(isReady)
                ApplyWindowSize();
        }

        private void ApplyWindowSize()
        {
            double windowSize;
            // Convert.ToInt16 rounds the decimal to the nearest integer with ties to even, so 12.5
            // becomes 12; a value outside the Int16 range throws and becomes -1, which fails the
            // range test below.
            try
            {
                windowSize = Convert.ToInt16(numericWindowSize.Value);
            }
            catch
            {
                windowSize = -1;
            }
            // Accepts only whole values from 10 through 900 inclusive; for example 900 is stored,
            // while 901 or 5 turns the field red.
            if (windowSize >= 10 && windowSize <= 900 && windowSize == VectorConversion.RoundTo(windowSize, 0))
            {
                numericWindowSize.ForeColor = Color.Green;
                // The accepted value is stored in AppSettings.FontSize, and ResetState runs only
                // once isReady is set.
                AppSettings.FontSize = Convert.ToInt16(windowSize);
                if (isReady)
                    ResetState();
            }
            else
            {
                numericWindowSize.ForeColor = Color.Red;
                // An invalid value leaves AppSettings.FontSize at its previous value; only the
                // colour and the status text change.
                ShowStatus(EncodedStringTable.ReadPrefixedString(32274), 3);
            }
        }

        private void OnOpenReportClicked(object sender, EventArgs e)
        {
            // The assignment inside the test stores whatever FindOpenForm returns, so an already
            // open FunctionTable becomes ActiveSignal and is brought forward instead of a second
            // one being created.
            if ((AppSettings.ActiveSignal =
                 (FunctionTable) FindOpenForm(
                     typeof (FunctionTable))) == null)
            {
                AppSettings.ActiveSignal = new FunctionTable();
                AppSettings.ActiveSignal.Show();
                // Opening the window also sets EnableCheck, which ResetSpectrum reads to decide
                // whether StartButton stays disabled.
                RunState._exit = false;
                SecondModeCheck.Enabled = false;
                FirstModeCheck.Enabled = false;
                EnableCheck.Checked = true;
                ToggleSampleCount(false);
                RedrawSeries(false);
                // pollTimer is started only when a new window is created, not when an existing one
                // is selected.
                pollTimer.Start();
            }
            else
                AppSettings.ActiveSignal.Select();
        }

        private void OnLoadClicked(object sender, EventArgs e)
        {
            // The result is kept in lastDialogResult; any answer other than OK leaves all data
            // untouched.
            lastDialogResult = ConfirmOkCancel(EncodedStringTable.ReadPrefixedString(32327));
            if (lastDialogResult == DialogResult.OK)
                ResetSpectrum();
        }

        private void ResetSpectrum()
        {
            // IsSmoothed is held true for the whole reset and cleared near the end, the same
            // bracketing that ComputeSpectrum uses.
            RunState._rollback_flag = true;
            AppSettings.IsSmoothed = true;

            // Empties the design lists and gives the added lists fresh storage, sized with
            // BufferSize*2 before the switch to complex, the same pattern ComputeSpectrum uses
            // when it allocates the design lists.
            Data.NumeratorPoly = new Vector(0);
            Data.DenominatorPoly = new Vector(0);

            Data.Numerator = new Vector(AppSettings.BufferSize*2);
            Data.Denominator = new Vector(AppSettings.BufferSize*2);

            Data.Numerator.Complex = true;
            Data.Denominator.Complex = true;

            // With all four counts at zero, a following ComputeSpectrum merges nothing and ends
            // with a filter order of 0.
            AppSettings.DesignZeroCount = 0;
            AppSettings.AddedZeroCount = 0;
            AppSettings.DesignPoleCount = 0;
            AppSettings.AddedPoleCount = 0;
            AppSettings.CurrentIndex = 0;

            AppSettings.SelectedIndex = 0;

            AppSettings.KeepExtraPolynomials = false;

            AppSettings.RmsValue = 1.0;
            AppSettings.ModeIndex = 0;

            // Gain and BaseGain go back to 1.0, so a NormalizeGain scaling from an earlier design
            // does not carry over.
            FilterDesigner.SectionTotal = 0;
            FilterDesigner.Gain = 1.0;
            FilterDesigner.BaseGain = 1.0;
            FilterDesigner.FilterOrder = 0;

            // Title is set to entry 2500 before ComputeResults, so later ComputeSpectrum calls
            // take the branches keyed on that entry until the title changes.
            FilterSettings.Title = EncodedStringTable.ReadPrefixedString(2500);
            ComputeResults(false);

            AppSettings.IsSelecting = false;

            RedrawSeries(true);
            ComputeIntervals();

            ApplyMarkerStyle(false);
            FillPointIndexItems();
            // Parks the marker and clears NormalizeGain, so a reset never carries an old offset into
            // the next design.
            UpdateMarker(false, false);

            AppSettings.IsSmoothed = false;

            SetToggleState(false);

            this.Text = AppSettings.TitleText + EncodedStringTable.ReadPrefixedString(2031)
                        + AppSettings.PrefixText;

            AppSettings.OutputPath = null;

            // EnableCheck is set when OnOpenReportClicked opens the FunctionTable window; in that
            // state StartButton stays disabled, otherwise it is enabled and the status text
            // depends on FirstModeCheck.
            if (EnableCheck.Checked)
            {
                SetControlsEnabled(EncodedStringTable.ReadPrefixedString(30726));
                StartButton.Enabled = false;

                ShowStatus(EncodedStringTable.ReadPrefixedString(12835), 0);
            }
            else
            {
                SetControlsEnabled(EncodedStringTable.ReadPrefixedString(30558));

                if (!FirstModeCheck.Checked)
                    ShowStatus(EncodedStringTable.ReadPrefixedString(30569), 1);
                else
                    ShowStatus(EncodedStringTable.ReadPrefixedString(30622), 1);

                StartButton.Enabled = true;
            }
        }

        private void ComputeSpectrum(bool isComplex)
        {
                                                            RunState._rollback_flag = true;
                                                            AppSettings.IsSmoothed = true;

                                                            // isComplex drives both FilterSettings.IsEnabled and
                                                            // the checkbox, so the padding and section-building
                                                            // choices below follow the argument, not the earlier
                                                            // checkbox state.
                                                            FilterSettings.IsEnabled = isComplex;
                                                            checkBoxComplex.Checked = isComplex;

                                                            // j3 counts kept numerator values in S and j2 counts
                                                            // kept denominator values in S_.
                                                            Vector S = new Vector(AppSettings.BufferSize);
                                                            Vector S_ = new Vector(AppSettings.BufferSize);
                                                            S.Complex = true;
                                                            S_.Complex = true;

                                                            int j2 = 0, j3 = 0, i2;

                                                            // Merges the non-zero values, those different from
                                                            // Data.HalfC, into S and S_ in a fixed order.
                                                            // Numerator values go into S, first from
                                                            // NumeratorPoly up to DesignZeroCount, then from
                                                            // Numerator up to AddedZeroCount. Denominator values go
                                                            // into S_ the same way. S and S_ hold BufferSize
                                                            // entries, so the kept counts on each side must not
                                                            // go past BufferSize.
                                                            for (i2 = 0; i2 < AppSettings.DesignZeroCount; i2++)
                                                                    if (Data.NumeratorPoly.CValues[i2] != Data.HalfC)
                                                                        S.CValues[j3++] = Data.NumeratorPoly.CValues[i2];

                                                            // Added values follow design values in S, so after
                                                            // the merge the kept design values come first.
                                                            for (i2 = 0; i2 < AppSettings.AddedZeroCount; i2++)
                                                                    if (Data.Numerator.CValues[i2] != Data.HalfC)
                                                                        S.CValues[j3++] = Data.Numerator.CValues[i2];

                                                            for (i2 = 0; i2 < AppSettings.DesignPoleCount; i2++)
                                                                    if (Data.DenominatorPoly.CValues[i2] != Data.HalfC)
                                                                        S_.CValues[j2++] = Data.DenominatorPoly.CValues[i2];

                                                            // ck records whether any added denominator value
                                                            // survived the HalfC filter; added numerator values
                                                            // do not set it.
                                                            bool ck = false;
                                                            for (i2 = 0; i2 < AppSettings.AddedPoleCount; i2++)
                                                                    if (Data.Denominator.CValues[i2] != Data.HalfC)
                                                                    {

                                                                        S_.CValues[j2++] = Data.Denominator.CValues[i2];
                                                                        ck = true;
                                                                    }

                                                            // A kept added denominator value switches the title
                                                            // from entry 2636 to entry 2500, which then selects
                                                            // the balancing and section-building paths below.
                                                            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636))
                                                                if (ck)FilterSettings.Title = EncodedStringTable.ReadPrefixedString(2500);

                                                            // Balancing runs only under title entry 2500.
                                                            // Example: 4 kept numerator values and 2 kept
                                                            // denominator values give j3 = 4 and j2 = 2. With
                                                            // IsEnabled, the loop below writes c and conj(c)
                                                            // into S_ at indexes 2 and 3, and j2 becomes 4.
                                                            // Without IsEnabled, j2 still becomes 4, but those
                                                            // slots keep whatever the new S_ held.
                                                            if (j3 != j2)
                                                                if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))
                                                                    if (j2 < j3)
                                                                    {
                                                                        if (FilterSettings.IsEnabled)
                                                                        {
                                                                            TCplx c = (TCplx)EncodedStringTable.ReadPrefixedString(32471);
                                                                            TCplx k = c;
                                                                            // Padding goes in conjugate pairs so each added
                                                                            // complex value has its mirror. With c from entry
                                                                            // 32471, the pairs are c and conj(c), then 2c and
                                                                            // conj(2c), and so on. If the gap j3 - j2 is odd,
                                                                            // the last slot is left for the loop below.
                                                                            for (i2 = j2; i2 + 1 < j3; i2 += 2)
                                                                            {
                                                                                // k grows by c after each pair, so every pair uses a
                                                                                // different value.
                                                                                S_.CValues[i2] = k;
                                                                                S_.CValues[i2 + 1] = Math387.Conj(k);
                                                                                k += c;
                                                                            }
                                                                            // Fills a slot left unpaired by the loop above.
                                                                            for (; i2 < j3; i2++)
                                                                                S_.CValues[i2] = Data.HalfC;
                                                                        }
                                                                        // Both counts are equal from here whenever this
                                                                        // branch is taken.
                                                                        j2 = j3;
                                                                    }
                                                                    else
                                                                        j3 = j2;

                                                            // FilterOrder is the numerator count after
                                                            // balancing, which under title entry 2500 equals the
                                                            // denominator count.
                                                            FilterDesigner.FilterOrder = j3;
                                                            // The merged lists replace the design lists; only
                                                            // the first j3 values of S and the first j2 values
                                                            // of S_ are copied.
                                                            Data.NumeratorPoly = new Vector(j3*2);
                                                            Data.DenominatorPoly = new Vector(j2*2);
                                                            Data.NumeratorPoly.Complex = true;
                                                            Data.DenominatorPoly.Complex = true;
                                                            Data.NumeratorPoly.Copy(S, 0, 0, j3);
                                                            Data.DenominatorPoly.Copy(S_, 0, 0, j2);
                                                            AppSettings.KeepExtraPolynomials = false;


                                                            // Zeroing the added counts and storing the merged
                                                            // counts as design counts means a repeat call merges
                                                            // only the current design lists, and entries still
                                                            // left in Numerator and Denominator are ignored.
                                                            AppSettings.AddedPoleCount = 0;
                                                            AppSettings.AddedZeroCount = 0;
                                                            AppSettings.DesignPoleCount = j2;
                                                            AppSettings.DesignZeroCount = j3;

                                                            AppSettings.DesignFailed = false;

                                                            Vector xmin;
                                                            xmin = default(Vector);
                                                            // Takes the absolute dB magnitude of every
                                                            // ResponsePhase value, so Min picks the point
                                                            // closest to 0 dB. Example: magnitudes 0.5, 1.1 and
                                                            // 2 give about 6.02, 0.83 and 6.02, so a0 is 1 and
                                                            // RmsValue becomes 1.1.
                                                            xmin = MtxExpr.Abs(20.0*MtxExpr.Log10(MtxExpr.Abs(Data.ResponsePhase)));
                                                            double minValue;
                                                            int a0 = 0;
                                                            xmin.Min(out minValue, out a0);
                                                            // RmsValue and ModeIndex record the magnitude and
                                                            // index of that point.
                                                            AppSettings.RmsValue = Math387.CAbs(Data.ResponsePhase.CValues[a0]);
                                                            AppSettings.ModeIndex = a0;

                                                            double freqStep = Data.FreqStep.Values[a0];
                                                            // A pending marker offset scales the gain once and
                                                            // is then cleared by UpdateMarker(false, false),
                                                            // which resets NormalizeGain. With no pending change
                                                            // the scale factor is reset to 1.0.
                                                            if (AppSettings.NormalizeGain)
                                                            {
                                                                // Example: Gain 2.0 and NormalizationValues[2] = 0.5
                                                                // give Gain 1.0, and under title entry 2500 BaseGain
                                                                // also becomes 1.0.
                                                                FilterDesigner.Gain *= AppSettings.NormalizationValues[2];
                                                                
                                                                if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))
                                                                    FilterDesigner.BaseGain = FilterDesigner.Gain;

                                                                UpdateMarker(false, false);
                                                            }
                                                            else
                                                                AppSettings.NormalizationValues[2] = 1.0;

                                                            // Title entry 2500 builds second-order sections,
                                                            // with IsEnabled choosing the arguments and the
                                                            // polynomial design running only when it is false.
                                                            // Title entry 2636 builds the section response
                                                            // instead. Any other title skips both and only
                                                            // rescales and redraws.
                                                            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))
                                                            {
                                                                if (FilterSettings.IsEnabled)
                                                                    Data.BuildSecondOrderSections(true, true);
                                                                else
                                                                {
                                                                    Data.BuildSecondOrderSections(false, false);

                                                                    Vector Phs_old = Data.DesignPolynomialFilter(true); 
                                                                }
                                                                FillPointIndexItems();
                                                            }
                                                            else
                                                                if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636))
                                                                {
                                                                    Data.DesignSectionResponse(false);
                                                                    FillDefaultItems();
                                                                }
                                                            // Axis scaling, redraw, marker style and flag
                                                            // clearing run on every path, after the response has
                                                            // been rebuilt.
                                                            UpdateAxisScale();
                                                            RedrawSeries(false);
                                                            ApplyMarkerStyle(false);
                                                            ClearFlags(false);

                                                            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))		
                                                                UpdateStatus(EncodedStringTable.ReadPrefixedString(30828));

                                                            // These two status lines are added on every call;
                                                            // entry 30828 is added before them only under title
                                                            // entry 2500.
                                                            UpdateStatus(EncodedStringTable.ReadPrefixedString(31192));
                                                            UpdateStatus(EncodedStringTable.ReadPrefixedString(31232));

                                                            // Leaves the root selection at index 0 with
                                                            // selection on, the opposite of the IsSelecting
                                                            // state that ResetSpectrum leaves.
                                                            AppSettings.SelectedRootIndex = 0;
                                                            AppSettings.IsSelecting = true;

                                                            // Clears the flag set at the start of the method.
                                                            AppSettings.IsSmoothed = false;
        }
    }
}
