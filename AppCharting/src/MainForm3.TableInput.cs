/*
 * Handles the manual-input side of a charting form. It checks a typed level against bounds derived
 * from Data.SampleRate, copies band edges and gains from two grids into AppSettings.BandTable
 * before a chain of rebuild, filter-design and redraw calls, and validates an index typed into one
 * of two text boxes. ValidateInputs and LoadTableData choose which box or grid to read by
 * comparing FilterSettings.Title with two table strings. AppSettings.DesignWarningFlags[4] is set
 * by validation and then decides whether the save or apply button is enabled. ResetControls
 * switches back to automatic mode, recomputing Multiplier and the frequency range from
 * unitComboBox before redrawing.
 */
namespace App.Charting {
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using System.ComponentModel;

  public partial class MainForm3 : System.Windows.Forms.Form {

    /// <summary>
    /// Moves the first point of chart series 6 to the normalization point, and only while
    /// NormalizeGain is set. X is NormalizationValues[1] times InputScale divided by Multiplier,
    /// and Y is NormalizationValues[0]. For example, 1000 with InputScale 1 and Multiplier 2 gives
    /// X = 500.
    /// </summary>
    void UpdateChartPoint() {

      double hz = 0.0;

      if (AppSettings.NormalizeGain == false)
        return;

      hz = AppSettings.NormalizationValues[1] * AppSettings.InputScale / AppSettings.Multiplier;
      // A computed X of exactly zero is plotted at 0.0001 instead. Any other value, negatives
      // included, is used as is.
      if (hz == 0.0f)
        chart.Series[6].Points[0].SetValueXY(0.0001, new object[] { AppSettings.NormalizationValues[0] });
      else
        chart.Series[6].Points[0].SetValueXY(hz, new object[] { AppSettings.NormalizationValues[0] });

    }//end UpdateChartPoint

    void OnInputChanged2(object sender, EventArgs e) {
      Recalculate();
    }//end OnInputChanged2

    private void OnValueChanged2(object sender, System.EventArgs e) {
      Recalculate();
    }//end OnValueChanged2

    /// <summary>
    /// Events raised before isReady is set leave the indicators untouched.
    /// </summary>
    private void OnReloadIfReady(object sender, System.EventArgs e) {
      if (isReady)
        Recalculate();
    }//end OnReloadIfReady

    /// <summary>
    /// Shows the typed level plus ten times the selected correction factor. It then shows okPicture
    /// and enables nextButton only when that level passes all the range checks.
    /// </summary>
    private void Recalculate() {

      double rms = 0.0f;
      double spl = 0.0f;
      double get_correction_factor = 0.0f;

      // If any lookup or parse fails, spl becomes -SampleRate. Values assigned before the failure
      // keep their values, and the rest stay 0.
      try {
        rms = AppSettings.ScaleSteps[firstCombo.SelectedIndex];
        spl = Convert.ToDouble(inputCombo.Text);
        get_correction_factor = AppSettings.FrequencyTable[secondCombo.SelectedIndex];
      } catch {
        spl = -Data.SampleRate;
      }

      // For example, input 90 with factor 0.5 shows "95" followed by the FilterNames entry at
      // firstCombo's index.
      resultLabel.Text = (spl + (double)(get_correction_factor * 10.0)).ToString() + AppSettings.FilterNames[firstCombo.SelectedIndex];

      // The non-short-circuit & evaluates every condition: spl times rms must lie in
      // [-SampleRate·InputScale/2, SampleRate·InputScale/2), spl must be whole, and the corrected
      // level times rms must stay below the upper bound. For example, SampleRate 48000 and
      // InputScale 1 give a bound of 24000, so spl 90 with rms 2 gives 180, which is in range.
      if ((
          (spl * rms) >= (-Data.SampleRate * AppSettings.InputScale / 2))
          &
          ((spl * rms) < (Data.SampleRate * AppSettings.InputScale / 2))
        &
        (spl == VectorConversion.RoundTo(spl, 0))
        &
        ((spl + (double)(get_correction_factor * 10.0)) * rms) < (Data.SampleRate * AppSettings.InputScale / 2))
        if ((spl + (double)(get_correction_factor * 10.0)) < 10000) {
          // Reached only when the corrected level is also below 10000.
          okPicture.Visible = true;
          alertPicture.Visible = false;
          nextButton.Enabled = true;
        } else {
          alertPicture.Visible = true;
          okPicture.Visible = false;
          nextButton.Enabled = false;
        }
      else {
        alertPicture.Visible = true;
        okPicture.Visible = false;
        nextButton.Enabled = false;
      }//end if
    }//end Recalculate

    /// <summary>
    /// Manual mode enables the four inputs and clears both indicators before Recalculate sets one
    /// of them. Unchecking hands over to ResetControls.
    /// </summary>
    void OnManualModeChanged(object sender, EventArgs e) {

      if (manualRadio.Checked) {

        //Desativa o botão para validar a janela
        nextButton.Enabled = false;

        inputCombo.Enabled = true;
        resultLabel.Enabled = true;
        firstCombo.Enabled = true;
        secondCombo.Enabled = true;

        alertPicture.Visible = false;
        okPicture.Visible = false;

        Recalculate();
      } else
        ResetControls();
    }//end OnManualModeChanged

    void ResetControls() {

      //Desativa o botão para validar a janela
      nextButton.Enabled = false;

      inputCombo.Enabled = false;
      resultLabel.Enabled = false;
      firstCombo.Enabled = false;
      secondCombo.Enabled = false;

      alertPicture.Visible = false;
      okPicture.Visible = false;


      // Multiplier is the ScaleSteps entry at the unit combo's index, and Divisor stores that
      // index itself.
      AppSettings.Multiplier = AppSettings.ScaleSteps[unitComboBox.SelectedIndex];
      AppSettings.Divisor = unitComboBox.SelectedIndex;

      // The range is set before BuildSampleGrid and the view updates that follow. For example,
      // SampleRate 48000 with Multiplier 2 passes 0, 48000 and 96000.
      Data.SetFrequencyRange(0, Data.SampleRate * AppSettings.Multiplier / 2, Data.SampleRate * AppSettings.Multiplier);
      Data.PhaseLow = 0.0f;
      Data.PhaseHigh = Data.SampleRate / 2;
      Data.BuildSampleGrid();


      UpdateCurveView();
      UpdateChartPoint();

      autoRadio.Checked = true;

      // The input offset is reset to half the sample rate before the chart is rebuilt without the
      // flag.
      AppSettings.InputOffset = Data.SampleRate / 2;

      RebuildChart(false);

    }//end ResetControls

    /// <summary>
    /// Cancels a drop-down close whenever either combo's selection differs from the stored indexes,
    /// then stores the new ones. A second close with unchanged selections goes through.
    /// </summary>
    void OnDropDownClosing(object sender, System.Windows.Forms.ToolStripDropDownClosingEventArgs e) {
      int get_factor = firstCombo.SelectedIndex;
      int get_sample_factor = secondCombo.SelectedIndex;

      if (lastFirstIndex != get_factor || lastSecondIndex != get_sample_factor) {
        e.Cancel = true;

        lastFirstIndex = get_factor;
        lastSecondIndex = get_sample_factor;
      }
    }//end OnDropDownClosing

    private void OnViewRefresh(object sender, System.EventArgs e) {
      SetSeriesEnabled(false);
    }

    /// <summary>
    /// When checked, the pending index is cleared to -1 and the box is locked. When unchecked,
    /// applyButton3 is enabled only if no ChannelEnabled entry is true.
    /// </summary>
    void OnNoLimitChanged(object sender, System.EventArgs e) {
      if (noLimitCheck.Checked) {
        AppSettings.PendingIndex = -1;
        firstTextBox.ReadOnly = true;
      } else {
        firstTextBox.ReadOnly = false;
        applyButton3.Enabled = Array.IndexOf(AppSettings.ChannelEnabled, true) == -1;
      }
    }//end OnNoLimitChanged

    void OnStartClick(object sender, EventArgs e) {
      string[] sep = new string[] { " ", ",", ";", "\t", EncodedStringTable.ReadPrefixedString(2999) };

      int j = 0;

      try {

        // Each grid row fills two consecutive BandTable rows, so j counts grid rows while i
        // steps by two. With BandEdgeCount 6, three grid rows are read.
        for (int i = 0; i < AppSettings.BandEdgeCount; i += 2) {

          FirstGrid.Rows[j].Cells[1].Style = new DataGridViewCellStyle { ForeColor = System.Drawing.Color.Black, BackColor = System.Drawing.Color.White };
          // Column 1 must hold two numbers separated by spaces, commas, semicolons, tabs or the grid's own separator. Fewer
          // than two throws, and the empty catch then skips every remaining row and all the redraw
          // steps. Rows already read stay written.
          var teste = FirstGrid.Rows[j].Cells[1].Value.ToString().Split(sep, StringSplitOptions.RemoveEmptyEntries);
          // Edges are scaled by InputScale. For example, "100 200" with InputScale 2 stores 200 in
          // row i and 400 in row i+1.
          AppSettings.BandTable[i, 0] = Convert.ToDouble(teste[0]) * AppSettings.InputScale;
          AppSettings.BandTable[i + 1, 0] = Convert.ToDouble(teste[1]) * AppSettings.InputScale;

          // The single gain in column 2 goes to both rows of the pair. A null cell converts to 0.
          AppSettings.BandTable[i, 1] = Convert.ToDouble(FirstGrid.Rows[j].Cells[2].Value);
          AppSettings.BandTable[i + 1, 1] = Convert.ToDouble(FirstGrid.Rows[j].Cells[2].Value);

          FirstGrid.Rows[j].Cells[2].Style = new DataGridViewCellStyle { ForeColor = System.Drawing.Color.Black, BackColor = System.Drawing.Color.White };

          j++;
        }//end for

        // The whole chain runs in this order, and only after every row has parsed.
        ResetState2();
        FirstGrid.Refresh();

        ValidateInputs();

        ApplySeriesStyle(EncodedStringTable.ReadPrefixedString(29880));

        RebuildPlotSeries();
        RecomputeCurves();
        Data.DesignFilter();
        UpdateAxisScale();
        RedrawSeries(false);
        ValidateSetup();
        ApplyMarkerStyle(false);
        FillPointIndexItems();

        ValidateParameters(0);

        //Desativa o botao
        applyButton3.Enabled = false;

      } catch { }

    }//end OnStartClick

    void OnFirstInputLeave(object sender, EventArgs e) {
      if (!(!isReady || noLimitCheck.Checked))
        ValidateInputs();
    }

    /// <summary>
    /// Mirrors OnStartClick for DataGrid, but without ";" as a separator. It skips ValidateInputs,
    /// ApplyMarkerStyle and FillPointIndexItems and ends by disabling saveButton. A failure leaves
    /// saveButton unchanged.
    /// </summary>
    void OnApplyClick(object sender, EventArgs e) {
      string[] sep = new string[] { " ", ",", "\t", EncodedStringTable.ReadPrefixedString(2999) };

      int j = 0;

      try {

        for (int i = 0; i < AppSettings.BandEdgeCount; i += 2) {

          DataGrid.Rows[j].Cells[1].Style = new DataGridViewCellStyle { ForeColor = System.Drawing.Color.Black, BackColor = System.Drawing.Color.White };
          var values = DataGrid.Rows[j].Cells[1].Value.ToString().Split(sep, StringSplitOptions.RemoveEmptyEntries);
          AppSettings.BandTable[i, 0] = Convert.ToDouble(values[0]) * AppSettings.InputScale;
          AppSettings.BandTable[i + 1, 0] = Convert.ToDouble(values[1]) * AppSettings.InputScale;

          AppSettings.BandTable[i, 1] = Convert.ToDouble(DataGrid.Rows[j].Cells[2].Value);
          AppSettings.BandTable[i + 1, 1] = Convert.ToDouble(DataGrid.Rows[j].Cells[2].Value);

          DataGrid.Rows[j].Cells[2].Style = new DataGridViewCellStyle { ForeColor = System.Drawing.Color.Black, BackColor = System.Drawing.Color.White };

          j++;
        }//end for

        ResetState2();
        DataGrid.Refresh();

        ApplySeriesStyle(EncodedStringTable.ReadPrefixedString(29880));

        RebuildPlotSeries();
        RecomputeCurves();
        Data.DesignFilter();
        UpdateAxisScale();
        RedrawSeries(false);
        ValidateSetup();

        ValidateParameters(0);

        saveButton.Enabled = false;

      } catch { }

    }//end OnApplyClick

    /// <summary>
    /// value starts at -1, and a parse failure resets it to -1; that value fails every check below.
    /// </summary>
    void ValidateInputs() {

      double value = -1.0f;

      try {
        if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))
          value = Convert.ToDouble(firstTextBox.Text);
        else if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636))
          value = Convert.ToDouble(ValueBox.Text);
      } catch {
        value = -1.0f;
      }

      if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500)) {
        // Accepts whole numbers above 1 up to RefreshInterval. For example, 5 with RefreshInterval
        // 10 passes, while 2.5 fails the rounding test.
        if (value == VectorConversion.RoundTo(value, 0) && value > 1.0f && value <= AppSettings.RefreshInterval) {
          if (noLimitCheck.Checked == false)
            AppSettings.PendingIndex = Convert.ToInt16(value);
          else
            AppSettings.PendingIndex = -1;

          {
            // The status is reset only if it still shows this check's own error message.
            firstTextBox.ForeColor = System.Drawing.Color.Green; AppSettings.DesignWarningFlags[4] = false; if (StatusLabel.Text == EncodedStringTable.ReadPrefixedString(31489)) ShowStatus(EncodedStringTable.ReadPrefixedString(12835), 0);
          }
        } else {
          ShowStatus(EncodedStringTable.ReadPrefixedString(31489), 3);
          firstTextBox.ForeColor = System.Drawing.Color.Red;
          AppSettings.DesignWarningFlags[4] = true;

          // A whole number above 1 that exceeds the limit is still passed on, clamped to
          // int.MaxValue before the cast.
          if (VectorConversion.RoundTo(value, 0) == value && value > 1.0f)
            ValidateParameters((int)System.Math.Min(value, int.MaxValue));
        }
      }

      if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636)) {
        // Same rules as the first box, but bounded by HistoryLength, with autoUpdateCheck deciding
        // whether the index is kept.
        if (value == VectorConversion.RoundTo(value, 0) && value > 1.0f && value <= AppSettings.HistoryLength) {
          if (autoUpdateCheck.Checked == false)
            AppSettings.PendingIndex = Convert.ToInt16(value);
          else
            AppSettings.PendingIndex = -1;

          {
            ValueBox.ForeColor = System.Drawing.Color.Green; AppSettings.DesignWarningFlags[4] = false; if (StatusLabel.Text == EncodedStringTable.ReadPrefixedString(31538)) ShowStatus(EncodedStringTable.ReadPrefixedString(12835), 0);
          }
        } else {
          ShowStatus(EncodedStringTable.ReadPrefixedString(31538), 3);
          ValueBox.ForeColor = System.Drawing.Color.Red;
          AppSettings.DesignWarningFlags[4] = true;

          if (VectorConversion.RoundTo(value, 0) == value && value > 1.0f)
            ValidateParameters((int)System.Math.Min(value, int.MaxValue));
        }
      }

      // The active tab decides whether the save or the apply button follows the lock flag; a
      // flagged table cell keeps it off.
      if (mainTabs.SelectedTab.Name == EncodedStringTable.ReadPrefixedString(22108))
        saveButton.Enabled = !AppSettings.DesignWarningFlags[4] && Array.IndexOf(AppSettings.ChannelMuted, true) == -1;

      else if (mainTabs.SelectedTab.Name == EncodedStringTable.ReadPrefixedString(21630))
        applyButton3.Enabled = !AppSettings.DesignWarningFlags[4] && Array.IndexOf(AppSettings.ChannelEnabled, true) == -1;
    }//end ValidateInputs

    void OnSecondNoLimitChanged(object sender, EventArgs e) {
      // The checked state forces the pending index to -1 and locks ValueBox.
      if (autoUpdateCheck.Checked == true) {
        AppSettings.PendingIndex = -1;
        ValueBox.ReadOnly = true;
      } else {
        ValueBox.ReadOnly = false;
      }
    }

    void OnSecondInputLeave(object sender, EventArgs e) {
      // Validation on leave runs only after startup and only while the box is editable.
      if (isReady && !autoUpdateCheck.Checked)
        ValidateInputs();

    }

    /// <summary>
    /// Records the clicked cell, then rebuilds ChannelGains from whichever grid matches the current
    /// title.
    /// </summary>
    void OnFirstTableCellClick(object sender, DataGridViewCellEventArgs e) {
      AppSettings.EditRow = e.RowIndex;
      AppSettings.EditColumn = e.ColumnIndex;
      LoadTableData();
    }

    /// <summary>
    /// Forces a white background at display time, whatever style the handlers above assigned.
    /// </summary>
    void OnFirstTableCellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
      e.CellStyle.BackColor = System.Drawing.Color.White;
    }

    void OnSecondTableCellClick(object sender, DataGridViewCellEventArgs e) {
      AppSettings.EditRow = e.RowIndex;
      AppSettings.EditColumn = e.ColumnIndex;
      LoadTableData();
    }

    void OnSecondTableCellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
      e.CellStyle.BackColor = System.Drawing.Color.White;
    }

    /// <summary>
    /// Allocates a fresh ChannelGains array on each call, one entry per band edge. Each pair starts
    /// at -1. A failed row keeps -1 from the first failing number onward, so if only the second
    /// number fails, the first stays written.
    /// </summary>
    void LoadTableData() {
      string[] sep = new string[] { " ", ",", ";", "\t", EncodedStringTable.ReadPrefixedString(2999) };
      int j = 0;

      AppSettings.ChannelGains = new double[AppSettings.BandEdgeCount];

      for (int i = 0; i < AppSettings.BandEdgeCount; i += 2) {
        AppSettings.ChannelGains[i] = -1;
        AppSettings.ChannelGains[i + 1] = -1;

        try {
          var a = new string[2];
          if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))
            a = FirstGrid.Rows[j].Cells[1].Value.ToString().Split(sep, StringSplitOptions.RemoveEmptyEntries);

          if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636))
            a = DataGrid.Rows[j].Cells[1].Value.ToString().Split(sep, StringSplitOptions.RemoveEmptyEntries);

          AppSettings.ChannelGains[i] = Convert.ToDouble(a[0]);
          AppSettings.ChannelGains[i + 1] = Convert.ToDouble(a[1]);
        } catch { }

        j++;


      }//end for


    }//end LoadTableData

  }//end class MainForm3
}//end namespace App.Charting
