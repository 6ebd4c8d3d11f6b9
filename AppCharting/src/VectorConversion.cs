/*
 * Static helpers that turn real vectors into complex ones, format and round numbers, and check
 * values against limits, plus routines that read and write the shared AppSettings and
 * FilterDesigner state. FindAdjacentIndex and HasValidBounds read the pole and zero lists and
 * their counts. ConfigureItems writes each channel slot's ShapeName from SourceLabels and resets
 * that slot's parameters. InitializeItems then reads those ShapeName values to set per-shape
 * state, so it only gives the intended result after ConfigureItems has run.
 */
namespace App.Charting
{
    using System;
    using System.Windows.Forms;
    using Dew.Math;
    using Dew.Math.Units;

    public static class VectorConversion
    {
        /// <summary>
        /// Replaces a real vector in place with a complex one whose entries have each real value as
        /// the real part and zero as the imaginary part.
        /// </summary>
        public static void ConvertToComplex(ref Vector vector)
        {
            Vector complexVector;
            int i;
            int length;

            // A vector that is already complex is left untouched, so calling this twice is
            // harmless.
            if(vector.Complex == false)
            {
                complexVector = new Vector(vector.Length * 2);
                complexVector.Complex = true;
                length = vector.Length;
                // The loop count comes from the original real length, so it writes one complex
                // entry for each source value.
                for(i = 0;i < length;i++)
                    complexVector.CValues[i] = Math387.Cplx(vector.Values[i],0);
                // Copy writes the new contents into the caller's vector object rather than
                // swapping the reference.
                vector.Copy(complexVector);
            }
        }

        public static string FormatComplex(TCplx value,bool flag)
        {
            double threshold = 0.0000001;
            int digits = 12;

                // An imaginary part within 1e-7 of zero is dropped, so (2, 1e-9) prints as the
                // real part alone.
                if(Math.Abs(value.Im) > threshold)
                    if(value.Im>0)
                        return VectorConversion.FormatNumber(value.Re,digits) + " + " + VectorConversion.FormatNumber(value.Im,digits) + "i";
                    else
                        return VectorConversion.FormatNumber(value.Re,digits) + " - " + VectorConversion.FormatNumber(Math.Abs(value.Im),digits) + "i";
                else
                    return VectorConversion.FormatNumber(value.Re,digits);
        }

        /// <summary>
        /// Prints the value in fixed-point form with a leading sign. The number of decimals comes
        /// from the mantissa of the "E" format. For 123.456 with 12 digits, "1.234560000000E+002"
        /// puts the '.' at index 1, so intDigits becomes 1 and the result is "+123.45600000000".
        /// </summary>
        public static string FormatNumber(double value,int digits)
        {
            string text = value.ToString("E" + digits);
            // With a culture whose decimal separator is not '.', IndexOf returns -1. intDigits
            // then starts at -2, and the padding in the return line grows by that amount.
            int intDigits = text.IndexOf(".") - 1;
            string sign = "-";

                if(value >= 0)
                {
                    intDigits++;
                    sign = "+";
                }

                if(intDigits == 0)
                    intDigits = 1;


                // The format always uses Math.Abs, so the sign comes only from the prefix chosen
                // above.
                return sign + Math.Abs(value).ToString("0." + new string('0',digits - intDigits));
        }

        public static bool HasValidBounds()
        {
            // The combined design and added counts must stay strictly below MaxPoints. A total
            // equal to MaxPoints already fails.
            if(AppSettings.DesignPoleCount + AppSettings.AddedPoleCount >= AppSettings.MaxPoints)
                return false;

            if(AppSettings.DesignZeroCount + AppSettings.AddedZeroCount >= AppSettings.MaxPoints)
                return false;

            return true;
        }

        /// <summary>
        /// Returns the index of the neighbour of SelectedRootIndex whose conjugate lies within Epsilon
        /// of the selected entry. Returns -1 when neither neighbour matches. The previous entry is
        /// checked first, so when both neighbours match, the next one is returned.
        /// </summary>
        public static int FindAdjacentIndex()
        {
            int index = -1;
            double distance;

            if(AppSettings.SelectedIsPole == true)
            {
                if(AppSettings.SelectedRootIndex > 0)
                {
                    // The distance is zero when the neighbour is the exact conjugate. For 1+2i
                    // next to 1-2i, Conj gives 1+2i and the difference is 0.
                    distance = Math387.CAbs(AppSettings.PoleEntries[AppSettings.SelectedRootIndex].Value-Math387.Conj(AppSettings.PoleEntries[AppSettings.SelectedRootIndex-1].Value));

                    if(distance < AppSettings.Epsilon)
                        index = AppSettings.SelectedRootIndex-1;
                }

                // The upper bound keeps SelectedRootIndex+1 inside the DesignPoleCount + AddedPoleCount entries.
                if(AppSettings.SelectedRootIndex < AppSettings.DesignPoleCount + AppSettings.AddedPoleCount - 1)
                {
                    distance = Math387.CAbs(AppSettings.PoleEntries[AppSettings.SelectedRootIndex].Value-Math387.Conj(AppSettings.PoleEntries[AppSettings.SelectedRootIndex+1].Value));

                    if(distance < AppSettings.Epsilon)
                        index = AppSettings.SelectedRootIndex+1;
                }
            }
            else
            {
                if (AppSettings.SelectedRootIndex > 0)
                {
                    distance = Math387.CAbs(AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].Value-Math387.Conj(AppSettings.ZeroEntries[AppSettings.SelectedRootIndex-1].Value));

                    if (distance < AppSettings.Epsilon)
                        index = AppSettings.SelectedRootIndex-1;
                }

                // The upper bound keeps SelectedRootIndex+1 inside the DesignZeroCount + AddedZeroCount entries.
                if (AppSettings.SelectedRootIndex < AppSettings.DesignZeroCount + AppSettings.AddedZeroCount - 1)
                {
                    distance = Math387.CAbs(AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].Value-Math387.Conj(AppSettings.ZeroEntries[AppSettings.SelectedRootIndex+1].Value));

                    if (distance < AppSettings.Epsilon)
                        index = AppSettings.SelectedRootIndex+1;
                }
            }

            return index;
        }

        /// <summary>
        /// Scales the value, rounds it with CRound, and scales it back. With factor 100,
        /// 1.234+5.678i comes out as 1.23+5.68i. A factor of zero divides by zero.
        /// </summary>
        public static TCplx RoundComplex(TCplx value,double factor)
        {
            return Math387.CRound(value * factor) / factor;
        }

        /// <summary>
        /// With decimals 2, the scale is 100, so 3.14159 becomes 314.159, rounds to 314 and returns
        /// 3.14. Math.Round rounds halves to even, so 0.125 becomes 12.5, then 12, and returns
        /// 0.12.
        /// </summary>
        public static double RoundTo(double value,double decimals)
        {
            double scale = Math.Pow(10,decimals);
            return Math.Round(value * scale) / scale;
        }

        public static TCplx MakeComplex(double re,double im)
        {
            return Math387.Cplx(re,im);
        }

        /// <summary>
        /// Returns false at the first failed check: the numerator is not complex, a coefficient is
        /// non-finite or out of range, or NormA or Gain fails the same test.
        /// </summary>
        public static bool ValidateVector()
        {
            int i;

            // Only the optimal FIR title is checked. Every other title passes unconditionally.
            if(FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636))
            {
                // A real numerator fails outright, because the loop below reads CValues.
                if(FilterDesigner.NumPoly.Complex == false)
                    return false;

                for(i = 0;i < FilterDesigner.NumPoly.Length;i++)
                    if(IsFiniteInRange(FilterDesigner.NumPoly.CValues[i].Re,FilterDesigner.NumPoly.CValues[i].Im) == false)
                        return false;

                // NormA and Gain are real, so they are tested with a zero imaginary part.
                if(IsFiniteInRange(FilterDesigner.NormA,0) == false)
                    return false;

                if(IsFiniteInRange(FilterDesigner.Gain,0) == false)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Both parts must be finite and have a magnitude of at most 100000. The bound is
        /// inclusive, so exactly 100000 passes.
        /// </summary>
        public static bool IsFiniteInRange(double re,double im)
        {
            if(double.IsNaN(re) || double.IsNaN(im))
                return false;

            if(double.IsInfinity(re) || double.IsInfinity(im))
                return false;

            if(Math.Abs(re) > 100000 || Math.Abs(im) > 100000)
                return false;

            return true;
        }

        /// <summary>
        /// Walks the first LabelCount channel slots and applies per-shape setup based on the
        /// ShapeName each slot already holds.
        /// </summary>
        public static void InitializeItems()
        {
            int i;

            for(i = 0;i < AppSettings.LabelCount;i++)
            {
                // For the one-shot shapes, Step re-arms them with the amplitude.
                if(AppSettings.ChannelSlots[i].ShapeName == EncodedStringTable.ReadPrefixedString(37048) || AppSettings.ChannelSlots[i].ShapeName == EncodedStringTable.ReadPrefixedString(37079))
                    AppSettings.ChannelSlots[i].Step = AppSettings.ChannelSlots[i].Gain;

                // Random-shape slots are seeded again with the same fixed arguments as in
                // ConfigureItems.
                if(AppSettings.ChannelSlots[i].ShapeName == EncodedStringTable.ReadPrefixedString(14808))
                    AppSettings.ChannelSlots[i].InitRandom(Math.Pow(2,31),22695477,1,12357,134567);

                // Every slot, whatever its shape, gets its stored LastDegrees applied again.
                AppSettings.ChannelSlots[i].TrySetDegrees(AppSettings.ChannelSlots[i].LastDegrees);
            }

            // HeadIndex is reset only after every slot has been prepared.
            AppSettings.HeadIndex = 0;
        }

        /// <summary>
        /// Resets every slot to a stopped state and assigns its parameters from the label at the
        /// same index. The shape tests are separate ifs, not else-ifs. A label that matches none of
        /// them keeps its earlier numeric fields and only has IsRunning and ShapeName updated.
        /// </summary>
        public static void ConfigureItems()
        {
            int i;

            for (i = 0;i < AppSettings.LabelCount;i++)
            {
                AppSettings.ChannelSlots[i].IsRunning = false;
                AppSettings.ChannelSlots[i].ShapeName = AppSettings.SourceLabels[i];

                // The periodic shapes.
                if(AppSettings.ChannelSlots[i].ShapeName == EncodedStringTable.ReadPrefixedString(37088) || AppSettings.ChannelSlots[i].ShapeName == EncodedStringTable.ReadPrefixedString(37101) || AppSettings.ChannelSlots[i].ShapeName == EncodedStringTable.ReadPrefixedString(37114) || AppSettings.ChannelSlots[i].ShapeName == EncodedStringTable.ReadPrefixedString(37127) || AppSettings.ChannelSlots[i].ShapeName == EncodedStringTable.ReadPrefixedString(37144))
                {
                    AppSettings.ChannelSlots[i].Gain = 1;
                    // With SamplingRate 1000 and InputScale 1, Period is 1000, Amplitude is 100
                    // and Step is 2π·100/1000 ≈ 0.628. Because Amplitude is always Period/10, Step
                    // stays 2π/10 for any non-zero Period. A zero Period makes Step 0/0, which is
                    // NaN.
                    AppSettings.ChannelSlots[i].Period = AppSettings.SamplingRate * AppSettings.InputScale;
                    AppSettings.ChannelSlots[i].Amplitude = AppSettings.ChannelSlots[i].Period / 10;
                    AppSettings.ChannelSlots[i].LastDegrees = 0;
                    AppSettings.ChannelSlots[i].Step = MathConstants.TwoPi * AppSettings.ChannelSlots[i].Amplitude / AppSettings.ChannelSlots[i].Period;
                    AppSettings.ChannelSlots[i].IsComplete = false;
                }

                if(AppSettings.ChannelSlots[i].ShapeName == EncodedStringTable.ReadPrefixedString(14808))
                {
                    AppSettings.ChannelSlots[i].Gain = 0.1;
                    AppSettings.ChannelSlots[i].InitRandom(Math.Pow(2,31),22695477,1,12357,134567);
                    AppSettings.ChannelSlots[i].IsComplete = false;
                }

                if(AppSettings.ChannelSlots[i].ShapeName == EncodedStringTable.ReadPrefixedString(37161))
                {
                    // Both sweep shapes call SetupSweep with an empty name and zero arguments.
                    // Their other numeric fields are left as they were.
                    AppSettings.ChannelSlots[i].SetupSweep("",0,0,0);
                    AppSettings.ChannelSlots[i].IsComplete = false;
                }

                if(AppSettings.ChannelSlots[i].ShapeName == EncodedStringTable.ReadPrefixedString(37182))
                {
                    AppSettings.ChannelSlots[i].SetupSweep("",0,0,0);
                    AppSettings.ChannelSlots[i].IsComplete = false;
                }

                if(AppSettings.ChannelSlots[i].ShapeName == EncodedStringTable.ReadPrefixedString(37201))
                {
                    // This shape has every numeric parameter cleared to zero, so it contributes a
                    // constant zero setting.
                    AppSettings.ChannelSlots[i].Gain = 0;
                    AppSettings.ChannelSlots[i].Period = 0;
                    AppSettings.ChannelSlots[i].Amplitude = 0;
                    AppSettings.ChannelSlots[i].LastDegrees = 0;
                    AppSettings.ChannelSlots[i].Step = 0;
                    AppSettings.ChannelSlots[i].IsComplete = false;
                }

                // The one-shot shapes use no rate, frequency or phase. Step is 1 here, and
                // InitializeItems later replaces it with the amplitude.
                if(AppSettings.ChannelSlots[i].ShapeName == EncodedStringTable.ReadPrefixedString(37048) || AppSettings.ChannelSlots[i].ShapeName == EncodedStringTable.ReadPrefixedString(37079))
                {
                    AppSettings.ChannelSlots[i].Gain = 1;
                    AppSettings.ChannelSlots[i].Period = 0;
                    AppSettings.ChannelSlots[i].Amplitude = 0;
                    AppSettings.ChannelSlots[i].LastDegrees = 0;
                    AppSettings.ChannelSlots[i].Step = 1;
                    AppSettings.ChannelSlots[i].IsComplete = false;
                }
            }
        }
    }
}
