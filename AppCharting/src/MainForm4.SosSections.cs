/*
 * Runs complex samples through a cascade of second-order filter sections and keeps those sections'
 * coefficients in step with the designer's current matrices, using one of three numeric modes
 * chosen by QuantizationSettings.Mode. It also fills the chart series from the settings' vectors,
 * keeps a per-row running mean of phase while seeking, opens or focuses the markers form, and
 * moves the axes to the next table interval when zooming. GenerateTestSignal must run before
 * ProcessSample in fixed-point mode, because it sets the first section's Scale, which
 * ProcessSample divides by.
 */
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System;
using Dew.Math;
using Dew.Math.Units;

namespace App.Charting
{
	public partial class MainForm4 : Form
	{
		private TCplx ProcessSample( TCplx input )
		{
			TCplx compl;

			// Each section's output feeds the next one; if the mode matches none of the three
			// kinds, the input passes through unchanged.
			for (int section = 0; section < FilterDesigner.SectionTotal; section++)
				if (FixedPointMath.QuantizationSettings.Mode == FixedPointMath.QuantizationSettings.FilterKind.Double)
					input = cells[section].Step( input );
				else if (FixedPointMath.QuantizationSettings.Mode == FixedPointMath.QuantizationSettings.FilterKind.Single)
					input = cells[section].StepReversed( input );
				else if (FixedPointMath.QuantizationSettings.Mode == FixedPointMath.QuantizationSettings.FilterKind.FixedPoint)
				{
					if (section == 0)
					{
						// Only the first section sees real-valued input, so it alone is scaled to
						// integer range, rounded and clamped. For instance, if FractionScale were
						// 1024, an input of 0.25 would become 256 before clamping.
						compl = FixedPointMath.ClampComplex(Math387.CRound(input * FixedPointMath.QuantizationSettings.FractionScale), FixedPointMath.QuantizationSettings.RoundResult);
						input = cells[section].StepNormalized(Math387.CRound(compl / cells[section].Scale));
					}
					else
					{
						input = cells[section].StepNormalized(input);
					}
				}

			// In fixed-point mode the output is multiplied by the last entry of SectionGains,
			// clamped, then divided by FractionScale to bring it back to the real range.
			if (FixedPointMath.QuantizationSettings.Mode != FixedPointMath.QuantizationSettings.FilterKind.FixedPoint)
				if (AppSettings.NormalizeGain)
					return input * AppSettings.NormalizationValues[2];
				else
					return input;
			else
				return FixedPointMath.ClampComplex(input * FilterDesigner.SectionGains.Values[FilterDesigner.SectionTotal - 1], FixedPointMath.QuantizationSettings.RoundResult) / FixedPointMath.QuantizationSettings.FractionScale;
		}

		/// <summary>
		/// Stores value in column 0 of the given row and returns the mean of the whole row. The row
		/// is then shifted by one element and written back, so earlier values stay in the mean.
		/// With a four-column row of 1, 2, 3 and a new value of 6, the result is 3. Any exception
		/// yields 0.
		/// </summary>
		private double AverageRow( double value, int row )
		{
			Vector rowVector = default(Vector);

			try
			{
				Matrix mtx = dataMatrix;
				mtx.Values[row, 0] = value;

				rowVector.GetRow(mtx, row);
				double mean = MtxExpr.Mean(rowVector);

				rowVector.Shift(1);
				mtx.SetRow(rowVector, row);

				return mean;
			}
			catch
			{
			}

			return 0;
		}

		/// <summary>
		/// Rebuilds each section's coefficients from row i of the SOS matrix: columns 0 to 2 are
		/// feedforward and 3 to 5 are feedback. Fixed-point mode reads SosMatrixC with a gain of 1,
		/// since SectionGains is applied in ProcessSample instead.
		/// </summary>
		private void GenerateTestSignal()
		{
			Vector feedforward = default(Vector);
			Vector feedback = default(Vector);
			double gain = 1.0;
			int i;

			bool changed = false;


			for (i = 0; i < FilterDesigner.SectionTotal; i++)
			{
				if (FixedPointMath.QuantizationSettings.Mode == FixedPointMath.QuantizationSettings.FilterKind.Double)
				{
					feedforward.GetRow(FilterDesigner.SosMatrix, i, 0, 3);
					feedback.GetRow(FilterDesigner.SosMatrix, i, 3, 3);
					gain = FilterDesigner.SectionWeights.Values[i];
				}
				else if (FixedPointMath.QuantizationSettings.Mode == FixedPointMath.QuantizationSettings.FilterKind.Single)
				{
					feedforward.GetRow(FilterDesigner.SosMatrix, i, 0, 3);
					feedback.GetRow(FilterDesigner.SosMatrix, i, 3, 3);

					feedforward = FixedPointMath.RoundVector(feedforward);
					feedback = FixedPointMath.RoundVector(feedback);

					gain = FixedPointMath.RoundToFloatPrecision(FilterDesigner.SectionWeights.Values[i]);
				}
				else if (FixedPointMath.QuantizationSettings.Mode == FixedPointMath.QuantizationSettings.FilterKind.FixedPoint)
				{
					feedforward.GetRow(FilterDesigner.SosMatrixC, i, 0, 3);
					feedback.GetRow(FilterDesigner.SosMatrixC, i, 3, 3);

					feedforward = FixedPointMath.RoundScaledVector(feedforward);
					feedback = FixedPointMath.RoundScaledVector(feedback);

					gain = 1.0;

					if (i == 0)
						cells[i].Scale = FilterDesigner.SectionGains.Values[0];
				}
				// if transfer function changed
				if (cells[i].FeedbackCoeffs != feedback || cells[i].FeedforwardCoeffs != feedforward || cells[i].Gain != gain)
				{
					cells[i].SetCoefficients(feedforward, feedback, gain);
					changed = true;
				}
			}

			// When any section has changed, every section's state is resized, not just the changed
			// ones, and a status message is shown.
			if (changed)
			{
				for (i = 0; i < FilterDesigner.SectionTotal; i++)
					cells[i].ResizeState();

				ShowStatus(EncodedStringTable.ReadPrefixedString( 13326 ), 0);
			}
		}

		/// <summary>
		/// Assumes each series already holds at least BinCount points; any exception ends the
		/// update silently. The non-linear branch leaves series 1 and 3 untouched.
		/// </summary>
		private void UpdateChartPoints()
		{
			int i;

			try
			{
				if (AppSettings.ActiveDisplayOptions.IsLinear)
				{
					for (i = 0; i < AppSettings.BinCount; i++)
					{
						chart.Series[0].Points[i].XValue = i;
						chart.Series[0].Points[i].YValues[0] = AppSettings.TimeVector.CValues[i].Re;

						chart.Series[1].Points[i].XValue = i;
						chart.Series[1].Points[i].YValues[0] = AppSettings.TimeVector.CValues[i].Im;

						chart.Series[2].Points[i].XValue = i;
						chart.Series[2].Points[i].YValues[0] = AppSettings.FrequencyVector.CValues[i].Re;

						chart.Series[3].Points[i].XValue = i;
						chart.Series[3].Points[i].YValues[0] = AppSettings.FrequencyVector.CValues[i].Im;
					}
				}
				else
				{
					for (i = 0; i < AppSettings.BinCount; i++)
					{
						// X is the time-axis value divided by BaseFrequency.
						chart.Series[0].Points[i].XValue = channelProcessor.TimeAxis.Values[i] / AppSettings.BaseFrequency;
						chart.Series[0].Points[i].YValues[0] = AppSettings.MagnitudeVector.Values[i];

						chart.Series[2].Points[i].XValue = channelProcessor.TimeAxis.Values[i] / AppSettings.BaseFrequency;
						if (!AppSettings.IsSeeking)
							chart.Series[2].Points[i].YValues[0] = AppSettings.PhaseVector.Values[i];
						else
							chart.Series[2].Points[i].YValues[0] = AverageRow(AppSettings.PhaseVector.Values[i] - AppSettings.MagnitudeVector.Values[i], i);
					}
				}
			}
			catch
			{
			}
		}

		private void ShowMarkersForm(object sender, EventArgs e)
		{
			// The assignment stores the lookup result either way, so ActiveMarkers ends up
			// pointing to the open form or to the new one.
			if ((AppSettings.ActiveMarkers = (MainForm)FindOpenForm( typeof( MainForm ) )) == null)
			{
				AppSettings.ActiveMarkers = new MainForm();
				AppSettings.ActiveMarkers.Show();
			}
			else
				AppSettings.ActiveMarkers.Select();
		}

		/// <summary>
		/// Matches the exact runtime type, so subclasses are not found. Returns the first match in
		/// OpenForms order, or null.
		/// </summary>
		private static System.Windows.Forms.Form FindOpenForm( System.Type type )
		{
			foreach (System.Windows.Forms.Form form in Application.OpenForms)
				if (form.GetType() == type)
					return form;

			return null;
		}

		private void ZoomAtPoint( double x, double y, bool zoomIn )
		{
			// The offset is in interval units: with an X minimum of 0, an interval of 2 and x = 7,
			// xOffset is 3.5.
			double xOffset = (x - chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisX.Minimum) / chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisX.Interval;
			double yOffset = Math.Abs((y - chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisY.Minimum) / chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisY.Interval);

			int xIndex = 0, yIndex = 0;


			// Picks the entry equal to the current X interval, or else the one just below the
			// first larger entry. If no entry is equal or larger, xIndex stays 0.
			for (int i = 0; i < AppSettings.FrequencyTable.Length; i++)
				if (AppSettings.FrequencyTable[i] == chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisX.Interval)
				{
					xIndex = i;
					break;
				}
				else if (AppSettings.FrequencyTable[i] > chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisX.Interval)
				{
					if (i > 0)
						xIndex = i - 1;
					else
						xIndex = i;
					break;
				}

			// yIndex becomes the last exact match in TimeBaseTable, or 0 if none matches.
			for (int i = 0; i < AppSettings.TimeBaseTable.Length; i++)
				if (AppSettings.TimeBaseTable[i] == chart.ChartAreas[EncodedStringTable.ReadPrefixedString( 8380 )].AxisY.Interval)
					yIndex = i;

			// Zooming in steps both indices down by one and zooming out steps them up. Y moves
			// only with autoScaleCheckBox cleared; X moves only with autoScaleCheck cleared and
			// either autoRadio checked or a linear display.
			if (zoomIn)
			{
				if (!autoScaleCheckBox.Checked)
					yIndex--;

				if (!autoScaleCheck.Checked)
				{
					if (autoRadio.Checked || AppSettings.ActiveDisplayOptions.IsLinear)
						xIndex--;
				}
			}
			else
			{
				if (!autoScaleCheckBox.Checked)
					yIndex++;

				if (!autoScaleCheck.Checked)
				{
					if (autoRadio.Checked || AppSettings.ActiveDisplayOptions.IsLinear)
						xIndex++;
				}
			}

			AdjustAxes(x, xOffset, y, yOffset, xIndex, yIndex);
		}
	}
}
