/*
 * Builds Dew.Math matrices and vectors through small static helpers, and repeats several of the
 * shared values in MathConstants. The first three complex fields read the same table entries as
 * MathConstants.ComplexA, ComplexB and ComplexD.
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
    public static class MatrixBuilders
    {
        public static TCplx DefaultComplexA = (TCplx)EncodedStringTable.ReadPrefixedString(19449);

        public static TCplx DefaultComplexB = (TCplx)EncodedStringTable.ReadPrefixedString(19454);

        public static TCplx DefaultComplexC = (TCplx)EncodedStringTable.ReadPrefixedString(19463);

        public static double Pi = Math387.PI;

        public static double TwoPi = 2 * Math387.PI;

        public static double DegreesToRadians = Math387.PI / 180.0;

        public static double RadiansToDegrees = 180.0 / Math387.PI;

        public static double NotANumber = Math387.NAN;

        public static double Infinity = Math387.INF;

        public static double Epsilon = 2.220446049250313E-16;

        public static TMtx CreateVandermonde(int rows,int cols,
        Vector values)
        {
            TMtx matrix = new Matrix(rows,cols);
            return matrix.VanderMonde(rows, values);
        }


        public static TMtx CreateIdentity(int rows,int cols)
        {
            TMtx matrix = new Matrix(rows,cols);
            return matrix.Eye(rows, cols, true);
        }
        public static Vector CreateRamp(double start,double step,
        double stop)
        {
            // Counts the points from start to stop, both inclusive. For example, start 0, step 0.5
            // and stop 2.2 give floor(4.4)+1 = 5 values ending at 2.0. A step of 0 makes the
            // quotient infinite or NaN, and Convert.ToInt32 rejects that with an
            // OverflowException.
            int count = Convert.ToInt32(Math387.Floor((stop - start) / step)) + 1;
            return MtxExpr.Ramp(count,start,step);
        }

    }
}
