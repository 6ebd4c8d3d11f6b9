/*
 * Main form logic for a filter-design charting app. Startup helpers check the profile and install
 * folders, validate the licence and apply one of three mode tiers that cap numeric limits in
 * AppSettings. A four-slot recent-files list feeds four menu items, and dropping a single matching
 * file parses it as settings and records it there. A timer polls RunState and, when a computed
 * result is ready, copies the formula zeros, poles and gain into the shared FilterDesigner,
 * recomputes and redraws once per result. It also resizes the vectors after a stop request.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Dew;
using Dew.Math;
using Dew.Math.Units;
using Dew.Signal;


namespace App.Charting
{
	public partial class MainForm3 : System.Windows.Forms.Form
	{
		public MainForm3()
		{
			// Data is created before InitializeComponent. The four recent slots start as null,
			// which RefreshRecentMenu treats like empty strings.
			Data = new FilterDesigner();
			recentFiles = new string[4];
			InitializeComponent();
		}

		private void ShowAbout()
		{
			SplashForm f = new SplashForm();
			f.Show();
		}

		private void ActivateExistingWindow()
		{
			// Closes the first open form whose Name matches the stored string. The close is run
			// through Invoke on this form's thread, and the loop stops after that one match.
			foreach(Form f in Application.OpenForms)
			{
				if(f.Name == EncodedStringTable.ReadPrefixedString(28922))
				{
					this.Invoke((MethodInvoker) delegate () 
					{
						f.Close();
					});
					return;
				}
			}
		}

		private void EnsureDataDirectory()
		{
			AppSettings.ProfilePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData).ToString() + EncodedStringTable.ReadPrefixedString(28943);

			// An existing folder needs no work. Otherwise any failure to create it shows a message
			// and requests shutdown; Application.Exit returns, so the caller keeps running until
			// the message loop ends.
			if(Directory.Exists(AppSettings.ProfilePath))return;
			try
			{	
				DirectoryInfo di = Directory.CreateDirectory(AppSettings.ProfilePath);

			}
			catch
			{
				MessageBox.Show(EncodedStringTable.ReadPrefixedString(28954));
				Application.Exit();
			}
		}

		private void VerifyInstallation()
		{
			if(HasRequiredFolders()){}
			else
			{
				System.Windows.Forms.MessageBox.Show(EncodedStringTable.ReadPrefixedString(29017), AppSettings.TitleText, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				
				Application.Exit();
			}
		}

		private bool HasRequiredFolders()
		{
			// Eight folders under the startup path are checked in turn, and the first missing one
			// returns false without testing the rest.
			bool res = Directory.Exists(Application.StartupPath + EncodedStringTable.ReadPrefixedString(29124));
			if(!res)return false;
			
			res = Directory.Exists(Application.StartupPath + EncodedStringTable.ReadPrefixedString(29143));
			if(!res)return false;

			res = Directory.Exists(Application.StartupPath + EncodedStringTable.ReadPrefixedString(29160));
			if(!res)return false;

			res = Directory.Exists(Application.StartupPath + EncodedStringTable.ReadPrefixedString(7443));
			if(!res)return false;

			res = Directory.Exists(Application.StartupPath + EncodedStringTable.ReadPrefixedString(7458));
			if(!res)return false;

			res = Directory.Exists(Application.StartupPath + EncodedStringTable.ReadPrefixedString(7473));
			if(!res)return false;

			res = Directory.Exists(Application.StartupPath + EncodedStringTable.ReadPrefixedString(29171));
			if(!res)return false;

			res = Directory.Exists(Application.StartupPath + EncodedStringTable.ReadPrefixedString(29192));
			if(!res)return false;

			return true;
		}

		private void ShowLicenseIfNeeded()
		{
			// The dialog shows only for a positive validation result when PrefixText differs from
			// SuffixText or auto-scaling is off. The finally block requests exit whenever
			// auto-scaling is off, even if the dialog throws.
			if(LicenseValidator.ValidateLicense(null) > 0)
			{
				if(AppSettings.PrefixText != AppSettings.SuffixText || !AppSettings.AutoScaleEnabled)
				{
					try
					{
						LicenceForm form = new LicenceForm();
						form.ShowDialog();
					}
					finally
					{
						if(!AppSettings.AutoScaleEnabled)Application.Exit();
					}
				}
			}
		}

		private void ApplyMode()
		{
			// PrefixText selects the tier used by the checks below. Each matching block sets
			// RefreshInterval, HistoryLength, MaxPoints, MaxChannels and BitDepth. A later match
			// would overwrite an earlier one.
			AppSettings.PrefixText = EncodedStringTable.ReadPrefixedString(12840);

			if(LicenseValidator.ValidateLicense(null) == 1)
			{
				DialogResult res = MessageBox.Show(EncodedStringTable.ReadPrefixedString(29207), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}

			this.Text = AppSettings.TitleText + EncodedStringTable.ReadPrefixedString(2031) + AppSettings.PrefixText + EncodedStringTable.ReadPrefixedString(29272);

			if(AppSettings.PrefixText == EncodedStringTable.ReadPrefixedString(12840))
			{
				// Lowest limits: 6, 64, 100, 4 and 4. Saving and loading are also disabled in this
				// tier.
				AppSettings.RefreshInterval = 6;
				AppSettings.HistoryLength = 64;
				AppSettings.MaxPoints = 100;
				AppSettings.MaxChannels = 4;
				AppSettings.BitDepth = 4;

				this.saveSplitButton.Enabled = false;
				this.loadSplitButton.Enabled = false;

			}

			if(AppSettings.PrefixText == EncodedStringTable.ReadPrefixedString(12849))
			{
				// Middle limits: 20, 128, 200, 10 and 5.
				AppSettings.RefreshInterval = 20;
				AppSettings.HistoryLength = 128;
				AppSettings.MaxPoints = 200;
				AppSettings.MaxChannels = 10;
				AppSettings.BitDepth = 5;
			}

			if(AppSettings.PrefixText == EncodedStringTable.ReadPrefixedString(12872))
			{
				// Highest limits: 100, 500, 500, 20 and 8. The title is rebuilt here without the
				// trailing text added above.
				AppSettings.RefreshInterval = 100;
				AppSettings.HistoryLength = 500;
				AppSettings.MaxPoints = 500;
				AppSettings.MaxChannels = 20;
				AppSettings.BitDepth = 8;

				this.Text = AppSettings.TitleText + EncodedStringTable.ReadPrefixedString(2031) + AppSettings.PrefixText;
			}
		}

		private void PushRecentFile(String file)
		{
			int i = 3;
			
			// Shifts every entry one slot back, which drops the oldest, and puts the new file
			// first.
			while(i>0)
			{
				recentFiles[i] = recentFiles[i-1];
				--i;
			}
			recentFiles[0] = file;
			
			string[] newHW =  new string[4];
			Array.Copy(recentFiles, newHW, 4);

			String s;
			int k;

			// Each later copy of an entry is blanked, and recentFiles is cleared so the next loop
			// can refill it. Example: [a,b,c,d] plus b becomes [b,a,b,c], then [b,a,"",c], then
			// [b,a,c,""].
			for (i=0; i<4; ++i)
			{
				s = newHW[i];
				for(k=i+1; k<4; ++k)
				{
					if(s == newHW[k])newHW[k] = "";
				}
				recentFiles[i] = "";
			}
			
			// Compacts the non-empty entries to the front. Null entries are not equal to "" and
			// are kept.
			for (i=0, k=0; i<4; ++i)
				if(newHW[i] != "")recentFiles[k++] = newHW[i];
			
			RefreshRecentMenu();
		}

		/// <summary>
		/// Paths shorter than 70 characters are returned unchanged. Longer ones keep everything
		/// from the last folder separator on and cut the front, so the result is exactly 70 characters.
		/// For example, a 9-character file part with a 3-character marker leaves 58 characters of
		/// prefix.
		/// </summary>
		private String ShortenPath(String fileName)
		{
			int maxlen = 70;
			if(fileName.Length < maxlen)return fileName;

			// The file part keeps the separator, so the marker sits directly before it.
			int pos = fileName.LastIndexOf(Path.DirectorySeparatorChar);
			String f = fileName.Substring(pos, fileName.Length-pos);
			String dots = EncodedStringTable.ReadPrefixedString(29315);
			String p = fileName.Substring(0, maxlen-(f.Length + dots.Length));

			return p + dots + f;
		}

		private void RefreshRecentMenu()
		{
			// Each of the four items is shown only when its slot is neither null nor empty. It
			// shows the shortened path and has the full path as its tooltip.
			if(recentFiles[0] != "" && recentFiles[0] != null)
			{
				recentItem1.Text = ShortenPath(recentFiles[0]);
				recentItem1.ToolTipText = recentFiles[0];
				
				recentItem1.Visible = true;
			}
			else recentItem1.Visible = false;
			
			if(recentFiles[1] != "" && recentFiles[1] != null)
			{
				recentItem2.Text = ShortenPath(recentFiles[1]);
				recentItem2.ToolTipText = recentFiles[1];
				
				recentItem2.Visible = true;
			}
			else recentItem2.Visible = false;
			
			if(recentFiles[2] != "" && recentFiles[2] != null)
			{
				recentItem3.Text = ShortenPath(recentFiles[2]);
				recentItem3.ToolTipText = recentFiles[2];
				
				recentItem3.Visible = true;
			}
			else recentItem3.Visible = false;
			
			if(recentFiles[3] != "" && recentFiles[3] != null)
			{
				recentItem4.Text = ShortenPath(recentFiles[3]);
				recentItem4.ToolTipText = recentFiles[3];
				
				recentItem4.Visible = true;
			}
			else recentItem4.Visible = false;
		}

		private void ValidateParameters(int hwLength)
		{
			bool hwLengthAllowed = true;
			if(FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))
			{
				// Under the first title, bandpass and bandstop halve the limit by integer
				// division. With RefreshInterval 20 the limit is 10, so an hwLength of 10 or more
				// is refused.
				int odd=1;

				if(FilterSettings.FilterKind == TFilterType.ftBandpass ||
					FilterSettings.FilterKind == TFilterType.ftBandstop)odd=2;
				
				if(AppSettings.CurrentIndex == AppSettings.RefreshInterval/odd)hwLengthAllowed = false;

				if(hwLength >= AppSettings.RefreshInterval/odd)hwLengthAllowed = false;
			}
			
			if(FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636))
			{
				// Under the second title the limit is HistoryLength itself.
				if(AppSettings.SelectedIndex == AppSettings.HistoryLength)hwLengthAllowed = false;

				if(hwLength >= AppSettings.HistoryLength)hwLengthAllowed = false;
			}
			
			if(!hwLengthAllowed)
			{
				if(AppSettings.PrefixText != EncodedStringTable.ReadPrefixedString(12872))
				{
					// Outside the highest tier, the message names the current tier in lower case.
					// A zero or negative length gets a different lead text.
					if(hwLength > 0)ShowStatus(EncodedStringTable.ReadPrefixedString(29324)+AppSettings.PrefixText.ToLower()+EncodedStringTable.ReadPrefixedString(29421), 2);
					else ShowStatus(EncodedStringTable.ReadPrefixedString(29438)+AppSettings.PrefixText.ToLower()+EncodedStringTable.ReadPrefixedString(29421), 2);
				}
				else
				{
					// Indexing LabelCount - 2 needs LabelCount to be at least 2.
					if(AppSettings.ChannelSlots[AppSettings.LabelCount - 2].IsDefault)ShowStatus(EncodedStringTable.ReadPrefixedString(29507), 2);
					else ShowStatus(EncodedStringTable.ReadPrefixedString(29588), 2);
				}
			}
		}

		private void OnDragEnter(object sender, DragEventArgs e)
		{
			string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
			// The flag is reset on every enter and set only for exactly one file with the expected
			// ending. OnDragDrop relies on it.
			fileDragAccepted = false;
			
			if (files != null && files.Length == 1)
			{
				if(files[0].EndsWith(EncodedStringTable.ReadPrefixedString(29645)))
				{
					e.Effect = DragDropEffects.Copy;
					fileDragAccepted = true;
				}
			}
			if (!fileDragAccepted)e.Effect = DragDropEffects.None;
		}

		private void OnDragDrop(object sender, DragEventArgs e)
		{
			if(!fileDragAccepted)return;

			string[] allFiles = (string[])e.Data.GetData(DataFormats.FileDrop);

			if (allFiles.Length == 1)
			{
				string fileCont = null;

				try
				{
					// A file that cannot be read ends the drop silently, with no status message.
					fileCont = File.ReadAllText(allFiles[0]);
				}
				catch{ return;}

				if(fileCont != null)
				{
					// On success the path becomes the output path, goes into the title and joins
					// the recent list. On failure OutputPath is cleared.
					bool HWFIRok = TryParseSettings(fileCont);
					if(HWFIRok)
					{
						ShowStatus(EncodedStringTable.ReadPrefixedString(29654), 0);
						AppSettings.OutputPath = allFiles[0];
						
						this.Text = AppSettings.TitleText + EncodedStringTable.ReadPrefixedString(2031) + AppSettings.PrefixText + EncodedStringTable.ReadPrefixedString(29709) + Path.GetFileName(allFiles[0]) + EncodedStringTable.ReadPrefixedString(2910);
						AppSettings.ShowGridLines = false;
						PushRecentFile(AppSettings.OutputPath);
					}
					else 
					{
						ShowStatus(EncodedStringTable.ReadPrefixedString(29714), 2);
						AppSettings.OutputPath = null;
					}
				}
			}
		}

		private void OnTimerTick(object sender, EventArgs e)
		{
			// Work runs only when a result is available and no computation is busy.
			if(!RunState.computeBusy && RunState.computeAvailable)
			{
				if(AppSettings.IsBusy)
				{
					// The busy branch resets the design to empty polynomials, zero counts and unit
					// gains before the new formula is loaded. IsSmoothed is raised only while the
					// reset runs.
					AppSettings.IsSmoothed = true;
					Data.NumeratorPoly = new Vector(0);
					Data.DenominatorPoly = new Vector(0);
					AppSettings.DesignZeroCount = 0;
					AppSettings.DesignPoleCount = 0;
					AppSettings.RmsValue = 1.0d;
					AppSettings.ModeIndex = 0;
					FilterDesigner.SectionTotal = 0;
					FilterDesigner.Gain = 1.0d;
					FilterDesigner.BaseGain = 1.0d;
					AppSettings.IsSmoothed = false;
					SetToggleState(false);
				}
				else AppSettings.IsRunning = true;
				
				// Copies the formula zeros, poles and gain into the shared designer before
				// ComputeResults uses them.
				Data.Numerator.Copy(AppSettings.FormulaZeros);
				Data.Denominator.Copy(AppSettings.FormulaPoles);
				FilterDesigner.NumGain = AppSettings.FormulaGain;
				
				AppSettings.KeepExtraPolynomials = true;
				ComputeResults(false);
				AppSettings.IsSelecting = false;
				RedrawSeries(true);
				ComputeIntervals();
				ApplyMarkerStyle(false);

				// The item list is refilled to suit the current title. Only the second title also
				// reruns the stability check.
				if(FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))FillPointIndexItems();
				else if(FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636))
				{
					FillDefaultItems();
					CheckAllBelowThreshold();
				}

				// Clearing the flag makes each result be processed once, even though the timer
				// keeps ticking.
				RunState.computeAvailable = false;
				ShowStatus(EncodedStringTable.ReadPrefixedString(12835), 0);
			}
			
			if(RunState.stopRequested)
			{
				// A stop request ends polling, re-enables both mode checkboxes and resizes the
				// working vectors.
				pollTimer.Stop();
				SecondModeCheck.Enabled = true;
				FirstModeCheck.Enabled = true;
				
				ResizeVectors();
			}
		}

		private void ResizeVectors()
		{
			// The old vectors are kept so their leading values can be copied into new complex
			// vectors sized from BufferSize.
			Vector numerator = Data.Numerator;
			Vector denominator = Data.Denominator;

			Data.Numerator = new Vector(AppSettings.BufferSize * 2);
			Data.Denominator = new Vector(AppSettings.BufferSize * 2);
			Data.Numerator.Complex = true;
			Data.Denominator.Complex = true;

			// Only the first AddedZeroCount and AddedPoleCount values carry over.
			Data.Numerator.Copy(numerator, 0, 0, AppSettings.AddedZeroCount);
			Data.Denominator.Copy(denominator, 0, 0, AppSettings.AddedPoleCount);
		}

		/// <summary>
		/// IsStable stays true only if every denominator value, rounded by magnitude, is below 1.
		/// The loop stops at the first value that is not.
		/// </summary>
		private void CheckAllBelowThreshold()
		{
			// An empty denominator leaves IsStable true.
			int length = Data.Denominator.Length;
			AppSettings.IsStable = true;

			for(int i=0; i<length; ++i)
			{
				if(VectorConversion.RoundTo(Math387.CAbs(Data.Denominator.CValues[i]), 4.0d) >= 1.0d)
				{
					AppSettings.IsStable = false;
					return;
				}
			}
		}
	}



}
