/*
 * Builds the orders and people schemas as a trial, one output at a time, into a fresh temporary
 * folder, then reads the files back. Build is the shared path; each test checks what lands in the
 * folder and deletes it. The checks cover the names stored in a CHM, template pages with working
 * links and a cut contents list, and DocBook entries carrying the notice. They also cover a
 * compiler whose output overfills a pipe, and refused file names and templates.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Schema;
using Microsoft.Win32;
using Xunit;

namespace Jaltetor.TechWriter.Tests
{
	public class OutputTests
	{
		/// <summary>
		/// The trial text expected on every page; the DocBook test expects two more sentences after
		/// it.
		/// </summary>
		private const string Notice = "This document was created with the trial version of TechWriter.";

		// The topics of the two schemas: their parts, the item lists and one page per item.
		private static readonly string[] Topics = { "XS-orders", "XS-people", "EL-o", "AT-o", "CT-o", "ST-o", "EL-p", "AT-p",
			"EL-o_order", "EL-o_item", "EL-o_note", "EL-o_gift", "AT-o_id", "CT-o_OrderType", "ST-o_Code", "EL-p_person", "EL-name", "AT-p_lang" };

		private static string Data(string name)
		{
			// Resolved beside the test assembly, so the tests don't depend on the working
			// directory.
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Outputs", name);
		}

		// Builds a project of two schemas to the one output, as a trial, into a new folder.
		private static string Build(Output output)
		{
			// A GUID per build keeps concurrent tests and leftover folders apart.
			string folder = Path.Combine(Path.GetTempPath(), "tw-outputs-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			SchemaProject project = new SchemaProject();
			project.Path = Path.Combine(folder, "shop.xswriter");
			project.OutputPath = folder;
			foreach (string name in new[] { "orders", "people" })
			{
				XsdSource source = new XsdSource();
				source.Name = name;
				source.SchemaPath = Data(name + ".xsd");
				source.Load(project);
				project.Sources.Add(source);
			}
			project.Outputs.Add(output);
			// A trial licence, which is what puts Notice into the pages.
			project.Build(new TechWriterLicense("", "", LicenseType.Trial, 30), false);
			return folder;
		}

		[Fact]
		public void Help1BuildCompilesAChmHoldingEveryTopicWithContentsAndIndex()
		{
			string folder = Build(new Help1Output("Help", "shop"));

			// The CHM's directory lists its files by name in plain text.
			string chm = Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(folder, "shop.chm")));
			// ASCII decoding keeps one character per byte, so the stored names can be searched as
			// text; preface, contents (.hhc) and index (.hhk) must be stored besides every topic.
			Assert.Contains("/preface.html", chm);
			Assert.Contains("/techwriter.hhc", chm);
			Assert.Contains("/techwriter.hhk", chm);
			foreach (string topic in Topics)
				Assert.Contains("/" + topic + ".html", chm);
			Directory.Delete(folder, true);
		}

		[Fact]
		public void Help1BuildWaitsOutACompilerThatWritesMoreThanAPipeHolds()
		{
			// A compiler, registered where the program looks for one, that writes 1 MB to each stream and succeeds as hhc does.
			string compiler = Path.Combine(Path.GetTempPath(), "tw-hhc-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(compiler);
			// The script writes 1 MB to stdout, then 1 MB to stderr, and exits with 1, which hhc
			// means as success; a build that read one stream to its end before the other would
			// leave the script blocked on a full stderr pipe.
			File.WriteAllText(Path.Combine(compiler, "hhc.exe"), "#!/bin/sh\nyes warning | head -c 1048576\nyes warning | head -c 1048576 >&2\nexit 1\n");
			// The script needs the execute bit to run under the .exe name.
			System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(compiler, "hhc.exe") + "\"").WaitForExit();
			RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\hhw.exe");
			// The old value is put back in the finally block, so later builds find their compiler
			// again.
			object registered = key.GetValue("Path");
			key.SetValue("Path", compiler);
			try
			{
				// Run on a task so a hang fails the Wait after 60 seconds instead of stopping the
				// test run.
				Task<string> build = Task.Run(() => Build(new Help1Output("Help", "shop")));
				Assert.True(build.Wait(TimeSpan.FromSeconds(60)), "the build still waits on the compiler");
				Directory.Delete(build.Result, true);
			}
			finally
			{
				key.SetValue("Path", registered);
				key.Close();
				Directory.Delete(compiler, true);
			}
		}

		[Fact]
		public void WebBuildWritesLinkedPagesPouredIntoTheTemplateWithContentsTocLevelsDeep()
		{
			WebOutput output = new WebOutput("Web", "shop");
			output.Template = Data("template.html");
			// With two levels the contents links the schemas and their lists (XS-people, EL-o) but
			// not item pages such as EL-o_order, as the three asserts check.
			output.TocLevels = 2;
			string folder = Build(output);

			string top = File.ReadAllText(Path.Combine(folder, "shop.html"));
			// Only the text from the toc div on is searched, so links elsewhere on the page don't
			// count.
			string contents = top.Substring(top.IndexOf("<div class=\"toc\">"));
			Assert.Contains("href=\"XS-people.html\"", contents);
			Assert.Contains("href=\"EL-o.html\"", contents);
			Assert.DoesNotContain("href=\"EL-o_order.html\"", contents);
			foreach (string topic in Topics)
				Assert.True(File.Exists(Path.Combine(folder, topic + ".html")), topic);
			foreach (string page in Directory.GetFiles(folder, "*.html"))
			{
				string text = File.ReadAllText(page);
				// The title prefix and banner come from the template, so each page shows it was
				// poured into it.
				Assert.StartsWith("<html><head><title>Site: ", text);
				Assert.Contains("<div id=\"site-banner\">", text);
				Assert.Contains(Notice, text);
				// Every href and src, taken relative to the folder, must name an existing file.
				foreach (Match link in Regex.Matches(text, "(?:href|src)=\"([^\"]+)\""))
					Assert.True(File.Exists(Path.Combine(folder, link.Groups[1].Value)), page + " links to " + link.Groups[1].Value);
			}
			Directory.Delete(folder, true);
		}

		[Fact]
		public void DocBookBuildWritesTheBookWithTheNoticeInEveryTopic()
		{
			string folder = Build(new DocBookOutput("Book", "shop"));

			XmlDocument book = new XmlDocument();
			book.Load(Path.Combine(folder, "shop.xml"));
			XmlNamespaceManager ns = new XmlNamespaceManager(book.NameTable);
			ns.AddNamespace("d", "http://docbook.org/ns/docbook");
			// One part per schema.
			Assert.Equal(2, book.SelectNodes("/d:book/d:part", ns).Count);
			// Ten, the number of item names in Topics after its eight part and list names.
			Assert.Equal(10, book.SelectNodes("//d:refentry", ns).Count);
			// Counts entries with no refsection whose para is the whole notice; zero means every
			// entry has it.
			Assert.Equal(0, book.SelectNodes("//d:refentry[not(d:refsection[d:para = '" + Notice + "  This notice is removed once a valid license is purchased.  Visit www.vendor.example for purchase options.'])]", ns).Count);
			Directory.Delete(folder, true);
		}

		[Fact]
		public void BuildRefusesAnInvalidFileNameAndATemplateWithoutBody()
		{
			DocBookOutput book = new DocBookOutput("Book", "shop");
			// '|' can't stand in a file name.
			book.FileName = "sh|op";
			Assert.Throws<InvalidOperationException>(() => Build(book));

			WebOutput web = new WebOutput("Web", "shop");
			// A schema file used as a template has no body to pour the topics into.
			web.Template = Data("orders.xsd");
			Assert.Throws<InvalidOperationException>(() => Build(web));
		}
	}
}
