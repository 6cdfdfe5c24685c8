using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Jaltetor.TechWriter.Tests
{
	public class ErrorReportTests
	{
		// A build that fails on the worker thread must reach Program's ThreadException handler (the error dialog);
		// under Mono an exception thrown from the posted RunWorkerCompleted callback was dropped without a word.
		[Fact]
		public void FailedBackgroundTaskReachesThreadException()
		{
			MainForm form = (MainForm)FormatterServices.GetUninitializedObject(typeof(MainForm));
			GC.SuppressFinalize(form);
			MethodInfo completed = typeof(MainForm).GetMethod("mWorker_RunWorkerCompleted", BindingFlags.NonPublic | BindingFlags.Instance);
			Exception seen = null;
			ThreadExceptionEventHandler handler = (sender, e) => seen = e.Exception;
			Application.ThreadException += handler;
			try
			{
				completed.Invoke(form, new object[] { null, new RunWorkerCompletedEventArgs(null, new UnauthorizedAccessException("denied"), false) });
			}
			finally
			{
				Application.ThreadException -= handler;
			}
			Assert.IsType<UnauthorizedAccessException>(Assert.IsType<BackgroundException>(seen).InnerException);
		}
	}
}
