using System;
using System.Drawing;
using System.Windows.Forms;
using Dew.Math;
using Dew.Math.Units;

namespace App.Charting
{
	/// <summary>
	/// The function table window: one row each for the extra zeros, the extra poles and their gain,
	/// each with a formula evaluated by one ExpressionEngine and an optional parameter (a
	/// RangedParameter definition and its description) that RangeEditorForm tunes. Compute hands the
	/// results to the main window's poll timer; closing the window stops the poll.
	/// </summary>
	public class FunctionTable : Form
	{
		public struct FunctionEntry
		{
			public bool HasParameter;
			public string ParameterDefinition;
			public string ParameterDescription;
		}

		/// <summary>The rows' parameters, read by FormulaParser.RangedParameter.ValidateEntry.</summary>
		public static FunctionEntry[] Functions = new FunctionEntry[3];

		private ExpressionEngine engine = new ExpressionEngine();
		private int[] handles = new int[3];
		private TextBox[] formulaBoxes = new TextBox[3];
		private TextBox[] definitionBoxes = new TextBox[3];
		private TextBox[] descriptionBoxes = new TextBox[3];
		private Button computeButton = new Button();
		private Button parametersButton = new Button();
		private Timer captureTimer = new Timer();

		public FunctionTable()
		{
			string[] rows = { "zeros", "poles", "gain" };
			for (int i = 0; i < 3; i++)
			{
				Controls.Add(new Label { Text = rows[i], Location = new Point(8, 11 + 30 * i), Width = 50 });
				Controls.Add(formulaBoxes[i] = new TextBox { Location = new Point(60, 8 + 30 * i), Width = 300 });
				Controls.Add(definitionBoxes[i] = new TextBox { Location = new Point(370, 8 + 30 * i), Width = 170 });
				Controls.Add(descriptionBoxes[i] = new TextBox { Location = new Point(550, 8 + 30 * i), Width = 110 });
			}
			computeButton.Text = "Compute";
			computeButton.Location = new Point(60, 98);
			computeButton.Click += (s, e) => Compute();
			parametersButton.Text = "Parameters";
			parametersButton.Location = new Point(370, 98);
			parametersButton.Width = 100;
			parametersButton.Click += (s, e) => { if (AppSettings.ChannelStates[0].Name != null) new RangeEditorForm().Show(this); };
			Controls.Add(computeButton);
			Controls.Add(parametersButton);
			ClientSize = new Size(670, 130);
			Text = AppSettings.TitleText;
			engine.DefineFunctions();
			// A tuned parameter (RangeEditorForm sets IsCapturing) evaluates the formulas again.
			captureTimer.Interval = 200;
			captureTimer.Tick += (s, e) => { if (AppSettings.IsCapturing) { AppSettings.IsCapturing = false; Evaluate(); } };
			captureTimer.Start();
			RunState.stopRequested = false;
			FormClosed += (s, e) => { captureTimer.Stop(); RunState.stopRequested = true; };
		}

		/// <summary>
		/// Defines the constants at the design's sampling frequency, makes each row's parameter a
		/// RangedParameter in AppSettings.ChannelStates and adds each row's formula (an empty one adds
		/// none), then evaluates. The first error is shown and nothing is handed on.
		/// </summary>
		private void Compute()
		{
			string error = null;
			int count = 0;
			engine.DefineConstants(AppSettings.SamplingRate);
			engine.ClearExpressions();
			Array.Clear(AppSettings.ChannelStates, 0, AppSettings.ChannelStates.Length);
			for (int i = 0; i < 3 && error == null; i++)
			{
				Functions[i].HasParameter = definitionBoxes[i].Text.Trim() != "";
				Functions[i].ParameterDefinition = definitionBoxes[i].Text;
				Functions[i].ParameterDescription = descriptionBoxes[i].Text;
				int code = FormulaParser.RangedParameter.ValidateEntry(i, count);
				if (code == 0)
					AppSettings.ChannelStates[count++] = new FormulaParser.RangedParameter(engine, Functions[i].ParameterDefinition, Functions[i].ParameterDescription);
				else if (code != 1)
					error = "Parameter " + (i + 1) + ": code " + code;
			}
			for (int i = 0; i < 3 && error == null; i++)
				handles[i] = formulaBoxes[i].Text.Trim() == "" ? -1 : engine.AddExpression(formulaBoxes[i].Text, ref error);
			if (error == null)
				Evaluate();
			else
				MessageBox.Show(this, error, AppSettings.TitleText, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Evaluates the formulas and hands the extra zeros, the extra poles and their gain to the
		/// main window's poll (an empty row gives no roots, or a gain of 1).
		/// </summary>
		private void Evaluate()
		{
			RunState.computeBusy = true;
			try
			{
				Vector zeros = Roots(0);
				Vector poles = Roots(1);
				AppSettings.FormulaGain = handles[2] < 0 ? 1 : engine.MathExpression.Evaluate(handles[2]).DoubleValue;
				AppSettings.FormulaZeros = zeros;
				AppSettings.FormulaPoles = poles;
				AppSettings.AddedZeroCount = zeros.Length;
				AppSettings.AddedPoleCount = poles.Length;
				// The poll redraws with KeepExtraPolynomials set, which keeps the extra polynomials as given here.
				Polynoms.PolyCoeff(zeros, FilterDesigner.NumPolyB);
				Polynoms.PolyCoeff(poles, FilterDesigner.DenPolyB);
				RunState.computeAvailable = true;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, AppSettings.TitleText, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			RunState.computeBusy = false;
		}

		/// <summary>The row's formula value (a scalar or a vector) as a complex vector.</summary>
		private Vector Roots(int row)
		{
			Vector roots = new Vector(0);
			if (handles[row] >= 0)
				roots.Copy(engine.MathExpression.Evaluate(handles[row]).MatrixValue);
			VectorConversion.ConvertToComplex(ref roots);
			return roots;
		}
	}
}
