// Stand-in for the outside Dew.* DSP library, written from this program's calls:
// the complex number TCplx, the shared enums and delegates, and the component base class.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Dew.Math
{
    public delegate void TNotifyEvent(object Sender);

    public enum TPrecision { prByte, prSmallInt, prInt24, prInteger }

    /// <summary>Rounding of doubles written as integers; the callers only pass 0 (round to nearest).</summary>
    public enum TRounding { }

    public enum TEndianness { boLittleEndian }

    public class TMtxComponent : Component
    {
        public bool BlockAssign { get; set; }
        public string Name { get; set; }
    }

    public struct TCplx : IConvertible
    {
        public double Re;
        public double Im;

        public TCplx(double re, double im) { Re = re; Im = im; }

        /// <summary>A complex number is complex already; called on value copies, so it changes nothing.</summary>
        public void Complex() { }

        public static TCplx operator +(TCplx a, TCplx b) => new TCplx(a.Re + b.Re, a.Im + b.Im);
        public static TCplx operator +(double a, TCplx b) => new TCplx(a + b.Re, b.Im);
        public static TCplx operator +(TCplx a, double b) => new TCplx(a.Re + b, a.Im);
        public static TCplx operator -(TCplx a, TCplx b) => new TCplx(a.Re - b.Re, a.Im - b.Im);
        public static TCplx operator -(double a, TCplx b) => new TCplx(a - b.Re, -b.Im);
        public static TCplx operator -(TCplx a, double b) => new TCplx(a.Re - b, a.Im);
        public static TCplx operator -(TCplx a) => new TCplx(-a.Re, -a.Im);
        public static TCplx operator *(TCplx a, TCplx b) => new TCplx(a.Re * b.Re - a.Im * b.Im, a.Re * b.Im + a.Im * b.Re);
        public static TCplx operator *(TCplx a, double b) => new TCplx(a.Re * b, a.Im * b);
        public static TCplx operator *(double a, TCplx b) => new TCplx(a * b.Re, a * b.Im);
        public static TCplx operator /(TCplx a, double b) => new TCplx(a.Re / b, a.Im / b);
        public static TCplx operator /(double a, TCplx b) => new TCplx(a, 0) / b;
        public static TCplx operator /(TCplx a, TCplx b)
        {
            // Smith's division keeps the quotient accurate when |b| is very large or small.
            if (System.Math.Abs(b.Re) >= System.Math.Abs(b.Im))
            {
                double r = b.Im / b.Re, t = b.Re + b.Im * r;
                return new TCplx((a.Re + a.Im * r) / t, (a.Im - a.Re * r) / t);
            }
            else
            {
                double r = b.Re / b.Im, t = b.Im + b.Re * r;
                return new TCplx((a.Re * r + a.Im) / t, (a.Im * r - a.Re) / t);
            }
        }
        public static bool operator ==(TCplx a, TCplx b) => a.Re == b.Re && a.Im == b.Im;
        public static bool operator !=(TCplx a, TCplx b) => !(a == b);
        public static bool operator ==(TCplx a, double b) => a.Re == b && a.Im == 0;
        public static bool operator !=(TCplx a, double b) => !(a == b);
        public override bool Equals(object obj) => obj is TCplx c && c == this;
        public override int GetHashCode() => Re.GetHashCode() ^ (Im.GetHashCode() * 31);

        /// <summary>Reads the complex number at the start of the text ("2", "-1.5+0.5i", "3j");
        /// text that starts with no number gives zero.</summary>
        public static explicit operator TCplx(string text) => Parse(text, out _);

        static readonly string num = @"((?:\d+(?:DEC\d*)?|DEC\d+)(?:[eE][+-]?\d+)?)";

        internal static TCplx Parse(string text, out int used)
        {
            used = 0;
            if (text == null) return new TCplx();
            var culture = CultureInfo.CurrentCulture;
            string n = num.Replace("DEC", Regex.Escape(culture.NumberFormat.NumberDecimalSeparator));
            var m = Regex.Match(text, @"^\s*([+-]?)\s*" + n + @"(?:\s*([ij])|\s*([+-])\s*" + n + @"\s*[ij])?");
            if (!m.Success) return new TCplx();
            used = m.Length;
            double first = double.Parse(m.Groups[1].Value + m.Groups[2].Value, NumberStyles.Float, culture);
            if (m.Groups[3].Success) return new TCplx(0, first);
            if (m.Groups[5].Success) return new TCplx(first, double.Parse(m.Groups[4].Value + m.Groups[5].Value, NumberStyles.Float, culture));
            return new TCplx(first, 0);
        }

        // Convert.ToInt16(object) and friends read the real part.
        TypeCode IConvertible.GetTypeCode() => TypeCode.Object;
        bool IConvertible.ToBoolean(IFormatProvider p) => Re != 0 || Im != 0;
        byte IConvertible.ToByte(IFormatProvider p) => Convert.ToByte(Re);
        char IConvertible.ToChar(IFormatProvider p) => Convert.ToChar(Convert.ToInt32(Re));
        DateTime IConvertible.ToDateTime(IFormatProvider p) => throw new InvalidCastException();
        decimal IConvertible.ToDecimal(IFormatProvider p) => Convert.ToDecimal(Re);
        double IConvertible.ToDouble(IFormatProvider p) => Re;
        short IConvertible.ToInt16(IFormatProvider p) => Convert.ToInt16(Re);
        int IConvertible.ToInt32(IFormatProvider p) => Convert.ToInt32(Re);
        long IConvertible.ToInt64(IFormatProvider p) => Convert.ToInt64(Re);
        sbyte IConvertible.ToSByte(IFormatProvider p) => Convert.ToSByte(Re);
        float IConvertible.ToSingle(IFormatProvider p) => (float)Re;
        string IConvertible.ToString(IFormatProvider p) => Units.Math387.CplxToStr(this, 0, 15);
        object IConvertible.ToType(Type t, IFormatProvider p) => Convert.ChangeType(Re, t, p);
        ushort IConvertible.ToUInt16(IFormatProvider p) => Convert.ToUInt16(Re);
        uint IConvertible.ToUInt32(IFormatProvider p) => Convert.ToUInt32(Re);
        ulong IConvertible.ToUInt64(IFormatProvider p) => Convert.ToUInt64(Re);
    }
}
