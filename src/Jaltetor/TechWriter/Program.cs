using System;
using System.Threading;
using System.Windows.Forms;

namespace Jaltetor.TechWriter
{
	/// <summary>
	/// The program's start.
	/// </summary>
	internal static class Program
	{
		/// <summary>
		/// Opens the main window, with the project file given as the first argument, if any.
		/// </summary>
		[STAThread]
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
			Application.ThreadException += OnThreadException;

			MainForm form = new MainForm(args.Length > 0 ? args[0] : null);
			if (MainForm.License == null)
			{
				return;
			}

			if (Properties.Settings.Default.CheckForUpdates)
			{
				form.CheckForUpdates(true);
			}

			// The trial splash is modal and may end the program, so it waits for the message loop.
			EventHandler showSplash = null;
			showSplash = delegate
			{
				Application.Idle -= showSplash;
				form.StopSplash();
			};
			Application.Idle += showSplash;

			Application.Run(form);
		}

		/// <summary>
		/// Reports an exception that reached the UI thread unhandled, then closes the program.
		/// </summary>
		private static void OnThreadException(object sender, ThreadExceptionEventArgs e)
		{
			using (ExceptionDialog dialog = new ExceptionDialog(e.Exception))
			{
				dialog.ShowDialog();
			}
			Application.Exit();
			// Under Mono a nested DoEvents loop (a build's) swallows the quit message: end here once every form closed.
			if (Application.OpenForms.Count == 0)
				Environment.Exit(1);
		}
	}
}
