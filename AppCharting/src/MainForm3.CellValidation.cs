using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Dew.Signal;
using Dew.Signal.Audio;
using Dew.Math;

namespace App.Charting
{
    /// <summary>
///     Dialog window to edit and design a filter
/// </summary>
public partial class MainForm3 : System.Windows.Forms.Form
{
    #region Events

    /// <summary>
    ///     Resets the processing state, the gain and the counters
    /// </summary>
    private void ResetState2()
    {
        // Marks the design as stale so the next pass recomputes it, and puts the gain back to
        // unity before the counters are zeroed.
        RunState.NeedsUpdate = true;
        FilterDesigner.NumGain = 1.0;
        AppSettings.AddedPoleCount = 0;
        AppSettings.AddedZeroCount = 0;
    }

    /// <summary>
    ///     Closes the active signal source, if there is one
    /// </summary>
    private void CloseConnection()
    {

        if (AppSettings.ActiveSignal != null)
        {
            AppSettings.ActiveSignal.Close();

            // Pauses briefly after closing so the source can finish shutting down before the
            // caller carries on.
            System.Threading.Thread.Sleep(50);
        }
    }

    /// <summary>
///     Applies the fixed-point format to the quantization settings and to the controls
/// </summary>
/// <param name="channel">Quantization mode</param>
/// <param name="nb_bits">Word length in bits</param>
/// <param name="fsr">Number of fraction bits</param>
/// <param name="il_on">Whether quantization is enabled</param>
/// <param name="eb_df">Tolerance in bits</param>
private void ApplyFormatToControls(int channel, int nb_bits, int fsr, bool il_on, double eb_df)
{
    // Each value is stored in the quantization settings and then mirrored into its control, so the
    // two stay in step.
    FixedPointMath.QuantizationSettings.Mode = channel;

    ChartTypeSelector.SelectedIndex = channel;

    FixedPointMath.QuantizationSettings.IsEnabled = il_on;

    // The selector index encodes the flag: 0 when quantization is on, 1 when it is off.
    if (il_on)
        SourceSelector.SelectedIndex = 0;
    else
        SourceSelector.SelectedIndex = 1;

    FixedPointMath.QuantizationSettings.WordBits = nb_bits;
    MinValueInput.Value = (decimal)nb_bits;

    FixedPointMath.QuantizationSettings.Revision = fsr;
    MaxValueInput.Value = (decimal)fsr;

    FixedPointMath.QuantizationSettings.Tolerance = eb_df;

    // The tolerance gives a signed range. For example, eb_df = 16 gives Threshold = 2^15 - 1 =
    // 32767 and Span = -32768.
    FixedPointMath.QuantizationSettings.Threshold = System.Math.Pow(2, eb_df - 1D) - 1.0;
    FixedPointMath.QuantizationSettings.Span = -System.Math.Pow(2, eb_df - 1D);

    FixedPointMath.QuantizationSettings.RoundResult = true;
    FixedPointMath.QuantizationSettings.ShowDetails = false;
    FixedPointMath.QuantizationSettings.Strict = false;

    // FractionScale is one unit of the last fraction bit inverted. For example, Revision = 15
    // gives 2^15 = 32768.
    FixedPointMath.QuantizationSettings.FractionScale = System.Math.Pow(2, FixedPointMath.QuantizationSettings.Revision);
    // This is the integer magnitude left after the sign and fraction bits. For example, WordBits =
    // 16 and Revision = 15 give 2^0 = 1.
    FixedPointMath.QuantizationSettings.LogInput = System.Math.Pow(2, FixedPointMath.QuantizationSettings.WordBits - FixedPointMath.QuantizationSettings.Revision - 1);

    FixedPointMath.QuantizationSettings.UpperBound = FixedPointMath.QuantizationSettings.LogInput - 1.0 / FixedPointMath.QuantizationSettings.FractionScale;
    FixedPointMath.QuantizationSettings.LowerBound = -FixedPointMath.QuantizationSettings.LogInput;

    // These are the bounds in scaled integer units. With the numbers above they are 32768 * 1 - 1
    // = 32767 and -32768. They are written after the bounds above, so these are the values that
    // remain.
    FixedPointMath.QuantizationSettings.UpperBound = FixedPointMath.QuantizationSettings.FractionScale * FixedPointMath.QuantizationSettings.LogInput - 1.0;
    FixedPointMath.QuantizationSettings.LowerBound = -FixedPointMath.QuantizationSettings.FractionScale * FixedPointMath.QuantizationSettings.LogInput;
    // Running stays disabled once the format changes.
    RunButton.Enabled = false;
}

    /// <summary>
///     Fills the info panel with the latest scaling values
/// </summary>
public void UpdateStatusText()
{
    string message = null;

    // Any failure while reading or formatting the scaling values is swallowed, so the panel keeps
    // its previous text and this never throws to the caller.
    try
    {
        // Maximum and minimum are rounded to 4 decimals, and the shift is shown as is.
        message = EncodedStringTable.ReadPrefixedString(29769) + VectorConversion.RoundTo(FixedPointMath.ScaleState.MaxValue, 4) + EncodedStringTable.ReadPrefixedString(29778) + VectorConversion.RoundTo(FixedPointMath.ScaleState.MinValue, 4) + EncodedStringTable.ReadPrefixedString(29791) + FixedPointMath.ScaleState.ScaleShift + EncodedStringTable.ReadPrefixedString(23686);
        statusBox.Text = message;
        statusBox.Refresh();
    }catch{}
}

    /// <summary>
///     Clears the error flags of the given table or of both tables
/// </summary>
private void ClearErrorFlags(string type)
{
	// The first value clears only the save-table flags, the second clears only the apply-table
	// flags, and the third value clears both.
	for (int i=0; i<AppSettings.ChannelCount; i++)
	{
        if (type == EncodedStringTable.ReadPrefixedString(2636) || type == EncodedStringTable.ReadPrefixedString(28129))
            AppSettings.ChannelMuted[i] = false;
        if (type == EncodedStringTable.ReadPrefixedString(2500) || type == EncodedStringTable.ReadPrefixedString(28129))
            AppSettings.ChannelEnabled[i] = false;
    }
}

    /// <summary>
///     Enables the button of the given table only if the table has no invalid entries
/// </summary>
private void UpdateButtonStates(string type)
{
    if (type == EncodedStringTable.ReadPrefixedString(2500))
    {
        // Starts enabled and is turned off at the first flagged entry. The loop stops there, so
        // only the first invalid entry is reported.
        applyButton3.Enabled = true;

        for (int i = 0; i < AppSettings.ChannelCount; i++)
        {
            if (AppSettings.ChannelEnabled[i] == true)
            {
                applyButton3.Enabled = false;
                // The reported number is the flag index halved and rounded up. For example, i = 0
                // gives 0, i = 1 and i = 2 give 1, and i = 3 gives 2.
                ShowStatus(EncodedStringTable.ReadPrefixedString(29818) + System.Math.Ceiling(System.Convert.ToDouble(i) / 2.0).ToString() + EncodedStringTable.ReadPrefixedString(29829), 1);
                ApplySeriesStyle(EncodedStringTable.ReadPrefixedString(29880));

                break;
            }        
        }

        // The success message and style are applied only when no flag was found.
        if (applyButton3.Enabled)
        {
            ShowStatus(EncodedStringTable.ReadPrefixedString(12835), 0);
            ApplySeriesStyle(EncodedStringTable.ReadPrefixedString(29893));
        }    
    }
    
    if (type == EncodedStringTable.ReadPrefixedString(2636))
    {
        // Same rule as for the apply button, but driven by the save-table flags.
        saveButton.Enabled = true;

        for (int i = 0; i < AppSettings.ChannelCount; i++)
        {
            if (AppSettings.ChannelMuted[i] == true)
            {
                saveButton.Enabled = false;
                ShowStatus(EncodedStringTable.ReadPrefixedString(29818) + System.Math.Ceiling(System.Convert.ToDouble(i) / 2.0).ToString() + EncodedStringTable.ReadPrefixedString(29829), 1);
                ApplySeriesStyle(EncodedStringTable.ReadPrefixedString(29880));

                break;
            }
        }

        if (saveButton.Enabled)
        {
            ShowStatus(EncodedStringTable.ReadPrefixedString(12835), 0);
            ApplySeriesStyle(EncodedStringTable.ReadPrefixedString(29893));
        }    
    }   
}

    /// <summary>
///     Hooks the validation to the edit box of the first grid
/// </summary>
private void HookInputEditor(object sender, DataGridViewEditingControlShowingEventArgs e)
{
    // Only text edit controls get validation; other editor types are left unhooked.
    System.Windows.Forms.TextBox tb = e.Control as System.Windows.Forms.TextBox;
    if (tb != null)
        tb.TextChanged += new EventHandler(ValidateInputCell);
}

    /// <summary>
///     Validates the edited cell of the first grid
/// </summary>
private void ValidateInputCell(object sender, EventArgs e)
{
    System.Windows.Forms.TextBox text = sender as System.Windows.Forms.TextBox;
    text.BackColor = System.Drawing.Color.White;

    string pot_value = text.Text;

    // Row and column of the cell being edited come from EditRow and EditColumn.
    bool value_ok = ColorCellByValidity(AppSettings.EditRow, AppSettings.EditColumn, pot_value);

    if (value_ok == false)
    {
        text.ForeColor = System.Drawing.Color.Red;
        // Flags are stored flat as row * 2 + column, which assumes two columns per row. For
        // example, row 1, column 1 is index 3.
        AppSettings.ChannelEnabled[AppSettings.EditRow * 2 + AppSettings.EditColumn] = true;

        // The red style is written to the grid cell itself, so it stays after editing ends. A
        // valid value only recolors the edit box.
        FirstGrid.Rows[AppSettings.EditRow].Cells[AppSettings.EditColumn].Style = new System.Windows.Forms.DataGridViewCellStyle { ForeColor = System.Drawing.Color.Red, BackColor = System.Drawing.Color.White};
    }
    else
    {
        text.ForeColor = System.Drawing.Color.Green;
        AppSettings.ChannelEnabled[AppSettings.EditRow * 2 + AppSettings.EditColumn] = false;
    }

    // For bandpass and bandstop, column 2 of rows 0 and 2 hold the same value. Editing either one
    // copies the text and color to the other.
    if ((FilterSettings.FilterKind == Dew.Signal.TFilterType.ftBandpass) || (FilterSettings.FilterKind == Dew.Signal.TFilterType.ftBandstop))
    {
        if ((AppSettings.EditRow == 0) && (AppSettings.EditColumn == 2))
        {
            FirstGrid.Rows[2].Cells[AppSettings.EditColumn].Value = pot_value;
            FirstGrid.Rows[2].Cells[AppSettings.EditColumn].Style = new System.Windows.Forms.DataGridViewCellStyle { ForeColor = text.ForeColor };
        }

        if ((AppSettings.EditRow == 2) && (AppSettings.EditColumn == 2))
        {
            FirstGrid.Rows[0].Cells[AppSettings.EditColumn].Value = pot_value;
            FirstGrid.Rows[0].Cells[AppSettings.EditColumn].Style = new System.Windows.Forms.DataGridViewCellStyle { ForeColor = text.ForeColor };   
        }
    }

    // Validation state is recomputed after every keystroke, so the apply button tracks the current
    // text.
    UpdateButtonStates(EncodedStringTable.ReadPrefixedString(2500));
}

    /// <summary>
///     Hooks the validation to the edit box of the data grid
/// </summary>
private void HookResultEditor(object sender, DataGridViewEditingControlShowingEventArgs e)
{
    System.Windows.Forms.TextBox tb = e.Control as System.Windows.Forms.TextBox;
    if (tb != null)
        tb.TextChanged += new EventHandler(ValidateResultCell);
}

    /// <summary>
///     Validates the edited cell of the data grid
/// </summary>
private void ValidateResultCell(object sender, EventArgs e)
{
    System.Windows.Forms.TextBox text = sender as System.Windows.Forms.TextBox;
    text.BackColor = System.Drawing.Color.White;

    string pot_value = text.Text;

    bool value_ok = ColorCellByValidity(AppSettings.EditRow, AppSettings.EditColumn, pot_value);

    if (value_ok == false)
    {
        text.ForeColor = System.Drawing.Color.Red;
        // Same flat row * 2 + column indexing as the first grid, but into the save-table flags.
        AppSettings.ChannelMuted[AppSettings.EditRow * 2 + AppSettings.EditColumn] = true;

        DataGrid.Rows[AppSettings.EditRow].Cells[AppSettings.EditColumn].Style = new System.Windows.Forms.DataGridViewCellStyle { ForeColor = System.Drawing.Color.Red, BackColor = System.Drawing.Color.White };
    }
    else
    {
        text.ForeColor = System.Drawing.Color.Green;
        AppSettings.ChannelMuted[AppSettings.EditRow * 2 + AppSettings.EditColumn] = false;
    }

    UpdateButtonStates(EncodedStringTable.ReadPrefixedString(2636));
}
#endregion 

#region Menu

    /// <summary>
///     Asks whether the selected tab has to be reset
/// </summary>
private void HandleTabClick(object sender, MouseEventArgs e)
{
    // Only the two named tabs ask for a reset. Yes resets, No restores the normal style, and
    // Cancel changes nothing.
    if (mainTabs.SelectedTab.Name == EncodedStringTable.ReadPrefixedString(21630))
    {
        lastDialogResult = AskSaveChanges(EncodedStringTable.ReadPrefixedString(29906));

        if (lastDialogResult == DialogResult.Yes)
            ResetPrimaryTab();
        else if (lastDialogResult == DialogResult.No)
            ApplySeriesStyle(EncodedStringTable.ReadPrefixedString(29893));
    }

    else if (mainTabs.SelectedTab.Name == EncodedStringTable.ReadPrefixedString(22108))
    {
        lastDialogResult = AskSaveChanges(EncodedStringTable.ReadPrefixedString(30019));

        if (lastDialogResult == DialogResult.Yes)
            ResetSecondaryTab();
        else if (lastDialogResult == DialogResult.No)
            ApplySeriesStyle(EncodedStringTable.ReadPrefixedString(29893));
    }
}

    /// <summary>
///     Reset minimum phase tab
/// </summary>
private void ResetPrimaryTab()
{
    AppSettings.AddedPoleCount = 0;
    AppSettings.AddedZeroCount = 0;

    // Resizes the block matrix to the initial buffer size with two columns before the controls and
    // curves are rebuilt.
    TMtx fir_coeff = FilterDesigner.BlockMatrix.Size(AppSettings.InitialBufferSize, 2, true);

    RunState.NeedsUpdate = true;
    FilterDesigner.NumGain = 1.0;

    AppSettings.IsSelecting = false;
    AppSettings.KeepExtraPolynomials = false;

    // Order matters: controls are reset, copied into settings, curves are recomputed from those
    // settings, then the chart and validation run on the new curves.
    ResetControls();
    ApplyControlsToSettings();
    RecomputeCurves();
    RebuildChart(true);
    ValidateInputs();

    // Button state is recomputed from the fresh flags, then forced off below, so the user has to
    // edit before applying.
    UpdateButtonStates(EncodedStringTable.ReadPrefixedString(2500));

    AppSettings.IsRunning = false;
    ApplySeriesStyle(EncodedStringTable.ReadPrefixedString(29880));

    SetToggleState(true);

    // This tab uses 1.5 for the marker size, while the other tab uses 3.
    AppSettings.MarkerSize = 1.5;

    UpdateAxisScale2();
    FillPointIndexItems();

    applyButton3.Enabled = false;
}

    /// <summary>
///     Reset linear phase tab
/// </summary>
private void ResetSecondaryTab()
{
    AppSettings.AddedPoleCount = 0;
    AppSettings.AddedZeroCount = 0;

    // Same reset as the primary tab, but sized from BufferSize, and it also zeroes DesignPoleCount.
    TMtx fir_coeff = FilterDesigner.BlockMatrix.Size(AppSettings.BufferSize, 2, true);

    RunState.NeedsUpdate = true;
    FilterDesigner.NumGain = 1.0;

    AppSettings.DesignPoleCount = 0;

    AppSettings.IsSelecting = false;
    AppSettings.KeepExtraPolynomials = false;

    ResetControls();
    ApplyControlsToSettings();
    RecomputeCurves();
    RebuildChart(true);
    ValidateInputs();

    UpdateButtonStates(EncodedStringTable.ReadPrefixedString(2636));

    AppSettings.IsRunning = false;
    ApplySeriesStyle(EncodedStringTable.ReadPrefixedString(29880));

    SetToggleState(true);

    AppSettings.MarkerSize = 3;

    UpdateAxisScale2();
    FillDefaultItems();

    saveButton.Enabled = false;
}

#endregion

    /// <summary>
///     Shows a question message box with yes, no and cancel button combination
/// </summary>
/// <returns>the button the user clicked</returns>
private System.Windows.Forms.DialogResult AskSaveChanges(string message)
{
    // Yes, No and Cancel are all possible results; callers treat Cancel as doing nothing.
    return System.Windows.Forms.MessageBox.Show(this, message, AppSettings.TitleText + EncodedStringTable.ReadPrefixedString(2031) + AppSettings.PrefixText, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question);
}

    /// <summary>
///     Shows a question message box with yes and no button combination
/// </summary>
/// <returns>the button the user clicked</returns>
private System.Windows.Forms.DialogResult ConfirmYesNo(string message)
{
    // Owned by the chart instead of the form, so the box is placed relative to the chart.
    return System.Windows.Forms.MessageBox.Show(chart, message, AppSettings.TitleText + EncodedStringTable.ReadPrefixedString(2031) + AppSettings.PrefixText, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
}

    /// <summary>
///     Shows a question message box with ok and cancel button combination
/// </summary>
/// <returns>the button the user clicked</returns>
private System.Windows.Forms.DialogResult ConfirmOkCancel(string message)
{
    return System.Windows.Forms.MessageBox.Show(chart, message, AppSettings.TitleText + EncodedStringTable.ReadPrefixedString(2031) + AppSettings.PrefixText, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question);
}
}
}
