/*
 * Wraps a Dew.Math TMtxExpression evaluator held in MathExpression and shared by every method
 * here. DefineConstants and DefineFunctions put named constants and callback functions into that
 * evaluator. During evaluation it calls each callback with a TExprRec: the callback reads its
 * arguments from Args and writes a value of the declared type into Res. Several callbacks accept
 * only a one-row or one-column matrix, rebuild it as a Vector, convert it to complex and return a
 * one-column complex matrix. The handle methods add, read, delete and evaluate expressions by
 * integer handle. The two nested structs turn matrix text into per-element expressions, added
 * through AddExpression, and a matrix variable created through DefineMatrixValue.
 */
using System;
using System.Drawing;
using Dew.Math;
using Dew.Math.Units;
using System.Windows.Forms;
using System.Collections.Generic;
namespace App.Charting
{
    /// <summary>
    /// The nested structs receive an instance of this class and register everything through its
    /// MathExpression. Their expressions and matrix variables therefore live in the same evaluator
    /// as the constants and functions defined here.
    /// </summary>
    public class ExpressionEngine
    {
        
        //Expressions Evaluator
        public TMtxExpression MathExpression = new TMtxExpression();
        
        /// <summary>
        /// The caller supplies the sampling frequency. PolarFunction does not read these constants;
        /// it scales by AppSettings.SamplingRate instead.
        /// </summary>
        public void DefineConstants(double samplingFrequency)
        {           
            //Initialize the system with the desired sampling frequency
            MathExpression.DefineDoubleConstant(EncodedStringTable.ReadPrefixedString(43428), samplingFrequency);
            //Define 2*pi
            MathExpression.DefineDoubleConstant(EncodedStringTable.ReadPrefixedString(43449), 2 * Math387.PI);
            // Defines the reciprocal of the sampling frequency, so 1000 gives 0.001. The division
            // is done in double, so a frequency of 0 yields positive infinity rather than an
            // exception.
            MathExpression.DefineDoubleConstant(EncodedStringTable.ReadPrefixedString(43460), 1 / samplingFrequency);
        }
        
        /// <summary>
        /// Each DefineFunction call binds a name read from EncodedStringTable to a callback,
        /// together with the parameter count given to the evaluator. That count matches the number
        /// of Args entries the callback reads: two for PolarFunction and the concat functions,
        /// three for RangeFunction and one for the rest.
        /// </summary>
        public void DefineFunctions()
        {  
            MathExpression.DefineFunction(EncodedStringTable.ReadPrefixedString(43465), new TExprFunc(this.PolarFunction), 2); //returns a complex value from an amplitude and a frequency
            MathExpression.DefineFunction(EncodedStringTable.ReadPrefixedString(43476), new TExprFunc(this.PolyCoeffFunction), 1); //returns the coefficients of the polynom with the given roots
            MathExpression.DefineFunction(EncodedStringTable.ReadPrefixedString(43485), new TExprFunc(this.PolyRootsFunction), 1); //roots returns the roots of a polynom in a N size vector by specifying the N-1 coefficients
            MathExpression.DefineFunction(EncodedStringTable.ReadPrefixedString(43496), new TExprFunc(this.RangeFunction), 3); //Gives the possibility to define a vector with the arguments start, increment and end
            MathExpression.DefineFunction(EncodedStringTable.ReadPrefixedString(43509), new TExprFunc(this.VectorOfSizeFunction), 1); //return a vector with the specified length
            MathExpression.DefineFunction(EncodedStringTable.ReadPrefixedString(43520), new TExprFunc(this.ZerosFunction), 1); //return a vector of ones with the specified length
            MathExpression.DefineFunction(EncodedStringTable.ReadPrefixedString(43529), new TExprFunc(this.SortAscendFunction), 1); //return a vector sorted ascending
            MathExpression.DefineFunction(EncodedStringTable.ReadPrefixedString(43542), new TExprFunc(this.SortDescendFunction), 1); //return a vector sorted descending
            MathExpression.DefineFunction(EncodedStringTable.ReadPrefixedString(43559), new TExprFunc(this.ConcatHorzFunction), 2); //return a matrix with the arguments side by side
            MathExpression.DefineFunction(EncodedStringTable.ReadPrefixedString(43568), new TExprFunc(this.ConcatVertFunction), 2); //return a matrix with the arguments stacked in rows
            MathExpression.DefineFunction(EncodedStringTable.ReadPrefixedString(43577), new TExprFunc(this.ConjTransposeFunction), 1); //returns a hermitian transpose of vector or matrix
            MathExpression.DefineFunction(EncodedStringTable.ReadPrefixedString(43596), new TExprFunc(this.ReverseFunction), 1); //returns the subject in reversed order
            // ComplexFunction takes one argument and turns a real number into a complex one.
            MathExpression.DefineFunction(EncodedStringTable.ReadPrefixedString(43611), new TExprFunc(this.ComplexFunction), 1);
        }

        public void ComplexFunction(TExprRec expr)
        {
            // Res is typed as complex before the argument is read. An argument that is neither a
            // double nor a complex value matches no branch below and never assigns ComplexValue.
            expr.Res.DefineComplex();
            // If reading Args fails, the exception is replaced by a new one that carries a fixed
            // table message, so the original message does not reach the caller.
            try
            {
                if (expr.Args[0].ValueType == TValueType.DoubleValue)
                    expr.Res.ComplexValue = Math387.Cplx(expr.Args[0].DoubleValue, 0.0);
                if (expr.Args[0].ValueType == TValueType.ComplexValue)
                    expr.Res.ComplexValue = expr.Args[0].ComplexValue;
            }
            catch
            {
                throw new Exception(EncodedStringTable.ReadPrefixedString(43622));
            }
        }

        //
        //Generates a complex value with the exponentiation of j2pi, first argument is the amplitude and the second argument is the frequency
        //
        public void PolarFunction(TExprRec expr)
        {
            // Res is declared complex before any parsing, so every path that gets past the checks
            // ends with a complex result.
            expr.Res.DefineComplex();
            // Both values start at 0.0, so an argument of any other type, such as a matrix, counts
            // as 0. That passes both range checks, and an amplitude of 0 makes the result 0.
            double amplitude = 0.0;
            double frequency = 0.0;
            try
            {
                if (expr.Args[0].ValueType == TValueType.DoubleValue)
                    amplitude = expr.Args[0].DoubleValue;
                if (expr.Args[0].ValueType == TValueType.ComplexValue)
                {
                    // Only the real part of a complex amplitude is used, so 3+4j is taken as an
                    // amplitude of 3.
                    TCplx complexAmplitude = expr.Args[0].ComplexValue;
                    amplitude = complexAmplitude.Re;
                }
                if (expr.Args[1].ValueType == TValueType.DoubleValue)
                    frequency = expr.Args[1].DoubleValue;
                // As with the amplitude, a complex frequency keeps only its real part and drops
                // the imaginary part.
                if (expr.Args[1].ValueType == TValueType.ComplexValue)
                    frequency = expr.Args[1].ComplexValue.Re;
            }
            catch
            {
                // Any failure while reading the two arguments is reported with one fixed table
                // message.
                throw new Exception(EncodedStringTable.ReadPrefixedString(43681));
            }
            // Amplitude must lie in 0 to 5 and frequency in 0 to AppSettings.SamplingRate, both ends
            // included. The range checks run after parsing, so their messages are not replaced by
            // the parse-failure message.
            if (amplitude < 0 || amplitude > 5)
                throw new Exception(EncodedStringTable.ReadPrefixedString(43708));
            if (frequency < 0 || frequency > AppSettings.SamplingRate)
                throw new Exception(EncodedStringTable.ReadPrefixedString(43773));
            // The frequency is scaled so that AppSettings.SamplingRate maps to a full turn. With
            // SamplingRate 1000, amplitude 2 and frequency 250 give 2·e^(jπ/2) = 2j.
            TCplx result = amplitude * Math387.Expj(frequency * 2 * Math387.PI / AppSettings.SamplingRate);
            // With the example above, a frequency equal to SamplingRate gives a full turn, so the
            // result is the amplitude itself as a real value.
            expr.Res.ComplexValue = result;
        }
       
        //
        //this function generates the coefficients of a polynom
        //from a vector with its roots
        public void PolyCoeffFunction(TExprRec expr)
        {
            // Only matrix-typed arguments are accepted. A value the evaluator holds as a vector,
            // or a scalar, is rejected with the same message as a two-dimensional matrix.
            if (expr.Args[0].ValueType != TValueType.MatrixValue)
                throw new Exception(EncodedStringTable.ReadPrefixedString(43836));
            // The input passes when at least one dimension is 1, so 1×N, N×1 and 1×1 are all
            // accepted. A 2×3 matrix fails this check.
            if (expr.Args[0].MatrixValue.Rows > 1 && expr.Args[0].MatrixValue.Cols > 1)
                throw new Exception(EncodedStringTable.ReadPrefixedString(43836));
            // Both vectors are sized to the element count of the argument, so three roots give two
            // length-3 vectors before PolyCoeff runs.
            Vector coefficients = new Vector(expr.Args[0].MatrixValue.Length);
            Vector roots = new Vector(expr.Args[0].MatrixValue.Length);
            // The row or column matrix is read into the roots vector element by element, so its
            // orientation does not matter.
            roots.Copy(expr.Args[0].MatrixValue);
            // Roots are passed first and the output vector second, and coefficients is then read
            // as the result.
            Polynoms.PolyCoeff(roots, coefficients);
            // The vector is passed by ref, so the conversion can replace it, and the resulting
            // vector is the one copied below.
            VectorConversion.ConvertToComplex(ref coefficients);
            TMtx result = new Matrix();
            // CopyVec is given the length of the converted vector, so the output is a single
            // column with one entry per coefficient.
            result.CopyVec(coefficients, coefficients.Length);
            // In this function Res is typed as a matrix only after the result is built. If
            // anything above throws, Res keeps its previous type.
            expr.Res.DefineMatrix();
            expr.Res.MatrixValue = result;
        }

        //
        //this function generate a vector with N doubleValues from a polynom of N-1 coefficients
        //returning a vector with the possible roots
        public void PolyRootsFunction(TExprRec expr)
        {
            // Uses the same shape check as PolyCoeffFunction: a matrix with at least one dimension
            // equal to 1.
            if (expr.Args[0].ValueType != TValueType.MatrixValue)
                throw new Exception(EncodedStringTable.ReadPrefixedString(43836));
            if (expr.Args[0].MatrixValue.Rows > 1 && expr.Args[0].MatrixValue.Cols > 1)
                throw new Exception(EncodedStringTable.ReadPrefixedString(43836));
            Vector coefficients = new Vector(expr.Args[0].MatrixValue.Length);
            Vector roots = new Vector(expr.Args[0].MatrixValue.Length);
            // Here the argument fills the coefficients vector, and the roots vector is passed
            // first to PolyRoots to receive the result.
            coefficients.Copy(expr.Args[0].MatrixValue);
            Polynoms.PolyRoots(roots, coefficients);
            // The roots are turned into a complex vector before copying, so complex roots can be
            // returned in the one-column result.
            VectorConversion.ConvertToComplex(ref roots);
            TMtx result = new Matrix();
            result.CopyVec(roots, roots.Length);
            expr.Res.DefineMatrix();
            expr.Res.MatrixValue = result;
        }

        //
        //this function generate a vector with N values with one in each
        //the argument is the size
        public void ZerosFunction(TExprRec expr)
        {
            // The argument is read as DoubleValue with no type check, so the caller must pass a
            // real scalar.
            expr.Res.DefineMatrix();
            // Convert.ToInt32 rounds to the nearest integer and sends halves to the even
            // neighbour: 2.5 gives 2 and 3.5 gives 4.
            int size = System.Convert.ToInt32(expr.Args[0].DoubleValue);
            TMtx result = new Matrix();
            // The matrix is sized size×1 with the complex flag set, so the loop can write complex
            // entries through CValues.
            result.Size(size, 1, true);
            // Every entry is set to 1+0j. A size of 0 skips the loop and leaves an empty result.
            for (int index = 0; index < size; index++)
                result.CValues[index, 0] = ToComplex(1.0, 0.0);
            expr.Res.MatrixValue = result;

        }

        //
        //this function returns the argument vector sorted ascending
        //
        public void SortAscendFunction(TExprRec expr)
        {
            // Same argument rules as PolyCoeffFunction: a matrix-typed value with one row or one
            // column.
            if (expr.Args[0].ValueType != TValueType.MatrixValue)
                throw new Exception(EncodedStringTable.ReadPrefixedString(43836));
            if (expr.Args[0].MatrixValue.Rows > 1 && expr.Args[0].MatrixValue.Cols > 1)
                throw new Exception(EncodedStringTable.ReadPrefixedString(43836));
            Vector values = new Vector(expr.Args[0].MatrixValue.Length);
            values.Copy(expr.Args[0].MatrixValue);
            // The sort runs on the separate Vector built from the argument. The result is always a
            // single column, whatever the input orientation.
            values.SortAscend();
            VectorConversion.ConvertToComplex(ref values);
            TMtx result = new Matrix();
            result.CopyVec(values, values.Length);
            expr.Res.DefineMatrix();
            expr.Res.MatrixValue = result;
        }

        //
        //this function returns the argument vector sorted descending
        //
        public void SortDescendFunction(TExprRec expr)
        {
            // Same argument rules as SortAscendFunction. Only the sort direction differs.
            if (expr.Args[0].ValueType != TValueType.MatrixValue)
                throw new Exception(EncodedStringTable.ReadPrefixedString(43836));
            if (expr.Args[0].MatrixValue.Rows > 1 && expr.Args[0].MatrixValue.Cols > 1)
                throw new Exception(EncodedStringTable.ReadPrefixedString(43836));
            Vector values = new Vector(expr.Args[0].MatrixValue.Length);
            values.Copy(expr.Args[0].MatrixValue);
            values.SortDescend();
            VectorConversion.ConvertToComplex(ref values);
            TMtx result = new Matrix();
            result.CopyVec(values, values.Length);
            expr.Res.DefineMatrix();
            expr.Res.MatrixValue = result;
        }

        //
        //return the hermitian of the argument
        //
        public void ConjTransposeFunction(TExprRec expr)
        {
            // Unlike the sort and polynomial functions, this one also accepts vector-typed
            // arguments and any matrix shape.
            if (expr.Args[0].ValueType != TValueType.MatrixValue && expr.Args[0].ValueType != TValueType.VectorValue)
                throw new Exception(EncodedStringTable.ReadPrefixedString(43883));
            expr.Res.DefineMatrix();
            TMtx source = new Matrix();
            if (expr.Args[0].ValueType == TValueType.VectorValue)
            {
                // A vector argument of length N becomes an N×1 complex matrix, so transposing it
                // yields a 1×N row.
                source.Size(expr.Args[0].VectorValue.Length, 1, true);
                if (!expr.Args[0].VectorValue.Complex)
                {
                    // The temporary Vector is created with 2·N slots before Complex is set. The
                    // loop then fills N complex entries from the real values, each with a zero
                    // imaginary part.
                    TVec complexVector = new Vector(expr.Args[0].VectorValue.Length * 2);
                    complexVector.Complex = true;
                    for (int i = 0; i < expr.Args[0].VectorValue.Length; i++)
                        complexVector.CValues[i] = ToComplex(expr.Args[0].VectorValue.Values[i], 0);
                    // Only the first N complex values are copied into the N×1 source matrix.
                    source.CopyVec(complexVector, expr.Args[0].VectorValue.Length);
                }
                else
                {
                    // A vector that is already complex is copied entry by entry into column 0.
                    for (int i = 0; i < expr.Args[0].VectorValue.Length; i++)
                        source.CValues[i, 0] = expr.Args[0].VectorValue.CValues[i];
                }
                // The conjugate of the transpose is the Hermitian transpose. A column [1+2j, 3]
                // becomes the row [1−2j, 3].
                expr.Res.MatrixValue = (TMtx)MtxExpr.Conj((TMtx)MtxExpr.Transp(source));
            }
            // ValueType holds a single value, so at most one of the two branches runs for a given
            // argument.
            if (expr.Args[0].ValueType == TValueType.MatrixValue)
            {
                // Matrix arguments go straight to transpose and conjugate, so a 2×3 input returns
                // a 3×2 result.
                expr.Res.MatrixValue = (TMtx)MtxExpr.Conj((TMtx)MtxExpr.Transp(expr.Args[0].MatrixValue));
            }
        }

        //
        //returns the argument vector in reversed order
        //
        public void ReverseFunction(TExprRec expr)
        {
            // Only matrix-typed arguments get past this check, with at least one dimension equal
            // to 1.
            if (expr.Args[0].ValueType != TValueType.MatrixValue)
                throw new Exception(EncodedStringTable.ReadPrefixedString(43944));
            if (expr.Args[0].MatrixValue.Rows > 1 && expr.Args[0].MatrixValue.Cols > 1)
                throw new Exception(EncodedStringTable.ReadPrefixedString(43944));
            // Both vectors start empty and are replaced below according to the argument shape.
            Vector source = new Vector(0);
            Vector target = new Vector(0);
            if (expr.Args[0].ValueType == TValueType.VectorValue)
            {
                source = new Vector(expr.Args[0].VectorValue.Length);
                target = new Vector(expr.Args[0].VectorValue.Length);
                source.Copy(expr.Args[0].VectorValue);
            }
            else
            {
                if (expr.Args[0].ValueType == TValueType.MatrixValue)
                {
                    int rows = expr.Args[0].MatrixValue.Rows;
                    int cols = expr.Args[0].MatrixValue.Cols;
                    if (rows > 1 && cols > 1)
                        throw new Exception(EncodedStringTable.ReadPrefixedString(43944));
                    if (rows > 1)
                    {
                        source = new Vector(rows * 2);
                        target = new Vector(rows * 2);
                        source.Complex = true;
                        target.Complex = true;
                        TVec column = source.GetCol(expr.Args[0].MatrixValue, 0);
                    }
                    if (cols > 1)
                    {
                        source = new Vector(cols * 2);
                        target = new Vector(cols * 2);
                        source.Complex = true;
                        target.Complex = true;
                        TVec row = source.GetRow(expr.Args[0].MatrixValue, 0);
                    }
                }
            }
            VectorConversion.ConvertToComplex(ref source);
            // Reverse is called on target with source as its argument. Target, not the returned
            // reference, is then copied into the result.
            TVec reversed = target.Reverse(source);
            TMtx result = new Matrix();
            result.CopyVec(target, target.Length);
            expr.Res.DefineMatrix();
            expr.Res.MatrixValue = result;
        }

        //
        //generates a matrix with the arguments as columns
        //
        public void ConcatHorzFunction(TExprRec expr)
        {
            // Each of the two arguments is turned into a complex TMtx operand according to its
            // type, and the pair is then joined side by side.
            expr.Res.DefineMatrix();
            TMtx[] operands = new TMtx[2];
            for (int i = 0; i < 2; i++)
            {
                operands[i] = new Matrix();
                TVec complexVector;
                if (expr.Args[i].ValueType == TValueType.DoubleValue)
                {
                    operands[i].Size(1, 1, true);
                    // A real scalar becomes a 1×1 complex matrix: MatrixBuilders.DefaultComplexA
                    // is added to the double to make its complex value.
                    operands[i].CValues[0, 0] = expr.Args[i].DoubleValue + MatrixBuilders.DefaultComplexA;
                }
                if (expr.Args[i].ValueType == TValueType.ComplexValue)
                {
                    TMtx sized = operands[i].Size(1, 1, true);
                    operands[i].CValues[0, 0] = expr.Args[i].ComplexValue;
                }
                if (expr.Args[i].ValueType == TValueType.VectorValue)
                {
                    // A vector of length N becomes an N×1 column, so two 3-element vectors join
                    // into a 3×2 matrix.
                    operands[i].Size(expr.Args[i].VectorValue.Length, 1, true);
                    if (!expr.Args[i].VectorValue.Complex)
                    {
                        complexVector = new Vector(expr.Args[i].VectorValue.Length * 2);
                        complexVector.Complex = true;
                        for (int i0 = 0; i0 < expr.Args[i].VectorValue.Length; i0++)
                            complexVector.CValues[i0] = ToComplex(expr.Args[i].VectorValue.Values[i0], 0);
                        TMtx copied = operands[i].CopyVec(complexVector, expr.Args[i].VectorValue.Length);
                    }
                    else
                    {
                        for (int i0 = 0; i0 < expr.Args[i].VectorValue.Length; i0++)
                            operands[i].CValues[i0, 0] = expr.Args[i].VectorValue.CValues[i0];
                    }
                }
                // A real matrix is copied element by element into a new complex matrix of the same
                // size. A complex matrix is copied whole into a new rows×cols Matrix.
                if (expr.Args[i].ValueType == TValueType.MatrixValue)
                {
                    int rows = expr.Args[i].MatrixValue.Rows;
                    int cols = expr.Args[i].MatrixValue.Cols;
                    if (!expr.Args[i].MatrixValue.Complex)
                    {
                        operands[i] = new Matrix();
                        TMtx sized = operands[i].Size(rows, cols, true);
                        for (int r = 0; r < rows; r++)
                            for (int c = 0; c < cols; c++)
                                operands[i].CValues[r, c] = ToComplex(expr.Args[i].MatrixValue.Values[r, c], 0);
                    }
                    else
                    {
                        operands[i] = new Matrix(rows, cols);
                        ((TMtxVec)operands[i]).Copy(expr.Args[i].MatrixValue);
                    }
                }
            }
            // Only the concatenation sits inside this try, so errors while building the operands
            // above keep their own messages. Any error from ConcatHorz itself is reported with one
            // fixed table message.
            try
            {
                expr.Res.MatrixValue = MtxExpr.ConcatHorz(operands);
            }
            catch
            {
                throw new Exception(EncodedStringTable.ReadPrefixedString(43991));
            }
        }

        //
        //generates a matrix with the arguments as rows
        //
        public void ConcatVertFunction(TExprRec expr)
        {
            // Operands are built the same way as in ConcatHorzFunction, then stacked one above the
            // other.
            expr.Res.DefineMatrix();
            TMtx[] operands = new TMtx[2];
            // Here the operand building is also inside the try, so a conversion failure and a
            // concatenation failure both surface with the same fixed message.
            try
            {
                for (int i = 0; i < 2; i++)
                {
                    operands[i] = new Matrix();
                    if (expr.Args[i].ValueType == TValueType.DoubleValue)
                    {
                        operands[i].Size(1, 1, true);
                        operands[i].CValues[0, 0] = expr.Args[i].DoubleValue + MatrixBuilders.DefaultComplexA;
                    }
                    if (expr.Args[i].ValueType == TValueType.ComplexValue)
                    {
                        operands[i].Size(1, 1, true);
                        operands[i].CValues[0, 0] = expr.Args[i].ComplexValue;
                    }
                    if (expr.Args[i].ValueType == TValueType.VectorValue)
                    {
                        // Vectors become N×1 columns before stacking. Two 3-element vectors
                        // therefore give a 6×1 column, and two scalars give a 2×1 column.
                        operands[i].Size(expr.Args[i].VectorValue.Length, 1, true);
                        if (!expr.Args[i].VectorValue.Complex)
                        {
                            TVec complexVector = new Vector(expr.Args[i].VectorValue.Length * 2);
                            complexVector.Complex = true;
                            for (int i0 = 0; i0 < expr.Args[i].VectorValue.Length; i0++)
                                complexVector.CValues[i0] = ToComplex(expr.Args[i].VectorValue.Values[i0], 0);
                            operands[i].CopyVec(complexVector, expr.Args[i].VectorValue.Length);
                        }
                        else
                        {
                            for (int i0 = 0; i0 < expr.Args[i].VectorValue.Length; i0++)
                                operands[i].CValues[i0, 0] = expr.Args[i].VectorValue.CValues[i0];
                        }
                    }
                    if (expr.Args[i].ValueType == TValueType.MatrixValue)
                    {
                        int rows = expr.Args[i].MatrixValue.Rows;
                        int cols = expr.Args[i].MatrixValue.Cols;
                        if (!expr.Args[i].MatrixValue.Complex)
                        {
                            operands[i] = new Matrix();
                            TMtx sized = operands[i].Size(rows, cols, true);
                            for (int r = 0; r < rows; r++)
                                for (int c = 0; c < cols; c++)
                                    operands[i].CValues[r, c] = ToComplex(expr.Args[i].MatrixValue.Values[r, c], 0);
                        }
                        else
                        {
                            operands[i] = new Matrix(rows, cols);
                            ((TMtxVec)operands[i]).Copy(expr.Args[i].MatrixValue);
                        }
                    }
                }
                // ConcatVert receives both operands in argument order, so the first argument ends
                // up on top.
                expr.Res.MatrixValue = MtxExpr.ConcatVert(operands);
            }
            catch
            {
                throw new Exception(EncodedStringTable.ReadPrefixedString(44024));
            }
        }

        //
        //this function generates a vector with the specified size
        //the argument is the size
        public void VectorOfSizeFunction(TExprRec expr)
        {
            // Like ZerosFunction, the size is the rounded DoubleValue of the argument.
            expr.Res.DefineMatrix();
            int size = System.Convert.ToInt32(expr.Args[0].DoubleValue);
            TMtx result = new Matrix();
            // The size×1 complex matrix is returned right after sizing. No element is written
            // here, so the contents are whatever Size leaves.
            result.Size(size, 1, true);
            expr.Res.MatrixValue = result;

        }

        //
        //this function generate a vector with doubleValues from start to end
        //the arguments are start, increment and end
        public void RangeFunction(TExprRec expr)
        {
            // Rejects calls that do not supply exactly start, increment and end.
            if (expr.ArgCount != 3)
                throw new Exception(EncodedStringTable.ReadPrefixedString(44057));
            expr.Res.DefineMatrix();
            TMtx result = new Matrix();
            double start;
            double increment;
            double end;
            try
            {
                // All three values are read as DoubleValue. A failure while reading is replaced by
                // a fixed table message.
                start = expr.Args[0].DoubleValue;
                increment = expr.Args[1].DoubleValue;
                end = expr.Args[2].DoubleValue;
            }
            catch
            {
                throw new Exception(EncodedStringTable.ReadPrefixedString(44110));
            }
            // The range is rejected when start is not below end, or when the increment is not
            // below the span from start to end.
            if (start >= end || increment >= end - start || end <= start)
                throw new Exception(EncodedStringTable.ReadPrefixedString(44157));
            // The count is the rounded number of steps plus one. Start 0, increment 0.25, end 1
            // gives 4+1 = 5 entries: 0, 0.25, 0.5, 0.75, 1. Math.Round sends halves to even, so
            // (1−0)/0.4 = 2.5 rounds to 2 and gives 0, 0.4, 0.8. Increment 0.35 gives round(2.857)
            // = 3, so the last entry is 1.05. An increment of 0 makes the quotient infinite, and
            // Convert.ToInt32 then throws OverflowException.
            int count = System.Convert.ToInt32(System.Math.Round((end - start) / increment)) + 1;
            result.Size(count, 1, true);
            result.CValues[0, 0] = ToComplex(start, 0.0);
            // Each entry adds the increment to the previous entry's real part, not start +
            // index·increment, so rounding error builds up along the vector.
            for (int index = 1; index < count; index++)
                result.CValues[index, 0] = ToComplex(result.CValues[index - 1, 0].Re + increment, 0.0);
            expr.Res.MatrixValue = result;
        }
        
		//
		//This create a permanent joint memory space for the expression and their handles
		//
		public int AddExpression(string text,ref string errorMessage)
		{
			// A handle of -1 means failure to every caller, including the nested structs that
			// store it.
			int handle = -1;
			//adds the expressions to the memory manager and delivers a handle
			try
			{
				handle = MathExpression.AddExpr(text);
			}
			catch(System.Exception ex)
			{
				// On a parse error the caller gets a table prefix followed by the evaluator's
				// message, and -1 is returned. On success errorMessage is left as it was.
				errorMessage = EncodedStringTable.ReadPrefixedString(2031) + ex.Message;
				return -1;
			}
			// The stored text is read back and compared with ordinal, case-sensitive equality. If
			// the evaluator keeps the expression in any other form, -1 is returned and
			// errorMessage is not set.
			if(this.GetExpression(handle) == text)
				return handle;
			else
				return -1;
		}
		//
		//This delete the module with the handled expression
		//
		public void DeleteExpression(int handle)
		{		
			//delete the handled expression in the memory
			MathExpression.DeleteExpr(handle);
		}
		//
		//This delete the entire module with all expressions
		//
		public void ClearExpressions()
		{		
			//Deletes all expressions in the memory
			MathExpression.ClearExpressions();
		}
		//
		//This get the handled expression from the specific position in the joint memory
		//
		public string GetExpression(int handle)
		{		
			//Returns the handled expression in the memory
			return (MathExpression.get_Expression(handle));
		}
		//
		//This returns the count of the expressions inside the joint memory space
		//
		public int GetExpressionCount()
		{		
			//Deliveres the count of the expressions in the memory
			return (MathExpression.ExprCount);
		}

        //
        //This evaluate the expression from the handle and send back the error message if it fails
        //
        public bool TryEvaluate(int handle, ref string errorMessage)
        {
            // The message is cleared first, so a message from an earlier failed call does not
            // survive a successful one.
            errorMessage = "";
            try
            {
                // The evaluated value is not used. Callers learn only whether evaluation threw,
                // plus the exception message when it did.
                TValueRec result = MathExpression.Evaluate(handle);
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message.ToString();
                return false;
            }
        }
        //
        //Function for add a constant double to the constant table.
        //
        public TDoubleValue DefineDoubleValue(string name)
        {
            // Returns the evaluator's double variable object for name. The caller keeps it to set
            // or read the value.
            return MathExpression.DefineDouble(name);
        }
        //
        //Function for add a constant complex to the constant table.
        //
        public TComplexValue DefineComplexValue(string name)
        {
            // Returns the complex variable object registered under name.
            return MathExpression.DefineComplex(name);
        }
        //
        //Function for add a constant matrix to the constant table.
        //
        public TMatrixValue DefineMatrixValue(string name)
        {
            // ParsedMatrix and MatrixTemplate call this with the parsed name, then size the
            // returned value to their dimensions.
            return MathExpression.DefineMatrix(name);
        }
        //
        //Function for add a constant vector to the constant table.
        //
        public TVectorValue DefineVectorValue(string name)
        {
            // Returns the vector variable object registered under name.
            return MathExpression.DefineVector(name);
        }

        //
        //This get the variable name in the lookuptable of values by id
        //
        public string GetEvaluatedVarName(int handle)
        {
            // Passes the handle straight to the evaluator's EvaluatedVarName lookup.
            return MathExpression.EvaluatedVarName(handle);
        }

        //
        //This normalizes a name to lower case when it holds an uppercase letter and encloses it in delimiters
        //
        public static string NormalizeName(string name)
        {
            // Char.IsUpper follows Unicode categories, so accented capitals count too. An empty
            // name skips the loop, and a null name throws on Length.
            for (int i = 0; i < name.Length; i++)
            {
                // The first uppercase letter found returns the whole name lower-cased between a
                // prefix and a suffix. "Amp" gives the prefix, "amp" and the suffix from entry
                // 44194.
                if(Char.IsUpper(name[i]))
                    return name = EncodedStringTable.ReadPrefixedString(15361) + name.ToLower() + EncodedStringTable.ReadPrefixedString(44194);
            }
            // A name with no uppercase letter keeps its text and gets the same prefix but a
            // different suffix, entry 44207.
            return name = EncodedStringTable.ReadPrefixedString(15361) + name + EncodedStringTable.ReadPrefixedString(44207);
        }

        //
        //This splits an indexed expression into its name and element arguments
        //
        public static string[] ParseIndexedExpression(string text, ref bool hasSuffix, ref string argumentText)
        {
            // The argument text lies between the first opening marker and the first closing
            // marker. The opening marker must come first; if the closing marker is missing, the
            // length turns negative and Substring throws ArgumentOutOfRangeException.
            int start = text.IndexOf(EncodedStringTable.ReadPrefixedString(15392));
            int end = text.IndexOf(EncodedStringTable.ReadPrefixedString(3978));
            argumentText = text.Substring(start + 1, end - (start + 1));
            // The argument text is cut out, leaving the two markers next to each other. Later
            // searches then see only the name part of the expression.
            text = text.Remove(start + 1, end - (start + 1));
            // The truncation point is the first 44220 marker, or the first 5140 marker if there is
            // none. If both are missing, start is -1 and the Remove below empties the text.
            start = text.IndexOf(EncodedStringTable.ReadPrefixedString(44220));
            if (start == -1)
                start = text.IndexOf(EncodedStringTable.ReadPrefixedString(5140));
            // The search starts at the final index, so the 43188 entry is appended to argumentText
            // only when the text ends with it.
            if (text.IndexOf(EncodedStringTable.ReadPrefixedString(43188), text.Length - 1) != -1)
                argumentText = argumentText + EncodedStringTable.ReadPrefixedString(43188);
            text = text.Remove(start + 1, text.Length - (start + 1));
            // Each pass takes the next opening marker and replaces every 3870 separator before the
            // following closing marker with the 16483 placeholder, so the Split below does not
            // break inside that group. Groups beyond the 50th are left unchanged.
            for (int pass = 0; pass < 50; pass++)
            {
                if (text.Contains(EncodedStringTable.ReadPrefixedString(16477)) && text.Contains(EncodedStringTable.ReadPrefixedString(2910)))
                {
                    // The first pass searches from index 0. Later passes go on from where the
                    // previous group ended, and a failed search ends the loop.
                    if (pass == 0)
                        start = 0;
                    if (start == -1)
                        break;
                    start = text.IndexOf(EncodedStringTable.ReadPrefixedString(16477), start);
                    if (start > -1)
                    {
                        end = text.IndexOf(EncodedStringTable.ReadPrefixedString(2910), start);
                        int separator = 0;
                        while (separator != -1)
                        {
                            separator = text.IndexOf(EncodedStringTable.ReadPrefixedString(3870), start, end - start);
                            if (separator > -1)
                            {
                                text = text.Remove(separator, 1);
                                text = text.Insert(separator, EncodedStringTable.ReadPrefixedString(16483));
                                start = separator;
                            }
                            else
                            {
                                start++;
                                // Start is clamped to the last index, which keeps it inside the
                                // string for the next IndexOf call.
                                if (start > text.Length - 1)
                                    start = text.Length - 1;
                            }
                        }
                    }
                }
            }
            string[] separators = new string[] { EncodedStringTable.ReadPrefixedString(44225), EncodedStringTable.ReadPrefixedString(3870), EncodedStringTable.ReadPrefixedString(15395), EncodedStringTable.ReadPrefixedString(44220), EncodedStringTable.ReadPrefixedString(5140), EncodedStringTable.ReadPrefixedString(43214) };
            // Empty entries are dropped, so adjacent separators yield no blank parts. ParsedMatrix
            // takes parts[0] as the matrix name.
            string[] parts = text.Split(separators, System.StringSplitOptions.RemoveEmptyEntries);
            // The placeholder is changed back to the 3870 separator inside each part, restoring
            // the groups protected above.
            for (int i = 0; i < parts.Length; i++)
                parts[i] = parts[i].Replace(EncodedStringTable.ReadPrefixedString(16483), EncodedStringTable.ReadPrefixedString(3870));
            // hasSuffix records whether the truncated text still holds the 44220 marker.
            // ParsedMatrix uses it to choose between its two assignment forms.
            if (text.Contains(EncodedStringTable.ReadPrefixedString(44220)))
                hasSuffix = true;
            else
                hasSuffix = false;
            return parts;
        }

        //
        //This builds a complex value from a real and an imaginary part
        //
        public static TCplx ToComplex(double re, double im)
        {
            // Wrapper used by the callbacks to build complex entries for CValues.
            return Math387.Cplx(re, im);
        }
        
        /// <summary>
        /// Built from an indexed matrix expression. It produces a chain of evaluator expressions
        /// that fill the matrix and a matrix variable named after the first parsed part.
        /// </summary>
        public struct ParsedMatrix
        {
            //Members
            public string Name; //Name 
            public string Text; //Expression
            /// <summary>
            /// Holds only two handles, however many expressions the constructor adds.
            /// </summary>
            public int[] ExprHandles; //Handle
            /// <summary>
            /// Dimensions[0] is the row count and Dimensions[1] the column count, both from
            /// MeasureDimensions below.
            /// </summary>
            public int[] Dimensions; //sizes 
            public TMatrixValue Value;

            //
            //This defines a matrix value from an indexed expression and adds the expressions of its elements
            //
            public ParsedMatrix(ExpressionEngine engine, string expression)
            {
                Text = expression;
                // Rows and columns are counted from the raw expression text before it is split.
                Dimensions = MeasureDimensions(expression);
                ExprHandles = new int[2];
                bool hasSuffix = false;
                string argumentText = "";
                string[] parts = ParseIndexedExpression(expression, ref hasSuffix, ref argumentText);
                int lastPart = parts.Length - 1;
                Name = parts[0];
                // Generated expressions go into a fixed buffer of 100 strings. Producing more than
                // 100 throws IndexOutOfRangeException.
                string[] expressions = new string[100];
                string errorMessage = null;
                int row = 0;
                int previousRow;
                int column = 0;  //index
                int part;
                int element = 1;
                int count = 0;  //Element counter vector line counter
                int rowStart;
                // For more than one column, the first expression of each row joins two parts and
                // later ones join a single part. With 3 columns, parts 1–2 form the first
                // expression and part 3 the second. Then AdvanceIndex(…, 3) sees 3 % 3 == 0, the
                // row changes and element becomes 2.
                if (Dimensions[1] > 1)
                {
                    for (part = 1; part < lastPart + 1; )
                    {
                        if (Dimensions[1] > 1)
                        {
                            if (column < 1)
                            {
                                expressions[count++] = EncodedStringTable.ReadPrefixedString(44230) + element + EncodedStringTable.ReadPrefixedString(43247) + parts[part] + EncodedStringTable.ReadPrefixedString(3870) + parts[part + 1] + EncodedStringTable.ReadPrefixedString(2910);
                                part += 2;
                            }
                            else
                            {
                                expressions[count++] = EncodedStringTable.ReadPrefixedString(44230) + element + EncodedStringTable.ReadPrefixedString(44239) + element + EncodedStringTable.ReadPrefixedString(3870) + parts[part] + EncodedStringTable.ReadPrefixedString(2910);
                                part++;
                            }
                            previousRow = row;
                            AdvanceIndex(ref row, ref column, Dimensions[1], part - 1);
                            if (previousRow != row)
                                element++;
                        }
                    }
                }
                // For a 2×3 literal split into a name and six parts, the loop above leaves element
                // at 3. Here element 3 is built from elements 1 and 2, element becomes 4, and the
                // name is assigned element 3.
                if (Dimensions[0] > 1 && Dimensions[1] > 1)
                {
                    rowStart = element;
                    for (part = 1; part < rowStart; part++)
                    {
                        if (part == 1)
                        {
                            expressions[count++] = EncodedStringTable.ReadPrefixedString(44230) + element + EncodedStringTable.ReadPrefixedString(44260) + part + EncodedStringTable.ReadPrefixedString(43331) + (part + 1) + EncodedStringTable.ReadPrefixedString(2910);
                            part++;
                        }
                        else
                            expressions[count++] = EncodedStringTable.ReadPrefixedString(44230) + element + EncodedStringTable.ReadPrefixedString(44260) + (element - 1) + EncodedStringTable.ReadPrefixedString(43331) + part + EncodedStringTable.ReadPrefixedString(2910);
                        element++;
                    }
                    // hasSuffix picks between two assignment forms. The second ends with an extra
                    // closing marker from entry 2910.
                    if (hasSuffix == false)
                        expressions[count++] = parts[0] + EncodedStringTable.ReadPrefixedString(44281) + (element - 1).ToString();
                    else
                        expressions[count++] = parts[0] + EncodedStringTable.ReadPrefixedString(44292) + (element - 1).ToString() + EncodedStringTable.ReadPrefixedString(2910);
                }
                // In the one-row case the assignment uses element itself rather than element − 1.
                if (Dimensions[0] == 1)
                {
                    if (hasSuffix == false)
                        expressions[count++] = parts[0] + EncodedStringTable.ReadPrefixedString(44281) + element.ToString();
                    else
                        expressions[count++] = parts[0] + EncodedStringTable.ReadPrefixedString(44292) + element.ToString() + EncodedStringTable.ReadPrefixedString(2910);
                }
                // For a single column, element goes up every iteration. With three parts, parts 1
                // and 2 form element 1, element 1 and part 3 form element 2, and the name is
                // assigned element 2.
                if (Dimensions[0] > 1 && Dimensions[1] == 1)
                {
                    for (part = 1; part < lastPart + 1; element++)
                    {
                        if (row < 1)
                        {
                            expressions[count++] = EncodedStringTable.ReadPrefixedString(44230) + element + EncodedStringTable.ReadPrefixedString(43396) + parts[part] + EncodedStringTable.ReadPrefixedString(3870) + parts[part + 1] + EncodedStringTable.ReadPrefixedString(2910);
                            part += 2;
                        }
                        else
                        {
                            expressions[count++] = EncodedStringTable.ReadPrefixedString(44230) + element + EncodedStringTable.ReadPrefixedString(44260) + (element - 1) + EncodedStringTable.ReadPrefixedString(3870) + parts[part] + EncodedStringTable.ReadPrefixedString(2910);
                            part++;
                        }
                        AdvanceIndex(ref row, ref column, Dimensions[1], part - 1);
                    }
                    if (hasSuffix == false)
                        expressions[count++] = parts[0] + EncodedStringTable.ReadPrefixedString(44281) + (element - 1).ToString();
                    else
                        expressions[count++] = parts[0] + EncodedStringTable.ReadPrefixedString(44292) + (element - 1).ToString() + EncodedStringTable.ReadPrefixedString(2910);
                }
                Dew.Math.TMatrixValue matrixValue;
                // Here the matrix variable is defined before any expression is added, the reverse
                // of MatrixTemplate's order.
                matrixValue = engine.DefineMatrixValue(Name);
                Value = matrixValue;
                // The variable is sized from the counted dimensions, not from the number of parsed
                // parts.
                Value.Value.Size(Dimensions[0], Dimensions[1]);
                Value.ComplexValue.Complex();
                // The first generated expression's handle goes into slot 0, or -1 if AddExpression
                // rejected it.
                ExprHandles[0] = engine.AddExpression(expressions[0], ref errorMessage);
                // Slot 1 is overwritten on each pass and ends with the handle of the last added
                // expression. Messages from failed adds go into errorMessage, which is not read
                // afterwards.
                for (part = 1; part < count; part++)
                    ExprHandles[1] = engine.AddExpression(expressions[part], ref errorMessage);
            }

            /// <summary>
            /// Moves to a new row when index is a nonzero multiple of columns, with column reset to
            /// -1 and then raised to 0. Otherwise column goes up by one. With 3 columns, index 1
            /// gives column+1 and index 3 gives row+1, column 0. A columns value of 0 would make
            /// the modulo throw DivideByZeroException.
            /// </summary>
            public static void AdvanceIndex(ref int row, ref int column, int columns, int index)
            {
                if (index % columns == 0 && index != 0)
                {
                    row++;
                    column = -1;
                }
                column++;
            }

            //
            //This method returns the row and column count of the expression
            //
            public static int[] MeasureDimensions(string text)
            {
                // Each character is compared as a one-character string, so only single-character
                // table entries can match.
                int[] dimensions = new int[2];
                int rows = 1;
                int columns = 1;
                int index;
                int lastIndex = text.Length - 1;
                // The loop stops before the last character, so a separator there is not counted.
                // An empty string skips the loop and returns 1×1.
                for (index = 0; index < lastIndex; index++)
                {
                    // Entry 15395 adds a column, and entry 3870 starts a new row with the column
                    // count reset to 1. Columns therefore reflects the last row only: two 15395
                    // marks, one 3870, then two more 15395 give rows 2, columns 3.
                    if (text[index].ToString() == EncodedStringTable.ReadPrefixedString(15395)) columns++;
                    if (text[index].ToString() == EncodedStringTable.ReadPrefixedString(3870))
                    {
                        rows++;
                        columns = 1;
                    }
                }
                dimensions[0] = rows;
                dimensions[1] = columns;
                return (dimensions);
            }
        }

        /// <summary>
        /// Splits a matrix expression into its elements and adds one evaluator expression per cell,
        /// each of which assigns a single entry of the matrix variable by row and column.
        /// </summary>
        public struct MatrixTemplate
        {
            //Members
            public string Name; //Name 
            public string Text; //Expression
            public int[] ExprHandles; //Handle
            /// <summary>
            /// One cell per parsed value, stored in row-major order.
            /// </summary>
            public MatrixCell[] Cells;//Serie
            public int[] Dimensions; //sizes 
            public string Tag; //Index
            public TMatrixValue Value;

            /// <summary>
            /// Holds the text given to AddExpression and the handle it returned, which is -1 on
            /// failure.
            /// </summary>
            public struct MatrixCell
            {
                public string ExpressionText;
                public int ExprHandle;
            }
            public MatrixTemplate(ExpressionEngine engine, string expression, string tag)
            {
                Text = expression;
                // This struct's own MeasureDimensions counts rows and columns with the two
                // separators swapped compared with ParsedMatrix.
                int[] m = MeasureDimensions(expression);
                Dimensions = m;
                Tag = tag;
                //Delivers a handle
                ExprHandles = new int[2];
                string[] separators = new string[] { EncodedStringTable.ReadPrefixedString(44323), EncodedStringTable.ReadPrefixedString(3870), EncodedStringTable.ReadPrefixedString(15395), EncodedStringTable.ReadPrefixedString(3756), EncodedStringTable.ReadPrefixedString(14724) };
                // The text is split on five separators with empty entries removed. parts[0] is the
                // name and every later part is one cell value.
                string[] parts = expression.Split(separators, System.StringSplitOptions.RemoveEmptyEntries);
                // An expression holding only a name gives zero cells, and then the Cells[0] read
                // below throws IndexOutOfRangeException.
                int cellCount = parts.Length -1;
                Name = parts[0];
                string errorMessage = null;
                Cells = new MatrixCell[cellCount];
                int row = 0;
                // Column starts at -1 so the first AdvanceIndex call, with index 0, makes it 0.
                // With 2 columns, cells 0–3 map to (0,0), (0,1), (1,0), (1,1).
                int column = -1;  //index
                string listText = Name + EncodedStringTable.ReadPrefixedString(44225);
                for (int cell = 0; cell < cellCount; cell++)
                {
                    AdvanceIndex(ref row, ref column, Dimensions[1], cell);
                    // MatrixCell is a struct, so a ref local is needed to write into the array
                    // element itself rather than into a copy.
                    ref MatrixCell current = ref Cells[cell];
                    // Each cell text places the zero-based row and column between the 16477 and
                    // 44328 entries, separated by the 3870 entry, followed by the cell value.
                    current.ExpressionText = Name + EncodedStringTable.ReadPrefixedString(16477) + row + EncodedStringTable.ReadPrefixedString(3870) + column + EncodedStringTable.ReadPrefixedString(44328) + parts[cell + 1];
                    Cells[cell].ExprHandle = engine.AddExpression(Cells[cell].ExpressionText, ref errorMessage);
                    listText = listText + EncodedStringTable.ReadPrefixedString(44333);
                }
                // The first and last cell handles are kept in ExprHandles, in the same two-slot
                // layout as ParsedMatrix.
                ExprHandles[0] = Cells[0].ExprHandle;
                ExprHandles[1] = Cells[cellCount - 1].ExprHandle;
                string closedText = listText.Remove(listText.Length - 1);
                closedText = closedText + EncodedStringTable.ReadPrefixedString(5140);
                // The matrix variable is defined after every cell expression has been added.
                TMatrixValue matrixValue = engine.DefineMatrixValue(Name);
                Value = matrixValue;
                Value.Value.Size(Dimensions[0], Dimensions[1]);
                Value.ComplexValue.Complex();
            }

            /// <summary>
            /// The same row and column stepping as ParsedMatrix.AdvanceIndex, called here with each
            /// cell's index.
            /// </summary>
            public static void AdvanceIndex(ref int row, ref int column, int columns, int index)
            {
                if (index % columns == 0 && index != 0)
                {
                    row++;
                    column = -1;
                }
                column++;
            }

            //
            //This method returns the row and column count of the expression
            //
            public static int[] MeasureDimensions(string text)
            {
                // Same scan as ParsedMatrix.MeasureDimensions, including skipping the last
                // character, but with the roles of the two separators swapped.
                int[] dimensions = new int[2];
                int rows = 1;
                int columns = 1;
                int index;
                int lastIndex = text.Length - 1;
                for (index = 0; index < lastIndex; index++)
                {
                    char current = text[index];
                    // Here entry 3870 adds a column, and entry 15395 below starts a new row and
                    // resets the column count to 1.
                    if (current.ToString() == EncodedStringTable.ReadPrefixedString(3870)) columns++;
                    current = text[index];
                    if (current.ToString() == EncodedStringTable.ReadPrefixedString(15395))
                    {
                        rows++;
                        columns = 1;
                    }
                }
                dimensions[0] = rows;
                dimensions[1] = columns;
                return (dimensions);
            }
        }
    }
}
