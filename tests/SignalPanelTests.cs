/*
 * Tests the simulator's signal panel and its viewer through Sim.Run, which supplies the main form,
 * the simulator form and the panel. Sim.Sources and Sim.Source shape the sources, Sim.RunAndPause
 * runs one block, and the results are read from AppSettings.TimeVector and other statics. Text and
 * WAV inputs are written into one folder per process and chosen through file dialogs that Ui.Drive
 * answers. Sim.Until waits for state the simulator sets later.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dew.Math;
using Dew.Signal;
using Xunit;

namespace App.Charting.Tests
{
	/// <summary>The simulator's signal panel (MainForm) and its text-file viewer (MainForm2).</summary>
	public class SignalPanelTests
	{
		static string S(int n) => EncodedStringTable.ReadPrefixedString(n);

		/// <summary>
		/// A GUID in the name gives each process its own folder, which every test in the class
		/// shares.
		/// </summary>
		static readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "signal-panel-" + Guid.NewGuid().ToString("N"))).FullName;

		static string TextFile(string name, params string[] lines)
		{
			string path = Path.Combine(Folder, name);
			File.WriteAllLines(path, lines);
			return path;
		}

		/// <summary>A 16-bit PCM WAV file holding a sine.</summary>
		static string Wav(int rate, int channels)
		{
			string path = Path.Combine(Folder, rate + "-" + channels + ".wav");
			int samples = 4000 * channels;
			using (var w = new BinaryWriter(File.Create(path)))
			{
				w.Write("RIFF".ToCharArray()); w.Write(36 + 2 * samples); w.Write("WAVEfmt ".ToCharArray());
				w.Write(16); w.Write((short)1); w.Write((short)channels); w.Write(rate); w.Write(2 * rate * channels);
				w.Write((short)(2 * channels)); w.Write((short)16); w.Write("data".ToCharArray()); w.Write(2 * samples);
				for (int i = 0; i < samples; i++) w.Write((short)(10000 * Math.Sin(0.3 * i)));
			}
			return path;
		}

		/// <summary>
		/// Calls the control's protected OnDoubleClick by name; the steps answer the dialog it
		/// opens.
		/// </summary>
		static void DoubleClick(Control c, params Ui.Step[] steps) => Ui.Drive(() => Ui.Call(c, "OnDoubleClick", EventArgs.Empty), steps);

		/// <summary>
		/// Slot 9 takes the WAV file and slot 10 the text file in the tests below.
		/// </summary>
		static void Select(MainForm panel, int slot) => Ui.Get<CheckedListBox>(panel, "sourceList").SelectedIndex = slot;

		[Fact]
		public void SourcesAreShapedRunPausedAndRestarted()
		{
			Sim.Run((main, sim, panel) =>
			{
				// A square wave of amplitude 2 from 90 degrees plus a step: the sources are summed.
				Sim.Sources(panel, 2, 6);
				Sim.Source(panel, 2, 2, phase: 90);
				Sim.Source(panel, 6, 1);
				Sim.RunAndPause(panel);
				Assert.False(AppSettings.IsLoaded);
				Assert.Equal(new[] { 2, 3, 3, -1.0 }, new[] { 0, 1, 2, 5 }.Select(n => AppSettings.TimeVector.CValues[n].Re));

				// A triangle at a quarter of the sampling rate reaches its peak and its trough.
				Sim.Sources(panel, 4);
				Sim.Source(panel, 4, 1, frequency: 0.25);
				Sim.RunAndPause(panel);
				Assert.Equal(new[] { 0, 2, 0, -2.0 }, Enumerable.Range(0, 4).Select(n => AppSettings.TimeVector.CValues[n].Re));

				// With the simulator's freeze on, the block length is the user's and restart begins again.
				Ui.Get<CheckBox>(sim, "fixedCheck").Checked = true;
				var block = Ui.Get<TrackBar>(panel, "bufferTrackBar");
				Sim.Until(() => block.Enabled);
				block.Value = 50;
				Ui.Call(block, "OnScroll", EventArgs.Empty);
				// A block at 50 is expected to set WriteIndex to BinCount·21/100, truncated; a
				// BinCount of 1000 would give 210.
				Assert.Equal((int)(AppSettings.BinCount * 21 / 100.0), AppSettings.WriteIndex);
				Sim.RunAndPause(panel);
				int head = AppSettings.HeadIndex;
				Assert.True(head > AppSettings.BinCount);
				// rerunButton sets IsLoaded and requests a reset; once that request clears,
				// HeadIndex must be below the value before.
				Ui.Get<Button>(panel, "rerunButton").PerformClick();
				Assert.True(AppSettings.IsLoaded);
				Sim.Until(() => !RunState.ResetRequested);
				Assert.True(AppSettings.HeadIndex < head);
			});
		}

		[Fact]
		public void TextFileSignalPlaysWithItsDelayAndModeAndShowsInTheViewer()
		{
			string file = TextFile("signal.txt", "1+2i", "0.5", "-1j");
			Sim.Run((main, sim, panel) =>
			{
				Sim.Sources(panel);
				Select(panel, 10);
				DoubleClick(Ui.Get<TextBox>(panel, "fileInfoTextBox"), Ui.Choose(file));
				Assert.Equal(3, AppSettings.ScanIndex);
				Assert.True(Ui.Get<CheckedListBox>(panel, "sourceList").GetItemChecked(10));
				// A delay of 2 shifts the file's samples by two: 0, 0, then 1+2i, 0.5 and -1j read
				// as -1i, then 0.
				Ui.Get<NumericUpDown>(panel, "delayUpDown").Value = 2;
				Sim.RunAndPause(panel);
				var x = AppSettings.TimeVector;
				Assert.Equal(new[] { 0, 0, 1, 0.5, 0, 0.0 }, Enumerable.Range(0, 6).Select(n => x.CValues[n].Re));
				Assert.Equal(new[] { 0, 0, 2, 0, -1, 0.0 }, Enumerable.Range(0, 6).Select(n => x.CValues[n].Im));

				// Played once (the first mode) with freeze on, the run stops at the file's end.
				Ui.Get<ComboBox>(panel, "filterComboBox").SelectedIndex = 0;
				Ui.Get<CheckBox>(sim, "fixedCheck").Checked = true;
				Ui.Get<Button>(panel, "runButton").PerformClick();
				// The run is expected to stop on its own, clearing IsLoaded.
				Sim.Until(() => !AppSettings.IsLoaded);

				// The viewer shows the file a line at a time; its buttons copy, cut, paste and save.
				var viewer = Application.OpenForms.OfType<MainForm2>().Single();
				var text = Ui.Get<RichTextBox>(viewer, "rtBox");
				Assert.Equal(3, text.Lines.Count(l => l != ""));
				Assert.Contains("1+2i", text.Lines[0]);
				string all = text.Text;
				text.SelectAll();
				// Copy and then cut empty the box, and paste restores the text, compared trimmed.
				Ui.Get<ToolStripButton>(viewer, "kopieerbtn").PerformClick();
				Ui.Get<ToolStripButton>(viewer, "knipbtn").PerformClick();
				Assert.Equal("", text.Text);
				Ui.Get<ToolStripButton>(viewer, "plakkenbtn").PerformClick();
				Assert.Equal(all.Trim(), text.Text.Trim());
				string saved = Path.Combine(Folder, "saved.txt");
				var console = Console.Out;
				Ui.Drive(() => Ui.Get<ToolStripButton>(viewer, "browsebtn").PerformClick(), Ui.Choose(saved), Ui.Answer(DialogResult.OK));
				Console.SetOut(console); // the viewer leaves Console writing to the closed file
				Assert.Equal(text.Text, File.ReadAllText(saved));
			});
		}

		[Fact]
		public void ATextLineThatDoesNotParseRejectsTheFile()
		{
			string file = TextFile("bad.txt", "1", "1+x", "2");
			Sim.Run((main, sim, panel) =>
			{
				Sim.Sources(panel);
				Select(panel, 10);
				DoubleClick(Ui.Get<TextBox>(panel, "fileInfoTextBox"), Ui.Choose(file));
				// The line "1+x" fails to parse: the status shows the error, slot 10 stays
				// unchecked, ScratchValueVector.Values[1] holds 1 and no viewer opens.
				Assert.Equal(S(41984), Ui.Get<ToolStripStatusLabel>(panel, "statusLabel").Text);
				Assert.False(Ui.Get<CheckedListBox>(panel, "sourceList").GetItemChecked(10));
				Assert.Equal(1, AppSettings.ScratchValueVector.Values[1]);
				Assert.Empty(Application.OpenForms.OfType<MainForm2>());
			});
		}

		[Fact]
		public void WavFileIsCheckedSetAndHandedToTheSimulatorToPlay()
		{
			string wav = Wav(8000, 2);
			Sim.Run((main, sim, panel) =>
			{
				Sim.Sources(panel);
				Select(panel, 9);
				var info = Ui.Get<TextBox>(panel, "audioInfoTextBox");
				DoubleClick(info, Ui.Choose(wav));
				// The info box starts with the path and ends with entry 42376.
				Assert.StartsWith(wav, info.Text);
				Assert.EndsWith(S(42376), info.Text);
				Assert.Equal(wav, AppSettings.FilterText);
				Assert.True(Ui.Get<CheckedListBox>(panel, "sourceList").GetItemChecked(9));

				var gain = Ui.Get<TrackBar>(panel, "audioGainTrackBar");
				// A track bar value of 15 is expected to set the slot gain to 1.5.
				gain.Value = 15;
				Ui.Call(gain, "OnScroll", EventArgs.Empty);
				Assert.Equal(1.5, AppSettings.ChannelSlots[9].Gain);
				Ui.Get<ComboBox>(panel, "channelComboBox").SelectedIndex = 1;
				Assert.True(AppSettings.ChannelSlots[9].IsComplex);

				Ui.Get<Button>(panel, "runButton").PerformClick();
				Assert.True(AppSettings.IsSaved);
				// The waits end once the simulator's reader has the WAV file name and fixedCheck
				// has been disabled.
				Sim.Until(() => Ui.Get<TSignalRead>(sim, "signalReader").FileName == wav);
				Sim.Until(() => !Ui.Get<CheckBox>(sim, "fixedCheck").Enabled);
				Sim.Sources(panel);
			});
		}

		[Theory]
		[InlineData(44100, 1, 42146)]
		[InlineData(8000, 3, 42207)]
		public void WavFilesOfOtherRatesOrMoreChannelsAreRefused(int rate, int channels, int message)
		{
			// A 44100 Hz mono file and an 8000 Hz three-channel file are each refused with their
			// own message, leaving slot 9 unchecked and IsExporting false.
			string wav = Wav(rate, channels);
			Sim.Run((main, sim, panel) =>
			{
				Sim.Sources(panel);
				Select(panel, 9);
				DoubleClick(Ui.Get<TextBox>(panel, "audioInfoTextBox"), Ui.Choose(wav));
				Assert.Equal(S(message), Ui.Get<ToolStripStatusLabel>(panel, "statusLabel").Text);
				Assert.False(AppSettings.IsExporting);
				Assert.False(Ui.Get<CheckedListBox>(panel, "sourceList").GetItemChecked(9));
			});
		}
	}
}
