using System.IO;
using System.Windows.Forms;
using Xunit;

namespace App.Charting.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartShowsLicenceThenMainWindowInRestrictedEdition()
		{
			string title = null;
			Ui.RunProgram(Ui.AcceptLicence(), Ui.On<MainForm3>(main =>
			{
				title = main.Text;
				Assert.True(Directory.Exists(AppSettings.ProfilePath));
				Assert.Equal(6, AppSettings.RefreshInterval);
				Assert.Equal(64, AppSettings.HistoryLength);
				Assert.False(Ui.Get<ToolStripSplitButton>(main, "saveSplitButton").Enabled);
				main.Close();
			}));
			Assert.Contains(EncodedStringTable.ReadPrefixedString(12840), title);
		}
	}
}
