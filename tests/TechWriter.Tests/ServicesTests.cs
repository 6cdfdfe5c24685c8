/*
 * Calls the generated SOAP proxies for product updates and crash reports against a server process
 * started for each test on a loopback port. The tests then check the replies and, for a crash
 * report, the file the server writes. Each server is wrapped in using, so its process is killed
 * and its temporary folder deleted even when an assertion fails. The server is told which version
 * to report, and that version is compared with the version of the assembly holding MainForm.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Jaltetor.TechWriter.CrashReport;
using Jaltetor.TechWriter.ProductUpdate;
using Xunit;

namespace Jaltetor.TechWriter.Tests
{
	// The SOAP proxies against the stand-in server (stubs/UpdateServer), started here on a free loopback port.
	public class ServicesTests
	{
		private sealed class Server : IDisposable
		{
			private readonly Process mProcess;
			public readonly string Site;
			/// <summary>
			/// A fresh folder per server, so repeated or parallel runs do not see each other's
			/// reports.
			/// </summary>
			public readonly string Folder = Path.Combine(Path.GetTempPath(), "tw-services-" + Guid.NewGuid().ToString("N"));

			public Server(Version version)
			{
				// Binding port 0 lets the system choose a free port; the listener stops at once so
				// the server can bind that number.
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				int port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				Site = "http://127.0.0.1:" + port;
				// tests/TechWriter.Tests/bin/<configuration>/net48 -> stubs/UpdateServer/bin/<configuration>/net48
				DirectoryInfo output = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
				// Five parents up from the test output folder is the repository root;
				// output.Parent.Name is the configuration, so the server comes from the same build
				// configuration.
				string exe = Path.Combine(output.Parent.Parent.Parent.Parent.Parent.FullName, "stubs", "UpdateServer", "bin", output.Parent.Name, "net48", "UpdateServer.exe");
				// Arguments in order: version, quoted folder, port.
				ProcessStartInfo info = new ProcessStartInfo(exe, version + " \"" + Folder + "\" " + port) { UseShellExecute = false, RedirectStandardOutput = true };
				mProcess = Process.Start(info);
				// Blocks until the server prints its first line, so no request is sent before it
				// is listening.
				Assert.StartsWith("listening", mProcess.StandardOutput.ReadLine());
			}

			public void Dispose()
			{
				// Waiting for exit ensures the process is gone before its folder is deleted
				// recursively.
				mProcess.Kill();
				mProcess.WaitForExit();
				Directory.Delete(Folder, true);
			}
		}

		private static readonly Version Current = typeof(MainForm).Assembly.GetName().Version;

		private static GetLatestVersionResponseType LatestVersion(Server server)
		{
			ProductUpdate.ProductUpdate service = new ProductUpdate.ProductUpdate { Url = server.Site + "/ProductUpdate.asmx" };
			return service.GetLatestVersion(new GetLatestVersionRequestType { GetLatestVersionProductCode = "TW07XSE" });
		}

		[Fact]
		public void NoUpdateWhenServerIsAtTheAssemblyVersion()
		{
			using (Server server = new Server(Current))
			{
				GetLatestVersionResponseType response = LatestVersion(server);
				Assert.True(response.GetLatestVersionSuccessful);
				// Version takes major, minor, build, revision; the response's Revision field
				// carries the build number and its Build field the revision, as the next test
				// confirms with Build + 1.
				Assert.Equal(Current, new Version(response.GetLatestVersionMajor, response.GetLatestVersionMinor, response.GetLatestVersionRevision, response.GetLatestVersionBuild));
			}
		}

		[Fact]
		public void UpdateOfferedWithADownloadWhenServerIsNewer()
		{
			using (Server server = new Server(new Version(Current.Major, Current.Minor, Current.Build + 1, Current.Revision)))
			{
				GetLatestVersionResponseType response = LatestVersion(server);
				Assert.Equal(Current.Build + 1, response.GetLatestVersionRevision);
				Assert.Equal(Current.Revision, response.GetLatestVersionBuild);
				ProductUpdate.ProductUpdate service = new ProductUpdate.ProductUpdate { Url = server.Site + "/ProductUpdate.asmx" };
				GetLatestDownloadResponseType download = service.GetLatestDownload(new GetLatestDownloadRequestType { GetLatestDownloadProductCode = "TW07XSE" });
				Assert.True(download.GetLatestDownloadSuccessful);
				Assert.StartsWith(server.Site + "/", download.GetLatestDownloadUrl);
				// The download URL points at the same server and must return at least one byte.
				Assert.NotEmpty(new WebClient().DownloadData(download.GetLatestDownloadUrl));
			}
		}

		[Fact]
		public void CrashReportIsStored()
		{
			using (Server server = new Server(Current))
			{
				CrashReport.CrashReport service = new CrashReport.CrashReport { Url = server.Site + "/CrashReport.asmx" };
				SendResponseType response = service.Send(new SendRequestType { SendProductCode = "TW07XSE", SendMessage = "Boom <&>", SendExceptionCategory = "NullReferenceException" });
				Assert.False(string.IsNullOrEmpty(response.SendStatus));
				Assert.Null(response.SendAction);
				// Exactly one report file must exist, with the message XML-escaped, so '<&>' is
				// stored as '&lt;&amp;&gt;'.
				string[] reports = Directory.GetFiles(server.Folder, "report-*.xml");
				Assert.Single(reports);
				Assert.Contains("Boom &lt;&amp;&gt;", File.ReadAllText(reports[0]));
			}
		}
	}
}
