/*
 * Turns text definitions into variables registered with an ExpressionEngine, and holds numeric
 * parameters that have a range. The MatrixFormula constructor takes the matrix path when the
 * definition contains both marker strings. That path sizes the matrix with CountDimensions and
 * walks the parsed parts with AdvanceCursor to build numbered helper expressions. It closes the
 * final expression with FormatEntry, registers every string with AddExpression and keeps the first
 * and last returned offsets. Otherwise it registers one complex-valued expression. RangedParameter
 * and ValidateEntry both split a parameter definition into a name and four numbers, after
 * ReplaceExtremeValues substitutes values from AppSettings and MatrixBuilders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dew.Math;


namespace App.Charting
{
    public class FormulaParser
    {
        public static string Placeholder = EncodedStringTable.ReadPrefixedString(43131);

        /// <summary>
        /// Holds one parsed definition together with the engine variable and the expression offsets
        /// created for it.
        /// </summary>
        public struct MatrixFormula
        {
            public string Name;

            /// <summary>
            /// Starts at the string table entry read at the top of the constructor. The matrix path
            /// replaces it, and the scalar fallback runs only while it still holds that starting
            /// value.
            /// </summary>
            public string Status;

            public string Source;

            /// <summary>
            /// Holds the generated expression strings in the same order they were passed to
            /// AddExpression.
            /// </summary>
            public string[] Expressions;


            public TValueRec Value;

            // row and column count
            public int[] Dimensions;

            /// <summary>
            /// Index 0 holds AddExpression's result for the first generated expression and index 1
            /// the result for the last one. Both are equal when only one expression was added.
            /// </summary>
            public int[] Offsets;

            /// <summary>
            /// Only stored here; the constructor does not use it in parsing.
            /// </summary>
            public int Precision;


            #region Methods

            /// <summary>
            /// Sets error_message to null first; an AddExpression call or the catch block can then
            /// set it, so callers should check it after construction. The split, the name
            /// extraction and the first DefineMatrixValue run before the try, so their exceptions
            /// reach the caller. For example, an empty definition gives an empty parts array and
            /// parts[0] throws.
            /// </summary>
            public MatrixFormula(ExpressionEngine Engine, string definition, int precision,
                ref string error_message)
            {
                Status = EncodedStringTable.ReadPrefixedString(35089);

                string[] separators = new string[]
                {
                    EncodedStringTable.ReadPrefixedString(15392),
                    EncodedStringTable.ReadPrefixedString(5140),
                    EncodedStringTable.ReadPrefixedString(43214)
                };
                // With RemoveEmptyEntries, leading or repeated separators produce no empty pieces,
                // so parts[0] is the first non-empty text before any separator.
                string[] parts = definition.Split(separators, StringSplitOptions.RemoveEmptyEntries);

                parts[0] = parts[0].TrimStart();
                Name = parts[0].TrimEnd();

                Source = definition;

                Dimensions = new int[2];
                Offsets = new int[2];

                Precision = precision;

                // Bound as a matrix before the path is known; the scalar fallback rebinds it as a
                // complex value.
                Value = Engine.DefineMatrixValue(Name);

                // Gives the field a one-slot array even if the matrix path throws before it copies
                // its own result.
                Expressions = new string[1];
                error_message = null;

                try
                {
                    // The matrix path needs both marker strings somewhere in the definition; their
                    // order or position is not checked.
                    if (definition.Contains(EncodedStringTable.ReadPrefixedString(3978)) &&
                        definition.Contains(EncodedStringTable.ReadPrefixedString(5140)))
                    {
                        Status = EncodedStringTable.ReadPrefixedString(43219);
                        // Returns the row count and the column count of the last row, both at
                        // least 1, so the AdvanceCursor divisor is never zero.
                        Dimensions = CountDimensions(definition);
                        bool column_contains_number = false;
                        string column_number = "";
                        // Also fills column_contains_number and column_number, which only
                        // FormatEntry uses at the end. parts[0] serves as the head and parts[1]
                        // through parts[column] as the elements.
                        parts = ExpressionEngine.ParseIndexedExpression(definition, ref column_contains_number,
                            ref column_number);
                        int column = parts.Length - 1;

                        // Fixed buffer of 100 strings. Generating more throws
                        // IndexOutOfRangeException, which the catch below turns into
                        // error_message.
                        string[] rows = new string[100];
                        // row_terators counts completed rows, times is the position inside the
                        // current row (0 at a row start), column_loop is the number given to the
                        // next helper expression, and row_string_loop counts the filled buffer
                        // entries.
                        int row_terators = 0;
                        int times = 0;
                        int column_loop = 1;
                        int row_string_loop = 0;
                        int i;

                        // At a row start (times 0) the entry takes two parts; later entries take
                        // one. With three columns, parts 1 and 2 give one entry and part 3 gives
                        // another. AdvanceCursor(column 3) closes the row, so each row takes three
                        // parts and its entries share one number.
                        if (Dimensions[1] > 1)
                        {
                            i = 1;
                            while (i <= column)
                            {
                                if (times >= 1)
                                {
                                    rows[row_string_loop++] = EncodedStringTable.ReadPrefixedString(43232) + column_loop +
                                                              EncodedStringTable.ReadPrefixedString(43260) + column_loop +
                                                              EncodedStringTable.ReadPrefixedString(3870) + parts[i] +
                                                              EncodedStringTable.ReadPrefixedString(2910);
                                    i++;
                                }
                                else
                                {
                                    rows[row_string_loop++] = EncodedStringTable.ReadPrefixedString(43232) + column_loop +
                                                              EncodedStringTable.ReadPrefixedString(43247) + parts[i] +
                                                              EncodedStringTable.ReadPrefixedString(3870) + parts[i + 1] +
                                                              EncodedStringTable.ReadPrefixedString(2910);
                                    i += 2;
                                }

                                // column_loop advances only when AdvanceCursor closed a row, so
                                // every entry of a row carries the same number.
                                int rows_before = row_terators;

                                AdvanceCursor(ref row_terators, ref times, Dimensions[1], i - 1);

                                if (rows_before != row_terators)
                                    column_loop++;
                            }
                        }

                        // Chains the per-row results. The first iteration increments i twice, so
                        // after i == 1 the next value is 3. Trace with three rows (column_end 4):
                        // entry 4 joins rows 1 and 2, then entry 5 joins entry 4 with row 3.
                        if (Dimensions[0] > 1 && Dimensions[1] > 1)
                        {
                            int column_end = column_loop;
                            i = 1;
                            while (i < column_end)
                            {
                                if (i == 1)
                                {
                                    rows[row_string_loop++] = EncodedStringTable.ReadPrefixedString(43232) + column_loop +
                                                              EncodedStringTable.ReadPrefixedString(43287) + i +
                                                              EncodedStringTable.ReadPrefixedString(43314) + (i + 1) +
                                                              EncodedStringTable.ReadPrefixedString(2910);
                                    i++;
                                }
                                else
                                {
                                    rows[row_string_loop++] = EncodedStringTable.ReadPrefixedString(43232) + column_loop +
                                                              EncodedStringTable.ReadPrefixedString(43287) + (column_loop - 1) +
                                                              EncodedStringTable.ReadPrefixedString(43331) + i +
                                                              EncodedStringTable.ReadPrefixedString(2910);
                                }

                                i++;
                                column_loop++;
                            }

                            // The final entry assigns parts[0] from the last numbered result.
                            // FormatEntry then shapes it from column_number, and
                            // column_contains_number chooses between the two suffix strings.
                            if (!column_contains_number)
                                rows[row_string_loop++] = FormatEntry(parts[0] + EncodedStringTable.ReadPrefixedString(43342) +
                                                                      (column_loop - 1), column_number);
                            else
                                rows[row_string_loop++] = FormatEntry(parts[0] + EncodedStringTable.ReadPrefixedString(43359) +
                                                                      (column_loop - 1) + EncodedStringTable.ReadPrefixedString(2910),
                                                                      column_number);
                        }

                        // For a single row this adds a direct assignment of parts[1]; entries from
                        // the multi-column pass above stay in the buffer ahead of it.
                        if (Dimensions[0] == 1)
                            rows[row_string_loop++] = Name + EncodedStringTable.ReadPrefixedString(15392) + parts[1];

                        // With one column AdvanceCursor divides by 1, so every call closes a row
                        // and only the first entry takes two parts. Trace with parts 1 to 4: entry
                        // 1 uses parts 1 and 2, entry 2 joins 1 with part 3, and entry 3 joins 2
                        // with part 4.
                        if (Dimensions[0] > 1 && Dimensions[1] == 1)
                        {
                            i = 1;
                            while (i <= column)
                            {
                                if (row_terators < 1)
                                {
                                    rows[row_string_loop++] = EncodedStringTable.ReadPrefixedString(43232) + column_loop +
                                                              EncodedStringTable.ReadPrefixedString(43396) + parts[i] +
                                                              EncodedStringTable.ReadPrefixedString(3870) + parts[i + 1] +
                                                              EncodedStringTable.ReadPrefixedString(2910);
                                    i += 2;
                                }
                                else
                                {
                                    rows[row_string_loop++] = EncodedStringTable.ReadPrefixedString(43232) + column_loop +
                                                              EncodedStringTable.ReadPrefixedString(43287) + (column_loop - 1) +
                                                              EncodedStringTable.ReadPrefixedString(3870) + parts[i] +
                                                              EncodedStringTable.ReadPrefixedString(2910);
                                    i++;
                                }

                                AdvanceCursor(ref row_terators, ref times, Dimensions[1], i - 1);

                                column_loop++;
                            }

                            // Same closing step as the multi-row, multi-column case, but assigned
                            // to Name instead of parts[0].
                            if (!column_contains_number)
                                rows[row_string_loop++] = FormatEntry(Name + EncodedStringTable.ReadPrefixedString(43342) +
                                                                      (column_loop - 1), column_number);
                            else
                                rows[row_string_loop++] = FormatEntry(Name + EncodedStringTable.ReadPrefixedString(43359) +
                                                                      (column_loop - 1) + EncodedStringTable.ReadPrefixedString(2910),
                                                                      column_number);
                        }

                        Value = Engine.DefineMatrixValue(Name);

                        Value.ComplexValue.Complex();

                        // Each call receives error_message by reference, so a later call can
                        // replace an earlier call's message.
                        Offsets[0] = Engine.AddExpression(rows[0], ref error_message);

                        for (i = 1; i < row_string_loop; i++)
                            Offsets[1] = Engine.AddExpression(rows[i], ref error_message);

                        // Keeps both offsets equal for a single expression, matching the scalar
                        // fallback.
                        if (row_string_loop == 1) Offsets[1] = Offsets[0];

                        // Copies only the filled slots, so the array length equals the number of
                        // registered expressions.
                        Expressions = new string[row_string_loop];
                        Array.Copy(rows, Expressions, row_string_loop);
                    }

                    // Does not run if the matrix path set Status and then threw, because Status no
                    // longer holds its starting value.
                    if (Status == EncodedStringTable.ReadPrefixedString(35089))
                    {
                        Status = EncodedStringTable.ReadPrefixedString(43409);
                        Expressions = new string[1];

                        Value = Engine.DefineComplexValue(Name);

                        string[] names = new string[] { EncodedStringTable.ReadPrefixedString(15392) };
                        // Splits on the first separator only. Only the text between its first and
                        // second occurrences, parts[1], is kept; with pieces A, B and C, C is
                        // dropped.
                        parts = definition.Split(names, StringSplitOptions.RemoveEmptyEntries);

                        Expressions[0] = Name + EncodedStringTable.ReadPrefixedString(15392) + parts[1];

                        Offsets[0] = Engine.AddExpression(Name + EncodedStringTable.ReadPrefixedString(15392) + parts[1],
                            ref error_message);
                        Offsets[1] = Offsets[0];
                        // A scalar is recorded as a 1 by 1 matrix.
                        Dimensions[0] = 1;
                        Dimensions[1] = 1;
                    }
                }
                catch (Exception E)
                {
                    // The exception text follows a fixed prefix from the string table.
                    error_message = EncodedStringTable.ReadPrefixedString(2031) + E.Message;
                }
            }
            #endregion



          
            /// <summary>
            /// column is the index of the last consumed part and row is the divisor, which callers
            /// pass as the column count. When column is a nonzero multiple of row, a row ends: the
            /// counter rises and times ends at 0 after the -1 and the increment. Otherwise times
            /// rises by one.
            /// </summary>
            public static void AdvanceCursor(ref int row_terators, ref int times, int row, int column)
            {
                if (((column) % (row) == 0) && column != 0)
                {
                    row_terators++;
                    times = -1;
                }

                times++;
            }
            /// <summary>
            /// Scans one character at a time. A column marker raises columns, and a row marker
            /// raises rows and resets columns to 1, so the second value describes the last row
            /// only. The final character is never examined, and an empty string gives [1, 1].
            /// </summary>
            public static int[] CountDimensions(string definition)
            {
                int[] result = new int[2];
                int rows = 1;
                int columns = 1;

                for (int i = 0; i < definition.Length - 1; i++)
                {
                    if (definition[i].ToString() == EncodedStringTable.ReadPrefixedString(15395)) columns++;
                    if (definition[i].ToString() == EncodedStringTable.ReadPrefixedString(3870))
                    {
                        rows++;
                        columns = 1;
                    }
                }

                result[0] = rows;
                result[1] = columns;

                return result;
            }

            /// <summary>
            /// Rebuilds an element that has the form "left separator right" using the closing text
            /// string_close. An empty string_close returns the element unchanged.
            /// </summary>
            public static string FormatEntry(string element, string string_close)
            {
                if (string_close == "") return element;

                bool begin_insert = false;
                // The search starts at the last index, so only a marker at the very end counts. A
                // match is stripped and selects the alternate joiner plus one extra closing
                // string.
                int end_of_string = string_close.IndexOf(EncodedStringTable.ReadPrefixedString(43188), string_close.Length - 1);

                if (end_of_string != -1)
                {
                    begin_insert = true;
                    string_close = string_close.Remove(end_of_string);
                }

                string[] element_values = element.Split(new string[] { EncodedStringTable.ReadPrefixedString(15392) }, StringSplitOptions.RemoveEmptyEntries);

                int newRow = 0;
                // Counts occurrences of the row marker in string_close by jumping i to each match;
                // with two occurrences, two closing strings are appended.
                for (int i = 0; i < string_close.Length; i++)
                {
                    int newRowIndex = string_close.IndexOf(EncodedStringTable.ReadPrefixedString(16477), i);
                    if (newRowIndex != -1)
                    {
                        newRow++;
                        i = newRowIndex;
                    }
                }

                if (newRow > 0)
                {
                    string rows = "";
                    for (int x = 0; x < newRow; x++) rows += EncodedStringTable.ReadPrefixedString(2910);

                    if (!begin_insert)
                    {
                        return element_values[0] + EncodedStringTable.ReadPrefixedString(15392) +
                            string_close + element_values[1] + rows;
                    }
                    return element_values[0] + EncodedStringTable.ReadPrefixedString(43191) +
                        string_close + element_values[1] + rows + EncodedStringTable.ReadPrefixedString(2910);
                }
                // With no row markers the element is rejoined from its first two pieces; any
                // further pieces are dropped.
                return element_values[0] + EncodedStringTable.ReadPrefixedString(15392) + element_values[1];
            }
        }

        /// <summary>
        /// A named numeric parameter bound to an engine double variable, with an inclusive range
        /// and a default.
        /// </summary>
        public struct RangedParameter
        {
            public string Name;

            public string Description;


            public TDoubleValue Value;


            public double DefaultValue;
            public double Minimum;
            public double Maximum;

            #region Methods

            public RangedParameter(ExpressionEngine Engine, string definition, string description)
            {
                definition = definition.Replace(EncodedStringTable.ReadPrefixedString(16578), "").TrimStart();

                string[] names = new string[]
                    {
                        EncodedStringTable.ReadPrefixedString(15392),
                        EncodedStringTable.ReadPrefixedString(3978),
                        EncodedStringTable.ReadPrefixedString(5140),
                        EncodedStringTable.ReadPrefixedString(3870),
                        EncodedStringTable.ReadPrefixedString(2031)
                    };
                string[] func =
                    definition.Split(names, StringSplitOptions.RemoveEmptyEntries);

                // Must run before conversion, because the numeric pieces may hold named values or
                // a product or quotient.
                ReplaceExtremeValues(ref func);

                Description = description;
                Name = func[0].TrimEnd();

                Minimum = Convert.ToDouble(func[1]);
                Maximum = Convert.ToDouble(func[2]);
                DefaultValue = Convert.ToDouble(func[3]);

                Value = Engine.DefineDoubleValue(Name);

                Value.DoubleValue = Convert.ToDouble(func[4]);

            }

            /// <summary>
            /// Bounds are inclusive and a value outside them is ignored without an error. With
            /// Minimum 0 and Maximum 10, 10 is stored and 10.5 leaves the value unchanged.
            /// </summary>
            public void SetValue(double newValue)
            {
                if (newValue >= Minimum && newValue <= this.Maximum) Value.DoubleValue = newValue;
            }

            public double GetValue()
            {
                return Value.DoubleValue;
            }

            #endregion



            private static string CalculateString(string text)
            {
                string[] separator = new string[]
                {EncodedStringTable.ReadPrefixedString(43422), EncodedStringTable.ReadPrefixedString(43425)};

                string[] float_values = text.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                if (float_values.Length != 2) return text;

                try
                {
                    double results = 0;

                    // Division is chosen whenever the division operator appears. A zero divisor
                    // gives infinity rather than an exception, because the operands are doubles.
                    if (text.Contains(EncodedStringTable.ReadPrefixedString(43422)))
                        results = double.Parse(float_values[0]) / double.Parse(float_values[1]);
                    else
                        results = double.Parse(float_values[0]) * double.Parse(float_values[1]);

                    return results.ToString();
                }
                catch
                {
                    return text;
                }
            }

            /// <summary>
            /// Touches pieces 1 through 4 only, so the name in piece 0 is never rewritten. The
            /// replacements run in the order shown, so if one token is a substring of a later one,
            /// the earlier replacement acts first.
            /// </summary>
            private static void ReplaceExtremeValues(ref string[] definition_values)
            {
                for (int i = 1; i < 5; i++)
                {
                    definition_values[i] = definition_values[i].Replace(EncodedStringTable.ReadPrefixedString(43428),
                        AppSettings.SamplingRate.ToString());
                    definition_values[i] = definition_values[i].Replace(EncodedStringTable.ReadPrefixedString(37872),
                        MatrixBuilders.Pi.ToString());
                    definition_values[i] = definition_values[i].Replace(EncodedStringTable.ReadPrefixedString(43433),
                        MatrixBuilders.TwoPi.ToString());
                    definition_values[i] = definition_values[i].Replace(EncodedStringTable.ReadPrefixedString(43444),
                        (1 / AppSettings.SamplingRate).ToString());

                    if (definition_values[i].Contains(EncodedStringTable.ReadPrefixedString(43422)) ||
                        definition_values[i].Contains(EncodedStringTable.ReadPrefixedString(43425)))
                        definition_values[i] = CalculateString(definition_values[i]);
                }
            }

            /// <summary>
            /// Returns a status code; earlier checks win. The codes are: 1 when the function takes
            /// no parameter, 6 when parameter_count has reached MaxChannels, 5 for a duplicate
            /// description, 4 when the definition does not split into exactly five pieces, 2 when a
            /// number cannot be converted, 3 when a range rule fails, and 0 when valid.
            /// </summary>
            public static int ValidateEntry(int index, int parameter_count)
            {
                if (!FunctionTable.Functions[index].HasParameter) return 1;

                if (parameter_count >= AppSettings.MaxChannels) return 6;

                string name = FunctionTable.Functions[index].ParameterDefinition;

                string[] separators = new string[]
                    {
                        EncodedStringTable.ReadPrefixedString(15392),
                        EncodedStringTable.ReadPrefixedString(3978),
                        EncodedStringTable.ReadPrefixedString(5140),
                        EncodedStringTable.ReadPrefixedString(3870),
                        EncodedStringTable.ReadPrefixedString(2031)
                    };

                // Unlike the constructor, this splits the definition as stored, without removing
                // the first string table entry or trimming.
                string[] func = name.Split(separators, StringSplitOptions.RemoveEmptyEntries);

                string description = FunctionTable.Functions[index].ParameterDescription;

                // Compares only against the first parameter_count channel states.
                for (int i = 0; i < parameter_count; i++)
                {
                    if (description == AppSettings.ChannelStates[i].Description) return 5;
                }

                if (func.Length == 5)
                {
                    ReplaceExtremeValues(ref func);

                    double minv;
                    double maxv;
                    double default_valu;
                    double value;
                    // from, to, default, value

                    try
                    {
                        minv = Convert.ToDouble(func[1]);
                        maxv = Convert.ToDouble(func[2]);
                        default_valu = Convert.ToDouble(func[3]);
                        value = Convert.ToDouble(func[4]);
                    }
                    catch
                    {
                        return 2;
                    }

                    // Requires minimum below maximum, the value inside [minimum, maximum], and the
                    // default strictly between 0 and maximum; the default is not compared with
                    // minimum. With a range of 0 to 10, default 0 or 10 returns 3, while a value
                    // of 10 passes.
                    if (!(minv < maxv && value >= minv && value <= maxv && default_valu < maxv && default_valu > 0)) return 3;

                    return 0;
                }

                return 4;
            }
        }
    }

  
}
