/*
 * Exposes shared numeric and complex values as public static fields. The four complex values are
 * parsed from encoded table entries when the class is first initialized. The rest come from
 * Math387 or from literals.
 */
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
    public static class MathConstants
    {
        public static TCplx ComplexA = (TCplx)EncodedStringTable.ReadPrefixedString(19449);

        public static TCplx ComplexB = (TCplx)EncodedStringTable.ReadPrefixedString(19454);

        public static TCplx ComplexC = (TCplx)EncodedStringTable.ReadPrefixedString(44344);

        public static TCplx ComplexD = (TCplx)EncodedStringTable.ReadPrefixedString(19463);

        public static double Pi = Math387.PI;

        public static double TwoPi = 2 * Math387.PI;

        /// <summary>
        /// Reads Pi, so Pi must stay declared above this field, because static initializers run in
        /// textual order.
        /// </summary>
        public static double ThreePiOverTwo = 3 * Pi / 2.0;

        public static double HalfPi = Math387.PI / 2.0;

        public static double DegreesToRadians = Math387.PI / 180.0;

        public static double RadiansToDegrees = 180.0 / Math387.PI;

        public static double NotANumber = Math387.NAN;

        public static double Infinity = Math387.INF;

        /// <summary>
        /// Written as a literal equal to double machine epsilon, 2^-52.
        /// </summary>
        public static double Epsilon = 2.220446049250313E-16;
    }
}
