/*
 * Tests the function table, its parameters and the formula functions. The first test runs the
 * whole program. Its steps match forms in turn, starting with the table, then RangeEditorForm,
 * then the main form again. A shared deadline, until, lets a step give up and fail instead of
 * waiting forever. zeroAt forces a poll and checks the resulting zero, conjugate, gain and pole
 * count. The other tests call FunctionTable, FormulaParser.RangedParameter.ValidateEntry and
 * ExpressionEngine directly, setting and restoring the statics they touch.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Dew.Math;
using Xunit;

namespace App.Charting.Tests
{
	public class FunctionTableTests
	{
		/// <summary>
		/// A parameter definition named r with the numbers 0, 1, 0.5 and 0.9; ValidateEntryCodes
		/// takes it as the valid case (code 0), and the first test expects radius 0.9 before the
		/// slider moves.
		/// </summary>
		const string Radius = "r S15392|* 0 S3978|* 1 S5140|* 0.5 S3870|* 0.9";

		/// <summary>The zero typed in the function table reaches the design, a parameter tuned in
		/// RangeEditorForm moves it, and closing the window stops the poll.</summary>
		[Fact]
		public void FormulasReachTheDesignAndTheParameterTunesThem()
		{
			MainForm3 main = null;
			FunctionTable table = null;
			// A wait on the windows' own timers gives up after a few seconds and the step then fails.
			DateTime until = DateTime.MaxValue;
			// Calls OnTimerTick to poll at once, then reads the first added zero at index
			// DesignZeroCount; for radius 0.9 this expects about 0.278 + 0.856i (0.9·cos 0.4π,
			// 0.9·sin 0.4π), with the conjugate's imaginary part in NumPolyB.CValues[1].
			Action<double> zeroAt = radius =>
			{
				Ui.Call(main, "OnTimerTick", null, EventArgs.Empty);
				var point = Ui.Get<Chart>(main, "plotChart").Series[0].Points[AppSettings.DesignZeroCount];
				Assert.Equal(radius * Math.Cos(0.4 * Math.PI), point.XValue, 9);
				Assert.Equal(radius * Math.Sin(0.4 * Math.PI), point.YValues[0], 9);
				Assert.Equal(-point.YValues[0], FilterDesigner.NumPolyB.CValues[1].Im, 9);
				Assert.Equal(2, FilterDesigner.NumGain);
				Assert.Equal(3, AppSettings.AddedPoleCount);
			};
			try
			{
				Ui.RunProgram(Ui.AcceptLicence(),
					Ui.On<MainForm3>(m =>
					{
						main = m;
						Ui.Get<ToolStripMenuItem>(m, "openReportMenuItem").PerformClick();
					}),
					Ui.On<FunctionTable>(t =>
					{
						table = t;
						var formulas = Ui.Get<TextBox[]>(t, "formulaBoxes");
						formulas[0].Text = "S43465|*(r, S43428|* / 5)";
						formulas[1].Text = "S43496|*(0, 0.25, 0.5)";
						formulas[2].Text = "2";
						Ui.Get<TextBox[]>(t, "definitionBoxes")[0].Text = Radius;
						Ui.Get<TextBox[]>(t, "descriptionBoxes")[0].Text = "radius";
						// Five seconds for the next step, which also matches a message box or the
						// deadline so that Assert.IsType fails rather than waiting.
						until = DateTime.Now.AddSeconds(5);
						// The clicks are queued on the table's message loop and run after this
						// step returns.
						t.BeginInvoke((Action)(() =>
						{
							Ui.Get<Button>(t, "computeButton").PerformClick();
							Ui.Get<Button>(t, "parametersButton").PerformClick();
						}));
					}),
					new Ui.Step
					{
						Match = f => f is RangeEditorForm || f.GetType().Name == "MessageBoxForm" || DateTime.Now > until,
						Act = f =>
						{
							var slider = Ui.Get<TrackBar>(Assert.IsType<RangeEditorForm>(f), "valueTrackBar");
							zeroAt(0.9);
							// With the slider at 5 and its scroll handler called directly, the
							// next poll is expected to put the zero at radius 0.5.
							slider.Value = 5;
							Ui.Call(f, "ValueTrackBar_Scroll", slider, EventArgs.Empty);
							until = DateTime.Now.AddSeconds(5);
						}
					},
					new Ui.Step
					{
						Match = f => f is MainForm3 && (!AppSettings.IsCapturing || DateTime.Now > until),
						Act = f =>
						{
							// Reached once capturing has stopped or the deadline has passed.
							zeroAt(0.5);
							table.Close();
							Ui.Call(main, "OnTimerTick", null, EventArgs.Empty);
							// After the table closes, one more tick is expected to leave pollTimer
							// disabled.
							Assert.False(Ui.Get<Timer>(main, "pollTimer").Enabled);
							main.Close();
						}
					});
			}
			finally
			{
				// The statics outlive the run in this process: the next run starts without these roots.
				AppSettings.AddedZeroCount = AppSettings.AddedPoleCount = 0;
				FilterDesigner.NumGain = 1;
			}
		}

		/// <summary>A formula that does not parse, or fails when evaluated, is reported and nothing
		/// reaches the poll.</summary>
		[Theory]
		[InlineData("S43496|*(0, 1", "S2031|*")]
		[InlineData("S43465|*(1, -1)", "S43773|*")]
		public void FormulaErrorIsShownAndNothingHandedOn(string formula, string messageStart)
		{
			string message = null;
			// Cleared first and checked after, so the assert shows that a failed formula never
			// sets computeAvailable.
			RunState.computeAvailable = false;
			var table = new FunctionTable();
			Ui.Drive(() =>
			{
				table.Show();
				Ui.Get<TextBox[]>(table, "formulaBoxes")[0].Text = formula;
				Ui.Get<Button>(table, "computeButton").PerformClick();
			}, Ui.Answer(DialogResult.OK, text => message = text));
			table.Close();
			Assert.StartsWith(messageStart, message);
			Assert.False(RunState.computeAvailable);
		}

		/// <summary>ValidateEntry's return codes; a bound may use the fs name with a division.</summary>
		[Theory]
		[InlineData("", "a", 0, 1)]
		[InlineData(Radius, "a", 0, 0)]
		[InlineData("r S15392|* 0 S3978|* x S5140|* 0.5 S3870|* 0.9", "a", 0, 2)]
		[InlineData("r S15392|* 0 S3978|* 1 S5140|* 1 S3870|* 0.9", "a", 0, 3)]
		[InlineData("r S15392|* 0 S3978|* 1 S5140|* 0.5", "a", 0, 4)]
		[InlineData(Radius, "used", 1, 5)]
		[InlineData(Radius, "a", -1, 6)]
		[InlineData("f S15392|* 0 S3978|* S43428|*S43422|*2 S5140|* 1 S3870|* 400", "a", 0, 0)]
		[InlineData("f S15392|* 0 S3978|* S43428|*S43422|*2 S5140|* 1 S3870|* 600", "a", 0, 3)]
		public void ValidateEntryCodes(string definition, string description, int count, int code)
		{
			// SamplingRate is set to 1000 for the bounds that use it; the last two cases differ
			// only in the final number, where 400 gives 0 and 600 gives 3.
			double fs = AppSettings.SamplingRate;
			AppSettings.SamplingRate = 1000;
			// Channel 0's description is "used", so the case with description "used" and count 1
			// returns 5.
			AppSettings.ChannelStates[0].Description = "used";
			FunctionTable.Functions[0] = new FunctionTable.FunctionEntry { HasParameter = definition != "", ParameterDefinition = definition, ParameterDescription = description };
			try
			{
				// A count of -1 in the data stands for MaxChannels and yields code 6.
				Assert.Equal(code, FormulaParser.RangedParameter.ValidateEntry(0, count < 0 ? AppSettings.MaxChannels : count));
			}
			finally
			{
				AppSettings.SamplingRate = fs;
				AppSettings.ChannelStates[0] = default(FormulaParser.RangedParameter);
			}
		}

		/// <summary>The range and vector functions as a formula uses them: values, or the error.</summary>
		[Theory]
		[InlineData("S43496|*(-5, 2, 1)", "-5 -3 -1 1")]
		[InlineData("S43496|*(0, 2, 1)", "S44157|*")]
		[InlineData("S43496|*(1, 0.5, 0)", "S44157|*")]
		[InlineData("S43476|*(S43568|*(1, 2))", "1 -3 2")]
		[InlineData("S43559|*(1, 2) + S43577|*(S43568|*(1i, 2))", "1-1i 4")]
		[InlineData("S43596|*(S43496|*(0, 1, 2))", "2 1 0")]
		public void RangeAndMatrixFunctions(string formula, string expected)
		{
			var engine = new ExpressionEngine();
			engine.DefineFunctions();
			string error = null, result;
			// Parse errors come back through error, and evaluation errors are caught below, with
			// their message becoming the result.
			int handle = engine.AddExpression(formula, ref error);
			Assert.Null(error);
			try
			{
				Vector values = new Vector(0);
				values.Copy(engine.MathExpression.Evaluate(handle).MatrixValue);
				// Each value is written as its real part rounded to 9 digits, then the imaginary
				// part with its sign and an i when it is nonzero; for example, 1 - 1i prints as
				// "1-1i".
				result = string.Join(" ", Enumerable.Range(0, values.Length).Select(i => values.CValues[i])
					.Select(z => Math.Round(z.Re, 9) + (z.Im == 0 ? "" : (z.Im > 0 ? "+" : "") + Math.Round(z.Im, 9) + "i")));
			}
			catch (Exception ex)
			{
				result = ex.Message;
			}
			Assert.Equal(expected, result);
		}
	}
}
