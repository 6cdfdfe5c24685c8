using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Schema;
using Xunit;

namespace Jaltetor.TechWriter.Tests
{
	public class RtfTests
	{
		static readonly Regex Control = new Regex(@"\G\\(?:([a-z]+)(-?\d+)? ?|(.))", RegexOptions.Singleline);

		// Builds a project of Data/Rtf/shop.xsd to Word in a new folder, which it returns.
		static string Build(string fileName, bool tocAndIndex, Action<string> beforeBuild = null)
		{
			SchemaProject project = new SchemaProject();
			XsdSource source = new XsdSource();
			source.Name = "shop";
			source.SchemaPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Rtf", "shop.xsd");
			source.Load(project);
			project.Sources.Add(source);

			RtfOutput output = new RtfOutput("Word", "unused");
			output.FileName = fileName;
			output.IncludeToc = output.IncludeIndex = tocAndIndex;
			project.Outputs.Add(output);
			project.OutputPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(project.OutputPath);
			if (beforeBuild != null)
				beforeBuild(project.OutputPath);
			project.Build(new TechWriterLicense("", "", LicenseType.Trial, 0), false);
			return project.OutputPath;
		}

		// Reads RTF as far as the tests need: asserts the {\rtf1 header, 7-bit text and groups that
		// balance and close at the end, and returns the visible text with \par, \line and \row as
		// new lines, \cell as '|', \uN? as its character; the font, colour and style tables,
		// pictures and field codes are left out.
		static string RtfText(string rtf)
		{
			Assert.StartsWith("{\\rtf1", rtf);
			StringBuilder text = new StringBuilder();
			Stack<bool> groups = new Stack<bool>();
			bool hidden = false;
			int i = 0;
			for (; groups.Count > 0 || i == 0; i ++)
			{
				char c = rtf[i];
				Assert.True(c < 128, "non-ASCII character at " + i);
				if (c == '{')
					groups.Push(hidden);
				else if (c == '}')
					hidden = groups.Pop();
				else if (c == '\\')
				{
					Match m = Control.Match(rtf, i);
					i += m.Length - 1;
					string word = m.Groups[1].Value;
					if (m.Groups[3].Value == "*" || Array.IndexOf(new[] {"fonttbl", "colortbl", "stylesheet", "pict", "fldinst"}, word) >= 0)
						hidden = true;
					else if (hidden)
						continue;
					else if (word == "par" || word == "line" || word == "row")
						text.Append('\n');
					else if (word == "cell")
						text.Append('|');
					else if (word == "u")
					{
						text.Append((char)short.Parse(m.Groups[2].Value));
						i ++;   // the '?' shown by readers without Unicode
					}
					else if (word == "")
						text.Append(m.Groups[3].Value);
				}
				else if (!hidden && c != '\r' && c != '\n')
					text.Append(c);
			}
			Assert.Equal(rtf.TrimEnd().Length, i);
			return text.ToString();
		}

		[Theory]
		[InlineData(true, "shop.rtf", "shop.rtf")]
		[InlineData(false, "shop.txt", "shop.txt.doc")]
		public void BuildWritesWordDocument(bool tocAndIndex, string fileName, string written)
		{
			string rtf = File.ReadAllText(Path.Combine(Build(fileName, tocAndIndex), written));
			string text = RtfText(rtf);

			// Header, empty footer, the title page, then every topic (preface, part, lists, items)
			// under its heading.
			Assert.StartsWith("shop XML Schema Reference\n\n" + new string('\n', 12) + "shop XML Schema Reference\n", text);
			Assert.Contains("\\s3 shop\\par", rtf);
			Assert.Contains("\\s4 shop Elements\\par", rtf);
			Assert.Contains("\\s5 s:order\\par", rtf);
			Assert.Contains("\nshop\n\nDescription\n\nOrders of the shop.", text);
			Assert.Contains("\ns:order\n\nDescription\n\nAn order placed \u2013 by a customer {at once}.", text);
			Assert.Contains("\ns:Item\n\nDescription\n\nA line of an order.", text);
			Assert.Contains("\ns:State\n\nDescription\n\nThe state of an order.", text);

			// Tables: a shaded header row, body rows, the compositor's JPEG icon at 90%.
			Assert.Contains("{\\colortbl ;\\red0\\green0\\blue0;\\red211\\green211\\blue211;}", rtf);
			Assert.Matches(@"\\clcbpat2\\cellx\d+\r\n\\pard\\intbl\\ql\{[^}]*Name\}\\cell", rtf);
			Assert.Contains("\ns:state|s:State|Yes|||\n", text);
			Assert.Contains("\nopen|Not shipped yet.", text);
			Assert.Matches(@"\{\\pict\\jpegblip\\picw16\\pich16\\picwgoal240\\pichgoal240\\picscalex90\\picscaley90\s+ffd8", rtf);

			// The trial notice closes every topic.
			int topics = Regex.Matches(rtf, @"\\s1 \\page ").Count;
			Assert.True(topics > 8);
			Assert.Equal(topics, Regex.Matches(text, "Notice\n\nThis document was created with the trial version of TechWriter.  ").Count);

			// Contents and index fields (with an entry per topic) only when they are on.
			Assert.Equal(tocAndIndex, rtf.Contains("{\\field\\flddirty{\\*\\fldinst TOC \\\\o \"1-3\""));
			Assert.Equal(tocAndIndex, rtf.Contains("{\\field\\flddirty{\\*\\fldinst INDEX}"));
			Assert.Equal(tocAndIndex ? topics : 0, Regex.Matches(rtf, @"\{\\field\{\\\*\\fldinst XE ").Count);
			Assert.Equal(tocAndIndex, rtf.Contains("{\\*\\fldinst XE \"s\\\\:order\"}"));
		}

		[Fact]
		public void BuildFailsWhileTheDocumentIsOpen()
		{
			FileStream open = null;
			try
			{
				InvalidOperationException e = Assert.Throws<InvalidOperationException>(() => Build("shop.doc", true,
					folder => open = new FileStream(Path.Combine(folder, "shop.doc"), FileMode.Create, FileAccess.ReadWrite, FileShare.None)));
				Assert.Contains("word processor", e.Message);
			}
			finally
			{
				if (open != null)
					open.Dispose();
			}
		}
	}
}
