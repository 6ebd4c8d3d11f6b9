using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace App.Charting.Tests
{
	/// <summary>
	/// Plays the user: runs the program as Program.Main does, answers the windows it opens in turn,
	/// and reads the forms' private controls.
	/// </summary>
	static class Ui
	{
		const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		/// <summary>A window the user answers: the first open form that Match accepts gets Act.</summary>
		public class Step
		{
			public Func<Form, bool> Match;
			public Action<Form> Act;
		}

		/// <summary>Runs Program.Main while the steps answer the windows in turn.</summary>
		public static void RunProgram(params Step[] steps)
		{
			// A new process starts with no edition set; the saved config then brings the licence dialog back.
			AppSettings.PrefixText = "";
			Drive(() => typeof(MainForm3).Assembly.GetType("App.Charting.Program").GetMethod("Main", All).Invoke(null, null), steps);
		}

		/// <summary>Runs an action (that may open modal windows) while the steps answer them.</summary>
		public static void Drive(Action action, params Step[] steps)
		{
			var queue = new Queue<Step>(steps);
			Exception failure = null;
			var timer = new Timer { Interval = 100 };
			timer.Tick += (s, e) =>
			{
				if (queue.Count == 0) return;
				var form = Application.OpenForms.Cast<Form>().Reverse().FirstOrDefault(f => f.Visible && queue.Peek().Match(f));
				if (form == null) return;
				var step = queue.Dequeue();
				try { step.Act(form); }
				catch (Exception ex)
				{
					failure = failure ?? ex;
					queue.Clear();
					foreach (var f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
				}
			};
			timer.Start();
			try { action(); }
			finally { timer.Dispose(); }
			if (failure != null) throw new Exception("step failed", failure);
			if (queue.Count > 0) throw new Exception(queue.Count + " step(s) never ran");
		}

		/// <summary>A step for a form of type T.</summary>
		public static Step On<T>(Action<T> act) where T : Form
		{
			return new Step { Match = f => f is T, Act = f => act((T)f) };
		}

		/// <summary>The unlicensed user accepts the licence terms and presses OK.</summary>
		public static Step AcceptLicence()
		{
			return On<LicenceForm>(lf =>
			{
				Get<CheckBox>(lf, "checkBoxShowLicence").Checked = true;
				Get<Button>(lf, "buttonOK").PerformClick();
			});
		}

		/// <summary>Answers a message box; text receives what it said.</summary>
		public static Step Answer(DialogResult result, Action<string> text = null)
		{
			return new Step
			{
				Match = f => f.GetType().Name == "MessageBoxForm",
				Act = f =>
				{
					text?.Invoke((string)f.GetType().GetField("msgbox_text", All).GetValue(f));
					f.DialogResult = result;
				}
			};
		}

		/// <summary>Answers mono's file or folder dialog with a path and presses its OK button.</summary>
		public static Step Choose(string path)
		{
			return new Step
			{
				Match = f => f.GetType().Name == "DialogForm",
				Act = f =>
				{
					var dialog = Get<CommonDialog>(f, "owner");
					if (dialog is FolderBrowserDialog folder)
					{
						folder.SelectedPath = path;
						Get<Button>(dialog, "okButton").PerformClick();
					}
					else
					{
						Settle((FileDialog)dialog);
						Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
						Get<Button>(dialog, "openSaveButton").PerformClick();
					}
				}
			};
		}

		/// <summary>
		/// Stops the file dialog's thumbnail thread before the dialog closes: mono's close waits for
		/// that thread while the thread waits for the UI thread when the folder holds images.
		/// </summary>
		public static void Settle(FileDialog dialog)
		{
			var creator = Get<object>(Get<object>(dialog, "mwfFileView"), "thumbCreator");
			if (creator != null) creator.GetType().GetField("stopped", All).SetValue(creator, true);
			for (int i = 0; i < 10; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
		}

		/// <summary>Gives the program's static state its start values again, as a new process has them.</summary>
		public static void ResetStatics()
		{
			foreach (var t in typeof(MainForm3).Assembly.GetTypes().Where(t => t.TypeInitializer != null && !t.ContainsGenericParameters))
				t.TypeInitializer.Invoke(null, null);
		}

		public static T Get<T>(object o, string name)
		{
			for (var t = o as Type ?? o.GetType(); t != null; t = t.BaseType)
			{
				var f = t.GetField(name, All);
				if (f != null) return (T)f.GetValue(o is Type ? null : o);
				var p = t.GetProperty(name, All);
				if (p != null) return (T)p.GetValue(o is Type ? null : o);
			}
			throw new MissingMemberException(o.ToString(), name);
		}

		public static object Call(object o, string name, params object[] args)
		{
			var t = o as Type ?? o.GetType();
			return t.GetMethods(All).First(m => m.Name == name && m.GetParameters().Length == args.Length)
				.Invoke(o is Type ? null : o, args);
		}
	}
}
