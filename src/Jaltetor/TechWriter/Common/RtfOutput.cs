using System;
using System.IO;
using System.Xml;
using Jaltetor.TechWriter.Rtf;
using System.Drawing;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// An output in Microsoft Word (RTF) format.
	/// </summary>
	public class RtfOutput : Output
	{
		private bool mIncludeIndex;
		private bool mIncludeToc;
		private TechWriterLicense mLicense;
		private string mImagePath;
		private XmlNamespaceManager mNsMgr;

		/// <summary>
		/// Creates a new RtfOutput instance with the given name and file name.
		/// </summary>
		/// <param name="name">The name to assign to the output.</param>
		/// <param name="fileName">The file name to assign to the output.</param>
		public RtfOutput(string name, string fileName) : this()
		{
			if (name == null)
				throw new ArgumentNullException("name");

			if (fileName == null)
				throw new ArgumentNullException("fileName");

			Name = name;
			// The extension is replaced with ".doc" and any folder part is dropped.
			FileName = Path.GetFileNameWithoutExtension(fileName) + ".doc";
		}

		/// <summary>
		/// Creates a new RtfOutput instance.
		/// </summary>
		public RtfOutput()
		{
			OutputType = OutputType.Rtf;

			mIncludeIndex = true;
			mIncludeToc = true;

			// DocBook 5 elements live in a namespace, so every XPath query uses the "d" prefix
			// bound here.
			mNsMgr = new XmlNamespaceManager(new NameTable());
			mNsMgr.AddNamespace("d", "http://docbook.org/ns/docbook");
		}

		/// <summary>
		/// Gets or sets whether the index is included in the RTF output.
		/// </summary>
		public bool IncludeIndex
		{
			get {return mIncludeIndex;}
			set {mIncludeIndex = value;}
		}

		/// <summary>
		/// Gets or sets whether the TOC is included in the RTF output.
		/// </summary>
		public bool IncludeToc
		{
			get {return mIncludeToc;}
			set {mIncludeToc = value;}
		}

		/// <summary>
		/// Sets or gets the file name that will contain the rendered output.
		/// </summary>
		/// <remarks>
		/// This will automatically ensure the name has an appropriate extension.
		/// </remarks>
		public override string FileName
		{
			get {return base.FileName;}
			set
			{
				base.FileName = value;
				// Both ".doc" and ".rtf" endings are kept; anything else gets ".doc" appended.
				if (base.FileName != null && base.FileName.Length > 0 &&
					!base.FileName.ToLower().EndsWith(".doc") &&
					!base.FileName.ToLower().EndsWith(".rtf"))
					base.FileName += ".doc";
			}
		}

		private void RenderTable(RtfDocument doc, XmlNode tableNode)
		{
			Font fontTable = new Font("Helvetica", 9, FontStyle.Regular);

			XmlNodeList cols = tableNode.SelectNodes("d:col", mNsMgr);
			XmlNodeList headers = tableNode.SelectNodes("d:thead/d:tr/d:th", mNsMgr);
			XmlNodeList rows = tableNode.SelectNodes("d:tbody/d:tr", mNsMgr);

			// One extra row holds the headers; the row count excludes it.
			RtfTable table = doc.NewTable(fontTable, Color.Black, rows.Count + 1, cols.Count, 50);

			// process headers
			for (int i = 0; i < cols.Count; i ++)
			{
				XmlNode col = cols[i];
				// A col with no header cell leaves its header blank.
				XmlNode hdr = headers[i];

				table.Columns[i].SetContentAlignment(ContentAlignment.TopLeft);

				string wt = col.Attributes["width"].Value;
				// The width attribute is assumed to end in one unit character, so "25%" gives 25;
				// a missing attribute throws.
				table.Columns[i].Width = Convert.ToInt32(wt.Substring(0, wt.Length - 1));

				if (hdr != null)
					table.Rows[0][i].Write(hdr.InnerText);
			}

			// set the header row to have a shaded background 
			table.Rows[0].SetBackgroundColor(Color.LightGray);
			// Registers the shading colour in the document colour table.
			doc.AddColorAndGetID(Color.LightGray);

			// process the content rows
			for (int i = 0; i < rows.Count; i ++)
			{
				XmlNode row = rows[i];
				XmlNodeList tds = row.SelectNodes("d:td", mNsMgr);

				for (int j = 0; j < tds.Count; j ++)
				{
					XmlNode td = tds[j];

					if (td.Attributes["indent"] != null)
					{
						int indentLevel = Convert.ToInt32(td.Attributes["indent"].Value);

						// Each indent level adds two spaces, so indent="3" writes six spaces
						// before the text.
						for (int k = 0; k < indentLevel; k ++)
							table.Rows[i + 1][j].Write("  ");
					}

					XmlNode img = td.SelectSingleNode("d:mediaobject/d:imageobject/d:imagedata[@format = 'JPEG' and @role = 'print']", mNsMgr);
					// Only JPEG images marked for print are placed, loaded from the temporary
					// image folder set in Publish.
					if (img != null)
						table.Rows[i + 1][j].PutImage(mImagePath + "\\" + img.Attributes["fileref"].Value, 90);

					if ((td.Attributes["class"] != null) && (td.Attributes["class"].Value == "keyIcon"))
						table.Rows[i + 1][j].PutImage(mImagePath + "\\PrimaryKey.jpg", 90);

					table.Rows[i + 1][j].Write(td.InnerText);
				}
			}

			// add borders to the entire table
			table.SetBorders(Color.Black, 1, true, true, true, true);
			// mImagePath and mLicense must be set by Publish before any Render method runs.
			table.SaveToDocument(10000, 350);
		}

		private void RenderBody(RtfDocument doc, XmlNodeList body)
		{
			Font font = new Font("Helvetica", 9, FontStyle.Regular);
			doc.SetFont(font);
			doc.WriteControlWord("s1");

			foreach (XmlNode node in body)
			{
				switch (node.LocalName)
				{
					case "para":
					case "link":
					case "#text":
					case "errortext":
						doc.WriteLine();
						doc.SetParagraph(350);
						doc.WriteLine(node.InnerText);
						break;
					case "informaltable":
						doc.WriteLine();
						RenderTable(doc, node);
						break;
					case "programlisting":
						doc.WriteLine();
						doc.SetParagraph(350);
						doc.WriteLine(node.InnerText);
						break;
					case "itemizedlist":
					case "orderedlist":
						doc.WriteLine();
						RenderList(doc, node.SelectNodes("d:listitem/d:para", mNsMgr));
						break;
					case "simplelist":
						doc.WriteLine();
						RenderList(doc, node.SelectNodes("d:member", mNsMgr));
						break;
				}
			}
		}

		private void RenderList(RtfDocument doc, XmlNodeList items)
		{	
			doc.SetParagraph(350);

			foreach (XmlNode item in items)
			{
				doc.WriteLine(item.InnerText);
			}
		}

		private void RenderSection(RtfDocument doc, XmlNode section)
		{
			doc.CurrentAlignment = RtfTextAlignment.Left;
			doc.SetParagraph(0);
			doc.WriteLine();

			Font font = new Font("Helvetica", 10, FontStyle.Bold);
			doc.SetFont(font);
			doc.WriteControlWord("s2");

			XmlNode title = section.SelectSingleNode("d:title", mNsMgr);
			if (title != null)
			{
				doc.WriteLine(title.InnerText);

				// render other subelements 
				XmlNodeList body = section.SelectNodes("*[local-name() != 'heading']", mNsMgr);
				RenderBody(doc, body);
			}
			else
			{
				XmlNode purpose = section.SelectSingleNode("d:refpurpose", mNsMgr);
				if (purpose != null && purpose.ChildNodes.Count > 0)
				{
					doc.WriteLine("Description");
					RenderBody(doc, purpose.ChildNodes);
		
				}
			}
		}

		private void RenderTopic(RtfDocument doc, XmlNode topic, int depth)
		{
			// Title size shrinks by one point per nesting level: depth 0 gives 14pt, depth 3 gives
			// 11pt.
			Font fontTopic = new Font("Helvetica", 14 - depth, FontStyle.Bold);

			// A refentry's title is its refentrytitle; a partintro shows its part's or reference's title.
			XmlNode title = topic.SelectSingleNode("d:title|d:refmeta/d:refentrytitle|self::d:partintro/../d:title", mNsMgr);
			
			doc.WriteControlWord("s1");
			doc.NewPage();

			if (title != null)
			{
				doc.SetParagraph(0);
				doc.SetFont(fontTopic);
				// Style numbers start at s3 for top-level topics, leaving s1 for body text and s2
				// for section headings.
				doc.WriteControlWord("s" + (depth + 3));
				doc.WriteLine(title.InnerText);
				if (mIncludeIndex)
					doc.WriteIndexEntry(title.InnerText);

				// render other subelements 
				XmlNodeList body = topic.SelectNodes("*[local-name() != 'title']", mNsMgr);
				RenderBody(doc, body);
			}

			// render sections
			XmlNodeList sections = topic.SelectNodes("d:simplesect|d:refsection|d:refnamediv", mNsMgr);
			foreach (XmlNode sect in sections)
			{
				RenderSection(doc, sect);
			}

			// Trial builds append the notice after each topic's sections, so every topic page
			// carries it.
			if (mLicense.LicenseType == LicenseType.Trial)
				RenderTrialNotice(doc);

			// render subchapters
			XmlNodeList chapters = topic.SelectNodes("d:reference", mNsMgr);
			foreach (XmlNode chapter in chapters)
			{
				RenderPart(doc, chapter, depth + 1);
			}

			// render list of topics
			XmlNodeList topics = topic.SelectNodes("d:section|d:refentry", mNsMgr);
			foreach (XmlNode t in topics)
			{
				RenderTopic(doc, t, depth + 1);
			}
		}

		private void RenderPart(RtfDocument doc, XmlNode part, int depth)
		{
			// render partintro subelements 
			XmlNodeList intros = part.SelectNodes("d:partintro", mNsMgr);
			foreach (XmlNode intro in intros)
			{
				RenderTopic(doc, intro, depth);
			}

			// render subchapters
			XmlNodeList chapters = part.SelectNodes("d:reference", mNsMgr);
			foreach (XmlNode chapter in chapters)
			{
				RenderPart(doc, chapter, depth + 1);
			}

			// render list of topics
			XmlNodeList topics = part.SelectNodes("d:refentry", mNsMgr);
			foreach (XmlNode t in topics)
			{
				RenderTopic(doc, t, depth + 1);
			}
		}

		private void RenderTrialNotice(RtfDocument doc)
		{
			doc.CurrentAlignment = RtfTextAlignment.Left;
			doc.SetParagraph(0);
			doc.WriteLine();

			Font fontDesc = new Font("Helvetica", 10, FontStyle.Bold);
			doc.SetFont(fontDesc);
			doc.WriteControlWord("s2");
			doc.WriteLine("Notice");

			Font fontContent = new Font("Helvetica", 9, FontStyle.Regular);
			doc.SetFont(fontContent);
			doc.WriteControlWord("s1");
			doc.WriteLine();

			doc.SetParagraph(350);
			doc.WriteLine("This document was created with the trial version of TechWriter.  This notice is removed once a valid license is purchased.  Visit www.vendor.example for purchase options.");
		}

		/// <summary>
		/// Generates the output.
		/// </summary>
		/// <param name="license">Information about the current TechWriter license.</param>
		/// <param name="settings">TechWriter project settings.</param>
		/// <param name="input">The XML file containing all content to render.</param>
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

			string tempFolder = null;

			try
			{
				tempFolder = Path.GetTempFileName();
				File.Delete(tempFolder);
				Directory.CreateDirectory(tempFolder);
				mImagePath = tempFolder;

				// copy image resources to the temporary folder
				CopyResource("PrimaryKey.jpg", tempFolder);
				CopyResource("AllRtf.jpg", tempFolder);
				CopyResource("ChoiceRtf.jpg", tempFolder);
				CopyResource("SequenceRtf.jpg", tempFolder);

				mLicense = license;

				// create the new document
				RtfDocument document = new RtfDocument( RtfDocumentFormat.Letter_8_5x11 );

				Font font = new Font("Helvetica", 10, FontStyle.Regular);
				document.SetFont(font);

				// load the DocBook
				XmlDocument doc = new XmlDocument();
				doc.Load(input);

				// write any footer content
				XmlNode abbrev = doc.SelectSingleNode("d:book/d:titleabbrev", mNsMgr);
				if (abbrev != null)
				{
					document.FooterStart();
					{
						document.SetTextAlignment(RtfTextAlignment.Left);
						document.Write(abbrev.InnerText);
					}
					document.FooterEnd();
				}

				// get the preface
				XmlNode preface = doc.SelectSingleNode("d:book/d:preface", mNsMgr);

				// try to get preface title
				XmlNode title = doc.SelectSingleNode("d:book/d:preface/d:title", mNsMgr);

				// if it doesn't exist, try to get the first part title
				if (title == null)
				{
					title = doc.SelectSingleNode("d:book/d:part/d:title", mNsMgr);
					// Without a preface title the preface is ignored and chapters are rendered
					// instead.
					preface = null;
				}

				// if it doesn't exist, try to get the first chapter title
				if (title == null)
				{
					title = doc.SelectSingleNode("d:book/d:chapter/d:title", mNsMgr);
					preface = null;
				}

				document.HeaderStart();
				{
					document.SetTextAlignment(RtfTextAlignment.Left);
					// Throws NullReferenceException if the book has no preface, part or chapter
					// title.
					document.Write(title.InnerText);
				}
				document.HeaderEnd();
	
				// leave space above the title
				for (int i = 0; i < 12; i ++)
					document.WriteLine();

				// write title
				Font fontTitle = new Font("Helvetica", 20, FontStyle.Bold);
				document.SetFont(fontTitle);
				document.SetTextAlignment(RtfTextAlignment.Right);
				document.WriteLine(title.InnerText);

				// reset the document
				document.SetTextAlignment(RtfTextAlignment.Left);

				if (mIncludeToc)
					document.WriteTableOfContents("Contents");

				// check if preface is the main title
				if (preface != null)
				{
					RenderTopic(document, preface, 0);
					XmlNodeList parts = doc.SelectNodes("d:book/d:part", mNsMgr);
					foreach (XmlNode part in parts)
					{
						RenderPart(document, part, 0);
					}
				}
				else
				{
					XmlNodeList chapters = doc.SelectNodes("d:book/d:chapter", mNsMgr);
					foreach (XmlNode chapter in chapters)
					{
						RenderTopic(document, chapter, 0);
					}

					XmlNodeList parts = doc.SelectNodes("d:book/d:part", mNsMgr);
					foreach (XmlNode part in parts)
					{
						RenderPart(document, part, 0);
					}
				}

				if (mIncludeIndex)
					document.WriteIndex("Index");

				// write to the file
				try
				{
					// Only IOException from saving is translated; earlier failures propagate
					// unchanged.
					document.SaveToFile(OutputFolder + "\\" + FileName);
				}
				catch (IOException exc)
				{
					throw new InvalidOperationException("TechWriter was unable to create the Word/RTF output file due to the following system error:\n\n" + exc.Message + "\n\nThis problem is usually caused by having the document open in your word processor. Please close your word processor and try the build again.");	
				}
			}
			finally
			{
				if (tempFolder != null)
					Directory.Delete(tempFolder, true);
			}
		}
	}
}
