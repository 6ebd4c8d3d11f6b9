/*
 * Runs the form's playback and charting path. A background loop checks shared flags every 250 ms.
 * It opens, pauses or stops a looping file reader that feeds the output, and it hands UI updates
 * to the form thread through Invoke. SplitAndMergeChannels separates the reader's interleaved
 * samples into per-channel buffers. It then calls ProcessFrequencyDomain, which packs them as
 * complex values, normalizes, accumulates and processes them, and writes the result back into the
 * reader's data. SetChartMode switches the chart axes between the time view and the frequency view
 * and builds the window vectors that the frequency view uses.
 */
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Dew.Math;
using Dew.Math.Units;
using Dew.Signal;
using Dew.Signal.Audio;
using Dew.Signal.Units;
using SWF = System.Windows.Forms;
namespace App.Charting
{
  using SD = System.Drawing;
  public partial class MainForm4: SWF.Form
  {
    /// <summary>
    /// Applies the flag to every input control and hides both status pictures. In the non-linear
    /// view with the automatic radio checked, the action, command, units, interval and channel
    /// controls stay disabled even when enabled is true.
    /// </summary>
    private void SetControlsEnabled( bool enabled)
    {
      autoRadio.Enabled = enabled;
      manualRadio.Enabled = enabled;
      actionButton.Enabled = enabled;
      commandBox.Enabled = enabled;
      unitsLabel.Enabled = enabled;
      intervalCombo.Enabled = enabled;
      channelCombo.Enabled = enabled;

      okPicture.Visible = false;
      alertPicture.Visible = false;

      if (!AppSettings.ActiveDisplayOptions.IsLinear &&
        autoRadio.Checked)
      {
        actionButton.Enabled = false;
        commandBox.Enabled = false;
        unitsLabel.Enabled = false;
        intervalCombo.Enabled = false;
        channelCombo.Enabled = false;
      }
    }
    /// <summary>
    /// The file is closed only when a name has been set. The playback thread is aborted after the
    /// settings are saved, and IsLoaded and the active markers are cleared last.
    /// </summary>
    private void OnFormClosing( object sender,
      CancelEventArgs e)
    {
      if (signalReader.FileName != null && signalReader.FileName != "")
        signalReader.CloseFile();

      SaveControlsToSettings();
      acquisitionThread.Abort();

      AppSettings.IsLoaded = false;

      if (AppSettings.ActiveMarkers != null)
        AppSettings.ActiveMarkers.Close();
    }
    /// <summary>
    /// When either colour selection differs from the stored display options, the close is cancelled
    /// and the new indices are stored. So the first close after a change keeps the drop-down open,
    /// and the next close with no further change lets it close.
    /// </summary>
    private void OnChannelDropDownClosing( object sender,
      ToolStripDropDownClosingEventArgs e)
    {
      int firstIndex = colorCombo2.SelectedIndex;
      int secondIndex = colorCombo.SelectedIndex;

      if (AppSettings.ActiveDisplayOptions.Color2Index !=
        firstIndex || AppSettings.ActiveDisplayOptions.ColorIndex !=
        secondIndex)
      {
        e.Cancel = true;

        AppSettings.ActiveDisplayOptions.Color2Index = firstIndex;
        AppSettings.ActiveDisplayOptions.ColorIndex = secondIndex;
      }
    }
    /// <summary>
    /// Uses the same rule as the colour drop-down, comparing the channel and interval selections
    /// with channelIndex and sampleIndex.
    /// </summary>
    private void OnSecondDropDownClosing( object sender,
      ToolStripDropDownClosingEventArgs e)
    {
      int firstIndex = channelCombo.SelectedIndex;
      int secondIndex = intervalCombo.SelectedIndex;

      if (channelIndex != firstIndex ||
        sampleIndex != secondIndex)
      {
        e.Cancel = true;

        channelIndex = firstIndex;
        sampleIndex = secondIndex;
      }
    }
    /// <summary>
    /// The time view spans x from 0 to BinCount-1 with a tick every BinCount/10. For example, a
    /// BinCount of 1024 gives a tick every 102 because the division is on integers. The y axis
    /// spans -2 to 2.
    /// </summary>
    private void SetChartMode( bool timeDomain)
    {
      AppSettings.ActiveDisplayOptions.IsLinear =
        timeDomain;

      if (timeDomain)
      {
        UpdateChartPoints();

        chart.ChartAreas[
          EncodedStringTable.ReadPrefixedString( 8380)].AxisX.Maximum =
            AppSettings.BinCount - 1;
        chart.ChartAreas[
          EncodedStringTable.ReadPrefixedString( 8380)].AxisX.Minimum = 0.0;
        chart.ChartAreas[
          EncodedStringTable.ReadPrefixedString( 8380)]
            .AxisX.MajorGrid.Interval = AppSettings.BinCount / 10;
        chart.ChartAreas[
          EncodedStringTable.ReadPrefixedString( 8380)].AxisX.Interval =
            AppSettings.BinCount / 10;
        chart.ChartAreas[
          EncodedStringTable.ReadPrefixedString( 8380)].AxisX.Title =
            EncodedStringTable.ReadPrefixedString( 12392);

        chart.ChartAreas[
          EncodedStringTable.ReadPrefixedString( 8380)].AxisY.Title =
            EncodedStringTable.ReadPrefixedString( 12423);
        chart.ChartAreas[
          EncodedStringTable.ReadPrefixedString( 8380)].AxisY.Maximum = 2;
        chart.ChartAreas[
          EncodedStringTable.ReadPrefixedString( 8380)].AxisY.Minimum = -2;
        // The interval is derived from the Maximum set just above: 2*2/10 gives 0.4, which splits
        // the 4-unit span into ten divisions.
        chart.ChartAreas[
          EncodedStringTable.ReadPrefixedString( 8380)].AxisY.MajorGrid.Interval =
            2 * chart.ChartAreas[
              EncodedStringTable.ReadPrefixedString( 8380)].AxisY.Maximum / 10;
        chart.ChartAreas[
          EncodedStringTable.ReadPrefixedString( 8380)].AxisY.Interval =
            2 * chart.ChartAreas[
              EncodedStringTable.ReadPrefixedString( 8380)].AxisY.Maximum / 10;

        this.Text = EncodedStringTable.ReadPrefixedString( 13097);
      }
      else
      {
        // Both window vectors have length BinCount, and each window's name comes from the entry
        // selected in the matching colour combo.
        firstVector =
          new Vector( AppSettings.BinCount);
        firstVector = SpectrumAnalyzer.WindowFunctions.
          CreateWindow( ref originX,
            AppSettings.BinCount,
            AppSettings.ShortcutNames[colorCombo2.SelectedIndex]);

        secondVector =
          new Vector( AppSettings.BinCount);
        secondVector = SpectrumAnalyzer.WindowFunctions.
          CreateWindow( ref originY,
            AppSettings.BinCount,
            AppSettings.ShortcutNames[colorCombo.SelectedIndex]);

        // The range is symmetric around zero with the full span as the third value. For example,
        // SamplingRate 1000 and InputScale 1 give -500, 500, 1000.
        channelProcessor.Configure(
          -AppSettings.SamplingRate * AppSettings.InputScale / 2,
          AppSettings.SamplingRate * AppSettings.InputScale / 2,
          AppSettings.SamplingRate * AppSettings.InputScale );

        // Series 1 and 3 are turned off only in this branch; the time branch does not turn them
        // back on.
        chart.Series[1].Enabled = false;
        chart.Series[3].Enabled = false;

        UpdateChartPoints();

        // The frequency axis is centred on zero. For example, a SamplingRate of 48000 gives -24000
        // to 24000 with a tick every 4800, and the y axis runs from -160 to 10.
        chart.ChartAreas[
          EncodedStringTable.ReadPrefixedString( 8380)].AxisX.Maximum =
            AppSettings.SamplingRate / 2;
        chart.ChartAreas[
          EncodedStringTable.ReadPrefixedString( 8380)].AxisX.Minimum =
            -AppSettings.SamplingRate / 2;
        chart.ChartAreas[
          EncodedStringTable.ReadPrefixedString( 8380)]
            .AxisX.MajorGrid.Interval = AppSettings.SamplingRate / 10;
        chart.ChartAreas[
          EncodedStringTable.ReadPrefixedString( 8380)].AxisX.Interval =
            AppSettings.SamplingRate / 10;

        chart.ChartAreas[
          EncodedStringTable.ReadPrefixedString( 8380)].AxisY.Maximum = 10;
        chart.ChartAreas[
          EncodedStringTable.ReadPrefixedString( 8380)].AxisY.Minimum = -160;
        chart.ChartAreas[
          EncodedStringTable.ReadPrefixedString( 8380)].AxisY.MajorGrid.Interval = 10;
        chart.ChartAreas[
          EncodedStringTable.ReadPrefixedString( 8380)].AxisY.Interval = 20;

        chart.ChartAreas[
          EncodedStringTable.ReadPrefixedString( 8380)].AxisX.Title =
            EncodedStringTable.ReadPrefixedString( 13154) +
              AppSettings.FilterNames[
                AppSettings.PhaseIndex] +
                  EncodedStringTable.ReadPrefixedString( 2910);
        chart.ChartAreas[
          EncodedStringTable.ReadPrefixedString( 8380)].AxisY.Title =
            EncodedStringTable.ReadPrefixedString( 13177);

        this.Text = EncodedStringTable.ReadPrefixedString( 13214);

        ApplyOverride( overrideCheck.Checked);
      }

      // Both auto-scale checks are cleared on every mode switch, so the fixed axis limits set
      // above stay in effect.
      autoScaleCheckBox.Checked = false;
      autoScaleCheck.Checked = false;

      chart.Refresh();
    }
    /// <summary>
    /// B becomes the real part and A the imaginary part. Dividing by sampleInterval (2^(bits-1))
    /// brings samples to about ±1. For example, 16-bit data is divided by 32768. The normalized
    /// signal is then added to TimeVector, weighted by the last slot's Gain.
    /// </summary>
    private void ProcessFrequencyDomain()
    {
      AccumulateSources( AppSettings.WriteIndex);

      TMtxVec complexData =
        cursorPosition.RealToCplx( inputSignalB.Data, inputSignalA.Data);

      cursorPosition /= sampleInterval;
      AppSettings.TimeVector += cursorPosition *
        AppSettings.ChannelSlots[
          AppSettings.LastLabelIndex].
            Gain;

      RunParallelPasses( AppSettings.WriteIndex);

      // The per-slot IsComplex choice decides whether the output comes from the accumulated
      // TimeVector or from the FrequencyVector.
      if (!AppSettings.ChannelSlots[
        AppSettings.LastLabelIndex].IsComplex)
        cursorPosition.Copy(AppSettings.FrequencyVector);
      else
        cursorPosition.Copy(AppSettings.TimeVector);

      // Multiplying by sampleInterval restores the sample scale before the real and imaginary
      // parts are split into D and C.
      cursorPosition *= sampleInterval;
      cursorPosition.CplxToReal( inputSignalD.Data, inputSignalC.Data);
    }
    private void SplitAndMergeChannels( object state)
    {
      // Stereo data is split so that channel 0 goes to B and channel 1 to A. Mono data is copied
      // into B only, and A keeps its previous contents.
      if (signalReader.ChannelCount == 2)
      {
        SignalUtils.Demultiplex( signalReader.Data, inputSignalB.Data,
          signalReader.ChannelCount, 0);
        SignalUtils.Demultiplex( signalReader.Data, inputSignalA.Data,
          signalReader.ChannelCount, 1);
      }
      else
        inputSignalB.Data.Copy(signalReader.Data);

      ProcessFrequencyDomain();

      // The processed D and C buffers are interleaved back into the reader's own data, channel 0
      // then channel 1. Mono data gets only D.
      if (signalReader.ChannelCount == 2)
      {
        SignalUtils.Multiplex( inputSignalD.Data, signalReader.Data,
          signalReader.ChannelCount, 0);
        SignalUtils.Multiplex( inputSignalC.Data, signalReader.Data,
          signalReader.ChannelCount, 1);
      }
      else
        SignalUtils.Multiplex( inputSignalD.Data, signalReader.Data,
          signalReader.ChannelCount, 0);
    }
    private void RunPlaybackLoop()
    {
      // needsOpen and stopped record whether the output has been started, so the file is opened
      // once per start. pollCounter keeps its value across iterations through the ref call below.
      int pollCounter = 0;
      bool needsOpen = true;
      bool stopped = true;

      signalOutput.Input = signalReader;

      while (true)
      {
        // A reset also rewinds the reader to frame 0, while a clear only resets the grids.
        if (RunState.ResetRequested)
        {
          RunState.ResetRequested = false;
          ResetGrids();
          signalReader.FrameNumber = 0;
        }
        if (RunState.ClearRequested)
        {
          RunState.ClearRequested = false;
          ResetGrids();
        }

        if (AppSettings.IsLoaded)
        {
          if (AppSettings.IsExporting &&
            AppSettings.IsSaved)
          {
            signalOutput.Paused = false;
            if (needsOpen)
            {
              OpenPlaybackFile();
              needsOpen = false;
              stopped = false;
            }
          }
          // When the saved flag drops after a start, the output is stopped and marked to be
          // reopened on the next pass.
          if (!AppSettings.IsSaved && !stopped)
          {
            signalOutput.StopGracefully();
            needsOpen = true;
            stopped = true;
          }

          ProcessPlaybackState();
        }
        else
        {
          // While not loaded, an export that is already open is only paused, so it can resume
          // without reopening. In any other case the output is stopped and the file will be
          // reopened.
          if (AppSettings.IsExporting && !needsOpen)
            signalOutput.Paused = true;
          else
          {
            signalOutput.StopGracefully();
            needsOpen = true;
          }
        }

        // IsConnected acts as a one-shot request: it is cleared before the view is refreshed.
        if (AppSettings.IsConnected)
        {
          AppSettings.IsConnected = false;
          RefreshView();
        }

        PollAndRefresh( ref pollCounter);
        InvokeRefresh();
        Thread.Sleep(250);
      }
    }
    private void RefreshView()
    {
      // Invoke blocks the playback thread until UpdateFixedState has run on the UI thread.
      this.Invoke(new MethodInvoker(UpdateFixedState));
    }
    /// <summary>
    /// Any earlier file is closed first, followed by a 200 ms wait before the new path from
    /// FilterText is opened.
    /// </summary>
    private void OpenPlaybackFile()
    {
      try
      {
        if (signalReader.FileName != null)
          if (signalReader.FileName != "")
          {
            signalReader.CloseFile();

            Thread.Sleep(200);
          }

        signalReader.FileName = AppSettings.FilterText;
        signalReader.OpenFile();

        // The buffer is twice DefaultBufferLength for stereo and equal to it for mono. For
        // example, 1024 gives 2048 or 1024.
        int num = DefaultBufferLength * 2;
        if (signalReader.ChannelCount == 1) num /= 2;

        signalReader.Length = num;
        signalReader.Loop = true;

        // Quantization is 8 bits per byte of precision, capped at 24. For example, 2 bytes give 16
        // and 4 bytes give 24. sampleInterval then becomes 32768 or 8388608.
        signalOutput.Quantization =
          (ushort) System.Math.Min( 24, MtxVec.SizeOfPrecision( signalReader.Precision, false) * 8);
        sampleInterval = Dew.Math.Units.Math387.Power(2, signalOutput.Quantization - 1);

        signalOutput.Start();
      }
      catch
      {
        ShowStatus( EncodedStringTable.ReadPrefixedString( 13281), 3);
        AppSettings.ChannelSlots[AppSettings.LastLabelIndex].IsDefault = false;
        AppSettings.IsLoaded = false;
      }
    }
    /// <summary>
    /// For a default last slot, work happens only while scanning. FilterIndex 0 unloads and sets
    /// SeekIndex to 5 once HeadIndex reaches ScanIndex. FilterIndex 1 reinitializes the items at
    /// that point. Otherwise the sources are accumulated and the passes are run. For any other
    /// slot, processing runs only while the saved flag is unset.
    /// </summary>
    private void ProcessPlaybackState()
    {
      if (AppSettings.ChannelSlots[
        AppSettings.LabelCount-1].IsDefault)
      {
        if (AppSettings.IsScanning)
        {
          bool handled = false;

          // When the display is not fixed, the conversion items are reset and a reset is
          // requested. The loop handles that request on its next pass by resetting the grids and
          // rewinding the frame.
          if (!AppSettings.ActiveDisplayOptions.Fixed)
          {
            VectorConversion.InitializeItems();
            RunState.ResetRequested = true;
          }
          if (AppSettings.ChannelSlots[
            AppSettings.LabelCount-1].Spec.FilterIndex == 0)
          {
            if (AppSettings.HeadIndex >= AppSettings.ScanIndex)
            {
              AppSettings.IsLoaded = false;
              AppSettings.SeekIndex = 5;
              handled = true;
            }
          }
          if (AppSettings.ChannelSlots[
            AppSettings.LabelCount-1].Spec.FilterIndex == 1)
          {
            if (AppSettings.HeadIndex >= AppSettings.ScanIndex)
            {
              VectorConversion.InitializeItems();
              handled = true;
            }
          }

          if (!handled)
          {
            AccumulateSources( AppSettings.WriteIndex);
            RunParallelPasses( AppSettings.WriteIndex);
          }
        }
      }
      else
      {
        if (!AppSettings.IsSaved)
        {
          if (!AppSettings.ActiveDisplayOptions.Fixed)
          {
            VectorConversion.InitializeItems();
            RunState.ResetRequested = true;
          }

          AccumulateSources( AppSettings.WriteIndex);
          RunParallelPasses( AppSettings.WriteIndex);
        }
      }
      // RefreshStatus runs on the UI thread after every call, whatever branch was taken.
      this.Invoke(new MethodInvoker(RefreshStatus));
    }
  }
}
