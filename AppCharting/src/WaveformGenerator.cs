/*
 * Generates one complex sample per call from a mutable WaveformState and picks the shape by
 * comparing ShapeName with encoded table entries. Periodic shapes read the phase Angle and then
 * advance it by Step, while pulse shapes use Step as a one-shot flag. The noise shape advances the
 * LcgState held in Lcg, and one shape copies values from AppSettings.ScratchTimeVector.
 * TrySetDegrees and InitRandom prepare Angle and Lcg before sampling. WaveformState is a struct,
 * so NextSample must be called on a stored variable; calling it on a copy advances only the copy.
 */
using System;
using System.Windows.Forms;
using Dew.Math;
using Dew.Math.Units;
using Dew.Math.Interop;
using Dew.Math.Forms;
using Dew.Math.Controls;
using Dew.Math.Tools;
using Dew.Signal;
using Dew.Signal.Audio;

namespace App.Charting
{
    public static class WaveformGenerator
    {
        public static TCplx MakeComplex(double re,double im)
        {
            return Math387.Cplx(re,im);
        }

        /// <summary>
        /// Holds the settings and running values of one generator; NextSample reads and overwrites
        /// Angle, Step, Lcg and Current in place.
        /// </summary>
        public struct WaveformState 
        {
            public bool IsDefault;
            public string ShapeName;
            public double Period;
            public double Amplitude;
            /// <summary>
            /// Per-sample phase increment in radians, rewritten on every periodic sample. The two
            /// pulse shapes treat any positive value as a pending pulse and reset it to 0.
            /// </summary>
            public double Step;
            /// <summary>
            /// Output level. Periodic and noise samples are multiplied by it, while the constant
            /// and pulse shapes emit it directly.
            /// </summary>
            public double Gain;
            /// <summary>
            /// Phase in radians, kept within one turn by the modulo after each periodic sample and
            /// by TrySetDegrees.
            /// </summary>
            public double Angle;
            public double LastDegrees;
            public bool IsComplex;
            public LcgState Lcg;
            public WaveformSpec Spec;
            public TCplx Current;
            public bool IsComplete;
            public bool IsRunning;
            public bool EnableRounding;
            public double Resolution;
            
            /// <summary>
            /// Replaces the whole generator state, so any earlier position in the sequence is lost;
            /// the seeds become the first states that NextSample advances.
            /// </summary>
            public void InitRandom(double modulus,double multiplier,
            double increment,double seedReal,double seedImag)
            {
                Lcg = new LcgState(modulus,multiplier,
                increment,seedReal,seedImag);
            }
            /// <summary>
            /// The cycles argument is stored in FilterIndex and samples in Delay.
            /// </summary>
            public void SetupSweep(string name,int cycles,
            int samples,int order)
            {
                Spec = new WaveformSpec(name,cycles,
                samples,order);
            }
            public TCplx NextSample()
            {
                double realPart;
                double imagPart;
                double shiftedAngle;
                double realSign;
                double imagSign;
                // With IsDefault off, ComplexA is both stored and returned, whatever the shape.
                if (!IsDefault)
                {
                    TCplx result = MathConstants.ComplexA;
                    Current = result;
                    return result;
                }
                else
                {
                    if (ShapeName == EncodedStringTable.ReadPrefixedString(37182))
                    {
                        // Reads the buffer at AppSettings.HeadIndex without advancing it, so the
                        // same element repeats until other code moves HeadIndex. At or past
                        // MaxBufferLength, ComplexA is used instead, and neither result is scaled
                        // by Gain.
                        if (AppSettings.HeadIndex < AppSettings.MaxBufferLength)
                        {
                            Current = AppSettings.ScratchTimeVector.CValues[AppSettings.HeadIndex];
                            return Current;
                        }
                        else
                        {
                            Current = MathConstants.ComplexA;
                            return Current;
                        }
                    }
                    else if (ShapeName == EncodedStringTable.ReadPrefixedString(14808) 
                    || ShapeName == EncodedStringTable.ReadPrefixedString(37048) 
                    || ShapeName == EncodedStringTable.ReadPrefixedString(37079) 
                    || ShapeName == EncodedStringTable.ReadPrefixedString(37201))
                    {
                        if (ShapeName == EncodedStringTable.ReadPrefixedString(14808))
                        {
                            // Linear congruential step, then scaling, which for non-negative
                            // parameters lands in [-1, 1). With Modulus 7, Multiplier 3, Increment
                            // 1 and StateReal 2, the state becomes (6+1) % 7 = 0 and the sample
                            // 2*0/8 - 1 = -1; the next call gives state 1 and -0.75. The imaginary
                            // part keeps its own state.
                            Lcg.StateReal = (Lcg.Multiplier *
                            Lcg.StateReal + Lcg.Increment) % Lcg.Modulus;
                            Current = VectorConversion.MakeComplex(2 * Lcg.StateReal /
                            (Lcg.Modulus + 1) - 1,0.0);
                            if (IsComplex)
                            {
                                Lcg.StateImag = (Lcg.Multiplier *
                                Lcg.StateImag + Lcg.Increment)
                                % Lcg.Modulus;
                                Current.Im = 2 * Lcg.StateImag 
                                / (Lcg.Modulus + 1) - 1;
                            }
                        }
                        else if (ShapeName == EncodedStringTable.ReadPrefixedString(37201))
                        {
                            // Constant level: Gain on the real part, and on the imaginary part too
                            // when IsComplex is set.
                            Current = VectorConversion.MakeComplex(Gain,0.0);
                            if (IsComplex)
                                Current.Im = Gain;
                        }
                        else if (ShapeName == EncodedStringTable.ReadPrefixedString(37048))
                        {
                            // One-shot pulse: a positive Step, such as the one a periodic shape
                            // leaves behind, emits Gain once and clears Step, so later calls give
                            // ComplexB.
                            if (Step > 0)
                            {
                                Step = 0;
                                Current = VectorConversion.MakeComplex(Gain,0.0);
                                if (IsComplex)
                                    Current.Im = Gain;
                            }
                            else
                            {
                                Current = MathConstants.ComplexB;
                            }
                        }
                        else if (ShapeName == EncodedStringTable.ReadPrefixedString(37079))
                        {
                            // The reverse of the previous shape: ComplexB once while Step is
                            // positive, then Gain on every later call.
                            if (Step > 0)
                            {
                                Step = 0;
                                Current = MathConstants.ComplexB;
                            }
                            else
                            {
                                Current = VectorConversion.MakeComplex(Gain,0.0);
                                if (IsComplex)
                                    Current.Im = Gain;
                            }
                        }
                    }
                    else
                    {
                        if (ShapeName == EncodedStringTable.ReadPrefixedString(37088) 
                        || ShapeName == EncodedStringTable.ReadPrefixedString(37101))
                        {
                            // The imaginary part is sin(Angle + 3π/2) = -cos(Angle), a quarter
                            // turn behind the real part. The real-only case takes the complex sine
                            // of Angle with a zero imaginary part, which equals sin(Angle).
                            if (IsComplex)
                            {
                                realPart = System.Math.Sin(Angle);
                                shiftedAngle = (Angle + MathConstants.ThreePiOverTwo)
                                % MathConstants.TwoPi;
                                imagPart = System.Math.Sin(shiftedAngle);
                                Current = VectorConversion.MakeComplex(realPart,imagPart);
                            }
                            else
                            {
                                Math387.Sin(VectorConversion.MakeComplex(Angle,0.0), out Current);
                            }
                        }
                        if (ShapeName == EncodedStringTable.ReadPrefixedString(37127))
                        {
                            if (!IsComplex)
                            {
                                // Ramp from -1 at Angle 0 up to just below 1 before the wrap; for
                                // example, Angle π gives 2*(π/2π) - 1 = 0.
                                Current = 2 * (VectorConversion.MakeComplex(Angle,0.0) /
                                MathConstants.TwoPi) - 1.0;
                            }
                            else
                            {
                                // The imaginary part ramps with the phase shifted by a quarter
                                // turn, and ComplexC is subtracted as one complex value.
                                shiftedAngle = (Angle + MathConstants.ThreePiOverTwo) %
                                MathConstants.TwoPi;
                                Current = 2 *( VectorConversion.MakeComplex(Angle, shiftedAngle) / 
                                MathConstants.TwoPi) - MathConstants.ComplexC;
                            }
                        }
                        if (ShapeName == EncodedStringTable.ReadPrefixedString(37144))
                        {
                            if (!IsComplex)
                            {
                                // TriangleWave spans -2 to 2, so before Gain this shape reaches
                                // twice the peak of the sine shape.
                                Current = VectorConversion.MakeComplex(TriangleWave(Angle),0.0);
                            }
                            else
                            {
                                shiftedAngle = (Angle + MathConstants.ThreePiOverTwo)
                                % MathConstants.TwoPi;
                                Current = VectorConversion.MakeComplex(TriangleWave(Angle),TriangleWave(shiftedAngle));
                            }
                        }
                        if (ShapeName == EncodedStringTable.ReadPrefixedString(37114))
                        {
                            realSign = 1.0;
                            imagSign = 0.0;
                            // Square wave: +1 for the first half turn and -1 for the second. The
                            // imaginary part follows the shifted phase only when IsComplex is set;
                            // otherwise it stays 0.
                            if (Angle < MathConstants.Pi)
                                realSign = 1;
                            else
                                realSign = -1;
                            if (IsComplex)
                            {
                                if ((Angle + MathConstants.ThreePiOverTwo) % MathConstants.TwoPi < MathConstants.Pi)
                                    imagSign = 1;
                                else
                                    imagSign = -1;
                            }
                            Current = VectorConversion.MakeComplex(realSign,imagSign);
                        }
                        // The sample above was taken at the old Angle, and the phase advances only
                        // now. Amplitude 1 and Period 8 give Step π/4, which is 8 samples per
                        // cycle. Period 0 makes Step infinite or NaN and Angle NaN from then on.
                        Step = MathConstants.TwoPi *
                        Amplitude / Period;
                        Angle = (Angle + Step) %
                        MathConstants.TwoPi;
                    }
                    // The constant and pulse shapes already hold Gain and return unscaled; the
                    // noise and periodic shapes are multiplied by Gain here.
                    if (ShapeName == EncodedStringTable.ReadPrefixedString(37201) 
                    || ShapeName == EncodedStringTable.ReadPrefixedString(37079) 
                    || ShapeName == EncodedStringTable.ReadPrefixedString(37048))
                        return Current;
                    else
                    {
                        TCplx scaled = Current * Gain;
                        Current = scaled;
                        return scaled;
                    }
                }
            }
            /// <summary>
            /// Accepts -180 to 180 inclusive; any other value returns false and changes nothing.
            /// Adding 360 keeps the dividend positive, since the C# % operator keeps the sign of
            /// its dividend. For example, -90 becomes 270° = 3π/2, and 180 becomes 540° = 3π, which
            /// % 2π gives π.
            /// </summary>
            public bool TrySetDegrees(double degrees)
            {
                if (degrees < -180.0 || degrees > 180.0)
                    return false;
                LastDegrees = degrees;
                Angle = (degrees + 360) * MathConstants.DegreesToRadians %
                MathConstants.TwoPi;
                return true;
            }
            /// <summary>
            /// Piecewise triangle over four quarter turns with peak at π/2 and trough at 3π/2.
            /// </summary>
            private double TriangleWave(double angle)
            {
                // fraction is the position within the current quarter turn, from 0 to just below
                // 1. Angle π/4 gives fraction 0.5 and value 1; angle 3π/4 gives 0.5 and value
                // 2*(1-0.5) = 1.
                double fraction = angle % MathConstants.HalfPi /
                MathConstants.HalfPi;
                if (angle < MathConstants.HalfPi)
                    return 2 * fraction;
                if (angle >= MathConstants.HalfPi && 
                angle < MathConstants.Pi)
                    return 2 * (1 - fraction);
                if (angle >= MathConstants.Pi &&
                angle < MathConstants.ThreePiOverTwo)
                    return -2 * fraction;
                if (angle >= MathConstants.ThreePiOverTwo)
                    return 2 * (-1 + fraction);
                // Reached only for NaN, since every other angle passes one of the tests above.
                return 0;
            }
        }

        /// <summary>
        /// Generator state for the noise shape; NextSample updates StateReal and StateImag through
        /// WaveformState.Lcg.
        /// </summary>
        public struct LcgState
        {
            public double StateReal;

            public double StateImag;

            public double Modulus;

            public double Multiplier;

            public double Increment;

            public LcgState(double modulus,double multiplier,
            double increment,double seedReal,double seedImag)
            {
                StateReal = seedReal;
                StateImag = seedImag;
                Modulus = modulus;
                Multiplier = multiplier;
                Increment = increment;
            }
        }

        public struct WaveformSpec
        {
            public string FileName;

            public int FilterIndex;

            public int Delay;

            public int Order;

            public WaveformSpec(string name,int cycles,int samples,
            int order)
            {
                FileName = name;
                FilterIndex = cycles;
                Delay = samples;
                Order = order;
            }
        }
    }
}
