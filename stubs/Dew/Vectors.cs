// Stand-in for the outside Dew.* DSP library, written from this program's calls:
// real and complex vectors and matrices (TVec, TMtx), their value wrappers Vector and Matrix
// (structs: a default Vector or Matrix allocates its storage on first use), TVecInt and the
// element accessors behind Values, CValues and IValues.
using System;
using System.Linq;

namespace Dew.Math
{
    /// <summary>Common storage of TVec and TMtx: doubles, interleaved re/im when Complex.</summary>
    public abstract class TMtxVec
    {
        internal double[] d = new double[0];
        internal bool cplx;

        public abstract bool Complex { get; set; }
        public abstract int Length { get; set; }
        public abstract TMtxVec Copy(TMtxVec Src);

        /// <summary>Element i as a complex number (a real element has a zero imaginary part).</summary>
        internal TCplx C(int i) => cplx ? new TCplx(d[2 * i], d[2 * i + 1]) : new TCplx(d[i], 0);
        internal void Put(int i, TCplx z)
        {
            if (cplx) { d[2 * i] = z.Re; d[2 * i + 1] = z.Im; } else d[i] = z.Re;
        }
        internal void Alloc(int n, bool complex) { cplx = complex; d = new double[complex ? 2 * n : n]; }
    }

    public class TDoubleArray
    {
        readonly TMtxVec v;
        internal TDoubleArray(TMtxVec v) { this.v = v; }
        public double this[int i] { get => v.d[i]; set => v.d[i] = value; }
        public double get_Items(int i) => v.d[i];
        public void set_Items(int i, double x) => v.d[i] = x;
    }

    public class TCplxArray
    {
        readonly TMtxVec v;
        internal TCplxArray(TMtxVec v) { this.v = v; }
        public TCplx this[int i]
        {
            get => new TCplx(v.d[2 * i], v.d[2 * i + 1]);
            set { v.d[2 * i] = value.Re; v.d[2 * i + 1] = value.Im; }
        }
        public void set_Items(int i, TCplx x) => this[i] = x;
    }

    public class TDoubleArray2D
    {
        readonly TMtx m;
        internal TDoubleArray2D(TMtx m) { this.m = m; }
        public double this[int r, int c] { get => m.d[r * m.Cols + c]; set => m.d[r * m.Cols + c] = value; }
    }

    public class TCplxArray2D
    {
        readonly TMtx m;
        internal TCplxArray2D(TMtx m) { this.m = m; }
        public TCplx this[int r, int c]
        {
            get { int k = 2 * (r * m.Cols + c); return new TCplx(m.d[k], m.d[k + 1]); }
            set { int k = 2 * (r * m.Cols + c); m.d[k] = value.Re; m.d[k + 1] = value.Im; }
        }
        public void set_Items(int r, int c, TCplx x) => this[r, c] = x;
    }

    public class TIntArray
    {
        readonly TVecInt v;
        internal TIntArray(TVecInt v) { this.v = v; }
        public int this[int i] { get => v.a[i]; set => v.a[i] = value; }
    }

    public class TVecInt
    {
        internal int[] a = new int[0];
        TIntArray fi;
        public TIntArray IValues => fi ?? (fi = new TIntArray(this));
    }

    public class TVec : TMtxVec
    {
        TDoubleArray fv;
        TCplxArray fc;

        public override bool Complex { get => cplx; set => cplx = value; }
        public override int Length
        {
            get => cplx ? d.Length / 2 : d.Length;
            set => Array.Resize(ref d, cplx ? 2 * value : value);
        }
        public TDoubleArray Values => fv ?? (fv = new TDoubleArray(this));
        public TCplxArray CValues => fc ?? (fc = new TCplxArray(this));
        public double[] SData => d;
        public int SDataIndex(int i) => cplx ? 2 * i : i;

        public TVec Size(int n) { Length = n; return this; }
        public TVec SetZero() { Array.Clear(d, 0, d.Length); return this; }

        public override TMtxVec Copy(TMtxVec Src)
        {
            double[] s = (double[])Src.d.Clone();
            cplx = Src.cplx;
            d = s;
            return this;
        }

        /// <summary>Copies Len elements of Src from SrcIndex to Index; this vector keeps its size.</summary>
        public TVec Copy(TMtxVec Src, int SrcIndex, int Index, int Len)
        {
            if (Src.cplx == cplx) { int m = cplx ? 2 : 1; Array.Copy(Src.d, SrcIndex * m, d, Index * m, Len * m); }
            else for (int k = 0; k < Len; k++) Put(Index + k, Src.C(SrcIndex + k));
            return this;
        }

        /// <summary>This vector becomes A followed by B.</summary>
        public TVec Copy(TMtxVec A, TMtxVec B) => Concat(new[] { AsVec(A), AsVec(B) });

        public TVec Concat(TVec[] Src)
        {
            var r = new TVec();
            r.Alloc(Src.Sum(p => p.Length), Src.Any(p => p.cplx));
            int at = 0;
            foreach (var p in Src) for (int k = 0; k < p.Length; k++) r.Put(at++, p.C(k));
            cplx = r.cplx;
            d = r.d;
            return this;
        }

        static TVec AsVec(TMtxVec v)
        {
            if (v is TVec t) return t;
            var r = new TVec();
            r.Copy(v);
            return r;
        }

        public TVec GetRow(TMtx Src, int Row) => GetRow(Src, Row, 0, Src.Cols);
        public TVec GetRow(TMtx Src, int Row, int Col, int Len)
        {
            Alloc(Len, Src.cplx);
            int m = cplx ? 2 : 1;
            Array.Copy(Src.d, (Row * Src.Cols + Col) * m, d, 0, Len * m);
            return this;
        }
        public TVec GetCol(TMtx Src, int Col) => GetCol(Src, 0, Col, Src.Rows);
        public TVec GetCol(TMtx Src, int Row, int Col, int Len)
        {
            var r = new TVec();
            r.Alloc(Len, Src.cplx);
            for (int k = 0; k < Len; k++) r.Put(k, Src.C((Row + k) * Src.Cols + Col));
            cplx = r.cplx;
            d = r.d;
            return this;
        }

        /// <summary>Element-wise difference: this[Index+k] = Src[SrcIndex+k+1] - Src[SrcIndex+k].</summary>
        public TVec Difference(TVec Src, int SrcIndex, int Index, int Len)
        {
            var s = new TVec();
            s.Copy(Src);
            for (int k = 0; k < Len; k++) Put(Index + k, s.C(SrcIndex + k + 1) - s.C(SrcIndex + k));
            return this;
        }

        /// <summary>Real part or magnitude of element i, the value that Min/Max compare.</summary>
        double R(int i) => cplx ? Units.Math387.CAbs(C(i)) : d[i];

        public double Max() { Max(out double v, out _, 0, Length); return v; }
        public double Min() { Min(out double v, out _, 0, Length); return v; }
        public void Max(out double MaxValue, out int MaxIdx) => Max(out MaxValue, out MaxIdx, 0, Length);
        public void Min(out double MinValue, out int MinIdx) => Min(out MinValue, out MinIdx, 0, Length);
        public void Max(out double MaxValue, out int MaxIdx, int Index, int Len)
        {
            MaxValue = double.NegativeInfinity; MaxIdx = -1;
            for (int i = Index; i < Index + Len; i++) if (R(i) > MaxValue || MaxIdx < 0) { MaxValue = R(i); MaxIdx = i; }
        }
        public void Min(out double MinValue, out int MinIdx, int Index, int Len)
        {
            MinValue = double.PositiveInfinity; MinIdx = -1;
            for (int i = Index; i < Index + Len; i++) if (R(i) < MinValue || MinIdx < 0) { MinValue = R(i); MinIdx = i; }
        }
        /// <summary>Largest and smallest of Len values of the real view from Index.</summary>
        public void MaxMin(out double MaxValue, out double MinValue, int Index, int Len)
        {
            MaxValue = double.NegativeInfinity; MinValue = double.PositiveInfinity;
            for (int i = Index; i < Index + Len; i++) { MaxValue = System.Math.Max(MaxValue, d[i]); MinValue = System.Math.Min(MinValue, d[i]); }
        }
        public TCplx Maxc() { Max(out _, out int i); return C(i); }
        public TCplx Minc() { Min(out _, out int i); return C(i); }

        public double Sum() { double s = 0; for (int i = 0; i < Length; i++) s += C(i).Re; return s; }
        public double NormL2() { double s = 0; foreach (double x in d) s += x * x; return System.Math.Sqrt(s); }

        /// <summary>Magnitudes in place; the vector becomes real.</summary>
        public TVec Abs()
        {
            var r = new double[Length];
            for (int i = 0; i < r.Length; i++) r[i] = Units.Math387.CAbs(C(i));
            cplx = false;
            d = r;
            return this;
        }

        public TVec Mul(TMtxVec Vec)
        {
            var r = Ops.Map(this, Vec, (a, b) => a * b);
            cplx = r.cplx; d = r.d;
            return this;
        }
        public TVec Scale(double Factor) { for (int i = 0; i < d.Length; i++) d[i] *= Factor; return this; }
        public TVec Offset(double Value) { for (int i = 0; i < Length; i++) d[cplx ? 2 * i : i] += Value; return this; }

        /// <summary>Moves every element Offset places up (negative: down); vacated places become zero.</summary>
        public TVec Shift(int Offset)
        {
            int n = Length, m = cplx ? 2 : 1;
            var r = new double[d.Length];
            for (int i = 0; i < n; i++)
            {
                int j = i + Offset;
                if (j >= 0 && j < n) Array.Copy(d, i * m, r, j * m, m);
            }
            d = r;
            return this;
        }

        public TVec Reverse()
        {
            int n = Length;
            var r = new TVec();
            r.Alloc(n, cplx);
            for (int i = 0; i < n; i++) r.Put(n - 1 - i, C(i));
            d = r.d;
            return this;
        }
        public TVec Reverse(TVec Src) { Copy(Src); return Reverse(); }

        public TVec SortAscend() => SortAscend(0, Length, new TVecInt());
        public TVec SortDescend() => SortDescend(0, Length, new TVecInt());
        /// <summary>Sorts Len elements from Index in place (complex: by real, then imaginary part);
        /// IndexVec receives the original index of each sorted element.</summary>
        public TVec SortAscend(int Index, int Len, TVecInt IndexVec) => Sort(Index, Len, IndexVec, 1);
        public TVec SortDescend(int Index, int Len, TVecInt IndexVec) => Sort(Index, Len, IndexVec, -1);
        TVec Sort(int index, int len, TVecInt idx, int sign)
        {
            var order = Enumerable.Range(index, len).ToArray();
            var vals = order.Select(C).ToArray();
            Array.Sort(order, (a, b) =>
            {
                TCplx x = vals[a - index], y = vals[b - index];
                int c = x.Re != y.Re ? x.Re.CompareTo(y.Re) : x.Im.CompareTo(y.Im);
                return c != 0 ? sign * c : a.CompareTo(b);
            });
            for (int k = 0; k < len; k++) Put(index + k, vals[order[k] - index]);
            idx.a = order;
            return this;
        }

        /// <summary>This vector becomes the phase angles of Src.</summary>
        public TVec PhaseSpectrum(TVec Src)
        {
            var r = new double[Src.Length];
            for (int i = 0; i < r.Length; i++) { var z = Src.C(i); r[i] = System.Math.Atan2(z.Im, z.Re); }
            cplx = false;
            d = r;
            return this;
        }

        public TVec RealToCplx(TVec ReVec, TVec ImVec)
        {
            var r = new TVec();
            r.Alloc(ReVec.Length, true);
            for (int i = 0; i < r.Length; i++) r.Put(i, new TCplx(ReVec.C(i).Re, ImVec.C(i).Re));
            cplx = true;
            d = r.d;
            return this;
        }
        public TVec CplxToReal(TVec ReVec, TVec ImVec)
        {
            int n = Length;
            ReVec.Alloc(n, false);
            ImVec.Alloc(n, false);
            for (int i = 0; i < n; i++) { var z = C(i); ReVec.d[i] = z.Re; ImVec.d[i] = z.Im; }
            return this;
        }
    }

    public class TMtx : TMtxVec
    {
        int rows, cols;
        TDoubleArray2D fv;
        TCplxArray2D fc;

        public int Rows => rows;
        public int Cols => cols;
        /// <summary>Switching views keeps the data: a complex r x c matrix is a real r x 2c one.</summary>
        public override bool Complex
        {
            get => cplx;
            set { if (value != cplx) { cols = value ? cols / 2 : cols * 2; cplx = value; } }
        }
        public override int Length { get => rows * cols; set => Size(value, 1); }
        public TDoubleArray2D Values => fv ?? (fv = new TDoubleArray2D(this));
        public TCplxArray2D CValues => fc ?? (fc = new TCplxArray2D(this));

        public TMtx Size(int Rows, int Cols) => Size(Rows, Cols, cplx);
        public TMtx Size(int Rows, int Cols, bool Complex)
        {
            rows = Rows; cols = Cols; cplx = Complex;
            Array.Resize(ref d, Rows * Cols * (Complex ? 2 : 1));
            return this;
        }

        public override TMtxVec Copy(TMtxVec Src)
        {
            var m = Src as TMtx;
            rows = m != null ? m.rows : Src.Length;
            cols = m != null ? m.cols : 1;
            cplx = Src.cplx;
            d = (double[])Src.d.Clone();
            return this;
        }

        /// <summary>Fills the matrix row by row from Vec, with Rows rows.</summary>
        public TMtx CopyVec(TVec Vec, int Rows)
        {
            rows = Rows;
            cols = Rows == 0 ? 0 : Vec.Length / Rows;
            cplx = Vec.cplx;
            d = new double[rows * cols * (cplx ? 2 : 1)];
            Array.Copy(Vec.d, d, d.Length);
            return this;
        }

        public TMtx SetRow(TVec Vec, int Row) => SetRow(Vec, 0, Row, 0, cols);
        public TMtx SetRow(TVec Vec, int VecIndex, int Row, int Col, int Len)
        {
            for (int k = 0; k < Len; k++) Put(Row * cols + Col + k, Vec.C(VecIndex + k));
            return this;
        }
        public TMtx SetCol(TVec Vec, int VecIndex, int Row, int Col, int Len)
        {
            for (int k = 0; k < Len; k++) Put((Row + k) * cols + Col, Vec.C(VecIndex + k));
            return this;
        }

        public TMtx Eye(int Rows, int Cols, bool Complex)
        {
            rows = Rows; cols = Cols;
            Alloc(Rows * Cols, Complex);
            for (int i = 0; i < System.Math.Min(Rows, Cols); i++) Put(i * cols + i, new TCplx(1, 0));
            return this;
        }

        /// <summary>Vandermonde matrix: Rows rows, one column per element x of Vec, row i holding x^i.</summary>
        public TMtx VanderMonde(int Rows, TVec Vec)
        {
            rows = Rows; cols = Vec.Length;
            Alloc(rows * cols, Vec.cplx);
            for (int j = 0; j < cols; j++)
            {
                var p = new TCplx(1, 0);
                for (int i = 0; i < rows; i++) { Put(i * cols + j, p); p *= Vec.C(j); }
            }
            return this;
        }

        /// <summary>Largest and smallest of Len values of the real view from Index.</summary>
        public void MaxMin(out double MaxValue, out double MinValue, int Index, int Len)
        {
            MaxValue = double.NegativeInfinity; MinValue = double.PositiveInfinity;
            for (int i = Index; i < Index + Len; i++) { MaxValue = System.Math.Max(MaxValue, d[i]); MinValue = System.Math.Min(MinValue, d[i]); }
        }
    }

    /// <summary>Element-wise arithmetic shared by the operators and MtxExpr.</summary>
    static class Ops
    {
        internal static TVec Map(TMtxVec a, TMtxVec b, Func<TCplx, TCplx, TCplx> f)
        {
            if (a.Length != b.Length) throw new ArgumentException("Vector lengths differ: " + a.Length + " and " + b.Length + ".");
            var r = new TVec();
            r.Alloc(a.Length, a.cplx || b.cplx);
            for (int i = 0; i < r.Length; i++) r.Put(i, f(a.C(i), b.C(i)));
            return r;
        }
        internal static TVec Map(TMtxVec a, Func<TCplx, TCplx> f, bool complex)
        {
            var r = new TVec();
            r.Alloc(a.Length, complex);
            for (int i = 0; i < r.Length; i++) r.Put(i, f(a.C(i)));
            return r;
        }
    }

    /// <summary>Value wrapper of a TVec. A default Vector creates its vector on first use.</summary>
    public struct Vector
    {
        TVec v;
        TVec V => v ?? (v = new TVec());

        public Vector(int Length) { v = new TVec(); v.Alloc(Length, false); }
        Vector(TVec v) { this.v = v; }

        public static implicit operator TVec(Vector a) => a.V;
        public static implicit operator Vector(TVec a) => new Vector(a);
        public static explicit operator double[](Vector a) => (double[])a.V.d.Clone();

        public bool Complex { get => V.Complex; set => V.Complex = value; }
        public int Length { get => V.Length; set => V.Length = value; }
        public TDoubleArray Values => V.Values;
        public TCplxArray CValues => V.CValues;
        public double[] SData => V.SData;
        public int SDataIndex(int i) => V.SDataIndex(i);

        public TVec Size(int n) => V.Size(n);
        public TVec SetZero() => V.SetZero();
        public TMtxVec Copy(TMtxVec Src) => V.Copy(Src);
        public TVec Copy(TMtxVec Src, int SrcIndex, int Index, int Len) => V.Copy(Src, SrcIndex, Index, Len);
        public TVec Copy(TMtxVec A, TMtxVec B) => V.Copy(A, B);
        public TVec Concat(TVec[] Src) => V.Concat(Src);
        public TVec GetRow(TMtx Src, int Row) => V.GetRow(Src, Row);
        public TVec GetRow(TMtx Src, int Row, int Col, int Len) => V.GetRow(Src, Row, Col, Len);
        public TVec GetCol(TMtx Src, int Col) => V.GetCol(Src, Col);
        public TVec GetCol(TMtx Src, int Row, int Col, int Len) => V.GetCol(Src, Row, Col, Len);
        public TVec Difference(TVec Src, int SrcIndex, int Index, int Len) => V.Difference(Src, SrcIndex, Index, Len);
        public double Max() => V.Max();
        public double Min() => V.Min();
        public void Max(out double MaxValue, out int MaxIdx) => V.Max(out MaxValue, out MaxIdx);
        public void Min(out double MinValue, out int MinIdx) => V.Min(out MinValue, out MinIdx);
        public void Max(out double MaxValue, out int MaxIdx, int Index, int Len) => V.Max(out MaxValue, out MaxIdx, Index, Len);
        public void Min(out double MinValue, out int MinIdx, int Index, int Len) => V.Min(out MinValue, out MinIdx, Index, Len);
        public void MaxMin(out double MaxValue, out double MinValue, int Index, int Len) => V.MaxMin(out MaxValue, out MinValue, Index, Len);
        public TCplx Maxc() => V.Maxc();
        public TCplx Minc() => V.Minc();
        public double Sum() => V.Sum();
        public double NormL2() => V.NormL2();
        public TVec Abs() => V.Abs();
        public TVec Mul(TMtxVec Vec) => V.Mul(Vec);
        public TVec Scale(double Factor) => V.Scale(Factor);
        public TVec Offset(double Value) => V.Offset(Value);
        public TVec Shift(int Offset) => V.Shift(Offset);
        public TVec Reverse() => V.Reverse();
        public TVec Reverse(TVec Src) => V.Reverse(Src);
        public TVec SortAscend() => V.SortAscend();
        public TVec SortDescend() => V.SortDescend();
        public TVec SortAscend(int Index, int Len, TVecInt IndexVec) => V.SortAscend(Index, Len, IndexVec);
        public TVec SortDescend(int Index, int Len, TVecInt IndexVec) => V.SortDescend(Index, Len, IndexVec);
        public TVec PhaseSpectrum(TVec Src) => V.PhaseSpectrum(Src);
        public TVec RealToCplx(TVec ReVec, TVec ImVec) => V.RealToCplx(ReVec, ImVec);
        public TVec CplxToReal(TVec ReVec, TVec ImVec) => V.CplxToReal(ReVec, ImVec);

        public static Vector operator +(Vector a, Vector b) => Ops.Map(a, b, (x, y) => x + y);
        public static Vector operator -(Vector a, Vector b) => Ops.Map(a, b, (x, y) => x - y);
        public static Vector operator *(Vector a, Vector b) => Ops.Map(a, b, (x, y) => x * y);
        public static Vector operator +(Vector a, double b) => Ops.Map(a, x => x + b, a.V.cplx);
        public static Vector operator +(double a, Vector b) => b + a;
        public static Vector operator -(Vector a, double b) => a + -b;
        public static Vector operator -(Vector a, TCplx b) => Ops.Map(a, x => x - b, true);
        public static Vector operator -(Vector a) => a * -1.0;
        public static Vector operator *(Vector a, double b) => Ops.Map(a, x => x * b, a.V.cplx);
        public static Vector operator *(double a, Vector b) => b * a;
        public static Vector operator /(Vector a, double b) => Ops.Map(a, x => x / b, a.V.cplx);

        /// <summary>Equal vectors have the same length and equal elements.</summary>
        public static bool operator ==(Vector a, Vector b)
        {
            TVec x = a, y = b;
            if (ReferenceEquals(x, y)) return true;
            if (x.Length != y.Length) return false;
            for (int i = 0; i < x.Length; i++) if (x.C(i) != y.C(i)) return false;
            return true;
        }
        public static bool operator !=(Vector a, Vector b) => !(a == b);
        public override bool Equals(object obj) => obj is Vector b && this == b;
        public override int GetHashCode() => Length;
    }

    /// <summary>Value wrapper of a TMtx. A default Matrix creates its matrix on first use.</summary>
    public struct Matrix
    {
        TMtx m;
        TMtx M => m ?? (m = new TMtx());

        public Matrix(int Rows, int Cols) { m = new TMtx(); m.Size(Rows, Cols, false); }
        Matrix(TMtx m) { this.m = m; }

        public static implicit operator TMtx(Matrix a) => a.M;
        public static implicit operator Matrix(TMtx a) => new Matrix(a);

        public bool Complex { get => M.Complex; set => M.Complex = value; }
        public TDoubleArray2D Values => M.Values;
        public TMtxVec Copy(TMtxVec Src) => M.Copy(Src);
        public TMtx SetRow(TVec Vec, int Row) => M.SetRow(Vec, Row);
        public TMtx SetRow(TVec Vec, int VecIndex, int Row, int Col, int Len) => M.SetRow(Vec, VecIndex, Row, Col, Len);
        public TMtx SetCol(TVec Vec, int VecIndex, int Row, int Col, int Len) => M.SetCol(Vec, VecIndex, Row, Col, Len);
    }
}
