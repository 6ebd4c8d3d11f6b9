/*
 * Fits the chart's secondary Y axis and a scale held in settings to the current data, and writes
 * computed zeros and poles into two scatter series of a plot chart. UpdateAxisScale takes a range
 * from one of three data arrays chosen by AppSettings.LineWidth and picks an interval from
 * AppSettings.LongTimeTable. It sets the axis maximum and minimum from that interval, then calls
 * ComputeIntervals, which runs the same table search on a settings-based range and stores the
 * result in CurrentStep, ScaleMaximum and ScaleMinimum. UpdateChartSeries2 fills series 7 and 8
 * point by point, together with matching entry arrays in AppSettings.
 */
using App.Charting;
using System;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;

namespace App.Charting {
  public partial class MainForm3 : Form
  {
    
    /// <summary>
    /// Works only on settings values, not the chart axis. For LineWidth 1 the range runs from the
    /// minimum of Data.Unwrapped times DegreesPerRadian up to MaxRange, and for 2 or 3 from
    /// MinFrequency to MaxFrequency. Any other LineWidth leaves the range at 0 to 0.
    /// </summary>
    private void ComputeIntervals()
    {
      double a=0;
      double b=0;

      if (AppSettings.LineWidth == 1)
      {
        b = AppSettings.MaxRange;
        a = Data.Unwrapped.Min() * Data.DegreesPerRadian;
      }

      if (AppSettings.LineWidth == 2 || AppSettings.LineWidth == 3)
      {
        b = AppSettings.MaxFrequency;
        a = AppSettings.MinFrequency;
      }


      // This is a rough step per grid division. Math.Round rounds halves to even, so a span of 25
      // over 10 divisions gives 2, not 3. A result of 0 is forced to 1 so the table search has a
      // positive target.
      double c = Math.Round((b - a) / (AppSettings.GridDivisions));
      if (c==0)  c=1;

      int d;
      // CurrentStep becomes the first table index whose step exceeds c, and keeps its previous
      // value if no entry does. For example, with c = 10 and a table holding 5, 10, 20, 50 in that
      // order, the index of 20 is chosen.
      for (d = 0; d < AppSettings.LongTimeTable.Length; ++d)
        if (AppSettings.LongTimeTable[d] > c)
        {
          AppSettings.CurrentStep = d;
          break;
        }

      int e = d;

      bool f = false;
      // Looks for the smallest multiple, from 0 to 10, of the current step that exceeds b, and
      // moves to the next table entry if none does. Continuing the example with b = 100, step 20
      // gives 120 at i = 6. For b below 0, i = 0 already qualifies and ScaleMaximum becomes 0. If
      // the table runs out, ScaleMaximum is left unchanged.
      while (!f && (AppSettings.CurrentStep <= AppSettings.LongTimeTable.Length - 1))
      {
        for (int i = 0; i <= 10; ++i)
          if (AppSettings.LongTimeTable[AppSettings.CurrentStep] * i > b)
          {
            AppSettings.ScaleMaximum = AppSettings.LongTimeTable[AppSettings.CurrentStep]*i;
            f = true;
            break;
          }
        if (!f) AppSettings.CurrentStep++;
      }

      // The loop ends when ScaleMinimum reaches a or CurrentStep reaches the table end. Each pass
      // moves to the next larger step and widens the span below ScaleMaximum.
      while (AppSettings.ScaleMinimum > a && AppSettings.CurrentStep < AppSettings.LongTimeTable.Length)
        AppSettings.ScaleMinimum = AppSettings.ScaleMaximum - AppSettings.LongTimeTable[AppSettings.CurrentStep++]* AppSettings.GridDivisions;
    }

    /// <summary>
    /// Unlike ComputeIntervals, this takes its range from the data arrays themselves: GroupDelay,
    /// DeltaSpan or SumRe for LineWidth 1, 2 or 3. The axis gets exactly ten intervals below its
    /// maximum.
    /// </summary>
    private void UpdateAxisScale()
    {
      double a=0;
      double b=0;

      if (AppSettings.LineWidth == 1)
      {
        b = Data.GroupDelay.Max();
        a = Data.GroupDelay.Min();
      }
      if (AppSettings.LineWidth == 2)
      {
        b = Data.DeltaSpan.Max();
        a = Data.DeltaSpan.Min();
      }
      if (AppSettings.LineWidth == 3)
      {
        b = Data.SumRe.Max();
        a = Data.SumRe.Min();
      }


      double c = Math.Round((b - a) / (AppSettings.GridDivisions));
      if (c==0)  c=1;

      int d;
      // Sets the axis interval to the first table step above c. If none exceeds c, the interval
      // keeps its previous value and e equals the table length, which skips both search loops
      // below.
      for (d = 0; d < AppSettings.LongTimeTable.Length; ++d)
        if (AppSettings.LongTimeTable[d] > c)
        {
          chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Interval = AppSettings.LongTimeTable[d];
          break;
        }

      int e = d;

      // f carries the sign of b. For negative b every product is 0 or negative, and i = 0 already
      // exceeds b, so the maximum becomes 0.
      double f=-1;
      if (b >= 0) f=1;

      bool g = false;
      // When no multiple up to 10 exceeds b, the interval is replaced by table entries starting at
      // index e and the search repeats. ScaleMaximum mirrors whatever maximum is found.
      while (!g && e < AppSettings.LongTimeTable.Length - 1)
      {
        for (int i = 0; i <= 10; ++i)
          if (chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Interval * i * f > b)
          {
            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Maximum = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Interval * i * f;
            AppSettings.ScaleMaximum = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Maximum;
            g = true;
            break;
          }
        if (!g) chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Interval = AppSettings.LongTimeTable[e++];
      }


      // The minimum sits ten intervals below the maximum, so a maximum of 120 with interval 20
      // gives -80. While that still lies above the data minimum a, each pass moves to the next
      // table step, widening the span.
      chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Minimum = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Maximum - chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Interval * 10;
      while (chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Minimum > a && e < AppSettings.LongTimeTable.Length - 1)
      {
        chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Interval = AppSettings.LongTimeTable[++e];
        chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Minimum = chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Maximum - chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.Interval * 10;
      }

      // Runs last, so the settings scale is recomputed after the axis is set; it reads only
      // settings and data, not the axis values.
      ComputeIntervals();
    }

    /// <summary>
    /// Which block runs depends on FilterSettings.Title matching one of two table strings. If it
    /// matches neither, only the status update and refresh happen.
    /// </summary>
    private void UpdateChartSeries2()
    {
      int a,b,c,d;
      Dew.Math.Vector e,f,g,h,i,j,k;

      if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))
      {
        if (checkBoxComplex.Checked)
        {
          c = 0;
          d = 0;
          f = default(Dew.Math.Vector);
          g = default(Dew.Math.Vector);
          i = default(Dew.Math.Vector);
          j = default(Dew.Math.Vector);

          // Both polynomial vectors are reallocated as complex with four slots per section; this
          // method does not fill them.
          Data.NumeratorPoly= new Dew.Math.Vector(FilterDesigner.SectionTotal*4);
          Data.NumeratorPoly.Complex = true;
          Data.DenominatorPoly= new Dew.Math.Vector(FilterDesigner.SectionTotal*4);
          Data.DenominatorPoly.Complex = true;

          // For each section, row values read from offset 0 feed series 7 and those from offset 3
          // feed series 8, once from SosMatrix and once from SosMatrixC. Only the SosMatrixC roots
          // are plotted; the count of SosMatrix roots sets how many points the section adds.
          for (b = 0; b < FilterDesigner.SectionTotal; ++b)
          {
            f.GetRow(FilterDesigner.SosMatrix,b, 0,3);
            e = Data.ComputeQuarticRoots(f);
            i.GetRow(FilterDesigner.SosMatrixC,b, 0,3);
            h = Data.ComputeQuarticRoots(i);
            k= new Dew.Math.Vector(e.Length * 2);
            k.Complex = true;
            h = h + k;
            
            // c and d keep counting across sections, so each section's roots follow the previous
            // section's roots in the series. Each entry records the 1-based section number b + 1.
            for (a = 0; a < e.Length; ++a)
            {
              plotChart.Series[7].Points[c].SetValueXY(h.CValues[a].Re, h.CValues[a].Im);
              AppSettings.QuaternaryEntries[c] = new AppSettings.ComplexEntry(h.CValues[a], false, false, b + 1, true);
              c++;
            }
            g.GetRow(FilterDesigner.SosMatrix,b, 3,3);
            e = Data.ComputeQuarticRoots(g);
            j.GetRow(FilterDesigner.SosMatrixC,b, 3,3);
            h = Data.ComputeQuarticRoots(j);
            k= new Dew.Math.Vector(e.Length * 2);
            k.Complex = true;
            h = h + k;
            for (a = 0; a < e.Length; ++a)
            {
              plotChart.Series[8].Points[d].SetValueXY(h.CValues[a].Re, h.CValues[a].Im);
              AppSettings.TertiaryEntries[d] = new AppSettings.ComplexEntry(h.CValues[a], true, false, b + 1, true);
              d++;
            }
          }

          // Slots from DesignZeroCount up to BufferSize are parked at (-100, -100), off the plot, and
          // marked with section -1, so leftover points from an earlier design do not show.
          for (a = AppSettings.DesignZeroCount; a < AppSettings.BufferSize; ++a)
          {
            plotChart.Series[7].Points[a].SetValueXY(-100, -100);
            AppSettings.QuaternaryEntries[a] = new AppSettings.ComplexEntry(Data.OneC, false, false, -1, true);
          }
          for (a =AppSettings.DesignPoleCount; a < AppSettings.BufferSize; ++a)
          {
            plotChart.Series[8].Points[a].SetValueXY(-100, -100);
            AppSettings.TertiaryEntries[a] = new AppSettings.ComplexEntry(Data.OneC, true, false, -1, true);
          }
        }
        else
        {
          // Without the complex option, all roots come from the full polynomials and are tagged as
          // section 1. Nothing is plotted when DesignZeroCount exceeds BufferSize, and pole points
          // are capped at BufferSize.
          FilterDesigner.Zeros = Data.ComputeRoots(FilterDesigner.NumPoly);
          FilterDesigner.Poles = Data.ComputeRoots(FilterDesigner.DenPoly);
          if (AppSettings.DesignZeroCount <= AppSettings.BufferSize)
          {
            for (a = 0; a < AppSettings.DesignZeroCount; ++a)
            {
              plotChart.Series[7].Points[a].SetValueXY(FilterDesigner.Zeros.CValues[a].Re, FilterDesigner.Zeros.CValues[a].Im);
              AppSettings.QuaternaryEntries[a] = new AppSettings.ComplexEntry(FilterDesigner.Zeros.CValues[a], false, false, 1, true);
            }
            for (a = AppSettings.DesignZeroCount; a < AppSettings.BufferSize; ++a)
            {
              plotChart.Series[7].Points[a].SetValueXY(-100, -100);
              AppSettings.QuaternaryEntries[a] = new AppSettings.ComplexEntry(Data.OneC, false, false, -1, true);
            }
            for (a = 0; a < AppSettings.DesignPoleCount && a < AppSettings.BufferSize; ++a)
            {
              plotChart.Series[8].Points[a].SetValueXY(FilterDesigner.Poles.CValues[a].Re, FilterDesigner.Poles.CValues[a].Im);
              AppSettings.TertiaryEntries[a] = new AppSettings.ComplexEntry(FilterDesigner.Poles.CValues[a], true, false, 1, true);
            }
            for (a = AppSettings.DesignPoleCount; a < AppSettings.BufferSize; ++a)
            {
              plotChart.Series[8].Points[a].SetValueXY(-100, -100);
              AppSettings.TertiaryEntries[a] = new AppSettings.ComplexEntry(Data.OneC, true, false, -1, true);
            }
          }
        }
        // Runs after both the complex and the plain branch, but only for the first title.
        Data.CheckStability();
      }
      // This title plots zeros only. Every pole slot is parked off the plot, and its entry passes
      // true as the third flag, unlike the other branches.
      if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636))
      {
        FilterDesigner.Zeros = Data.ComputeRoots(FilterDesigner.NumPoly);
        if (AppSettings.DesignZeroCount <= AppSettings.BufferSize)
        {
          for (a = 0; a < AppSettings.DesignZeroCount; ++a)
          {
            plotChart.Series[7].Points[a].SetValueXY(FilterDesigner.Zeros.CValues[a].Re, FilterDesigner.Zeros.CValues[a].Im);
            AppSettings.ZeroEntries[a] = new AppSettings.ComplexEntry(FilterDesigner.Zeros.CValues[a], false, false, 1, true);
          }
          for (a = AppSettings.DesignZeroCount; a < AppSettings.BufferSize; ++a)
          {
            plotChart.Series[7].Points[a].SetValueXY(-100, -100);
            AppSettings.ZeroEntries[a] = new AppSettings.ComplexEntry(Data.OneC, false, false, -1, true);
          }
          for (a = 0; a < AppSettings.BufferSize; ++a)
          {
            plotChart.Series[8].Points[a].SetValueXY(-100, -100);
            AppSettings.PoleEntries[a] = new AppSettings.ComplexEntry(Data.OneC, true, true, -1, true);
          }
        }
      }

      // The status text is set before the chart is redrawn with the new points.
      UpdateStatus(EncodedStringTable.ReadPrefixedString(30828));
      plotChart.Refresh();
    }
  }
}
