// Stand-in for the outside Dew.* DSP library, written from this program's calls:
// the Dew.Math.Units function units Math387 (scalar and complex math), MtxExpr (vector and
// matrix functions), MtxVec, MtxVecUtils (binary PCM writing) and Polynoms (roots <-> coefficients).
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

namespace Dew.Math.Units
{
    public static class Math387
    {
        public const double PI = System.Math.PI;
        public static readonly double INF = double.PositiveInfinity;
        public static readonly double NAN = double.NaN;

        public static void ERaise(string Msg) => throw new Exception(Msg);

        public static double ArcTan2(double Y, double X) => System.Math.Atan2(Y, X);
        public static double Ceil(double X) => System.Math.Ceiling(X);
        public static double Floor(double X) => System.Math.Floor(X);
        public static double Log2(double X) => System.Math.Log(X) / System.Math.Log(2.0);
        public static double Max(double A, double B) => System.Math.Max(A, B);
        public static int Max(int A, int B) => System.Math.Max(A, B);
        public static double Power(double Base, double Exponent) => System.Math.Pow(Base, Exponent);

        /// <summary>sqrt(A^2 + B^2) without overflow or underflow of the squares.</summary>
        public static double Pythag(double A, double B)
        {
            A = System.Math.Abs(A); B = System.Math.Abs(B);
            if (double.IsInfinity(A) || double.IsInfinity(B)) return double.PositiveInfinity;
            if (A < B) { double t = A; A = B; B = t; }
            if (A == 0) return 0;
            double r = B / A;
            return A * System.Math.Sqrt(1 + r * r);
        }

        public static TCplx Cplx(double Re, double Im) => new TCplx(Re, Im);
        public static double CAbs(TCplx Z) => Pythag(Z.Re, Z.Im);
        public static TCplx Conj(TCplx Z) => new TCplx(Z.Re, -Z.Im);
        public static TCplx Expj(double Omega) => new TCplx(System.Math.Cos(Omega), System.Math.Sin(Omega));
        public static TCplx Ln(TCplx Z) => new TCplx(System.Math.Log(CAbs(Z)), System.Math.Atan2(Z.Im, Z.Re));
        public static TCplx CRound(TCplx Z) => new TCplx(System.Math.Round(Z.Re), System.Math.Round(Z.Im));
        public static bool IsNan(TCplx Z) => double.IsNaN(Z.Re) || double.IsNaN(Z.Im);

        /// <summary>Principal square root.</summary>
        public static TCplx CSqrt(TCplx Z)
        {
            if (Z.Re == 0 && Z.Im == 0) return new TCplx();
            double t = System.Math.Sqrt((System.Math.Abs(Z.Re) + CAbs(Z)) / 2);
            return Z.Re >= 0 ? new TCplx(t, Z.Im / (2 * t)) : new TCplx(System.Math.Abs(Z.Im) / (2 * t), Z.Im < 0 ? -t : t);
        }

        public static void Sin(TCplx Z, out TCplx Result) =>
            Result = new TCplx(System.Math.Sin(Z.Re) * System.Math.Cosh(Z.Im), System.Math.Cos(Z.Re) * System.Math.Sinh(Z.Im));

        /// <summary>Magnitude in Re and phase angle in Im.</summary>
        public static TCplx CartToPolar(TCplx Z) => new TCplx(CAbs(Z), System.Math.Atan2(Z.Im, Z.Re));
        /// <summary>Inverse of CartToPolar: Re is the magnitude, Im the angle.</summary>
        public static TCplx PolarToCart(TCplx Z) => Z.Re * Expj(Z.Im);

        /// <summary>Text of Z as "re+imi" with Precision significant digits; StrToCplx reads it back.
        /// Digits (exponent digits) is not needed by the general number format used here.</summary>
        public static string CplxToStr(TCplx Z, int Digits, int Precision)
        {
            string f = "G" + Precision;
            var c = CultureInfo.CurrentCulture;
            return Z.Re.ToString(f, c) + (Z.Im < 0 ? "-" : "+") + System.Math.Abs(Z.Im).ToString(f, c) + "i";
        }

        /// <summary>Reads the complex number at the start of the text; zero when the text starts with no number.</summary>
        public static TCplx StrToCplx(string Text) => (TCplx)Text;
    }

    public static class MtxExpr
    {
        public static double Sum(TVec X) => X.Sum();
        public static double Mean(TVec X) => X.Sum() / X.Length;
        public static double Max(TVec X) => X.Max();
        public static Vector Abs(TVec X) => Ops.Map(X, z => new TCplx(Math387.CAbs(z), 0), false);
        public static Vector PhaseSpectrum(TVec X) => new TVec().PhaseSpectrum(X);
        public static Vector Expj(TVec X) => Ops.Map(X, z => System.Math.Exp(-z.Im) * Math387.Expj(z.Re), true);

        public static Vector Log10(TVec X) => X.Complex
            ? Ops.Map(X, z => Math387.Ln(z) / System.Math.Log(10), true)
            : Ops.Map(X, z => new TCplx(System.Math.Log10(z.Re), 0), false);

        /// <summary>Offset, Offset+Step, ... (Len values).</summary>
        public static Vector Ramp(int Len, double Offset, double Step)
        {
            var r = new Vector(Len);
            for (int i = 0; i < Len; i++) r.Values[i] = Offset + i * Step;
            return r;
        }

        /// <summary>Sum of X[i]*Y[i]; with ConjX the elements of X are conjugated first.</summary>
        public static TCplx DotProdc(TVec X, TVec Y, bool ConjX)
        {
            if (X.Length != Y.Length) throw new ArgumentException("Vector lengths differ: " + X.Length + " and " + Y.Length + ".");
            double re = 0, im = 0;
            for (int i = 0; i < X.Length; i++)
            {
                TCplx a = X.C(i), b = Y.C(i);
                if (ConjX) a.Im = -a.Im;
                re += a.Re * b.Re - a.Im * b.Im;
                im += a.Re * b.Im + a.Im * b.Re;
            }
            return new TCplx(re, im);
        }

        /// <summary>Discrete Fourier transform of X (any length); ConjFlag conjugates the result.</summary>
        public static Vector FFT(TVec X, bool ConjFlag)
        {
            int n = X.Length;
            var r = new Vector(2 * n);
            r.Complex = true;
            for (int k = 0; k < n; k++)
            {
                TCplx s = new TCplx();
                for (int i = 0; i < n; i++) s += X.C(i) * Math387.Expj(-2 * System.Math.PI * ((long)k * i % n) / n);
                r.CValues[k] = ConjFlag ? Math387.Conj(s) : s;
            }
            return r;
        }

        public static Matrix Transp(TMtx X)
        {
            var r = new TMtx().Size(X.Cols, X.Rows, X.Complex);
            for (int i = 0; i < X.Rows; i++)
                for (int j = 0; j < X.Cols; j++) r.Put(j * X.Rows + i, X.C(i * X.Cols + j));
            return r;
        }

        public static Matrix Conj(TMtx X)
        {
            var r = new TMtx();
            r.Copy(X);
            if (r.Complex) for (int i = 1; i < r.d.Length; i += 2) r.d[i] = -r.d[i];
            return r;
        }

        /// <summary>The matrices side by side; all must have the same number of rows.</summary>
        public static Matrix ConcatHorz(TMtx[] Src)
        {
            if (Src.Any(m => m.Rows != Src[0].Rows)) throw new ArgumentException("Matrices must have the same number of rows.");
            var r = new TMtx().Size(Src[0].Rows, Src.Sum(m => m.Cols), Src.Any(m => m.Complex));
            int col = 0;
            foreach (var m in Src)
            {
                for (int i = 0; i < m.Rows; i++)
                    for (int j = 0; j < m.Cols; j++) r.Put(i * r.Cols + col + j, m.C(i * m.Cols + j));
                col += m.Cols;
            }
            return r;
        }

        /// <summary>The matrices stacked; all must have the same number of columns.</summary>
        public static Matrix ConcatVert(TMtx[] Src)
        {
            if (Src.Any(m => m.Cols != Src[0].Cols)) throw new ArgumentException("Matrices must have the same number of columns.");
            var r = new TMtx().Size(Src.Sum(m => m.Rows), Src[0].Cols, Src.Any(m => m.Complex));
            int at = 0;
            foreach (var m in Src) for (int k = 0; k < m.Length; k++) r.Put(at++, m.C(k));
            return r;
        }
    }

    public static class MtxVec
    {
        /// <summary>Bytes per value of the given precision (twice as many for complex values).</summary>
        public static int SizeOfPrecision(TPrecision Precision, bool Complex)
        {
            int n = Precision == TPrecision.prByte ? 1 : Precision == TPrecision.prSmallInt ? 2 : Precision == TPrecision.prInt24 ? 3 : 4;
            return Complex ? 2 * n : n;
        }
    }

    public static class MtxVecUtils
    {
        /// <summary>Writes Len values of Src from SrcIndex to Dst as little-endian integers of the
        /// given precision, rounded to nearest and saturated to the integer range.</summary>
        public static void WriteBinaryValues(IntPtr Dst, double[] Src, int SrcIndex, TPrecision Precision, TRounding Rounding, TEndianness Endianness, int Len)
        {
            int size = MtxVec.SizeOfPrecision(Precision, false);
            double max = Precision == TPrecision.prByte ? 255 : System.Math.Pow(2, 8 * size - 1) - 1;
            double min = Precision == TPrecision.prByte ? 0 : -max - 1;
            var bytes = new byte[Len * size];
            for (int i = 0; i < Len; i++)
            {
                long v = (long)System.Math.Max(min, System.Math.Min(max, System.Math.Round(Src[SrcIndex + i])));
                for (int b = 0; b < size; b++) bytes[i * size + b] = (byte)(v >> (8 * b));
            }
            Marshal.Copy(bytes, 0, Dst, bytes.Length);
        }
    }

    public static class Polynoms
    {
        /// <summary>Coefficients (highest power first, leading 1) of the polynomial with the given roots.</summary>
        public static void PolyCoeff(TVec Roots, TVec Coeff)
        {
            int n = Roots.Length;
            var c = new TCplx[n + 1];
            c[0] = new TCplx(1, 0);
            // Leja order (each next root farthest, by product of distances, from those taken) keeps
            // the partial products balanced, so long root lists expand without cancellation.
            var left = Enumerable.Range(0, n).Select(Roots.C).ToList();
            var dist = new double[n];
            for (int k = 0; k < n; k++)
            {
                int best = 0;
                for (int i = 1; i < left.Count; i++)
                    if (k == 0 ? Math387.CAbs(left[i]) > Math387.CAbs(left[best]) : dist[i] > dist[best]) best = i;
                TCplx r = left[best];
                left.RemoveAt(best);
                for (int i = best; i < left.Count; i++) dist[i] = dist[i + 1];
                for (int i = 0; i < left.Count; i++) dist[i] += System.Math.Log(Math387.CAbs(left[i] - r));
                for (int i = k + 1; i > 0; i--) c[i] -= r * c[i - 1];
            }
            Coeff.Alloc(n + 1, Roots.Complex);
            for (int i = 0; i <= n; i++) Coeff.Put(i, c[i]);
        }

        /// <summary>Roots of the polynomial with coefficients Coeff (highest power first), found with
        /// Aberth-Ehrlich iterations and polished with Newton steps.</summary>
        public static void PolyRoots(TVec Roots, TVec Coeff)
        {
            var a = Enumerable.Range(0, Coeff.Length).Select(Coeff.C).SkipWhile(z => z == 0).ToList();
            int zeros = 0;
            while (a.Count > 1 && a[a.Count - 1] == 0) { a.RemoveAt(a.Count - 1); zeros++; }
            var z = a.Count > 1 ? Aberth(a.ToArray()) : new TCplx[0];
            Roots.Alloc(z.Length + zeros, true);
            for (int i = 0; i < z.Length; i++) Roots.Put(i, z[i]);
        }

        static TCplx[] Aberth(TCplx[] a)
        {
            int m = a.Length - 1;
            var c = a.Select(x => x / a[0]).ToArray();
            var z = new TCplx[m];
            double r = System.Math.Pow(Math387.CAbs(c[m]), 1.0 / m);
            for (int k = 0; k < m; k++) z[k] = r * Math387.Expj(2 * System.Math.PI * k / m + 0.4);
            var done = new bool[m];
            for (int it = 0; it < 1000 && done.Contains(false); it++)
                for (int k = 0; k < m; k++)
                {
                    if (done[k]) continue;
                    TCplx ratio = NewtonRatio(c, z[k]), s = new TCplx();
                    for (int j = 0; j < m; j++) if (j != k) s += 1.0 / (z[k] - z[j]);
                    TCplx w = ratio / (1.0 - ratio * s);
                    if (Math387.IsNan(w)) { done[k] = true; continue; }
                    z[k] -= w;
                    done[k] = Math387.CAbs(w) <= 1e-15 * Math387.CAbs(z[k]);
                }
            for (int k = 0; k < m; k++)
                for (int p = 0; p < 2; p++)
                {
                    TCplx w = NewtonRatio(c, z[k]);
                    if (!Math387.IsNan(w) && Math387.CAbs(w) < 1e-6 * (1 + Math387.CAbs(z[k]))) z[k] -= w;
                }
            return z;
        }

        /// <summary>p(x)/p'(x) for the monic p with coefficients c; outside the unit circle it is
        /// evaluated through the reversed polynomial to stay in range.</summary>
        static TCplx NewtonRatio(TCplx[] c, TCplx x)
        {
            int m = c.Length - 1;
            TCplx p = new TCplx(), dp = new TCplx();
            if (Math387.CAbs(x) <= 1)
            {
                foreach (var ci in c) { dp = dp * x + p; p = p * x + ci; }
                return p / dp;
            }
            TCplx w = 1.0 / x;
            for (int i = m; i >= 0; i--) { dp = dp * w + p; p = p * w + c[i]; }
            return x * p / (m * p - w * dp);
        }
    }
}
