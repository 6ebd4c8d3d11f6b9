/*
 * Feeds the per-channel sources through a filter chain, one block of new samples at a time.
 * AccumulateSources sums every channel's next sample into the tail of TimeVector.
 * RunParallelPasses then first calls Advance or AdvanceWithGain to reload any changed
 * coefficients. It transforms each new sample, runs it through the filter picked by
 * FilterSettings.Title and IsEnabled and then through the output-stage buffer, and writes the
 * result into FrequencyVector. When the display is not paused, it starts the two result
 * computations side by side.
 */
namespace App.Charting
{
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using Dew.Math;
    using Dew.Math.Units;
    using Dew.Signal;
    using Dew.Signal.Audio;

    public partial class MainForm4 : Form
    {
        /// <summary>
        /// Shift the time signal and store the sum of all channels for each
        /// new sample.
        /// </summary>
        /// <param name="newSamples">Number of new sample values.</param>
        private void AccumulateSources(int newSamples)
        {
            int channel;
            TVec shifted = AppSettings.TimeVector.Shift(-newSamples);
            // Only the last newSamples slots are written. For example, with BinCount 1024 and
            // newSamples 16, sample runs from 1008 to 1023.
            for (int sample = AppSettings.BinCount - newSamples; sample < AppSettings.BinCount; sample++)
            {
                for (channel = 0; channel < AppSettings.LabelCount; channel++)
                {
                    // Channel 0 assigns rather than adds, so the slot's old contents are discarded
                    // and need no separate clearing. The later channels add onto it. If LabelCount
                    // is 0, the slot is never written.
                    if (channel == 0)
                    {
                        AppSettings.TimeVector.CValues[sample] = AppSettings.ChannelSlots[channel].NextSample();
                    }
                    else
                    {
                        AppSettings.TimeVector.CValues[sample] +=
                            AppSettings.ChannelSlots[channel].NextSample();
                    }
                }

                // Update the sample counter.
                AppSettings.HeadIndex %= int.MaxValue;
                // The modulo keeps the counter from overflowing. At int.MaxValue the modulo yields
                // 0 and the increment gives 1, so after that point the count restarts at 1, not 0.
                AppSettings.HeadIndex++;
            }
        }

        /// <summary>
        /// Refresh the display on the GUI thread, if enabled.
        /// </summary>
        private void InvokeRefresh()
        {
            // When UseCache is false, no GUI update is requested at all.
            if (!AppSettings.UseCache)
                return;

            // Invoke runs UpdateBitsRange on the form's GUI thread and blocks the caller until it
            // finishes.
            this.Invoke(new MethodInvoker(
                            UpdateBitsRange));
        }

        /// <summary>
        /// Reload the filter coefficients when the design has changed.
        /// </summary>
        private void Advance()
        {
            // The flag is set as soon as the stored coefficients differ from the current design.
            // Filter state is reset only then, so an unchanged design keeps its state from one
            // block to the next.
            bool changed = false;

            // First-order filter.
            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(0xA4C))
            {
                // Lengths are compared first, so the element-wise subtraction below only runs when
                // both vectors have the same size.
                if (FilterDesigner.NumPoly.Length != dataSource.History)
                    changed = true;
                else
                {
                    // The sum of absolute differences is tested against 1e-6. For example, design
                    // [1, 0.5] against stored [1, 0.5000004] gives 4e-7, which is too small to
                    // count as a change.
                    if (MtxExpr.Sum(
                            MtxExpr.Abs(
                                FilterDesigner.NumPoly - dataSource.Input)) > 1e-6)
                        changed = true;
                }

                if (changed)
                {
                    // New coefficients are loaded only when ValidateVector passes. Otherwise the
                    // stored filter is left as it was, and the status is shown with 2 instead of
                    // 0.
                    if (VectorConversion.ValidateVector())
                    {
                        dataSource.SetHistory(
                            FilterDesigner.NumPoly);
                        dataSource.ResizeState();
                        ShowStatus(EncodedStringTable.ReadPrefixedString(0x340E), 0);
                    }
                    else
                        ShowStatus(EncodedStringTable.ReadPrefixedString(0x344B), 2);
                }
            }

            // Second-order filter.
            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(0x09C4) &&
                !FilterSettings.IsEnabled)
            {
                // This branch is taken only when IsEnabled is false. Both the numerator and
                // denominator lengths must match their stored histories before any values are
                // compared.
                if (FilterDesigner.NumPoly.Length != primaryBuffer.InputHistory ||
                    FilterDesigner.DenPoly.Length != primaryBuffer.OutputHistory)
                    changed = true;
                else
                {
                    // A difference above 1e-6 in either coefficient set marks a change, and both
                    // sets are then reloaded together.
                    if (MtxExpr.Sum(
                            MtxExpr.Abs(
                                FilterDesigner.NumPoly - primaryBuffer.InputBuffer)) > 1e-6 ||
                        MtxExpr.Sum(
                            MtxExpr.Abs(
                                FilterDesigner.DenPoly - primaryBuffer.OutputBuffer)) > 1e-6)
                        changed = true;
                }

                if (changed)
                {
                    // Unlike the branch above, this one loads the new coefficients without any
                    // ValidateVector check.
                    primaryBuffer.SetHistory(
                        FilterDesigner.NumPoly,
                        FilterDesigner.DenPoly);
                    primaryBuffer.ResizeState();
                    ShowStatus(EncodedStringTable.ReadPrefixedString(0x340E), 0);
                }
            }

            // Test signal generator only.
            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(0x09C4) && FilterSettings.IsEnabled)
            {
                // With IsEnabled set, no coefficients are checked, and the generator is prepared
                // instead.
                GenerateTestSignal();
            }

            // The output-stage buffer is checked on every call, whichever branch ran above.
            ValidateSecondaryGrid();
        }

        /// <summary>
        /// Reload the scaled filter coefficients when the design has changed.
        /// </summary>
        private void AdvanceWithGain()
        {
            // This mirrors Advance, but compares against coefficients scaled by FractionScale and
            // loads them with LoadAndNormalize. The output-stage buffer is not rechecked here.
            bool changed = false;
            // First-order filter.
            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(0xA4C))
            {
                if (FilterDesigner.NumPoly.Length != dataSource.History)
                    changed = true;
                else
                {
                    // The design is multiplied by FractionScale before it is compared with the
                    // stored input. For example, with a scale of 32768, a design value of 0.5
                    // matches a stored 16384.
                    if (MtxExpr.Sum(
                            MtxExpr.Abs(
                                FilterDesigner.NumPoly *
                                FixedPointMath.QuantizationSettings.FractionScale -
                                dataSource.Input)) > 1e-6)
                        changed = true;
                }

                if (changed)
                {
                    // As in Advance, a failed ValidateVector leaves the stored filter unchanged
                    // and reports the status with 2.
                    if (VectorConversion.ValidateVector())
                    {
                        dataSource.LoadAndNormalize(
                            FilterDesigner.NumPoly);
                        dataSource.ResizeState();
                        ShowStatus(EncodedStringTable.ReadPrefixedString(0x340E), 0);
                    }
                    else
                        ShowStatus(EncodedStringTable.ReadPrefixedString(0x344B), 2);
                }
            }

            // Second-order filter.
            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(0x09C4) &&
                !FilterSettings.IsEnabled)
            {
                if (FilterDesigner.NumPoly.Length != primaryBuffer.InputHistory ||
                    FilterDesigner.DenPoly.Length != primaryBuffer.OutputHistory)
                    changed = true;
                else
                {
                    // Both polynomials are scaled by the same FractionScale, and a change in
                    // either one reloads both.
                    if (MtxExpr.Sum(
                            MtxExpr.Abs(
                                FilterDesigner.NumPoly *
                                FixedPointMath.QuantizationSettings.FractionScale -
                                primaryBuffer.InputBuffer)) > 1e-6 ||
                        MtxExpr.Sum(
                            MtxExpr.Abs(
                                FilterDesigner.DenPoly *
                                FixedPointMath.QuantizationSettings.FractionScale -
                                primaryBuffer.OutputBuffer)) > 1e-6)
                        changed = true;
                }

                if (changed)
                {
                    // LoadAndNormalize receives the unscaled design and is followed by
                    // ResizeState, the same order as the SetHistory path.
                    primaryBuffer.LoadAndNormalize(
                        FilterDesigner.NumPoly,
                        FilterDesigner.DenPoly);
                    primaryBuffer.ResizeState();
                    ShowStatus(EncodedStringTable.ReadPrefixedString(0x340E), 0);
                }
            }

            // Test signal generator only.
            if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(0x09C4) && FilterSettings.IsEnabled)
            {
                GenerateTestSignal();
            }
        }

        /// <summary>
        /// Reset the state of all filters.
        /// </summary>
        private void ResetGrids()
        {
            // Every buffer's state is reset, whether or not its coefficients changed.
            primaryBuffer.ResizeState();
            secondaryBuffer.ResizeState();
            // One cascade cell is reset per section, so cells must hold at least SectionTotal
            // entries.
            for (int section = 0; section < FilterDesigner.SectionTotal; section++)
                cells[section].ResizeState();
            dataSource.ResizeState();
        }

        /// <summary>
        /// Reload the output filter when its coefficients have changed.
        /// </summary>
        private void ValidateSecondaryGrid()
        {
            bool changed = false;

            // This check runs against the B polynomials, independent of FilterSettings.Title.
            if (FilterDesigner.NumPolyB.Length != secondaryBuffer.InputHistory ||
                FilterDesigner.DenPolyB.Length != secondaryBuffer.OutputHistory)
                changed = true;
            else
            {
                // The same 1e-6 tolerance on the summed absolute difference is used as for the
                // other buffers.
                if (MtxExpr.Sum(
                        MtxExpr.Abs(
                            FilterDesigner.NumPolyB - secondaryBuffer.InputBuffer)) > 1e-6 ||
                    MtxExpr.Sum(
                        MtxExpr.Abs(
                            FilterDesigner.DenPolyB - secondaryBuffer.OutputBuffer)) > 1e-6)
                    changed = true;
            }

            if (changed)
            {
                // No validation step comes before this reload.
                secondaryBuffer.SetHistory(
                    FilterDesigner.NumPolyB, FilterDesigner.DenPolyB);
                secondaryBuffer.ResizeState();
                ShowStatus(EncodedStringTable.ReadPrefixedString(0x340E), 0);
            }
        }

        /// <summary>
        /// Filter the new sample values.
        /// </summary>
        /// <param name="newSamples">Number of new sample values.</param>
        private void RunParallelPasses(int newSamples)
        {
            int index;

            // The Normalized mode needs the scaled comparison, because its buffers were loaded
            // through LoadAndNormalize. Every other mode uses the plain comparison.
            if (FixedPointMath.QuantizationSettings.Mode == FixedPointMath.QuantizationSettings.FilterKind.Normalized)
                AdvanceWithGain();
            else
                Advance();

            AppSettings.FrequencyVector.Shift(-newSamples);
            // This covers the same tail range that AccumulateSources just filled, so each new
            // input sample in TimeVector gets a matching output slot in FrequencyVector.
            for (index = AppSettings.BinCount - newSamples; index < AppSettings.BinCount; index++)
            {
                // Forward transformation of the input sample, if selected.
                AppSettings.TimeVector.CValues[index] =
                    ApplyComplexTransform(true, AppSettings.TimeVector.CValues[index]);

                // The three mode tests are separate ifs. If the mode is none of Direct, Reversed
                // or Normalized, no step runs and the slot keeps its earlier value.
                if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(0xA4C))
                {
                    // First-order filter.
                    if (FixedPointMath.QuantizationSettings.Mode == FixedPointMath.QuantizationSettings.FilterKind.Direct)
                        AppSettings.FrequencyVector.CValues[index] = dataSource.Step(AppSettings.TimeVector.CValues[index]);
                    // The same dataSource state is advanced, only through a different step method
                    // for each mode.
                    if (FixedPointMath.QuantizationSettings.Mode == FixedPointMath.QuantizationSettings.FilterKind.Reversed)
                        AppSettings.FrequencyVector.CValues[index] = dataSource.StepReversed(AppSettings.TimeVector.CValues[index]);
                    if (FixedPointMath.QuantizationSettings.Mode == FixedPointMath.QuantizationSettings.FilterKind.Normalized)
                        AppSettings.FrequencyVector.CValues[index] = dataSource.StepNormalized(AppSettings.TimeVector.CValues[index]);
                }

                // The condition matches the second-order branch in Advance, so primaryBuffer is
                // stepped only with the coefficients checked just before this loop.
                if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(0x09C4) &&
                    !FilterSettings.IsEnabled)
                {
                    // Second-order filter.
                    if (FixedPointMath.QuantizationSettings.Mode == FixedPointMath.QuantizationSettings.FilterKind.Direct)
                        AppSettings.FrequencyVector.CValues[index] = primaryBuffer.Step(AppSettings.TimeVector.CValues[index]);
                    if (FixedPointMath.QuantizationSettings.Mode == FixedPointMath.QuantizationSettings.FilterKind.Reversed)
                        AppSettings.FrequencyVector.CValues[index] = primaryBuffer.StepReversed(AppSettings.TimeVector.CValues[index]);
                    if (FixedPointMath.QuantizationSettings.Mode == FixedPointMath.QuantizationSettings.FilterKind.Normalized)
                        AppSettings.FrequencyVector.CValues[index] = primaryBuffer.StepNormalized(AppSettings.TimeVector.CValues[index]);
                }

                // In test mode, ProcessSample handles the sample whatever the quantization mode
                // is.
                if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(0x09C4) && FilterSettings.IsEnabled)
                {
                    // Test signal generator only.
                    AppSettings.FrequencyVector.CValues[index] = ProcessSample(AppSettings.TimeVector.CValues[index]);
                }

                // The output-stage buffer is applied after the main filter. It is stepped only in
                // Direct and Reversed mode; in Normalized mode this stage is skipped.
                if (FixedPointMath.QuantizationSettings.Mode == FixedPointMath.QuantizationSettings.FilterKind.Direct)
                    AppSettings.FrequencyVector.CValues[index] =
                        secondaryBuffer.StepDirect(AppSettings.FrequencyVector.CValues[index]);
                // The Reversed mode uses the reversed direct step, matching the choice made for
                // the main filter.
                if (FixedPointMath.QuantizationSettings.Mode == FixedPointMath.QuantizationSettings.FilterKind.Reversed)
                    AppSettings.FrequencyVector.CValues[index] =
                        secondaryBuffer.StepDirectReversed(AppSettings.FrequencyVector.CValues[index]);

                // Inverse transformation of the output sample, if selected.
                AppSettings.FrequencyVector.CValues[index] = ApplyComplexTransform(false, AppSettings.FrequencyVector.CValues[index]);
            }

            // While paused, the samples are still filtered and the filter state still advances;
            // only the two result computations are skipped.
            if (!AppSettings.ActiveDisplayOptions.Paused)
            {
                // Parallel.Invoke runs both methods, possibly at the same time, and returns only
                // after both have finished.
                Parallel.Invoke(
                    ComputeFirstResult,
                    ComputeSecondResult);
            }
        }

        /// <summary>
        /// Apply the selected forward or inverse transformation to a sample.
        /// </summary>
        /// <param name="forward">
        /// true = forward transformation,
        /// false = inverse transformation.
        /// </param>
        /// <param name="value">
        /// Sample value at which the transformation is computed.
        /// </param>
        /// <returns>
        /// Transformed sample value.
        /// </returns>
        private TCplx ApplyComplexTransform(
            bool forward,
            TCplx value)
        {
            // The polar form is computed before the switch, but only cases 1 and 2 use it.
            TCplx polar;

            // With ShowLabels off, every sample passes through unchanged in both directions.
            if (!AppSettings.ActiveDisplayOptions.ShowLabels)
                return value;
            else
                polar = Math387.CartToPolar(value);

            // Forward transformation.
            if (forward)
                switch (AppSettings.ActiveDisplayOptions.AxisIndex)
                {
                    // Forward transforms are chosen by AxisIndex, and inverse transforms by
                    // StyleIndex, so input and output can be transformed differently.
                    case 0:
                        return value;
                    case 1:
                        // This keeps only the radius of the polar form. For example, 3+4i becomes
                        // 5+0i.
                        return VectorConversion.MakeComplex(polar.Re, 0d);
                    case 2:
                        // This keeps only the angle of the polar form. For example, 3+4i gives
                        // about 0.927+0i.
                        return VectorConversion.MakeComplex(polar.Im, 0d);
                    case 3:
                        // The logarithm of zero has an infinite real part, which ClampComplex
                        // replaces with LowerLimit.
                        polar = Math387.Ln(value);
                        return ClampComplex(polar);
                    case 4:
                        // The square root result is also passed through ClampComplex, so any
                        // infinite or NaN result is replaced.
                        polar = Math387.CSqrt(value);
                        return ClampComplex(polar);
                }
            // Inverse transformation.
            else
                switch (AppSettings.ActiveDisplayOptions.StyleIndex)
                {
                    // The inverse cases repeat the forward ones, keyed by StyleIndex instead of
                    // AxisIndex.
                    case 0:
                        return value;
                    case 1:
                        return VectorConversion.MakeComplex(polar.Re, 0d);
                    case 2:
                        return VectorConversion.MakeComplex(polar.Im, 0d);
                    case 3:
                        // As in the forward case, zero maps to LowerLimit in the real part.
                        polar = Math387.Ln(value);
                        return ClampComplex(polar);
                    case 4:
                        polar = Math387.CSqrt(value);
                        return ClampComplex(polar);
                }

            // An index outside 0 to 4, for either direction, leaves the sample unchanged.
            return value;
        }

        /// <summary>
        /// Replace infinite parts by the limits and NaN by the default value.
        /// </summary>
        /// <param name="value">The variable to check.</param>
        /// <returns>The checked variable.</returns>
        private TCplx ClampComplex(TCplx value)
        {
            // Each part is clamped on its own. For example, -inf + 0i becomes LowerLimit + 0i, and
            // the imaginary part is kept.
            if (double.IsNegativeInfinity(value.Re)) value.Re = AppSettings.LowerLimit;
            if (double.IsNegativeInfinity(value.Im)) value.Im = AppSettings.LowerLimit;
            // Positive infinities map to UpperLimit, so the result stays within the two limits.
            if (double.IsPositiveInfinity(value.Re)) value.Re = AppSettings.UpperLimit;
            if (double.IsPositiveInfinity(value.Im)) value.Im = AppSettings.UpperLimit;
            // The NaN test runs after clamping, and if it is true the whole value, both parts, is
            // replaced by DefaultComplexA.
            if (Math387.IsNan(value)) value = MatrixBuilders.DefaultComplexA;

            return value;
        }
    }
}
