// Stand-in for the outside Dew.* DSP library, written from this program's calls:
// TMtxExpression, an expression parser and evaluator with named double, complex, vector and matrix
// values (TValueRec and its typed variants), constants and functions given as TExprFunc delegates.
// Syntax: numbers (3, 2.5e-3, imaginary 3i or 3j), names, + - * / ^, unary minus, parentheses,
// function calls f(a, b), 0-based element reads m(r, c), and assignments "name = expr" or
// "name(r, c) = expr" (":=" works as well). Names are not case-sensitive; a defined name (constant,
// variable or function) that is not a plain identifier is recognised as written.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dew.Math.Units;

namespace Dew.Math
{
    public enum TValueType { DoubleValue, ComplexValue, VectorValue, MatrixValue }

    public delegate void TExprFunc(TExprRec Expr);

    public class TExprRec
    {
        internal TExprRec(TValueRec[] args) { Args = args; Res = new TValueRec(); }
        public TValueRec[] Args { get; }
        public TValueRec Res { get; }
        public int ArgCount => Args.Length;
    }

    /// <summary>A value of one of the TValueType kinds. Reading it as another kind converts where
    /// that is exact (a real complex number, a 1 x 1 matrix); otherwise the stored field of that kind
    /// is returned.</summary>
    public class TValueRec
    {
        double fd;
        TCplx fc;
        TMtx fm = new TMtx();
        TVec fv = new TVec();
        internal bool Fixed, Constant;

        public TValueType ValueType { get; private set; }

        internal TValueRec(TValueType type = TValueType.DoubleValue, bool isFixed = false) { ValueType = type; Fixed = isFixed; }

        public void DefineComplex() => ValueType = TValueType.ComplexValue;
        public void DefineMatrix() => ValueType = TValueType.MatrixValue;

        public double DoubleValue
        {
            get => ValueType != TValueType.DoubleValue && TryScalar(out TCplx z) && z.Im == 0 ? z.Re : fd;
            set => Assign(new TValueRec { fd = value });
        }
        public TCplx ComplexValue
        {
            get => ValueType != TValueType.ComplexValue && TryScalar(out TCplx z) ? z : fc;
            set => Assign(new TValueRec(TValueType.ComplexValue) { fc = value });
        }
        public TMtx MatrixValue
        {
            get => ValueType == TValueType.MatrixValue ? fm : AsMatrix();
            set => Assign(new TValueRec(TValueType.MatrixValue) { fm = value });
        }
        public TVec VectorValue => ValueType == TValueType.VectorValue ? fv : (TVec)new TVec().Copy(AsMatrix());

        internal bool TryScalar(out TCplx z)
        {
            switch (ValueType)
            {
                case TValueType.DoubleValue: z = new TCplx(fd, 0); return true;
                case TValueType.ComplexValue: z = fc; return true;
                case TValueType.MatrixValue: z = fm.Length == 1 ? fm.C(0) : new TCplx(); return fm.Length == 1;
                default: z = fv.Length == 1 ? fv.C(0) : new TCplx(); return fv.Length == 1;
            }
        }

        internal TMtx AsMatrix()
        {
            var m = new TMtx();
            if (ValueType == TValueType.MatrixValue) m.Copy(fm);
            else if (ValueType == TValueType.VectorValue) m.Copy(fv);
            else { TryScalar(out TCplx z); m.Size(1, 1, ValueType == TValueType.ComplexValue); m.Put(0, z); }
            return m;
        }

        /// <summary>Takes the value of src. A variable of fixed kind converts it to its kind.</summary>
        internal void Assign(TValueRec src)
        {
            if (Constant) throw new Exception("A constant cannot be assigned.");
            var kind = Fixed ? ValueType : src.ValueType;
            bool scalar = src.TryScalar(out TCplx z);
            switch (kind)
            {
                case TValueType.DoubleValue:
                    if (!scalar || z.Im != 0) throw new InvalidCastException("The value is not a real number.");
                    fd = z.Re; break;
                case TValueType.ComplexValue:
                    if (!scalar) throw new InvalidCastException("The value is not a scalar.");
                    fc = z; break;
                case TValueType.MatrixValue:
                    if (Fixed) fm.Copy(src.AsMatrix()); else fm = src.ValueType == TValueType.MatrixValue ? src.fm : src.AsMatrix();
                    break;
                default:
                    fv.Copy(src.ValueType == TValueType.VectorValue ? src.fv : (TMtxVec)src.AsMatrix()); break;
            }
            ValueType = kind;
        }

        internal TValueRec Clone()
        {
            var r = new TValueRec(ValueType) { fd = fd, fc = fc };
            r.fm.Copy(fm);
            r.fv.Copy(fv);
            return r;
        }

        internal static TValueRec Of(TCplx z, bool complex) =>
            complex ? new TValueRec(TValueType.ComplexValue) { fc = z } : new TValueRec { fd = z.Re };
        internal static TValueRec Of(TMtx m) => new TValueRec(TValueType.MatrixValue) { fm = m };
    }

    public class TDoubleValue : TValueRec
    {
        internal TDoubleValue() : base(TValueType.DoubleValue, true) { }
        public double Value => DoubleValue;
    }

    public class TComplexValue : TValueRec
    {
        internal TComplexValue() : base(TValueType.ComplexValue, true) { }
    }

    public class TMatrixValue : TValueRec
    {
        internal TMatrixValue() : base(TValueType.MatrixValue, true) { }
        public TMtx Value => MatrixValue;
    }

    public class TVectorValue : TValueRec
    {
        internal TVectorValue() : base(TValueType.VectorValue, true) { }
    }

    public class TMtxExpression
    {
        readonly Dictionary<string, TValueRec> vars = new Dictionary<string, TValueRec>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, KeyValuePair<TExprFunc, int>> funcs = new Dictionary<string, KeyValuePair<TExprFunc, int>>(StringComparer.OrdinalIgnoreCase);
        readonly List<Parsed> exprs = new List<Parsed>();

        class Parsed
        {
            public string Text, Target;
            public Func<TValueRec> Value;
            public Func<TValueRec>[] Index;
        }

        public void DefineDoubleConstant(string Name, double Value) =>
            vars[Name] = new TDoubleValue { DoubleValue = Value, Constant = true };
        public TDoubleValue DefineDouble(string Name) => Define(Name, new TDoubleValue());
        public TComplexValue DefineComplex(string Name) => Define(Name, new TComplexValue());
        public TMatrixValue DefineMatrix(string Name) => Define(Name, new TMatrixValue());
        public TVectorValue DefineVector(string Name) => Define(Name, new TVectorValue());
        T Define<T>(string name, T v) where T : TValueRec { vars[name] = v; return v; }

        /// <summary>Func receives ParamCount arguments in Expr.Args and writes its result to Expr.Res.</summary>
        public void DefineFunction(string Name, TExprFunc Func, int ParamCount) =>
            funcs[Name] = new KeyValuePair<TExprFunc, int>(Func, ParamCount);

        /// <summary>Parses the text (a syntax error throws) and returns its handle.</summary>
        public int AddExpr(string Expr)
        {
            var p = new Parser(this, Expr).Statement();
            p.Text = Expr;
            exprs.Add(p);
            return exprs.Count - 1;
        }
        public string get_Expression(int Index) => Get(Index).Text;
        public void DeleteExpr(int Index) { Get(Index); exprs[Index] = null; }
        public void ClearExpressions() => exprs.Clear();
        public int ExprCount => exprs.Count(e => e != null);
        /// <summary>The name the expression assigns to, or "" when it assigns nothing.</summary>
        public string EvaluatedVarName(int Index) => Get(Index).Target ?? "";

        Parsed Get(int i) =>
            i >= 0 && i < exprs.Count && exprs[i] != null ? exprs[i] : throw new ArgumentException("No expression with handle " + i + ".");

        /// <summary>Evaluates the expression; an assignment returns the assigned variable.</summary>
        public TValueRec Evaluate(int Index)
        {
            var p = Get(Index);
            var value = p.Value();
            if (p.Target == null) return value;
            vars.TryGetValue(p.Target, out TValueRec v);
            if (p.Index != null)
            {
                if (v == null || v.ValueType != TValueType.MatrixValue && v.ValueType != TValueType.VectorValue)
                    throw new Exception("'" + p.Target + "' is not a matrix.");
                if (!value.TryScalar(out TCplx z)) throw new Exception("An element takes a scalar value.");
                TMtx m = v.MatrixValue;
                if (z.Im != 0 && !m.Complex) Widen(m);
                m.Put(Element(m, p.Index.Select(f => f()).ToArray()), z);
                if (v.ValueType == TValueType.VectorValue) v.Assign(TValueRec.Of(m));
                return v;
            }
            if (v == null) vars[p.Target] = v = new TValueRec();
            v.Assign(v.Fixed ? value : value.Clone());
            return v;
        }

        static void Widen(TMtx m)
        {
            var c = new TMtx().Size(m.Rows, m.Cols, true);
            for (int k = 0; k < m.Length; k++) c.Put(k, m.C(k));
            m.Copy(c);
        }

        static int Element(TMtx m, TValueRec[] ix)
        {
            var k = ix.Select(v => v.TryScalar(out TCplx z) ? (int)System.Math.Round(z.Re) : throw new Exception("An index must be a number.")).ToArray();
            int e = k.Length == 1 ? k[0] : k.Length == 2 && k[1] >= 0 && k[1] < m.Cols ? k[0] * m.Cols + k[1] : -1;
            if (k.Length > 2 || k[0] < 0 || e < 0 || e >= m.Length) throw new Exception("Index out of range.");
            return e;
        }

        TValueRec Call(string name, TValueRec[] args)
        {
            if (funcs.TryGetValue(name, out var f))
            {
                if (args.Length != f.Value) throw new Exception("'" + name + "' takes " + f.Value + " argument(s).");
                var rec = new TExprRec(args);
                f.Key(rec);
                return rec.Res;
            }
            if (Builtin.TryGetValue(name, out var b))
            {
                if (args.Length != 1) throw new Exception("'" + name + "' takes 1 argument.");
                return Calc.Map(args[0], b);
            }
            if (vars.TryGetValue(name, out TValueRec v))
            {
                TMtx m = v.MatrixValue;
                return TValueRec.Of(m.C(Element(m, args)), m.Complex);
            }
            throw new Exception("Unknown function '" + name + "'.");
        }

        /// <summary>The longest defined name that is not a plain identifier and is written at text[i], or null.</summary>
        string RegisteredAt(string text, int i) =>
            vars.Keys.Concat(funcs.Keys).Where(n => n.Length > 0 && !n.All(c => char.IsLetterOrDigit(c) || c == '_') &&
                string.Compare(text, i, n, 0, n.Length, StringComparison.OrdinalIgnoreCase) == 0).OrderByDescending(n => n.Length).FirstOrDefault();

        TValueRec Variable(string name)
        {
            if (vars.TryGetValue(name, out TValueRec v)) return v;
            if (name == "i" || name == "j") return TValueRec.Of(new TCplx(0, 1), true);
            throw new Exception("Unknown name '" + name + "'.");
        }

        static readonly Dictionary<string, Func<TCplx, TCplx>> Builtin = new Dictionary<string, Func<TCplx, TCplx>>(StringComparer.OrdinalIgnoreCase)
        {
            ["sqrt"] = Math387.CSqrt,
            ["exp"] = z => System.Math.Exp(z.Re) * Math387.Expj(z.Im),
            ["ln"] = Math387.Ln,
            ["log10"] = z => Math387.Ln(z) / System.Math.Log(10),
            ["sin"] = z => { Math387.Sin(z, out TCplx r); return r; },
            ["cos"] = z => { Math387.Sin(new TCplx(System.Math.PI / 2 - z.Re, -z.Im), out TCplx r); return r; },
            ["tan"] = z => { Math387.Sin(z, out TCplx s); Math387.Sin(new TCplx(System.Math.PI / 2 - z.Re, -z.Im), out TCplx c); return s / c; },
            ["abs"] = z => new TCplx(Math387.CAbs(z), 0),
        };

        /// <summary>Arithmetic on values: scalars stay real while the result is real; a matrix
        /// operand gives element-wise + and -, scalar scaling, and the matrix product.</summary>
        static class Calc
        {
            static bool Real(TValueRec v) => v.ValueType == TValueType.DoubleValue;

            internal static TValueRec Map(TValueRec a, Func<TCplx, TCplx> f)
            {
                if (a.TryScalar(out TCplx z) && a.ValueType != TValueType.MatrixValue)
                {
                    var r = f(z);
                    return TValueRec.Of(r, !Real(a) || r.Im != 0);
                }
                var m = a.MatrixValue;
                var e = Enumerable.Range(0, m.Length).Select(k => f(m.C(k))).ToArray();
                var c = new TMtx().Size(m.Rows, m.Cols, m.Complex || e.Any(z => z.Im != 0));
                for (int k = 0; k < e.Length; k++) c.Put(k, e[k]);
                return TValueRec.Of(c);
            }

            internal static TValueRec Binary(char op, TValueRec a, TValueRec b)
            {
                bool sa = a.TryScalar(out TCplx x) && a.ValueType != TValueType.MatrixValue;
                bool sb = b.TryScalar(out TCplx y) && b.ValueType != TValueType.MatrixValue;
                if (sa && sb)
                {
                    if (Real(a) && Real(b) && !(op == '^' && x.Re < 0 && y.Re != System.Math.Floor(y.Re)))
                        return TValueRec.Of(new TCplx(Real2(op, x.Re, y.Re), 0), false);
                    return TValueRec.Of(Cplx2(op, x, y), true);
                }
                TMtx ma = a.MatrixValue, mb = b.MatrixValue;
                if (op == '*' && !sa && !sb)
                {
                    if (ma.Cols != mb.Rows) throw new Exception("Matrix sizes do not match for the product.");
                    var p = new TMtx().Size(ma.Rows, mb.Cols, ma.Complex || mb.Complex);
                    for (int i = 0; i < ma.Rows; i++)
                        for (int j = 0; j < mb.Cols; j++)
                        {
                            TCplx s = new TCplx();
                            for (int k = 0; k < ma.Cols; k++) s += ma.C(i * ma.Cols + k) * mb.C(k * mb.Cols + j);
                            p.Put(i * p.Cols + j, s);
                        }
                    return TValueRec.Of(p);
                }
                if (op == '^' || op == '/' && !sb) throw new Exception("Operator '" + op + "' is not defined for these matrix operands.");
                if (!sa && !sb && (ma.Rows != mb.Rows || ma.Cols != mb.Cols)) throw new Exception("Matrix sizes do not match.");
                var shape = sa ? mb : ma;
                var r = new TMtx().Size(shape.Rows, shape.Cols, ma.Complex || mb.Complex || !Real(a) && sa || !Real(b) && sb);
                for (int k = 0; k < r.Length; k++) r.Put(k, Cplx2(op, sa ? x : ma.C(k), sb ? y : mb.C(k)));
                return TValueRec.Of(r);
            }

            static double Real2(char op, double x, double y) =>
                op == '+' ? x + y : op == '-' ? x - y : op == '*' ? x * y : op == '/' ? x / y : System.Math.Pow(x, y);

            static TCplx Cplx2(char op, TCplx x, TCplx y)
            {
                switch (op)
                {
                    case '+': return x + y;
                    case '-': return x - y;
                    case '*': return x * y;
                    case '/': return x / y;
                }
                if (x == 0) return y == 0 ? new TCplx(1, 0) : new TCplx();
                var e = y * Math387.Ln(x);
                return System.Math.Exp(e.Re) * Math387.Expj(e.Im);
            }
        }

        /// <summary>Recursive-descent parser; it builds closures that evaluate at call time.</summary>
        class Parser
        {
            readonly TMtxExpression owner;
            readonly List<string> tok = new List<string>();
            int pos;

            public Parser(TMtxExpression owner, string text)
            {
                this.owner = owner;
                if (text == null) throw new ArgumentNullException(nameof(text));
                for (int i = 0; i < text.Length;)
                {
                    char ch = text[i];
                    if (char.IsWhiteSpace(ch)) { i++; continue; }
                    int s = i;
                    string registered = owner.RegisteredAt(text, i);
                    if (registered != null) i += registered.Length;
                    else if (char.IsDigit(ch) || ch == '.' && i + 1 < text.Length && char.IsDigit(text[i + 1]))
                    {
                        while (i < text.Length && (char.IsDigit(text[i]) || text[i] == '.')) i++;
                        if (i < text.Length && (text[i] == 'e' || text[i] == 'E'))
                        {
                            int k = i + 1;
                            if (k < text.Length && (text[k] == '+' || text[k] == '-')) k++;
                            if (k < text.Length && char.IsDigit(text[k])) { i = k; while (i < text.Length && char.IsDigit(text[i])) i++; }
                        }
                        if (i < text.Length && (text[i] == 'i' || text[i] == 'j') && (i + 1 == text.Length || !char.IsLetterOrDigit(text[i + 1]))) i++;
                    }
                    else if (char.IsLetter(ch) || ch == '_') while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_')) i++;
                    else if (ch == ':' && i + 1 < text.Length && text[i + 1] == '=') i += 2;
                    else if ("+-*/^()[],=".IndexOf(ch) >= 0) i++;
                    else throw new Exception("Unexpected character '" + ch + "' at position " + (i + 1) + ".");
                    tok.Add(text.Substring(s, i - s));
                }
            }

            string Peek => pos < tok.Count ? tok[pos] : "";
            bool Take(string t) { if (Peek != t) return false; pos++; return true; }
            void Expect(string t) { if (!Take(t)) throw new Exception("'" + t + "' expected" + (Peek == "" ? " at the end." : " before '" + Peek + "'.")); }
            static bool IsName(string t) => t.Length > 0 && (char.IsLetter(t[0]) || t[0] == '_');

            public Parsed Statement()
            {
                var p = new Parsed();
                int eq = tok.FindIndex(t => t == "=" || t == ":=");
                if (eq >= 0)
                {
                    if (!IsName(Peek)) throw new Exception("A name is expected before '='.");
                    p.Target = tok[pos++];
                    if (Take("(")) p.Index = Args(")");
                    else if (Take("[")) p.Index = Args("]");
                    if (pos != eq) throw new Exception("Unexpected '" + Peek + "' before '='.");
                    pos++;
                }
                p.Value = Expr();
                if (pos < tok.Count) throw new Exception("Unexpected '" + Peek + "'.");
                return p;
            }

            Func<TValueRec>[] Args(string close)
            {
                var list = new List<Func<TValueRec>>();
                if (!Take(close))
                {
                    do list.Add(Expr()); while (Take(","));
                    Expect(close);
                }
                return list.ToArray();
            }

            Func<TValueRec> Expr()
            {
                var left = Term();
                while (Peek == "+" || Peek == "-")
                {
                    char op = tok[pos++][0];
                    var l = left; var r = Term();
                    left = () => Calc.Binary(op, l(), r());
                }
                return left;
            }

            Func<TValueRec> Term()
            {
                var left = Unary();
                while (Peek == "*" || Peek == "/")
                {
                    char op = tok[pos++][0];
                    var l = left; var r = Unary();
                    left = () => Calc.Binary(op, l(), r());
                }
                return left;
            }

            Func<TValueRec> Unary()
            {
                if (Take("-")) { var u = Unary(); return () => Calc.Map(u(), z => -z); }
                if (Take("+")) return Unary();
                var b = Primary();
                if (!Take("^")) return b;
                var e = Unary();
                return () => Calc.Binary('^', b(), e());
            }

            Func<TValueRec> Primary()
            {
                string t = Peek;
                if (t == "") throw new Exception("Unexpected end of the expression.");
                pos++;
                if (t == "(") { var e = Expr(); Expect(")"); return e; }
                if (char.IsDigit(t[0]) || t[0] == '.')
                {
                    bool imag = t.EndsWith("i") || t.EndsWith("j");
                    if (!double.TryParse(imag ? t.Substring(0, t.Length - 1) : t, NumberStyles.Float, CultureInfo.InvariantCulture, out double x))
                        throw new Exception("Invalid number '" + t + "'.");
                    var v = imag ? TValueRec.Of(new TCplx(0, x), true) : TValueRec.Of(new TCplx(x, 0), false);
                    return () => v;
                }
                if (!IsName(t)) throw new Exception("Unexpected '" + t + "'.");
                var owner = this.owner;
                if (Peek == "(" || Peek == "[")
                {
                    var args = Args(tok[pos++] == "(" ? ")" : "]");
                    if (owner.funcs.TryGetValue(t, out var f) && f.Value != args.Length)
                        throw new Exception("'" + t + "' takes " + f.Value + " argument(s).");
                    return () => owner.Call(t, args.Select(a => a()).ToArray());
                }
                return () => owner.Variable(t);
            }
        }
    }
}
