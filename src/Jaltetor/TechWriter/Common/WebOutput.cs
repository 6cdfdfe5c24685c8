using System;
using System.IO;
using System.Text;
using System.Xml.Xsl;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// An output of web pages: a top page with the contents and one page per topic.
	/// </summary>
	public class WebOutput : Output
	{
		private const string Snip = "<DIV class=\"snip\">";

		private string mTemplate;
		private int mTocLevels;

		/// <summary>
		/// Creates a new WebOutput with the given name and file name.
		/// </summary>
		/// <param name="name">The name to assign to the output.</param>
		/// <param name="fileName">The file name of the top page.</param>
		public WebOutput(string name, string fileName) : this()
		{
			if (name == null)
				throw new ArgumentNullException("name");

			if (fileName == null)
				throw new ArgumentNullException("fileName");

			Name = name;
			FileName = Path.GetFileNameWithoutExtension(fileName) + ".html";
		}

		/// <summary>Creates a new instance of <see cref="WebOutput"/>.</summary>
		public WebOutput()
		{
			OutputType = OutputType.Web;
			TocLevels = 3;
		}

		/// <summary>
		/// Sets or gets the file name of the top page; ".html" is appended unless it ends in ".html" or ".htm".
		/// </summary>
		public override string FileName
		{
			get {return base.FileName;}
			set
			{
				base.FileName = value;
				if (base.FileName != null && base.FileName.Length > 0 &&
					!base.FileName.ToLower().EndsWith(".html") && !base.FileName.ToLower().EndsWith(".htm"))
					base.FileName += ".html";
			}
		}

		/// <summary>
		/// Gets or sets the path of an HTML file into which every page is poured: "{title}" is replaced by
		/// the page's title and "{body}" by its content. Empty for the plain pages.
		/// </summary>
		public string Template
		{
			get {return mTemplate;}
			set {mTemplate = value;}
		}

		/// <summary>
		/// Gets or sets how deep the contents on the top page go: 1 lists the sources, 2 adds the
		/// item lists, 3 adds the items.
		/// </summary>
		public int TocLevels
		{
			get {return mTocLevels;}
			set {mTocLevels = value;}
		}

		/// <summary>
		/// Writes the top page, one page per topic, the stylesheet and the images into OutputFolder.
		/// </summary>
		/// <param name="license">Information about the current TechWriter license.</param>
		/// <param name="settings">TechWriter project settings.</param>
		/// <param name="input">The DocBook file containing all content to render.</param>
		public override void Publish(TechWriterLicense license, ISettings settings, string input)
		{
			if (license == null)
				throw new ArgumentNullException("license");

			if (settings == null)
				throw new ArgumentNullException("settings");

			if (input == null)
				throw new ArgumentNullException("input");

			if (!IsFileNameValid(FileName))
				throw new InvalidOperationException("The output file name contains invalid characters.");

			string tempFile = null;

			try
			{
				string template = null;
				if (mTemplate != null && mTemplate.Trim().Length > 0)
				{
					try
					{
						template = File.ReadAllText(mTemplate);
					}
					catch (IOException exc)
					{
						throw new InvalidOperationException("TechWriter was unable to read the page template:\n\n" + exc.Message);
					}
					if (template.IndexOf("{body}") < 0)
						throw new InvalidOperationException("The page template '" + mTemplate + "' has no {body} placeholder.");
				}

				XsltArgumentList list = new XsltArgumentList();
				list.AddParam("license", "", license.LicenseType == LicenseType.Trial ? "trial" : "full");
				list.AddParam("tocLevels", "", mTocLevels);
				list.AddParam("topPage", "", FileName);

				tempFile = Path.GetTempFileName();
				Transform(input, "GenerateWeb.xslt", tempFile, list);

				CopyResource("techwriter.css", OutputFolder);
				CopyResource("watermark.png", OutputFolder);
				CopyResource("key.gif", OutputFolder);
				CopyResource("TopTab.gif", OutputFolder);
				CopyResource("BottomTab.gif", OutputFolder);
				CopyResource("AllHelp1.gif", OutputFolder);
				CopyResource("ChoiceHelp1.gif", OutputFolder);
				CopyResource("SequenceHelp1.gif", OutputFolder);

				// The stylesheet writes every page after a <DIV class="snip">NAME</DIV> line; the rest
				// of that line is the first line of the page.
				string fileName = null;
				StringBuilder page = new StringBuilder();
				foreach (string line in File.ReadAllLines(tempFile))
				{
					string text = line;
					if (text.StartsWith(Snip))
					{
						WritePage(fileName, page.ToString(), template);
						int end = text.IndexOf("</DIV>");
						fileName = text.Substring(Snip.Length, end - Snip.Length);
						text = text.Substring(end + 6);
						page.Length = 0;
					}
					page.AppendLine(text);
				}
				WritePage(fileName, page.ToString(), template);
			}
			catch (IOException exc)
			{
				throw new InvalidOperationException("TechWriter was unable to write the web pages due to the following system error:\n\n" + exc.Message);
			}
			finally
			{
				if (tempFile != null)
					File.Delete(tempFile);
			}
		}

		private void WritePage(string fileName, string page, string template)
		{
			if (fileName == null)
				return;

			if (template != null)
				page = template.Replace("{title}", Inner(page, "<title>", "</title>")).Replace("{body}", Inner(page, "<body", "</body>"));

			File.WriteAllText(Path.Combine(OutputFolder, fileName), page);
		}

		// The text between the end of the start tag that begins with start and the end tag.
		private static string Inner(string page, string start, string end)
		{
			int from = page.IndexOf('>', page.IndexOf(start)) + 1;
			return page.Substring(from, page.LastIndexOf(end) - from);
		}
	}
}
