/*
 * Runs complex-valued sample-by-sample filters in three arithmetic modes: plain floating point,
 * rounded through FixedPointMath, and integer-scaled through the QuantizationSettings fraction
 * scale. FirstOrderFilter is a feedforward-only delay line, SecondOrderFilter adds a feedback
 * delay line, and StateSpaceFilter is a fixed three-tap variant with feedback. Each struct must be
 * set up with Initialize before stepping, because every Step method writes into State and
 * OutputState. Coefficient loaders rebuild the coefficient vectors and resize the delay lines
 * through the shared CopyOf and Preserve helpers. Several steps read the global gain from
 * FilterDesigner and clamp through the limits in AppSettings.
 */
using Dew.Math;
using Dew.Math.Units;

namespace App.Charting
{
    internal class ComplexHelpers
    {
        /// <summary>
        /// Clamps the real and imaginary parts separately, so each can hit a different limit. For
        /// example, with UpperLimit 1 and LowerLimit -1, the value (1.5, -3) becomes (1, -1). The
        /// lower checks run last, so they win if LowerLimit is ever above UpperLimit.
        /// </summary>
        private static void Saturate(ref TCplx value)
        {
            if (value.Re > AppSettings.UpperLimit) value.Re = AppSettings.UpperLimit;
            if (value.Im > AppSettings.UpperLimit) value.Im = AppSettings.UpperLimit;
            if (value.Re < AppSettings.LowerLimit) value.Re = AppSettings.LowerLimit;
            if (value.Im < AppSettings.LowerLimit) value.Im = AppSettings.LowerLimit;
        }

        /// <summary>
        /// Creates a complex vector of the given length holding the first values of the source.
        /// </summary>
        private static Vector CopyOf(Vector source, int length)
        {
            // Allocates 2 * length reals and marks the vector complex, giving room for length
            // complex values. Copy then fills exactly that many.
            Vector result = new Vector(2 * length);
            result.Complex = true;
            result.Copy(source, 0, 0, length);
            return result;
        }

        /// <summary>
        /// Creates a complex vector of the new length that keeps as much of the old state as fits.
        /// </summary>
        private static Vector Preserve(Vector source, int oldLength, int newLength)
        {
            Vector result = new Vector(2 * newLength);
            result.Complex = true;
            // Copies only the smaller of the two lengths, so the copy never reads past the old
            // vector or writes past the new one. Growing from 3 to 5 copies 3 values; shrinking
            // from 5 to 3 copies the first 3.
            if (newLength > oldLength)
                result.Copy(source, 0, 0, oldLength);
            else
                result.Copy(source, 0, 0, newLength);
            return result;
        }

        /// <summary>
        /// A feedforward-only delay line whose output is the dot product of recent samples with the
        /// Input coefficients, scaled by the designer gain.
        /// </summary>
        public struct FirstOrderFilter
        {
            public string Title;
            /// <summary>
            /// The length the State delay line was last sized for. Preserve needs this old value,
            /// so the loaders read it before overwriting it.
            /// </summary>
            public int History;
            public Vector Input;
            /// <summary>
            /// Delay line with the newest sample in slot 0 during a step. Older samples sit at
            /// higher indexes after each Shift.
            /// </summary>
            public Vector State;
            public TCplx Output;

            /// <summary>
            /// Sizes both vectors to the coefficient count and copies the coefficients into Input.
            /// Slot k of State meets coefficient k in the dot product.
            /// </summary>
            public void Initialize(Vector coefficients)
            {
                Title = EncodedStringTable.ReadPrefixedString(42736);
                Output = MathConstants.ComplexB;
                int length = coefficients.Length;
                Input = new Vector(2 * length);
                Input.Complex = true;
                State = new Vector(2 * length);
                State.Complex = true;
                History = length;
                Input.Copy(coefficients, 0, 0, length);
            }

            /// <summary>
            /// Replaces State with a new vector of the same length. The coefficients and History
            /// are left untouched.
            /// </summary>
            public void ResizeState()
            {
                int length = State.Length;
                State = new Vector(2 * length);
                State.Complex = true;
            }

            /// <summary>
            /// Writes the sample into slot 0, forms the gain-scaled dot product, then ages the
            /// history. Unlike SecondOrderFilter.Step, the result is not passed through Saturate.
            /// </summary>
            public TCplx Step(TCplx sample)
            {
                State.CValues[0] = sample;
                // When NormalizeGain is set, NormalizationValues[2] is an extra gain factor on top of
                // FilterDesigner.Gain.
                if (AppSettings.NormalizeGain)
                    Output = MtxExpr.DotProdc(State, Input, false) * FilterDesigner.Gain * AppSettings.NormalizationValues[2];
                else
                    Output = MtxExpr.DotProdc(State, Input, false) * FilterDesigner.Gain;
                // Shift(1) moves every sample one slot older, so this step's input sits in slot 1
                // for the next call. Slot 0 is then reset to ComplexB until the next sample
                // arrives.
                State.Shift(1);
                State.CValues[0] = MathConstants.ComplexB;
                return Output;
            }

            /// <summary>
            /// Installs new coefficients and keeps as much of the sample history as fits. The
            /// coefficients are used as given, without rounding.
            /// </summary>
            public void SetHistory(Vector coefficients)
            {
                int length = coefficients.Length;
                Input = CopyOf(coefficients, length);
                State = Preserve(State, History, length);
                History = length;
            }

            /// <summary>
            /// Same flow as Step, but the input, the gain and the returned output each go through
            /// FixedPointMath rounding. The dot product also uses the FixedPointMath version.
            /// </summary>
            public TCplx StepReversed(TCplx sample)
            {
                State.CValues[0] = FixedPointMath.RoundComplex(sample);
                if (AppSettings.NormalizeGain)
                    Output = FixedPointMath.DotProduct(State, Input) * FixedPointMath.RoundToFloatPrecision(FilterDesigner.Gain * AppSettings.NormalizationValues[2]);
                else
                    Output = FixedPointMath.DotProduct(State, Input) * FixedPointMath.RoundToFloatPrecision(FilterDesigner.Gain);
                State.Shift(1);
                State.CValues[0] = MathConstants.ComplexB;
                // Output keeps the unrounded value, while the caller receives the rounded one.
                return FixedPointMath.RoundComplex(Output);
            }

            /// <summary>
            /// Same as SetHistory, except the coefficients are rounded by FixedPointMath first,
            /// which suits StepReversed.
            /// </summary>
            public void LoadCoefficients(Vector coefficients)
            {
                int length = coefficients.Length;
                coefficients = FixedPointMath.RoundVector(coefficients);
                Input = CopyOf(coefficients, length);
                State = Preserve(State, History, length);
                History = length;
            }

            /// <summary>
            /// Multiplies the input by FractionScale and clamps it, runs the rounded dot product on
            /// that scaled value, then divides by FractionScale on return. No FilterDesigner gain
            /// is applied here.
            /// </summary>
            public TCplx StepNormalized(TCplx sample)
            {
                State.CValues[0] = FixedPointMath.ClampComplex(sample * FixedPointMath.QuantizationSettings.FractionScale, FixedPointMath.QuantizationSettings.RoundResult);
                Output = FixedPointMath.DotProductRounded(State, Input);
                State.Shift(1);
                State.CValues[0] = MathConstants.ComplexB;
                return Output / FixedPointMath.QuantizationSettings.FractionScale;
            }

            /// <summary>
            /// Rounds the coefficients with RoundScaledVector so they live in the same scaled
            /// domain that StepNormalized uses.
            /// </summary>
            public void LoadAndNormalize(Vector coefficients)
            {
                int length = coefficients.Length;
                coefficients = FixedPointMath.RoundScaledVector(coefficients);
                Input = CopyOf(coefficients, length);
                State = Preserve(State, History, length);
                History = length;
            }
        }

        /// <summary>
        /// Adds a feedback path: each output is the feedforward dot product minus the dot product
        /// of past outputs with OutputBuffer.
        /// </summary>
        public struct SecondOrderFilter
        {
            public string Title;
            /// <summary>
            /// InputHistory and OutputHistory hold the lengths State and OutputState were last
            /// sized for. The loaders pass them to Preserve before updating them.
            /// </summary>
            public int InputHistory;
            public int OutputHistory;
            public Vector InputBuffer;
            public Vector OutputBuffer;
            public Vector State;
            /// <summary>
            /// Past outputs. Slot 0 holds ComplexB during each dot product, so the first
            /// OutputBuffer coefficient always multiplies ComplexB.
            /// </summary>
            public Vector OutputState;
            /// <summary>
            /// Set only by LoadAndNormalize and used only by StepNormalized. In a new struct it is
            /// zero, so StepNormalized must not run before LoadAndNormalize.
            /// </summary>
            public double Gain;
            public TCplx Output;

            public void Initialize(Vector feedforwardCoeffs, Vector feedbackCoeffs)
            {
                Title = EncodedStringTable.ReadPrefixedString(42763);
                Output = MathConstants.ComplexB;
                int inputLength = feedforwardCoeffs.Length;
                int outputLength = feedbackCoeffs.Length;
                InputBuffer = new Vector(2 * inputLength);
                InputBuffer.Complex = true;
                State = new Vector(2 * inputLength);
                State.Complex = true;
                OutputBuffer = new Vector(2 * outputLength);
                OutputBuffer.Complex = true;
                OutputState = new Vector(2 * outputLength);
                OutputState.Complex = true;
                InputHistory = inputLength;
                OutputHistory = outputLength;
                InputBuffer.Copy(feedforwardCoeffs, 0, 0, inputLength);
                OutputBuffer.Copy(feedbackCoeffs, 0, 0, outputLength);
            }

            public void ResizeState()
            {
                int inputLength = State.Length;
                State = new Vector(2 * inputLength);
                State.Complex = true;
                int outputLength = OutputState.Length;
                OutputState = new Vector(2 * outputLength);
                OutputState.Complex = true;
            }

            /// <summary>
            /// The feedforward part gets the designer gain, and the feedback part is subtracted
            /// without it. The sum is then saturated before it enters the feedback history.
            /// </summary>
            public TCplx Step(TCplx sample)
            {
                State.CValues[0] = sample;
                if (AppSettings.NormalizeGain)
                    Output = MtxExpr.DotProdc(State, InputBuffer, false) * FilterDesigner.Gain * AppSettings.NormalizationValues[2];
                else
                    Output = MtxExpr.DotProdc(State, InputBuffer, false) * FilterDesigner.Gain;
                // Feedback runs against outputs from earlier steps, because this step's output
                // only reaches OutputState later in the method.
                Output -= MtxExpr.DotProdc(OutputState, OutputBuffer, false);
                Saturate(ref Output);
                State.Shift(1);
                State.CValues[0] = MathConstants.ComplexB;
                // Writes the output into slot 0 and then shifts it, so the latest output lands in
                // slot 1, ready for the next call's feedback product.
                OutputState.CValues[0] = Output;
                OutputState.Shift(1);
                OutputState.CValues[0] = MathConstants.ComplexB;
                return Output;
            }

            /// <summary>
            /// Rounded counterpart of Step. The rounded output, not the raw Output field, is what
            /// enters the feedback history and is returned.
            /// </summary>
            public TCplx StepReversed(TCplx sample)
            {
                State.CValues[0] = FixedPointMath.RoundComplex(sample);
                if (AppSettings.NormalizeGain)
                    Output = FixedPointMath.DotProduct(State, InputBuffer) * FixedPointMath.RoundToFloatPrecision(FilterDesigner.Gain * AppSettings.NormalizationValues[2]);
                else
                    Output = FixedPointMath.DotProduct(State, InputBuffer) * FixedPointMath.RoundToFloatPrecision(FilterDesigner.Gain);
                Output -= FixedPointMath.DotProduct(OutputState, OutputBuffer);
                Saturate(ref Output);
                State.Shift(1);
                State.CValues[0] = MathConstants.ComplexB;
                // Rounding after Saturate keeps the stored feedback value within the limits and in
                // the rounded form.
                TCplx rounded = FixedPointMath.RoundComplex(Output);
                OutputState.CValues[0] = rounded;
                OutputState.Shift(1);
                OutputState.CValues[0] = MathConstants.ComplexB;
                return rounded;
            }

            /// <summary>
            /// Works in a domain scaled by FractionScale and divided by Gain, which shrinks values
            /// before the recursion. The result is multiplied back by Gain and divided by
            /// FractionScale on return.
            /// </summary>
            public TCplx StepNormalized(TCplx sample)
            {
                // For example, with FractionScale 256 and Gain 4, an input of 0.5 becomes 128,
                // then 32 after the division and rounding.
                TCplx scaled = Math387.CRound(Math387.CRound(sample * FixedPointMath.QuantizationSettings.FractionScale) / Gain);
                State.CValues[0] = FixedPointMath.ClampComplex(scaled, FixedPointMath.QuantizationSettings.RoundResult);
                Output = FixedPointMath.DotProductRounded(State, InputBuffer);
                Output -= FixedPointMath.DotProductRounded(OutputState, OutputBuffer);
                State.Shift(1);
                State.CValues[0] = MathConstants.ComplexB;
                TCplx clamped = FixedPointMath.ClampComplex(Output, FixedPointMath.QuantizationSettings.RoundResult);
                OutputState.CValues[0] = clamped;
                OutputState.Shift(1);
                OutputState.CValues[0] = MathConstants.ComplexB;
                // The clamped, Gain-scaled value is what is returned, while the feedback history
                // keeps the value before Gain is applied.
                return FixedPointMath.ClampComplex(clamped * Gain, FixedPointMath.QuantizationSettings.RoundResult) / FixedPointMath.QuantizationSettings.FractionScale;
            }

            /// <summary>
            /// Same as Step, except the gain is FilterDesigner.NumGain and the NormalizationValues[2]
            /// factor is never applied.
            /// </summary>
            public TCplx StepDirect(TCplx sample)
            {
                State.CValues[0] = sample;
                Output = MtxExpr.DotProdc(State, InputBuffer, false) * FilterDesigner.NumGain;
                Output -= MtxExpr.DotProdc(OutputState, OutputBuffer, false);
                Saturate(ref Output);
                State.Shift(1);
                State.CValues[0] = MathConstants.ComplexB;
                OutputState.CValues[0] = Output;
                OutputState.Shift(1);
                OutputState.CValues[0] = MathConstants.ComplexB;
                return Output;
            }

            /// <summary>
            /// Rounded counterpart of StepDirect: uses NumGain without the normalization factor,
            /// and rounds the input, the gain and the stored output.
            /// </summary>
            public TCplx StepDirectReversed(TCplx sample)
            {
                State.CValues[0] = FixedPointMath.RoundComplex(sample);
                Output = FixedPointMath.DotProduct(State, InputBuffer) * FixedPointMath.RoundToFloatPrecision(FilterDesigner.NumGain);
                Output -= FixedPointMath.DotProduct(OutputState, OutputBuffer);
                Saturate(ref Output);
                State.Shift(1);
                State.CValues[0] = MathConstants.ComplexB;
                TCplx rounded = FixedPointMath.RoundComplex(Output);
                OutputState.CValues[0] = rounded;
                OutputState.Shift(1);
                OutputState.CValues[0] = MathConstants.ComplexB;
                return rounded;
            }

            /// <summary>
            /// Resizes both delay lines while keeping their existing history, and installs
            /// unrounded copies of both coefficient sets.
            /// </summary>
            public void SetHistory(Vector feedforwardCoeffs, Vector feedbackCoeffs)
            {
                int inputLength = feedforwardCoeffs.Length;
                InputBuffer = CopyOf(feedforwardCoeffs, inputLength);
                State = Preserve(State, InputHistory, inputLength);
                InputHistory = inputLength;
                int outputLength = feedbackCoeffs.Length;
                OutputBuffer = CopyOf(feedbackCoeffs, outputLength);
                OutputState = Preserve(OutputState, OutputHistory, outputLength);
                OutputHistory = outputLength;
            }

            /// <summary>
            /// Rounds both coefficient sets for StepReversed. Input history is preserved, but
            /// OutputState is replaced by a new vector rather than carried over.
            /// </summary>
            public void LoadCoefficients(Vector feedforwardCoeffs, Vector feedbackCoeffs)
            {
                int inputLength = feedforwardCoeffs.Length;
                State = Preserve(State, InputHistory, inputLength);
                InputHistory = inputLength;
                int outputLength = feedbackCoeffs.Length;
                feedbackCoeffs = FixedPointMath.RoundVector(feedbackCoeffs);
                OutputBuffer = CopyOf(feedbackCoeffs, outputLength);
                feedforwardCoeffs = FixedPointMath.RoundVector(feedforwardCoeffs);
                InputBuffer = CopyOf(feedforwardCoeffs, inputLength);
                // Unlike SetHistory, the feedback history is not passed through Preserve here.
                OutputState = new Vector(2 * outputLength);
                OutputState.Complex = true;
                OutputHistory = outputLength;
            }

            /// <summary>
            /// Prepares StepNormalized: rounds both coefficient sets into the scaled domain and
            /// derives Gain from the feedback coefficients.
            /// </summary>
            public void LoadAndNormalize(Vector feedforwardCoeffs, Vector feedbackCoeffs)
            {
                int inputLength = feedforwardCoeffs.Length;
                State = Preserve(State, InputHistory, inputLength);
                InputHistory = inputLength;
                int outputLength = feedbackCoeffs.Length;
                feedbackCoeffs = FixedPointMath.RoundScaledVector(feedbackCoeffs);
                OutputBuffer = CopyOf(feedbackCoeffs, outputLength);
                // Divides out FractionScale so the analysis sees the unscaled feedback
                // coefficients. The 256 is passed to LevinsonDurbin unchanged.
                Vector predictor = FixedPointMath.LevinsonDurbin(OutputBuffer / FixedPointMath.QuantizationSettings.FractionScale, 256);
                Gain = FixedPointMath.EstimateNorm(predictor, FixedPointMath.QuantizationSettings.IsEnabled);
                Gain = FixedPointMath.NextPowerOfTwo(Gain);
                // Publishes the computed gain through the global AppSettings.MeanValue, so other
                // code sees the latest value from any instance.
                AppSettings.MeanValue = Gain;
                feedforwardCoeffs = FixedPointMath.RoundScaledVector(feedforwardCoeffs);
                InputBuffer = CopyOf(feedforwardCoeffs, inputLength);
                OutputState = new Vector(2 * outputLength);
                OutputState.Complex = true;
                OutputHistory = outputLength;
            }
        }

        /// <summary>
        /// A fixed-size filter with three complex feedforward and three complex feedback
        /// coefficients, plus its own Gain.
        /// </summary>
        public struct StateSpaceFilter
        {
            public string Title;
            public int Order;
            public double Gain;
            public double Scale;
            public Vector FeedforwardCoeffs;
            public Vector FeedbackCoeffs;
            public Vector State;
            public Vector OutputState;
            public TCplx Output;

            /// <summary>
            /// Each vector gets 6 reals marked complex, which is three complex slots, matching the
            /// three taps used by Step and SetCoefficients.
            /// </summary>
            public void Initialize(int order)
            {
                Title = EncodedStringTable.ReadPrefixedString(42800);
                Order = order;
                Gain = 1d;
                Scale = 1d;
                Output = MathConstants.ComplexB;
                // Fixed at 6, independent of the order argument.
                FeedforwardCoeffs = new Vector(6);
                FeedforwardCoeffs.Complex = true;
                State = new Vector(6);
                State.Complex = true;
                FeedbackCoeffs = new Vector(6);
                FeedbackCoeffs.Complex = true;
                OutputState = new Vector(6);
                OutputState.Complex = true;
            }

            public void ResizeState()
            {
                State = new Vector(6);
                State.Complex = true;
                OutputState = new Vector(6);
                OutputState.Complex = true;
            }

            /// <summary>
            /// Copies only the first three values of each input, so the sources need at least
            /// three. Anything past the third is ignored.
            /// </summary>
            public void SetCoefficients(Vector feedforwardCoeffs, Vector feedbackCoeffs, double gain)
            {
                Gain = gain;
                FeedforwardCoeffs.Copy(feedforwardCoeffs, 0, 0, 3);
                FeedbackCoeffs.Copy(feedbackCoeffs, 0, 0, 3);
            }

            /// <summary>
            /// Spells out the three feedforward taps, scaled by this struct's Gain instead of
            /// FilterDesigner's.
            /// </summary>
            public TCplx Step(TCplx sample)
            {
                State.CValues[0] = sample;
                Output = Gain * (State.CValues[0] * FeedforwardCoeffs.CValues[0]
                    + State.CValues[1] * FeedforwardCoeffs.CValues[1]
                    + State.CValues[2] * FeedforwardCoeffs.CValues[2]);
                // Uses only feedback slots 1 and 2, which hold the previous two outputs, so
                // FeedbackCoeffs[0] is ignored here.
                Output -= OutputState.CValues[1] * FeedbackCoeffs.CValues[1]
                    + OutputState.CValues[2] * FeedbackCoeffs.CValues[2];
                Saturate(ref Output);
                State.Shift(1);
                State.CValues[0] = MathConstants.ComplexB;
                OutputState.CValues[0] = Output;
                OutputState.Shift(1);
                OutputState.CValues[0] = MathConstants.ComplexB;
                return Output;
            }

            /// <summary>
            /// Here the dot product covers all three feedback slots, including slot 0, which holds
            /// ComplexB.
            /// </summary>
            public TCplx StepReversed(TCplx sample)
            {
                State.CValues[0] = FixedPointMath.RoundComplex(sample);
                // Scales the coefficients by Gain before the dot product, instead of scaling the
                // result as Step does.
                Output = FixedPointMath.DotProduct(State, FeedforwardCoeffs * Gain);
                Output -= FixedPointMath.DotProduct(OutputState, FeedbackCoeffs);
                Saturate(ref Output);
                State.Shift(1);
                State.CValues[0] = MathConstants.ComplexB;
                TCplx rounded = FixedPointMath.RoundComplex(Output);
                OutputState.CValues[0] = rounded;
                OutputState.Shift(1);
                OutputState.CValues[0] = MathConstants.ComplexB;
                return rounded;
            }

            /// <summary>
            /// Clamps the input and output, but applies neither Gain nor FractionScale, so the
            /// caller must supply samples and coefficients already in the scaled domain.
            /// </summary>
            public TCplx StepNormalized(TCplx sample)
            {
                // The clamped value, not the raw sample, enters the delay line, so later taps see
                // the limited value.
                State.CValues[0] = FixedPointMath.ClampComplex(sample, FixedPointMath.QuantizationSettings.RoundResult);
                Output = FixedPointMath.DotProductRounded(State, FeedforwardCoeffs);
                Output -= FixedPointMath.DotProductRounded(OutputState, FeedbackCoeffs);
                State.Shift(1);
                State.CValues[0] = MathConstants.ComplexB;
                TCplx clamped = FixedPointMath.ClampComplex(Output, FixedPointMath.QuantizationSettings.RoundResult);
                OutputState.CValues[0] = clamped;
                OutputState.Shift(1);
                OutputState.CValues[0] = MathConstants.ComplexB;
                return clamped;
            }
        }
    }
}
