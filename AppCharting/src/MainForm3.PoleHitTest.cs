/*
 * Finds which pole or zero marker lies under the mouse, records it as the selection, and recolours
 * and resizes markers to show it. OnChartMouseMove2 converts the cursor to axis values and calls
 * IsNearPoint, which writes SelectedRootIndex and SelectedIsPole into AppSettings. The marking
 * steps and ShowValues then read those shared fields. Series 0 is indexed in step with ZeroEntries
 * and series 1 with PoleEntries. FindSelectedIndex also recolours the conjugate-linked point that
 * VectorConversion.FindAdjacentIndex reports, and SetMarkerSizesFor makes the same selection from
 * an entry id instead of a position.
 */
using System.Windows.Forms;
using Dew.Math;
using Dew.Math.Units;
using System.Drawing;

namespace App.Charting
{
	public partial class MainForm3 : Form
	{
		/// <summary>
		/// Builds a 10-pixel square around the pixel (x, y) in axis units and returns true for the
		/// first point inside it, inclusive of the edges; for example x = 100 tests axis values
		/// between pixels 95 and 105.
		/// </summary>
		private bool IsNearPoint(int x, int y)
		{
			// Cleared first, so a miss or a failed conversion leaves no selection.
			AppSettings.SelectedRootIndex = -1;

			int index;
			double minX = 0d, maxX = 0d, minY = 0d, maxY = 0d;

			try
			{
				// Any exception from the pixel conversions returns false with SelectedRootIndex
				// still -1.
				minX = plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.PixelPositionToValue(x - 5);
				maxX = plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.PixelPositionToValue(x + 5);
				// y + 5 gives the lower bound because pixel y grows downward while a non-reversed
				// Y axis grows upward.
				minY = plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.PixelPositionToValue(y + 5);
				maxY = plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.PixelPositionToValue(y - 5);
			}
			catch
			{
				return false;
			}

			// Series 1 is searched before series 0, so where points overlap the one in series 1
			// wins and SelectedIsPole is set true.
			for (index = 0; index < AppSettings.DesignPoleCount + AppSettings.AddedPoleCount; index++)
			{
				// The loop bound assumes series 1 holds at least DesignPoleCount + AddedPoleCount
				// points.
				if (plotChart.Series[1].Points[index].XValue >= minX && plotChart.Series[1].Points[index].XValue <= maxX &&
					plotChart.Series[1].Points[index].YValues[0] >= minY && plotChart.Series[1].Points[index].YValues[0] <= maxY)
				{
					// A MinimumIndex of -10 accepts any point; otherwise only points whose entry
					// Index equals it can be picked.
					if (AppSettings.PoleEntries[index].Index == AppSettings.MinimumIndex || AppSettings.MinimumIndex == -10)
					{
						AppSettings.SelectedRootIndex = index;
						AppSettings.SelectedIsPole = true;
						// Every successful hit also sets IsCalibrating.
						AppSettings.IsCalibrating = true;
						return true;
					}
				}
			}

			// Reached only when no point in series 1 matched; SelectedIsPole false marks a hit in
			// series 0.
			for (index = 0; index < AppSettings.DesignZeroCount + AppSettings.AddedZeroCount; index++)
			{
				if (plotChart.Series[0].Points[index].XValue >= minX && plotChart.Series[0].Points[index].XValue <= maxX &&
					plotChart.Series[0].Points[index].YValues[0] >= minY && plotChart.Series[0].Points[index].YValues[0] <= maxY)
				{
					if (AppSettings.ZeroEntries[index].Index == AppSettings.MinimumIndex || AppSettings.MinimumIndex == -10)
					{
						AppSettings.SelectedRootIndex = index;
						AppSettings.SelectedIsPole = false;
						AppSettings.IsCalibrating = true;
						return true;
					}
				}
			}

			// No point in either series lay in the square, or none passed the MinimumIndex filter.
			return false;
		}
		
		/// <summary>
		/// Records the cursor position in axis units on every move. Only when ShowTooltips is off
		/// does it hit-test, redraw, mark the found point, switch to the SizeAll cursor and show
		/// the point's polar values.
		/// </summary>
		private void OnChartMouseMove2(object sender, MouseEventArgs e)
		{
			bool hasConjugate = false;
			int savedTriggerIndex;
			TCplx polar;

			AppSettings.ShowLegend = true;

			// These defaults never reach DragStartX/Y, because a failed conversion returns before
			// the store.
			double valueX = AppSettings.DragStartX;
			double valueY = AppSettings.DragStartY;

			try
			{
				valueX = plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.PixelPositionToValue(e.X);
				valueY = plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.PixelPositionToValue(e.Y);
			}
			catch
			{
				return;
			}

			AppSettings.DragStartX = valueX;
			AppSettings.DragStartY = valueY;

			if (!AppSettings.ShowTooltips)
			{
				if (IsNearPoint(e.X, e.Y))
				{
					if (EnableCheck.Checked && StartButton.Enabled)
					{
						// PlotRoots runs with SelectedRootIndex at -1 and the hit index is put back
						// afterwards, so the rest of this handler still addresses the point found
						// by IsNearPoint.
						savedTriggerIndex = AppSettings.SelectedRootIndex;
						AppSettings.SelectedRootIndex = -1;
						PlotRoots();
						AppSettings.SelectedRootIndex = savedTriggerIndex;
					}

					ApplyMarkerStyle(LockCheckBox.Checked);
					UpdatePolarPlot();
					ResetMarkerSizes();

					// Placeholder only; both branches below overwrite it.
					polar = Data.EpsilonC;

					if (!AppSettings.SelectedIsPole)
					{
						// Zeros are marked by border colour, poles by fill colour.
						plotChart.Series[0].Points[AppSettings.SelectedRootIndex].BorderColor = Color.Green;
						polar = Math387.CartToPolar(Math387.Cplx(plotChart.Series[0].Points[AppSettings.SelectedRootIndex].XValue, plotChart.Series[0].Points[AppSettings.SelectedRootIndex].YValues[0]));
						hasConjugate = AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].IsConjugateLinked;
					}
					else
					{
						// Fill is red at magnitude 1 or more and green below. The magnitude is
						// rounded here, while HighlightPoint and FindSelectedIndex compare it
						// unrounded, so a point very near 1 can get different colours from the two
						// paths.
						if (VectorConversion.RoundTo(ComputeMagnitude(plotChart.Series[1].Points[AppSettings.SelectedRootIndex].XValue, plotChart.Series[1].Points[AppSettings.SelectedRootIndex].YValues[0]), 4d) >= 1d)
							plotChart.Series[1].Points[AppSettings.SelectedRootIndex].Color = Color.Red;
						else
							plotChart.Series[1].Points[AppSettings.SelectedRootIndex].Color = Color.Green;

						polar = Math387.CartToPolar(Math387.Cplx(plotChart.Series[1].Points[AppSettings.SelectedRootIndex].XValue, plotChart.Series[1].Points[AppSettings.SelectedRootIndex].YValues[0]));
						hasConjugate = AppSettings.PoleEntries[AppSettings.SelectedRootIndex].IsConjugateLinked;
					}

					Cursor = Cursors.SizeAll;
					AppSettings.KeepExtraPolynomials = false;

					// The conjugate flag is passed as FindSelectedIndex's highlight argument, so
					// it yields the adjacent index only for a linked point and -1 otherwise.
					ShowValues(polar.Re, polar.Im, FindSelectedIndex(hasConjugate));
				}
				else
					ApplyMarkerStyle(false);

				// Runs after both hit and miss, but not when ShowTooltips is on.
				UpdateNavigation();
			}
		}
		
		/// <summary>
		/// Modulus of re + i·im; for example (0.6, 0.8) gives 1, which the callers colour red.
		/// </summary>
		private double ComputeMagnitude(double re, double im)
		{
			return Math387.CAbs(Math387.Cplx(re, im));
		}

		/// <summary>
		/// Recolours the point FindAdjacentIndex returns, in the series chosen by SelectedIsPole,
		/// and does nothing when it returns -1. Unhighlighting uses a semi-transparent blue (alpha
		/// 200).
		/// </summary>
		private void HighlightPoint(bool highlight)
		{
			int index;

			if ((index = VectorConversion.FindAdjacentIndex()) > -1)
			{
				if (!AppSettings.SelectedIsPole)
				{
					if (highlight)
						plotChart.Series[0].Points[index].BorderColor = Color.Green;
					else
						plotChart.Series[0].Points[index].BorderColor = Color.FromArgb(200, 40, 144, 255);
				}
				else
				{
					if (ComputeMagnitude(plotChart.Series[1].Points[index].XValue, plotChart.Series[1].Points[index].YValues[0]) >= 1d)
						plotChart.Series[1].Points[index].Color = Color.Red;
					else
						plotChart.Series[1].Points[index].Color = Color.Green;

					// The red or green set just above survives only when highlight is true.
					if (!highlight)
						plotChart.Series[1].Points[index].Color = Color.FromArgb(200, 40, 144, 255);
				}
			}
		}
		
		/// <summary>
		/// Does HighlightPoint's recolouring, but only when the current selection's entry is
		/// conjugate-linked, then returns the adjacent index if highlight is true and -1 otherwise.
		/// </summary>
		private int FindSelectedIndex(bool highlight)
		{
			bool hasConjugate = false;
			int index;

			if (AppSettings.SelectedIsPole)
			{
				// Only the current point's conjugate flag, chosen by SelectedIsPole, decides whether
				// the linked point is recoloured at all.
				if (AppSettings.PoleEntries[AppSettings.SelectedRootIndex].IsConjugateLinked)
					hasConjugate = true;
			}
			else
			{
				if (AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].IsConjugateLinked)
					hasConjugate = true;
			}

			// -1 means no adjacent point, and nothing is recoloured.
			index = VectorConversion.FindAdjacentIndex();

			if (hasConjugate && index > -1)
			{
				if (!AppSettings.SelectedIsPole)
				{
					if (highlight)
						plotChart.Series[0].Points[index].BorderColor = Color.Green;
					else
						plotChart.Series[0].Points[index].BorderColor = Color.FromArgb(200, 40, 144, 255);
				}
				else
				{
					if (ComputeMagnitude(plotChart.Series[1].Points[index].XValue, plotChart.Series[1].Points[index].YValues[0]) >= 1d)
						plotChart.Series[1].Points[index].Color = Color.Red;
					else
						plotChart.Series[1].Points[index].Color = Color.Green;

					if (!highlight)
						plotChart.Series[1].Points[index].Color = Color.FromArgb(200, 40, 144, 255);
				}
			}

			// Even a found index is hidden from the caller when highlight is false.
			if (!highlight)
				index = -1;

			return index;
		}
		
		/// <summary>
		/// Enlarges markers whose entry Index equals the current index; series 7 and 8 are touched
		/// only when the quantization mode is 2.
		/// </summary>
		private void ResetMarkerSizes()
		{
			int index;
			// Markers are only enlarged here; markers that do not match keep whatever size they
			// had.
			int currentIndex = GetSelectedRootSection();

			try
			{
				// Walks BufferSize entries of both arrays and series. An index out of range ends
				// the loop in the empty catch, which also skips the Refresh.
				for (index = 0; index < AppSettings.BufferSize; index++)
				{
					if (AppSettings.ZeroEntries[index].Index == currentIndex)
					{
						plotChart.Series[0].Points[index].MarkerSize = 18;

						if (FixedPointMath.QuantizationSettings.Mode == 2)
							plotChart.Series[7].Points[index].MarkerSize = 18;
					}

					if (AppSettings.PoleEntries[index].Index == currentIndex)
					{
						plotChart.Series[1].Points[index].MarkerSize = 18;

						if (FixedPointMath.QuantizationSettings.Mode == 2)
							plotChart.Series[8].Points[index].MarkerSize = 18;
					}
				}

				plotChart.Refresh();
			}
			catch
			{

			}
		}

		/// <summary>
		/// When several entries share the id, the last match in index order sets SelectedRootIndex, and
		/// a primary match at the same index wins over a secondary one.
		/// </summary>
		private void SetMarkerSizesFor(int id)
		{
			// A zero match sets SelectedIsPole false and a pole match sets it true, so the final
			// pair describes the last point matched.
			int index;
			bool found = false, hasConjugate = false;
			TCplx polar;

			try
			{
				for (index = 0; index < AppSettings.BufferSize; index++)
				{
					if (AppSettings.ZeroEntries[index].Index == id)
					{
						if (FixedPointMath.QuantizationSettings.Mode == 2)
						{
							plotChart.Series[7].Points[index].MarkerSize = 18;
							plotChart.Series[7].Points[index].MarkerBorderWidth = 2;
						}

						plotChart.Series[0].Points[index].MarkerSize = 18;
						// Zeros get a thicker border here, but the pole marker in series 1 only
						// gets the larger size.
						plotChart.Series[0].Points[index].MarkerBorderWidth = 2;

						AppSettings.SelectedRootIndex = index;
						AppSettings.SelectedIsPole = false;
						found = true;
					}

					if (AppSettings.PoleEntries[index].Index == id)
					{
						if (FixedPointMath.QuantizationSettings.Mode == 2)
						{
							plotChart.Series[8].Points[index].MarkerSize = 18;
							plotChart.Series[8].Points[index].MarkerBorderWidth = 2;
						}

						plotChart.Series[1].Points[index].MarkerSize = 18;
						AppSettings.SelectedRootIndex = index;
						AppSettings.SelectedIsPole = true;
						found = true;
					}
				}

				// Marks the selected point and shows its values the same way OnChartMouseMove2
				// does.
				if (found)
				{
					if (!AppSettings.SelectedIsPole)
					{
						plotChart.Series[0].Points[AppSettings.SelectedRootIndex].BorderColor = Color.Green;
						polar = Math387.CartToPolar(Math387.Cplx(plotChart.Series[0].Points[AppSettings.SelectedRootIndex].XValue, plotChart.Series[0].Points[AppSettings.SelectedRootIndex].YValues[0]));
						hasConjugate = AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].IsConjugateLinked;
					}
					else
					{
						if (VectorConversion.RoundTo(ComputeMagnitude(plotChart.Series[1].Points[AppSettings.SelectedRootIndex].XValue, plotChart.Series[1].Points[AppSettings.SelectedRootIndex].YValues[0]), 4d) >= 1d)
							plotChart.Series[1].Points[AppSettings.SelectedRootIndex].Color = Color.Red;
						else
							plotChart.Series[1].Points[AppSettings.SelectedRootIndex].Color = Color.Green;

						polar = Math387.CartToPolar(Math387.Cplx(plotChart.Series[1].Points[AppSettings.SelectedRootIndex].XValue, plotChart.Series[1].Points[AppSettings.SelectedRootIndex].YValues[0]));
						hasConjugate = AppSettings.PoleEntries[AppSettings.SelectedRootIndex].IsConjugateLinked;
					}

					ShowValues(polar.Re, polar.Im, FindSelectedIndex(hasConjugate));
				}

				// Runs whether or not any entry matched the id.
				plotChart.Refresh();
			}
			catch
			{
			}
		}
	}
}
