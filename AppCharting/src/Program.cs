/*
 * Starts the Windows Forms message loop on MainForm3 with visual styles enabled.
 */
using System;
using System.Windows.Forms;

namespace App.Charting
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new MainForm3());
		}
	}
}
