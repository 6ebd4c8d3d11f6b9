/*
 * Runs the program as it starts, accepts the licence dialog, then checks the main window's
 * starting state: the profile folder, refresh and history settings, the disabled save button, and
 * the default filter design with its template and z-plane plot.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace App.Charting.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartShowsLicenceThenMainWindowInRestrictedEdition()
		{
			// Read after RunProgram returns, so the assertion on it runs outside the step.
			string title = null;
			Ui.RunProgram(Ui.AcceptLicence(), Ui.On<MainForm3>(main =>
			{
				title = main.Text;
				Assert.True(Directory.Exists(AppSettings.ProfilePath));
				Assert.Equal(6, AppSettings.RefreshInterval);
				Assert.Equal(64, AppSettings.HistoryLength);
				Assert.False(Ui.Get<ToolStripSplitButton>(main, "saveSplitButton").Enabled);
				// The default design: an elliptic low pass of the preset template, stable, with its
				// poles and zeros on the z-plane.
				Assert.Equal(EncodedStringTable.ReadPrefixedString(2500), FilterSettings.Title);
				Assert.Equal(EncodedStringTable.ReadPrefixedString(37372), FilterSettings.ShapeName);
				Assert.Equal(new[] { 0d, 25, 125, 250 }, Ui.Get<Chart>(main, "chart").Series[2].Points.Select(p => p.XValue));
				Assert.Equal(5, FilterDesigner.FilterOrder);
				Assert.Equal(EncodedStringTable.ReadPrefixedString(21830), Ui.Get<Label>(main, "statusLabelA").Text);
				var plot = Ui.Get<Chart>(main, "plotChart");
				// Each z-plane series needs at least one point with x nonzero and above -100.
				Assert.Contains(plot.Series[0].Points, p => p.XValue != 0 && p.XValue > -100);
				Assert.Contains(plot.Series[1].Points, p => p.XValue != 0 && p.XValue > -100);
				// Closing the main window ends the run so that RunProgram can return.
				main.Close();
			}));
			Assert.Contains(EncodedStringTable.ReadPrefixedString(12840), title);
		}
	}
}
