using System.Windows.Forms;

namespace App.Charting
{
	/// <summary>
	/// Start-up window, shown while the main window loads; ActivateExistingWindow closes it by its Name.
	/// </summary>
	public class SplashForm : Form
	{
		public SplashForm()
		{
			this.Name = EncodedStringTable.ReadPrefixedString(28922);
		}
	}
}
