// Stand-in for the vendor's update and crash-report web services, which can't be had. Written from the
// callers alone (MainForm.CheckForUpdates and ExceptionDialog.SendReport, through the SOAP proxies in
// ProductUpdate/ProductUpdate.cs and CrashReport/CrashReport.cs).
//   mono UpdateServer.exe <version> <report folder> [port]     (port 8731 by default, on 127.0.0.1 only)
// GetLatestVersion answers <version>, written as the assembly's version is: its third number is answered as
// GetLatestVersionRevision and its fourth as GetLatestVersionBuild, as MainForm shows ("Major.Minor.Revision
// Build N") and compares them.
// GetLatestDownload answers the address of /download/TechWriterSetup.txt, a small file served here.
// Send stores each report as a file in <report folder> and answers with a status.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace UpdateServer
{
	public static class Program
	{
		private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
		private const string UpdateNs = "urn:TechWriter:ProductUpdate";
		private const string ReportNs = "urn:TechWriter:CrashReport";
		private static Version mVersion;
		private static string mFolder;
		private static int mCount;

		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: UpdateServer.exe <version, e.g. 7.0.1.0> <report folder> [port]");
				return 2;
			}
			mVersion = Version.Parse(args[0]);
			mFolder = Path.GetFullPath(args[1]);
			Directory.CreateDirectory(mFolder);
			int port = args.Length > 2 ? int.Parse(args[2]) : 8731;
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Console.WriteLine("listening on http://127.0.0.1:{0}/ as version {1}, reports in {2}", port, mVersion, mFolder);
			Console.Out.Flush();
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				try
				{
					Answer(context);
				}
				catch (Exception x)
				{
					Console.Error.WriteLine(x);
				}
				finally
				{
					context.Response.Close();
				}
			}
		}

		private static void Answer(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			string site = request.Url.GetLeftPart(UriPartial.Authority);
			if (request.HttpMethod == "GET" && request.Url.AbsolutePath == "/download/TechWriterSetup.txt")
			{
				Write(context.Response, 200, "text/plain", "Stand-in update package for TechWriter " + mVersion + "\n");
				return;
			}
			if (request.HttpMethod != "POST")
			{
				Write(context.Response, 404, "text/plain", "Not found\n");
				return;
			}
			XmlDocument document = new XmlDocument();
			document.Load(request.InputStream);
			XmlNamespaceManager ns = new XmlNamespaceManager(document.NameTable);
			ns.AddNamespace("soap", SoapNs);
			XmlElement call = (XmlElement)document.SelectSingleNode("/soap:Envelope/soap:Body/*", ns);
			string name = call == null ? "" : call.LocalName;
			Console.WriteLine("{0} {1}", request.Url.AbsolutePath, name);
			if (name == "GetLatestVersionRequest")
			{
				Reply(context.Response, UpdateNs, "GetLatestVersionResponse",
					"GetLatestVersionSuccessful", "true",
					"GetLatestVersionMajor", mVersion.Major.ToString(),
					"GetLatestVersionMinor", mVersion.Minor.ToString(),
					"GetLatestVersionRevision", Math.Max(mVersion.Build, 0).ToString(),
					"GetLatestVersionBuild", Math.Max(mVersion.Revision, 0).ToString());
			}
			else if (name == "GetLatestDownloadRequest")
			{
				Reply(context.Response, UpdateNs, "GetLatestDownloadResponse",
					"GetLatestDownloadSuccessful", "true",
					"GetLatestDownloadUrl", site + "/download/TechWriterSetup.txt",
					"GetLatestDownloadStatus", "OK");
			}
			else if (name == "SendRequest")
			{
				string file = Path.Combine(mFolder, string.Format("report-{0:yyyyMMdd-HHmmss}-{1}.xml", DateTime.Now, ++mCount));
				XmlDocument report = new XmlDocument();
				report.AppendChild(report.ImportNode(call, true));
				report.Save(file);
				Reply(context.Response, ReportNs, "SendResponse",
					"SendStatus", "Thank you. Your error report has been received as " + Path.GetFileName(file) + ".");
			}
			else
			{
				string fault = "<soap:Envelope xmlns:soap=\"" + SoapNs + "\"><soap:Body><soap:Fault><faultcode>soap:Client</faultcode>"
					+ "<faultstring>Unknown request " + System.Security.SecurityElement.Escape(name) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>";
				Write(context.Response, 500, "text/xml; charset=utf-8", fault);
			}
		}

		// Answers a SOAP envelope whose body holds `element` in `ns` with the given (name, value) children.
		private static void Reply(HttpListenerResponse response, string ns, string element, params string[] fields)
		{
			StringBuilder text = new StringBuilder();
			using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
			{
				writer.WriteStartElement("soap", "Envelope", SoapNs);
				writer.WriteStartElement("Body", SoapNs);
				writer.WriteStartElement(element, ns);
				for (int i = 0; i < fields.Length; i += 2)
				{
					writer.WriteElementString(fields[i], ns, fields[i + 1]);
				}
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			Write(response, 200, "text/xml; charset=utf-8", "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + text);
		}

		private static void Write(HttpListenerResponse response, int status, string type, string text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			response.StatusCode = status;
			response.ContentType = type;
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
		}
	}
}
