/*
 * Emulates reduced-precision arithmetic on complex data in Dew.Math vectors in two ways: rounding
 * to single-float precision, or scaling by FractionScale onto an integer grid, rounding, then
 * saturating or wrapping into a configured range. Many methods read the static fields of
 * QuantizationSettings directly, so those must be set before the calls. The scale helpers leave
 * their results in the static ScaleState fields, which every caller shares. Grid vectors from
 * RoundScaledVector suit DotProductRounded, whose products are divided back by FractionScale.
 * Other helpers format values, run an impulse-fed recursion and estimate a capped norm.
 */
namespace App.Charting 
{
    using Dew.Math;
    using Dew.Signal;
    using Dew.Math.Units;
    using Dew.Signal.Audio;
    using System;
    
    public class FixedPointMath
    {
        public enum Level
        {
            Zero,
            One,
            Two
        }
        
        /// <summary>
        /// Every member is static, so all copies of this struct see the same values, and a change
        /// made by one caller is seen by every other.
        /// </summary>
        public struct QuantizationSettings
        {
            public static int Mode;
            public static bool IsEnabled;
            public static int WordBits;
            public static double LogInput;
            public static int Revision;
            /// <summary>
            /// Multiplier from real values onto the integer grid; several methods divide by it, so
            /// zero makes them yield infinities or NaN.
            /// </summary>
            public static double FractionScale;
            /// <summary>
            /// ClampComplex uses LowerBound and UpperBound as its range, while AddAndClamp uses
            /// Span as the lower limit and Threshold as the upper one.
            /// </summary>
            public static double LowerBound;
            public static double UpperBound;
            public static double Tolerance;
            public static double Threshold;
            public static double Span;
            public static bool UseSaturation;
            /// <summary>
            /// Passed on as the saturate flag: true pins an out-of-range part at the limit, false
            /// wraps it.
            /// </summary>
            public static bool RoundResult;
            public static bool ShowDetails;
            public static bool Strict;

            public static class FilterKind
            {
                /// <summary>
                /// Each value has two names, so a switch cannot use both names of a pair as case
                /// labels, because duplicate labels do not compile.
                /// </summary>
                public const int Direct = 0, Double = 0, Reversed = 1, Single = 1, Normalized = 2, FixedPoint = 2;
            }
        }
        
        /// <summary>
        /// MaxValue and MinValue are filled as out arguments of MaxMin, and each scale call
        /// overwrites all three fields.
        /// </summary>
        public struct ScaleState
        {
            public static double MaxValue;
            public static double MinValue;
            public static int ScaleShift;
        }

        public static string BuildLabel()
        {
            string @string;
                
            // With Mode 2 and LogInput 8 the text is "-", the double Log(8)/Log(2) near 3, "Q",
            // Revision and ", "; any other mode gives "-" plus the mode number.
            if (QuantizationSettings.Mode == 2)
            {
                @string = "-" + Convert.ToString(System.Math.Log(QuantizationSettings.LogInput) / System.Math.Log(2)) + "Q" + QuantizationSettings.Revision + ", ";
            }
            else
            {
                @string = "-" + QuantizationSettings.Mode + ", ";
            }

            return @string;
        }
        
        /// <summary>
        /// Packs the value as a 32-bit two's-complement number with 20 fractional bits, most
        /// significant byte first.
        /// </summary>
        public static byte[] ToFixedPointBytes(double value)
        {
            int @int;
            byte[] @byte = new byte[4];
            // Math.Round rounds midpoints to even; Convert.ToInt32 throws OverflowException once
            // value times 2^20 leaves the int range, roughly below -2048 or at 2048 and above.
            @int = Convert.ToInt32(System.Math.Round(value * System.Math.Pow(2, 20)));
            @byte[3] = Convert.ToByte(@int & 0b00000000000000000000000011111111);
            @byte[2] = Convert.ToByte((@int & 0b00000000000000001111111100000000) >> 8);
            @byte[1] = Convert.ToByte((@int & 0b00000000111111110000000000000000) >> 16);
            // The mask is applied in long, so the top byte stays between 0 and 255 even for
            // negative input; for example -1.0 gives FF F0 00 00.
            @byte[0] = Convert.ToByte(((long)(@int & (long)0b11111111000000000000000000000000L)) >> 24);
            return @byte;
        }
        
        public static string ToBinaryString(double value)
        {
            long @long;
            // Integer division, so the hex width is rounded down when WordBits is not a multiple
            // of 4.
            int digits = Convert.ToInt32(QuantizationSettings.WordBits) / 4;
            string c = null;
                  
            // Only Mode 2 produces text; every other mode returns null.
            if (QuantizationSettings.Mode == 2)
            {
                @long = Convert.ToInt64(System.Math.Round(value * QuantizationSettings.FractionScale));
                // The mask keeps the low WordBits bits, so negatives appear in two's complement:
                // WordBits 16, FractionScale 32768 and value -0.5 give -16384, shown as 0xC000.
                long mask = Convert.ToInt64(System.Math.Pow(2, Convert.ToDouble(QuantizationSettings.WordBits)) - 1);
                c = "0x" + (@long & mask).ToString("X" + digits);
            }
            return c;
        }
        
        public static double NextPowerOfTwo(double value)
        {
            // Example: 5 has a log2 of about 2.32, which rounds up to 3 and gives 8.
            return System.Math.Pow(2, (double)Math387.Ceil(Math387.Log2(value)));
        }
        
        /// <summary>
        /// Loops over the length of first, so second needs at least as many entries, and the
        /// products are not conjugated.
        /// </summary>
        public static TCplx DotProduct(Dew.Math.Vector first, Dew.Math.Vector second)
        {
            int @int = first.Length;
            int i;
            TCplx accu = MathConstants.ComplexA;
            for (i = 0; i < @int; ++i)
                accu = AddComplex(accu, ComplexProduct(first.CValues[i], second.CValues[i]));
            return accu;
        } 
        
        /// <summary>
        /// Rounds both operands and the product to float precision, so the product behaves like
        /// single-precision arithmetic.
        /// </summary>
        public static TCplx ComplexProduct(TCplx left, TCplx right)
        {
            return RoundComplex(RoundComplex(left) * RoundComplex(right));
        }
        
        public static TCplx AddComplex(TCplx left, TCplx right)
        {
            return RoundComplex(left + right);
        }

        /// <summary>
        /// Inputs are expected on the integer grid: with FractionScale 32768, 16384 times 16384
        /// becomes 8192, which is 0.5 times 0.5 on the same grid.
        /// </summary>
        public static TCplx DotProductRounded(Dew.Math.Vector first, Dew.Math.Vector second)
        {
            int @int = first.Length;
            int i;
            TCplx accu = MathConstants.ComplexA;
            for (i = 0; i < @int; ++i)
                accu = AddAndClamp(accu, MultiplyRounded(first.CValues[i], second.CValues[i]));
            // Running sums are held in the Threshold/Span range, and only the final sum is clamped
            // to the LowerBound/UpperBound range.
            return ClampComplex(accu, QuantizationSettings.RoundResult);
        }

        public static Dew.Math.Vector RoundScaledVector(Dew.Math.Vector input)
        {
            int @int = input.Length;
            int i;
            // The 2*n allocation, switched to complex, gives room for the n complex entries
            // written below.
            Dew.Math.Vector result = new Dew.Math.Vector(2 * @int);
            result.Complex = true;
            for (i = 0; i <= @int - 1; ++i)
                result.CValues[i] = ClampComplex(Math387.CRound(input.CValues[i] * QuantizationSettings.FractionScale), QuantizationSettings.RoundResult);
            return result;
        }
        
        public static TCplx MultiplyRounded(TCplx left, TCplx right)
        {
            // Always saturates, whatever RoundResult says.
            return ClampComplex(Math387.CRound(left * right / QuantizationSettings.FractionScale), true);
        }

        public static TCplx AddAndClamp(TCplx left, TCplx right)
        {
            return ClampComplexSymmetric(left + right, QuantizationSettings.RoundResult);
        }
        
        /// <summary>
        /// Checks the bounds in order: Re above Threshold, then Re below Span, then Im above
        /// Threshold, then Im below Span. When saturate is false, a value that overflows
        /// wraps by the width of the range instead of sticking at the limit.
        /// </summary>
        public static TCplx ClampComplexSymmetric(TCplx value, bool saturate)
        {
            // Example with Threshold 32767, Span -32768 and no saturation: Re 32770 becomes -32768
            // + 32770 - 32767 = -32765.
            if (value.Re > QuantizationSettings.Threshold)
            {
                if (saturate)
                    value.Re = QuantizationSettings.Threshold;
                else
                    value.Re = QuantizationSettings.Span + value.Re - QuantizationSettings.Threshold;
            }
            if (value.Re < QuantizationSettings.Span)
            {
                if (saturate)
                    value.Re = QuantizationSettings.Span;
                else
                    value.Re = -QuantizationSettings.Span + value.Re + QuantizationSettings.Threshold;
            }
            if (value.Im > QuantizationSettings.Threshold)
            {
                if (saturate)
                    value.Im = QuantizationSettings.Threshold;
                else
                    value.Im = QuantizationSettings.Span + value.Im - QuantizationSettings.Threshold;
            }
            if (value.Im < QuantizationSettings.Span)
            {
                if (saturate)
                    value.Im = QuantizationSettings.Span;
                else
                    value.Im = -QuantizationSettings.Span + value.Im + QuantizationSettings.Threshold;
            }
            return value;
        }
        
        /// <summary>
        /// Same steps as ClampComplexSymmetric, but against LowerBound and UpperBound. With bounds
        /// -32768 and 32767, Re 40000 becomes 32767 when saturating and -25535 when wrapping. Each
        /// check runs once, so each part is wrapped at most once.
        /// </summary>
        public static TCplx ClampComplex(TCplx value, bool saturate)
        {
            if (value.Re > QuantizationSettings.UpperBound)
            {
                if (saturate)
                    value.Re = QuantizationSettings.UpperBound;
                else
                    value.Re = QuantizationSettings.LowerBound + value.Re - QuantizationSettings.UpperBound;
            }
            if (value.Re < QuantizationSettings.LowerBound)
            {
                if (saturate)
                    value.Re = QuantizationSettings.LowerBound;
                else
                    value.Re = -QuantizationSettings.LowerBound + value.Re + QuantizationSettings.UpperBound;
            }
            if (value.Im > QuantizationSettings.UpperBound)
            {
                if (saturate)
                    value.Im = QuantizationSettings.UpperBound;
                else
                    value.Im = QuantizationSettings.LowerBound + value.Im - QuantizationSettings.UpperBound;
            }
            if (value.Im < QuantizationSettings.LowerBound)
            {
                if (saturate)
                    value.Im = QuantizationSettings.LowerBound;
                else
                    value.Im = -QuantizationSettings.LowerBound + value.Im + QuantizationSettings.UpperBound;
            }
            return value;
        }
        
        public static Dew.Math.Vector ScaleAndNormalize(Dew.Math.Vector input)
        {
            int @int = input.Length;
            int i;
            Dew.Math.Vector result = new Dew.Math.Vector(2 * @int);
            result.Complex = true;
            for (i = 0; i <= @int - 1; ++i)
                result.CValues[i] = ClampComplex(Math387.CRound(input.CValues[i] * QuantizationSettings.FractionScale), true) / QuantizationSettings.FractionScale;
            // This also sets input.Complex to false, so the caller's vector is left viewed as real
            // values.
            UpdateScaleShift(input, result, @int);
            return result;
        }
            
        public static Dew.Math.Vector RoundVector(Dew.Math.Vector input)
        {
            int @int = input.Length;
            int i;
            Dew.Math.Vector result = new Dew.Math.Vector(2 * @int);
            result.Complex = true;
            for (i = 0; i <= @int - 1; ++i)
                result.CValues[i] = RoundComplex(input.CValues[i]);
            return result;
        }

        public static TCplx RoundComplex(TCplx value)
        {
            return VectorConversion.MakeComplex(RoundToFloatPrecision(value.Re), RoundToFloatPrecision(value.Im));
        }
        
        public static double RoundToFloatPrecision(double value)
        {
            float single = Convert.ToSingle(value);
            // The E6 format keeps seven significant digits, so 1.23456789 comes back as 1.234568,
            // a decimal double rather than the exact float value.
            string str = single.ToString("E6");
            return double.Parse(str);
        }

        private static void UpdateScaleShift(Dew.Math.Vector source, Dew.Math.Vector target, int count)
        {
            source.Complex = false;
            // The range 0 to 2*count on the real view covers both the real and the imaginary parts
            // of count complex entries.
            source.MaxMin(out ScaleState.MaxValue, out ScaleState.MinValue, 0, 2 * count);
            double peak = Math387.Max(System.Math.Abs(ScaleState.MaxValue), System.Math.Abs(ScaleState.MinValue));

            // With WordBits 16 and peak 5, Log2 rounds up to 3, giving 16 - 4 = 12. Every peak of
            // 1 or less gives 15.
            if (peak > 1.0) ScaleState.ScaleShift = QuantizationSettings.WordBits - (Convert.ToInt16(System.Math.Ceiling(Math387.Log2(peak))) + 1);
            else ScaleState.ScaleShift = QuantizationSettings.WordBits - 1;
        }

        /// <summary>
        /// With WordBits 16 and peak 0.2, Log2 rounds up to -2, giving a shift of 17, above the
        /// WordBits - 1 limit UpdateScaleShift keeps for peaks of 1 or less.
        /// </summary>
        public static void SetMatrixScale(Dew.Math.TMtx source, Dew.Math.TMtx target, int count)
        {
            source.Complex = false;
            source.MaxMin(out ScaleState.MaxValue, out ScaleState.MinValue, 0, 2 * count);
            double peak = Math387.Max(System.Math.Abs(ScaleState.MaxValue), System.Math.Abs(ScaleState.MinValue));
            // Unlike UpdateScaleShift, this special-cases only peak 0, where Log2 is infinite.
            if (peak > 0.0) ScaleState.ScaleShift = QuantizationSettings.WordBits - (Convert.ToInt16(System.Math.Ceiling(Math387.Log2(peak))) + 1);
            else ScaleState.ScaleShift = QuantizationSettings.WordBits - 1;
        }

        /// <summary>
        /// Feeds a unit impulse through a feedback recursion: each output is the seed minus the dot
        /// product of the history vector with the coefficients. The output then enters the history,
        /// which is shifted by one with its first entry reset to ComplexB. The history has the
        /// coefficients' length, and order sets how many outputs are made.
        /// </summary>
        public static Dew.Math.Vector LevinsonDurbin(Dew.Math.Vector coefficients, int order)
        {
            int @int = coefficients.Length;
            int i;
            Dew.Math.Vector inverse = new Dew.Math.Vector(2 * @int);
            inverse.Complex = true;
            Dew.Math.Vector output = new Dew.Math.Vector(2 * order);
            output.Complex = true;
            double seed = 1.0;
            for (i = 0; i < order; ++i)
            {
                output.CValues[i] = seed - MtxExpr.DotProdc(inverse, coefficients, false);
                inverse.CValues[0] = output.CValues[i];
                inverse.Shift(1);
                inverse.CValues[0] = MathConstants.ComplexB;
                // The seed is 1 only on the first pass, so the input is a single impulse.
                seed = 0.0;
            }
            return output;
        }
            
        public static double EstimateNorm(Dew.Math.Vector input, bool useSpectrum)
        {
            double value;
                
            // Returns the rounded-up L2 norm, or with useSpectrum the rounded-up peak FFT
            // magnitude.
            if (useSpectrum == false)
                value = System.Math.Ceiling(input.NormL2());
            else
                value = System.Math.Ceiling(MtxExpr.Max(MtxExpr.Abs(MtxExpr.FFT(input, true))));
            // Example: a norm of 3.2 gives 4, and 2500 is capped to 1000.
            if (value > 1000) value = 1000;
            return value;
        }
    }
}
