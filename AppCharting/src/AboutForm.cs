/*
 * Declares a Windows Forms window whose empty constructor leaves every setting at Form's defaults.
 */
using System.Windows.Forms;

namespace App.Charting
{
	public class AboutForm : Form
	{
		public AboutForm()
		{
		}
	}
}
