// Stand-in for the outside Dew.* DSP library, written from this program's calls:
// IIR order estimates and designs (IIRFilters, analog prototypes and the bilinear transform by
// NWaves), optimal FIR design (OptimalFir: length estimate and Remez exchange, by NWaves for odd-length
// symmetric filters, otherwise the Parks-McClellan algorithm below) and channel (de)multiplexing.
// Frequencies are normalised so that the Nyquist frequency is 1 (IIRFilters) or given with the
// sampling frequency Fs (OptimalFir); ripple and attenuation are in dB.
using System;
using System.Linq;
using System.Numerics;
using Dew.Math;
using NWaves.Filters.Fda;

namespace Dew.Signal.Units
{
    public static class IIRFilters
    {
        /// <summary>Butterworth order for pass-band ripple Rp and stop-band attenuation Rs (dB) at the
        /// band edges Freq (ascending: low/high pass 2, band pass/stop 4). Wn receives the 3 dB frequencies.</summary>
        public static int ButterOrder(double[] Freq, double Rp, double Rs, TFilterType FilterType, ref double[] Wn, bool Analog) =>
            Order(0, Freq, Rp, Rs, FilterType, ref Wn);
        /// <summary>Chebyshev type I order; Wn receives the pass-band edges.</summary>
        public static int ChebyshevIOrder(double[] Freq, double Rp, double Rs, TFilterType FilterType, ref double[] Wn, bool Analog) =>
            Order(1, Freq, Rp, Rs, FilterType, ref Wn);
        /// <summary>Chebyshev type II order; Wn receives the edges where the attenuation reaches Rs.</summary>
        public static int ChebyshevIIOrder(double[] Freq, double Rp, double Rs, TFilterType FilterType, ref double[] Wn, bool Analog) =>
            Order(2, Freq, Rp, Rs, FilterType, ref Wn);
        /// <summary>Elliptic order; Wn receives the pass-band edges.</summary>
        public static int EllipticOrder(double[] Freq, double Rp, double Rs, TFilterType FilterType, ref double[] Wn, bool Analog) =>
            Order(3, Freq, Rp, Rs, FilterType, ref Wn);

        // The designs below are digital (bilinear transform); the callers pass Analog = false. Z and
        // P receive the zeros and poles, K the gain of H(z) = K (z - z1)...(z - zn) / ((z - p1)...(z - pn)),
        // scaled for a pass-band peak of 1. Form (0 in the callers) selects this zero/pole/gain output.
        public static void ButterFilter(int Order, double[] Wn, TFilterType FilterType, bool Analog, TVec Z, TVec P, out double K, int Form) =>
            K = Design(Wn, FilterType, NWaves.Filters.Butterworth.PrototypeButterworth.Poles(Order), null, 1, Z, P);

        public static void ChebyshevIFilter(int Order, double Rp, double[] Wn, TFilterType FilterType, bool Analog, TVec Z, TVec P, out double K, int Form) =>
            K = Design(Wn, FilterType, NWaves.Filters.ChebyshevI.PrototypeChebyshevI.Poles(Order, Rp), null, Order % 2 == 1 ? 1 : Db(-Rp), Z, P);

        public static void ChebyshevIIFilter(int Order, double Rs, double[] Wn, TFilterType FilterType, bool Analog, TVec Z, TVec P, out double K, int Form)
        {
            // Prototype poles from the textbook formula (stop-band edge at 1 rad/s); the zeros come from NWaves.
            double mu = Asinh(System.Math.Sqrt(System.Math.Pow(10, Rs / 10) - 1)) / Order;
            var poles = Enumerable.Range(1, Order).Select(k =>
            {
                double th = (2 * k - 1) * System.Math.PI / (2 * Order);
                return 1 / new Complex(-System.Math.Sinh(mu) * System.Math.Sin(th), System.Math.Cosh(mu) * System.Math.Cos(th));
            }).ToArray();
            K = Design(Wn, FilterType, poles, NWaves.Filters.ChebyshevII.PrototypeChebyshevII.Zeros(Order), 1, Z, P);
        }

        public static void EllipticFilter(int Order, double Rp, double Rs, double[] Wn, TFilterType FilterType, bool Analog, TVec Z, TVec P, ref double K, int Form) =>
            K = Design(Wn, FilterType, NWaves.Filters.Elliptic.PrototypeElliptic.Poles(Order, Rp, Rs),
                NWaves.Filters.Elliptic.PrototypeElliptic.Zeros(Order, Rp, Rs), Order % 2 == 1 ? 1 : Db(-Rp), Z, P);

        static double Db(double db) => System.Math.Pow(10, db / 20);
        static double Asinh(double x) => System.Math.Log(x + System.Math.Sqrt(x * x + 1));
        static double Acosh(double x) => System.Math.Log(x + System.Math.Sqrt(x * x - 1));

        static int Kind(TFilterType t)
        {
            switch (t)
            {
                case TFilterType.ftLowpass: return 0;
                case TFilterType.ftHighpass: return 1;
                case TFilterType.ftBandpass: return 2;
                case TFilterType.ftBandstop: return 3;
                default: throw new ArgumentException("IIR designs are low pass, high pass, band pass or band stop, not " + t + ".");
            }
        }

        /// <summary>Maps the analog prototype to the digital filter and returns the gain for peak
        /// pass-band gain 1 (g0 is the prototype's gain at 0 rad/s relative to that peak).</summary>
        static double Design(double[] Wn, TFilterType type, Complex[] poles, Complex[] zeros, double g0, TVec Z, TVec P)
        {
            int kind = Kind(type);
            double f1 = Wn[0] / 2, f2 = kind >= 2 ? Wn[1] / 2 : 0;
            var tf = kind == 0 ? DesignFilter.IirLpTf(f1, poles, zeros) : kind == 1 ? DesignFilter.IirHpTf(f1, poles, zeros)
                : kind == 2 ? DesignFilter.IirBpTf(f1, f2, poles, zeros) : DesignFilter.IirBsTf(f1, f2, poles, zeros);
            // The point of z where the prototype's 0 rad/s lands: DC, Nyquist or the band centre.
            Complex zref = kind == 1 ? -1 : kind == 2
                ? Complex.FromPolarCoordinates(1, 2 * System.Math.Atan(System.Math.Sqrt(System.Math.Tan(System.Math.PI * f1) * System.Math.Tan(System.Math.PI * f2))))
                : 1;
            Complex h = 1;
            foreach (var z in tf.Zeros) h *= zref - z;
            foreach (var p in tf.Poles) h /= zref - p;
            Put(Z, tf.Zeros);
            Put(P, tf.Poles);
            return g0 / h.Magnitude;
        }

        static void Put(TVec v, Complex[] c)
        {
            v.Alloc(c.Length, true);
            for (int i = 0; i < c.Length; i++) v.Put(i, new TCplx(c[i].Real, c[i].Imaginary));
        }

        static int Order(int method, double[] f, double rp, double rs, TFilterType type, ref double[] wn)
        {
            int kind = Kind(type);
            // Pre-warped edges; low/high pass: pass and stop edge, band pass/stop: pass edges p1, p2 and stop edges s1, s2.
            var w = f.Select(x => System.Math.Tan(System.Math.PI * x / 2)).ToArray();
            double p1, p2 = 0, nat;
            switch (kind)
            {
                case 0: p1 = w[0]; nat = w[1] / w[0]; break;
                case 1: p1 = w[1]; nat = w[1] / w[0]; break;
                case 2:
                    p1 = w[1]; p2 = w[2];
                    nat = System.Math.Min(Bp(w[0], p1, p2), Bp(w[3], p1, p2));
                    break;
                default:
                    p1 = w[0]; p2 = w[3];
                    nat = System.Math.Min(1 / Bp(w[1], p1, p2), 1 / Bp(w[2], p1, p2));
                    break;
            }
            double gp = System.Math.Pow(10, rp / 10) - 1, gs = System.Math.Pow(10, rs / 10) - 1;
            if (!(nat > 1) || !(gs > gp) || !(gp > 0)) throw new ArgumentException("The band edges or the ripple and attenuation give no valid filter.");
            double n;
            if (method == 0) n = System.Math.Log10(gs / gp) / (2 * System.Math.Log10(nat));
            else if (method < 3) n = Acosh(System.Math.Sqrt(gs / gp)) / Acosh(nat);
            else
            {
                double k = 1 / nat, k1 = System.Math.Sqrt(gp / gs);
                n = Ellipk(k) * Ellipk(Comp(k1)) / (Ellipk(Comp(k)) * Ellipk(k1));
            }
            int order = System.Math.Max(1, (int)System.Math.Ceiling(n - 1e-9));
            // Scale of the natural frequency relative to the pass-band edge.
            double s = method == 0 ? System.Math.Pow(gp, -1.0 / (2 * order))
                : method == 2 ? System.Math.Cosh(Acosh(System.Math.Sqrt(gs / gp)) / order) : 1;
            double[] a;
            if (kind == 0) a = new[] { p1 * s };
            else if (kind == 1) a = new[] { p1 / s };
            else
            {
                double b = kind == 2 ? (p2 - p1) * s : (p2 - p1) / s, r = System.Math.Sqrt(b * b / 4 + p1 * p2);
                a = new[] { r - b / 2, r + b / 2 };
            }
            wn = a.Select(x => 2 / System.Math.PI * System.Math.Atan(x)).ToArray();
            return order;
        }

        /// <summary>Prototype frequency of the analog edge x for the band transform with pass edges p1, p2.</summary>
        static double Bp(double x, double p1, double p2) => System.Math.Abs((x * x - p1 * p2) / (x * (p2 - p1)));
        static double Comp(double k) => System.Math.Sqrt(1 - k * k);

        /// <summary>Complete elliptic integral of the first kind of modulus k (arithmetic-geometric mean).</summary>
        static double Ellipk(double k)
        {
            double a = 1, b = Comp(k);
            for (int i = 0; i < 40 && System.Math.Abs(a - b) > 1e-15 * a; i++) { double t = (a + b) / 2; b = System.Math.Sqrt(a * b); a = t; }
            return System.Math.PI / (2 * a);
        }
    }

    public static class OptimalFir
    {
        /// <summary>Grid points per extremal in the Remez exchange.</summary>
        public static int GridDensity = 16;

        /// <summary>Estimated tap count for bands Freq (pairs of edges, with sampling frequency Fs),
        /// band gains Amp and allowed deviations Dev (Herrmann's formula through NWaves, worst
        /// transition band). Weights receives the band weights max(Dev)/Dev.</summary>
        public static int RemezLength(double[] Freq, double[] Amp, double[] Dev, TVec Weights, double Fs)
        {
            var f = Freq.Select(x => x / Fs).ToArray();
            int bands = f.Length / 2, len = 1;
            for (int b = 0; b <= bands; b++)
            {
                // The gap before band b (before the first band: from 0, after the last: to Fs/2).
                double lo = b == 0 ? 0 : f[2 * b - 1], hi = b == bands ? 0.5 : f[2 * b];
                if (hi - lo <= 0) continue;
                double d1 = Dev[System.Math.Max(b - 1, 0)], d2 = Dev[System.Math.Min(b, bands - 1)];
                len = System.Math.Max(len, Remez.EstimateOrder(lo, hi, System.Math.Max(d1, d2), System.Math.Min(d1, d2)));
            }
            Weights.Alloc(bands, false);
            for (int b = 0; b < bands; b++) Weights.d[b] = Dev.Max() / Dev[b];
            return len;
        }

        /// <summary>Equiripple FIR design into H (its length is the tap count). Freq holds band edge
        /// pairs (sampling frequency Fs), Amp the band gains, Weights the band weights. Band-pass
        /// designs are symmetric; Hilbert transformers and differentiators (gain Amp times f/(Fs/2))
        /// are antisymmetric. Deviation receives the largest weighted error.</summary>
        public static void remez(TVec H, double[] Freq, double[] Amp, double[] Weights, TRemezType RemezType, out double Deviation, double Fs, bool Reserved)
        {
            int n = H.Length;
            if (n < 1) throw new ArgumentException("The filter needs at least one tap.");
            var f = Freq.Select(x => 2 * x / Fs).ToArray();
            bool diff = RemezType == TRemezType.rmtDifferentiator, anti = diff || RemezType == TRemezType.rmtHilbert;
            double[] h = !anti && n % 2 == 1 ? new Remez(n, f.Select(x => x / 2).ToArray(), Amp, Weights, GridDensity).Design(100) : null;
            // NWaves gives NaN where the exchange runs below rounding (many taps for an easy band
            // specification); the algorithm below then takes over.
            if (h == null || h.Any(double.IsNaN)) h = ParksMcClellan(n, f, Amp, Weights, anti, diff);
            // A Hilbert transformer has H = -j for positive frequencies.
            if (RemezType == TRemezType.rmtHilbert) h = h.Select(x => -x).ToArray();
            H.Alloc(n, false);
            Array.Copy(h, H.d, n);
            Deviation = 0;
            foreach (var g in Grid(n, f, Amp, Weights, diff))
            {
                Complex s = 0;
                for (int t = 0; t < n; t++) s += h[t] * Complex.FromPolarCoordinates(1, -g.W * t);
                Deviation = System.Math.Max(Deviation, g.Wt * System.Math.Abs(s.Magnitude - g.D));
            }
        }

        struct Point { public double W, D, Wt; public int Band; }

        /// <summary>Dense grid over the bands: angular frequency, desired amplitude, weight.</summary>
        static Point[] Grid(int n, double[] f, double[] amp, double[] wt, bool diff)
        {
            double step = System.Math.PI / (System.Math.Max(GridDensity, 1) * (n / 2 + 2));
            return Enumerable.Range(0, f.Length / 2).SelectMany(b =>
            {
                double lo = System.Math.PI * f[2 * b], hi = System.Math.PI * f[2 * b + 1];
                int count = System.Math.Max(2, (int)System.Math.Ceiling((hi - lo) / step) + 1);
                return Enumerable.Range(0, count).Select(i =>
                {
                    double w = lo + (hi - lo) * i / (count - 1);
                    return new Point { W = w, Band = b, D = diff ? amp[b] * w / System.Math.PI : amp[b], Wt = diff && w > 0 ? wt[b] * System.Math.PI / w : wt[b] };
                });
            }).ToArray();
        }

        /// <summary>Parks-McClellan (Remez exchange) for all four linear-phase types: the amplitude is
        /// Q(w) times a cosine series of M+1 terms, fitted to D/Q with weight W*Q.</summary>
        static double[] ParksMcClellan(int n, double[] f, double[] amp, double[] wt, bool anti, bool diff)
        {
            bool odd = n % 2 == 1;
            int M = anti ? (odd ? (n - 3) / 2 : n / 2 - 1) : (odd ? (n - 1) / 2 : n / 2 - 1), r = M + 2;
            Func<double, double> Q = w => anti ? (odd ? System.Math.Sin(w) : System.Math.Sin(w / 2)) : (odd ? 1 : System.Math.Cos(w / 2));
            if (M < 0) return new double[n];
            var grid = Grid(n, f, amp, wt, diff).Where(g => System.Math.Abs(Q(g.W)) > 1e-9).ToArray();
            int G = grid.Length;
            if (G < r) throw new ArgumentException("Too many taps for the band grid.");
            var x = grid.Select(g => System.Math.Cos(g.W)).ToArray();
            var D = grid.Select(g => g.D / Q(g.W)).ToArray();
            var W = grid.Select(g => g.Wt * Q(g.W)).ToArray();
            var ext = Enumerable.Range(0, r).Select(k => (int)((long)k * (G - 1) / (r - 1))).ToArray();
            // Fit through the extremals: the levelled error delta and the interpolation nodes xs,
            // values c and barycentric weights bw of the cosine series.
            double[] xs = null, c = null, bw = null;
            double Fit(int[] e)
            {
                var b = Bary(e.Select(k => x[k]).ToArray());
                double num = 0, den = 0;
                for (int k = 0; k < r; k++) { num += b[k] * D[e[k]]; den += b[k] * (k % 2 == 0 ? 1 : -1) / W[e[k]]; }
                double dl = num / den;
                c = Enumerable.Range(0, r - 1).Select(k => D[e[k]] - (k % 2 == 0 ? 1 : -1) * dl / W[e[k]]).ToArray();
                xs = e.Take(r - 1).Select(k => x[k]).ToArray();
                bw = Bary(xs);
                return dl;
            }
            double delta = Fit(ext);
            for (int it = 0; it < 250; it++)
            {
                var E = Enumerable.Range(0, G).Select(j => W[j] * (D[j] - Interp(x[j], xs, c, bw))).ToArray();
                // New extremals: local extrema of the error at least |delta|, alternating in sign.
                var alt = new System.Collections.Generic.List<int>();
                for (int j = 0; j < G; j++)
                {
                    double e = E[j], s = System.Math.Sign(e);
                    bool left = j == 0 || grid[j - 1].Band != grid[j].Band || s * e >= s * E[j - 1];
                    bool right = j == G - 1 || grid[j + 1].Band != grid[j].Band || s * e >= s * E[j + 1];
                    if (!left || !right || System.Math.Abs(e) < System.Math.Abs(delta) * (1 - 1e-9)) continue;
                    if (alt.Count > 0 && System.Math.Sign(E[alt[alt.Count - 1]]) == s)
                    {
                        if (System.Math.Abs(e) > System.Math.Abs(E[alt[alt.Count - 1]])) alt[alt.Count - 1] = j;
                    }
                    else alt.Add(j);
                }
                while (alt.Count > r)
                    alt.RemoveAt(System.Math.Abs(E[alt[0]]) < System.Math.Abs(E[alt[alt.Count - 1]]) ? 0 : alt.Count - 1);
                if (alt.Count < r || alt.SequenceEqual(ext)) break;
                var keep = new[] { xs, c, bw };
                double next = Fit(alt.ToArray());
                // |delta| grows with every exchange; when it does not, rounding has taken over and
                // the previous fit is kept.
                if (!(System.Math.Abs(next) >= System.Math.Abs(delta))) { xs = keep[0]; c = keep[1]; bw = keep[2]; break; }
                ext = alt.ToArray();
                delta = next;
            }
            // Cosine coefficients p of the fitted series, sampled at M+1 Chebyshev angles.
            int N = M + 1;
            var P = Enumerable.Range(0, N).Select(j => Interp(System.Math.Cos(System.Math.PI * (j + 0.5) / N), xs, c, bw)).ToArray();
            var p = new double[N + 2];
            for (int k = 0; k < N; k++)
            {
                for (int j = 0; j < N; j++) p[k] += P[j] * System.Math.Cos(k * System.Math.PI * (j + 0.5) / N);
                p[k] *= (k == 0 ? 1.0 : 2.0) / N;
            }
            // Impulse response of the type (I: symmetric odd, II: symmetric even, III/IV: antisymmetric).
            var h = new double[n];
            if (!anti && odd) { h[M] = p[0]; for (int k = 1; k <= M; k++) h[M - k] = h[M + k] = p[k] / 2; }
            else if (!anti)
                for (int k = 1; k <= M + 1; k++) h[n / 2 - k] = h[n / 2 - 1 + k] = (k == 1 ? p[0] + p[1] / 2 : (p[k - 1] + p[k]) / 2) / 2;
            else if (odd)
                for (int k = 1; k <= M + 1; k++) { double d = (k == 1 ? p[0] : p[k - 1] / 2) - p[k + 1] / 2; h[M + 1 - k] = d / 2; h[M + 1 + k] = -d / 2; }
            else
                for (int k = 1; k <= M + 1; k++) { double e = (k == 1 ? p[0] : p[k - 1] / 2) - p[k] / 2; h[n / 2 - k] = e / 2; h[n / 2 - 1 + k] = -e / 2; }
            return h;
        }

        /// <summary>Barycentric weights 1/prod(x_k - x_j), with a common scale (which cancels) against overflow.</summary>
        static double[] Bary(double[] xs)
        {
            var lg = new double[xs.Length];
            var sg = new double[xs.Length];
            for (int k = 0; k < xs.Length; k++)
            {
                sg[k] = 1;
                for (int j = 0; j < xs.Length; j++)
                    if (j != k) { double t = xs[k] - xs[j]; lg[k] += System.Math.Log(System.Math.Abs(t)); if (t < 0) sg[k] = -sg[k]; }
            }
            double mean = lg.Average();
            return lg.Select((l, k) => sg[k] * System.Math.Exp(mean - l)).ToArray();
        }

        static double Interp(double x, double[] xs, double[] c, double[] bw)
        {
            double num = 0, den = 0;
            for (int k = 0; k < xs.Length; k++)
            {
                double t = x - xs[k];
                if (t == 0) return c[k];
                num += bw[k] / t * c[k];
                den += bw[k] / t;
            }
            return num / den;
        }
    }

    public static class SignalUtils
    {
        /// <summary>Dst receives channel Channel of the interleaved Src with Channels channels.</summary>
        public static void Demultiplex(TVec Src, TVec Dst, int Channels, int Channel)
        {
            int n = Src.Length / Channels;
            var d = new TVec();
            d.Alloc(n, Src.Complex);
            for (int i = 0; i < n; i++) d.Put(i, Src.C(i * Channels + Channel));
            Dst.Copy(d);
        }

        /// <summary>Writes Src into channel Channel of the interleaved Dst with Channels channels.</summary>
        public static void Multiplex(TVec Src, TVec Dst, int Channels, int Channel)
        {
            int n = System.Math.Min(Src.Length, Dst.Length / Channels);
            for (int i = 0; i < n; i++) Dst.Put(i * Channels + Channel, Src.C(i));
        }
    }
}
