/*
 * Builds library.xsd to a trial PDF with contents, index and bookmarks all on or all off, then
 * reads the PDF back through ReadText, a small parser for just the layout this writer produces.
 * InOrder checks that the decoded page text shows headings and topics in sequence, and the raw
 * file is searched for the outline, embedded font, image and title. A third test holds the output
 * file open and expects the build to fail with a hint to close the reader.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Schema;
using Xunit;

namespace Jaltetor.TechWriter.Tests
{
	public class PdfTests
	{
		/// <summary>
		/// One trial licence serves every build; its name and key are null.
		/// </summary>
		private static readonly TechWriterLicense Trial = new TechWriterLicense(null, null, LicenseType.Trial, 30);

		private static string Build(string folder, bool options)
		{
			Directory.CreateDirectory(folder);
			SchemaProject project = new SchemaProject();
			// Set so the text check can find the footer on the pages.
			project.Footer = "Library footer";
			project.OutputPath = folder;
			XsdSource source = new XsdSource();
			source.Name = "library";
			source.SchemaPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Pdf", "library.xsd");
			project.Sources.Add(source);
			source.Load(project);
			PdfOutput output = new PdfOutput("PDF", "library");
			output.IncludeToc = options;
			output.IncludeIndex = options;
			output.IncludeBookmarks = options;
			project.Outputs.Add(output);
			project.Build(Trial, false);
			return Path.Combine(folder, "library.pdf");
		}

		/// <summary>
		/// Reads a PDF written by Obmevel.Report: the raw file and the text of its pages in order,
		/// decoded through each font's ToUnicode map.
		/// </summary>
		private static string ReadText(string path, out string raw)
		{
			byte[] bytes = File.ReadAllBytes(path);
			// Latin-1 maps each byte to the character of the same value, so positions found in raw
			// are byte offsets into bytes.
			raw = Encoding.GetEncoding("iso-8859-1").GetString(bytes);
			Dictionary<int, string> dicts = new Dictionary<int, string>();
			Dictionary<int, string> streams = new Dictionary<int, string>();
			Regex obj = new Regex(@"(\d+) 0 obj\n");
			// Each search starts after the previous object header, visiting the objects in file
			// order.
			for (Match m = obj.Match(raw); m.Success; m = obj.Match(raw, m.Index + m.Length))
			{
				int start = m.Index + m.Length, end = raw.IndexOf("endobj", start), data = raw.IndexOf(">>\nstream\n", start);
				int n = int.Parse(m.Groups[1].Value);
				// An object with no stream before its endobj is kept as a dictionary alone.
				if (data < 0 || data > end)
				{
					dicts[n] = raw.Substring(start, end - start);
					continue;
				}
				dicts[n] = raw.Substring(start, data - start);
				int length = int.Parse(Regex.Match(dicts[n], @"/Length (\d+)").Groups[1].Value);
				// Skipping 12 passes the ten characters of ">>\nstream\n" and the two-byte zlib
				// header that DeflateStream, reading raw deflate, can't take; /Length counts that
				// header, hence length - 2.
				using (DeflateStream inflate = new DeflateStream(new MemoryStream(bytes, data + 12, length - 2), CompressionMode.Decompress))
				using (StreamReader reader = new StreamReader(inflate, Encoding.GetEncoding("iso-8859-1")))
					streams[n] = reader.ReadToEnd();
			}

			StringBuilder text = new StringBuilder();
			// Each page object gives its font resource list and the object number of its content
			// stream.
			foreach (Match page in Regex.Matches(raw, @"/Type /Page /Parent.*?/Font << (.*?)>>.*?/Contents (\d+) 0 R"))
			{
				Dictionary<string, Dictionary<string, char>> fonts = new Dictionary<string, Dictionary<string, char>>();
				foreach (Match font in Regex.Matches(page.Groups[1].Value, @"/(\w+) (\d+) 0 R"))
				{
					Dictionary<string, char> map = new Dictionary<string, char>();
					// Font dictionary, then its ToUnicode stream, whose pairs map a four-digit
					// glyph code to a character: a pair "<0003> <0041>" would map code 0003 to
					// 'A'.
					string unicode = Regex.Match(dicts[int.Parse(font.Groups[2].Value)], @"/ToUnicode (\d+) 0 R").Groups[1].Value;
					foreach (Match pair in Regex.Matches(streams[int.Parse(unicode)], @"<([0-9A-F]{4})> <([0-9A-F]{4})>"))
						map[pair.Groups[1].Value] = (char)Convert.ToInt32(pair.Groups[2].Value, 16);
					fonts[font.Groups[1].Value] = map;
				}
				// Each Tj shows a hex string in the font set by the Tf before it; every four hex
				// digits are one glyph, and each shown string ends a line.
				foreach (Match show in Regex.Matches(streams[int.Parse(page.Groups[2].Value)], @"/(\w+) [\d.]+ Tf [^<]*<([0-9A-F]*)> Tj"))
				{
					for (int i = 0; i < show.Groups[2].Value.Length; i += 4)
						text.Append(fonts[show.Groups[1].Value][show.Groups[2].Value.Substring(i, 4)]);
					text.Append('\n');
				}
			}
			return text.ToString();
		}

		private static void InOrder(string text, params string[] items)
		{
			// Each item is searched from just past the end of the one before, so order is enforced
			// and a repeated name such as "Index" must occur again further on.
			int at = 0;
			foreach (string item in items)
			{
				int found = text.IndexOf(item, at, StringComparison.Ordinal);
				Assert.True(found >= 0, "'" + item + "' missing after position " + at + " in:\n" + text);
				at = found + item.Length;
			}
		}

		[Fact]
		public void BuildWritesTheItemsWithContentsIndexAndOutline()
		{
			string folder = Path.Combine(Path.GetTempPath(), "pdf-on-" + Guid.NewGuid().ToString("N"));
			try
			{
				string raw;
				string text = ReadText(Build(folder, true), out raw);

				// The contents, then topics, then the index; the Cyrillic sentence proves text
				// outside Latin-1 decodes through ToUnicode.
				InOrder(text, "Contents", "library Elements", "Index",
					"XML Schemas", "See Also", "Notice", "trial version of TechWriter", "library Elements",
					"book", "Книга на полке.", "Definition", "<xs:element name=\"book\" type=\"bookType\"",
					"library", "A shelf of books.", "isbn", "bookType", "Index", "book", "bookType", "isbn");
				Assert.Contains("Library footer", text);
				Assert.Contains("/Outlines", raw);
				// An embedded TrueType font, an image, and a title written as a hex UTF-16 string
				// with its FEFF byte order mark.
				Assert.Contains("/FontFile2", raw);
				Assert.Contains("/Subtype /Image", raw);
				Assert.Matches(@"/Title <FEFF[0-9A-F]+>", raw);
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void OptionsOffLeaveOutContentsIndexAndOutline()
		{
			string folder = Path.Combine(Path.GetTempPath(), "pdf-off-" + Guid.NewGuid().ToString("N"));
			try
			{
				string raw;
				string text = ReadText(Build(folder, false), out raw);

				InOrder(text, "XML Schemas", "library Elements", "book", "Книга на полке.");
				// Neither word may appear anywhere, so no topic text may contain them either.
				Assert.DoesNotContain("Contents", text);
				Assert.DoesNotContain("Index", text);
				Assert.DoesNotContain("/Outlines", raw);
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void LockedOutputFileIsReportedAsOpenForViewing()
		{
			string folder = Path.Combine(Path.GetTempPath(), "pdf-locked-" + Guid.NewGuid().ToString("N"));
			try
			{
				Directory.CreateDirectory(folder);
				// FileShare.None holds the file exclusively, so the build can't write library.pdf
				// while the stream is open.
				using (new FileStream(Path.Combine(folder, "library.pdf"), FileMode.Create, FileAccess.ReadWrite, FileShare.None))
				{
					InvalidOperationException error = Assert.Throws<InvalidOperationException>(() => Build(folder, true));
					// The message must point the user at the reader that holds the file.
					Assert.Contains("close your PDF reader", error.Message);
				}
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}
	}
}
