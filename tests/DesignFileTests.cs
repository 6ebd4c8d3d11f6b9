/*
 * Drives the whole program through the Ui helpers to check saved designs. A design is restored
 * through the open dialog, the recent-files menu and drag and drop. Altered files and files of
 * another version are refused, the restricted edition's save and load buttons stay off, and chosen
 * folders and the about and help items behave as expected. Each test calls Ui.RunProgram, accepts
 * the licence and then acts on the MainForm3 once it shows. The constructor and Dispose reset the
 * statics, so AppSettings counts never carry from one test into the next. Restored is the shared
 * check of the state a successful load leaves.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace App.Charting.Tests
{
	public class DesignFileTests : IDisposable
	{
		// Each test starts from the static state a new process has, and leaves it so.
		public DesignFileTests() => Ui.ResetStatics();

		public void Dispose() => Ui.ResetStatics();

		/// <summary>A design file as SaveReport writes it: the default design with a pole pair and a zero pair added.</summary>
		static readonly string Design = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "data", "design.txt"));

		/// <summary>
		/// Reads entry n of the encoded string table, so expected messages come from the program's
		/// own strings rather than from literal text.
		/// </summary>
		static string R(int n) => EncodedStringTable.ReadPrefixedString(n);

		static string Status(MainForm3 main) => Ui.Get<ToolStripStatusLabel>(main, "StatusLabel").Text;

		/// <summary>
		/// Clicks the signal menu split button inside Ui.Drive, which hands each dialog that opens
		/// to the given steps in order; for example, Ui.Choose answers a file dialog with a path.
		/// </summary>
		static void Open(MainForm3 main, params Ui.Step[] steps) =>
			Ui.Drive(() => Ui.Get<ToolStripSplitButton>(main, "signalMenuToolStripButton").PerformButtonClick(), steps);

		/// <summary>
		/// The design file holds two added poles and two added zeros, and added roots follow the
		/// designed ones, so the first added pole is at index DesignPoleCount.
		/// </summary>
		static void Restored(MainForm3 main, string file)
		{
			Assert.Equal(2, AppSettings.AddedPoleCount);
			Assert.Equal(2, AppSettings.AddedZeroCount);
			var pole = ZPlane.Root(main, true, AppSettings.DesignPoleCount);
			Assert.Equal(0.647213595499958, pole.XValue, 9);
			Assert.Equal(0.470228201833979, pole.YValues[0], 9);
			Assert.Equal(R(29654), Status(main));
			Assert.Equal(file, AppSettings.OutputPath);
			Assert.Contains(Path.GetFileName(file), main.Text);
		}

		[Fact]
		public void OpenedRecentAndDroppedDesignsAreRestored()
		{
			// The file is copied under a folder whose name is 70 'd' characters, with the
			// extension from entry 29645, so the dropped path differs from the data file's path.
			string dropped = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), new string('d', 70))).FullName, "design" + R(29645));
			File.Copy(Design, dropped, true);
			Ui.RunProgram(Ui.AcceptLicence(), Ui.On<MainForm3>(main =>
			{
				Open(main, Ui.Choose(Design));
				Restored(main, Design);
				// The opened file becomes the first recent item, and that item's tooltip carries
				// the full path.
				Assert.Equal(Design, Ui.Get<ToolStripMenuItem>(main, "recentItem1").ToolTipText);
				// Clearing between loads means each following Restored check can only pass if that
				// load set the roots again.
				ZPlane.Clear(main);
				Ui.Get<ToolStripMenuItem>(main, "recentItem1").PerformClick();
				Restored(main, Design);
				ZPlane.Clear(main);
				// A drop after a cancelled open dialog reads the dropped file.
				Open(main, new Ui.Step { Match = f => f.GetType().Name == "DialogForm", Act = f => { Ui.Settle(Ui.Get<FileDialog>(f, "owner")); f.Close(); } });
				var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { dropped }), 0, 10, 10, DragDropEffects.Copy, DragDropEffects.None);
				// OnDragEnter must accept the FileDrop data with Copy before OnDragDrop reads the
				// file.
				Ui.Call(main, "OnDragEnter", drop);
				Assert.Equal(DragDropEffects.Copy, drop.Effect);
				Ui.Call(main, "OnDragDrop", drop);
				Restored(main, dropped);
				// Only the ending is checked: a separator followed by the dropped file's name.
				Assert.EndsWith(Path.DirectorySeparatorChar + Path.GetFileName(dropped), Ui.Get<ToolStripMenuItem>(main, "recentItem1").Text);
				main.Close();
			}));
		}

		[Fact]
		public void FilesFailingTheChecksumOrTheVersionAreRefused()
		{
			// body is the text before the first occurrence of entry 33995; everything from that
			// marker onward is the trailer the program checks against the body.
			string text = File.ReadAllText(Design), body = text.Substring(0, text.IndexOf(R(33995)));
			string tampered = Path.Combine(Path.GetTempPath(), "tampered.txt"), other = Path.Combine(Path.GetTempPath(), "other.txt");
			// One pole value in the body is changed while the old trailer is kept, so the trailer
			// no longer matches the body.
			File.WriteAllText(tampered, body.Replace("0.647213595499958+", "0.5+") + text.Substring(body.Length));
			// The version line goes from 1.02 to 1.03, and a new trailer is built with the
			// program's own ComputeSha1Hex over body plus entry 33980, so this file can fail only
			// on its version.
			body = body.Replace("\n1.02\n", "\n1.03\n");
			var hash = Ui.Call(typeof(MainForm3).Assembly.GetType("App.Charting.LicenseValidator"), "ComputeSha1Hex", body + R(33980));
			File.WriteAllText(other, body + R(33995) + hash + Environment.NewLine);
			string said = null;
			Ui.RunProgram(Ui.AcceptLicence(), Ui.On<MainForm3>(main =>
			{
				// The pole total is taken before both attempts, so the assert below shows that
				// neither refused file changed the design.
				int poles = AppSettings.DesignPoleCount + AppSettings.AddedPoleCount;
				Open(main, Ui.Choose(tampered));
				Assert.Equal(R(34222), Status(main));
				// The message box shown for the wrong version is answered OK, and its text is kept
				// in said and checked after the run.
				Open(main, Ui.Choose(other), Ui.Answer(DialogResult.OK, t => said = t));
				Assert.Equal(R(29714), Status(main));
				Assert.Equal(poles, AppSettings.DesignPoleCount + AppSettings.AddedPoleCount);
				Assert.Null(AppSettings.OutputPath);
				main.Close();
			}));
			Assert.Equal(R(34911), said);
		}

		[Fact]
		public void RestrictedEditionCannotSaveOrExportAndDoesNotAskToSave()
		{
			// Answering sets asked for every message box that appears while closing; with the
			// design changed, the test still expects none.
			bool asked = false;
			Ui.RunProgram(Ui.AcceptLicence(), Ui.On<MainForm3>(main =>
			{
				ZPlane.Add(main, true, "0.8", "50");
				Assert.True(AppSettings.ShowGridLines);
				Assert.False(Ui.Get<ToolStripSplitButton>(main, "saveSplitButton").Enabled);
				Assert.False(Ui.Get<ToolStripSplitButton>(main, "loadSplitButton").Enabled);
				ZPlane.Answering(DialogResult.No, main.Close, () => asked = true);
			}));
			Assert.False(asked);
		}

		[Fact]
		public void ChosenFoldersAreShownAndTheInputFolderStartsTheOpenDialog()
		{
			// export is the folder that holds the data design file.
			string input = Path.GetTempPath().TrimEnd('/'), export = Path.GetDirectoryName(Design);
			Ui.RunProgram(Ui.AcceptLicence(), Ui.On<MainForm3>(main =>
			{
				var folders = Ui.Get<ToolStripDropDownButton>(main, "signalZoomingAxisOptionsTsdb");
				// The dropdown is shown before the click; the test then expects InputPathBox to
				// hold AppSettings.InputPath.
				folders.ShowDropDown();
				folders.PerformClick();
				Assert.Equal(AppSettings.InputPath, Ui.Get<TextBox>(main, "InputPathBox").Text);
				// The asserts below expect the folder chosen through saveSignalBt in InputPathBox
				// and the one chosen through openSignalBt in OutputPathBox.
				Ui.Drive(() => Ui.Get<Button>(main, "saveSignalBt").PerformClick(), Ui.Choose(input));
				Ui.Drive(() => Ui.Get<Button>(main, "openSignalBt").PerformClick(), Ui.Choose(export));
				Assert.Equal(input, Ui.Get<TextBox>(main, "InputPathBox").Text);
				Assert.Equal(export, Ui.Get<TextBox>(main, "OutputPathBox").Text);
				string start = null;
				// The step reads the open dialog's InitialDirectory before closing it, which shows
				// where the open dialog starts.
				Open(main, new Ui.Step { Match = f => f.GetType().Name == "DialogForm", Act = f => { var d = Ui.Get<FileDialog>(f, "owner"); start = d.InitialDirectory; Ui.Settle(d); f.Close(); } });
				Assert.Equal(input, start);
				folders.HideDropDown();
				main.Close();
			}));
		}

		[Fact]
		public void AboutOpensOnceAndHelpAndProgramFolderReportTheirFailure()
		{
			Ui.RunProgram(Ui.AcceptLicence(), Ui.On<MainForm3>(main =>
			{
				// Clicked twice, yet exactly one visible AboutForm is expected.
				Ui.Get<ToolStripMenuItem>(main, "signalReportsSaveImageMenuItem").PerformClick();
				Ui.Get<ToolStripMenuItem>(main, "signalReportsSaveImageMenuItem").PerformClick();
				Assert.True(Application.OpenForms.OfType<AboutForm>().Single().Visible);
				// missing is the system message for Win32 error code 2; each of the two items is
				// expected to put it in the status bar.
				string missing = new System.ComponentModel.Win32Exception(2).Message;
				foreach (var item in new[] { "signalSaveChartImageMenuItem1", "copyImageToClipboardToolStripMenuItem" })
				{
					// The status is first set to other text, so the assert shows that the item
					// itself wrote the message.
					main.ShowStatus(R(12835), 0);
					Ui.Get<ToolStripMenuItem>(main, item).PerformClick();
					Assert.Equal(missing, Status(main));
				}
				main.Close();
			}));
		}
	}
}
