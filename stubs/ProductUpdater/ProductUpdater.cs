// Stand-in for the vendor's update installer, which can't be had. Written from its caller alone:
// MainForm.CheckForUpdates writes this program (embedded in TechWriter.exe as
// Jaltetor.TechWriter.bin.Release.ProductUpdater.exe) to a temporary file and starts it with
//   "<update file address>" "<TechWriter.exe path>" ["<project path>"]
// then exits. This stand-in downloads the file into the temporary folder (it installs nothing) and starts
// the program again with the project, if one was given.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;

namespace ProductUpdater
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: ProductUpdater.exe <update file address> <program path> [project path]");
				return 2;
			}
			Uri address = new Uri(args[0]);
			string file = Path.Combine(Path.GetTempPath(), Path.GetFileName(address.LocalPath));
			using (WebClient client = new WebClient())
			{
				client.DownloadFile(address, file);
			}
			Console.WriteLine("downloaded {0} to {1}", address, file);
			// Gives the program that started this one the time to exit.
			Thread.Sleep(1000);
			Process.Start(args[1], args.Length > 2 ? "\"" + args[2] + "\"" : "");
			return 0;
		}
	}
}
