using System;
using System.IO;
using Obmevel.Report;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// An output in Adobe Acrobat (PDF) format.
	/// </summary>
	public class PdfOutput : Output
	{
		private bool mIncludeIndex;
		private bool mIncludeToc;
		private bool mIncludeBookmarks;

		/// <summary>
		/// Creates a new PdfOutput instance with the given name and file name.
		/// </summary>
		/// <param name="name">The name to assign to the output.</param>
		/// <param name="fileName">The file name to assign to the output.</param>
		public PdfOutput(string name, string fileName) : this()
		{
			if (name == null)
				throw new ArgumentNullException("name");

			if (fileName == null)
				throw new ArgumentNullException("fileName");

			Name = name;
			// The extension is replaced, not appended: "guide.doc" becomes "guide.pdf" and any
			// folder part is dropped.
			FileName = Path.GetFileNameWithoutExtension(fileName) + ".pdf";
		}

		/// <summary>
		/// Creates a new PdfOutput instance.
		/// </summary>
		public PdfOutput()
		{
			OutputType = OutputType.Pdf;

			IncludeIndex = true;
			IncludeToc = true;
			IncludeBookmarks = true;
		}

		/// <summary>
		/// Gets or sets whether bookmarks are included in the PDF output.
		/// </summary>
		public bool IncludeBookmarks
		{
			get {return mIncludeBookmarks;}
			set {mIncludeBookmarks = value;}
		}

		/// <summary>
		/// Gets or sets whether the index is included in the PDF output.
		/// </summary>
		public bool IncludeIndex
		{
			get {return mIncludeIndex;}
			set {mIncludeIndex = value;}
		}

		/// <summary>
		/// Gets or sets whether the TOC is included in the PDF output.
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
				// An empty or null name is left as is; any other name without a case-insensitive
				// ".pdf" ending gets one appended, so "report.txt" becomes "report.txt.pdf".
				if (base.FileName != null && base.FileName.Length > 0 &&
					!base.FileName.ToLower().EndsWith(".pdf"))
					base.FileName += ".pdf";
			}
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
				// create a temporary working folder to output files

				tempFolder = Path.GetTempFileName();
				// GetTempFileName creates an empty file; it is deleted so a directory with the
				// same unique name can take its place.
				File.Delete(tempFolder);
				Directory.CreateDirectory(tempFolder);

				// copy image resources to the temporary folder

				CopyResource("watermark.png", tempFolder);
				CopyResource("key.gif", tempFolder);
				CopyResource("AllPdf.gif", tempFolder);
				CopyResource("ChoicePdf.gif", tempFolder);
				CopyResource("SequencePdf.gif", tempFolder);

				// set up the stylesheet arguments

				System.Xml.Xsl.XsltArgumentList list = new System.Xml.Xsl.XsltArgumentList();
				list.AddParam("includeIndex", "", IncludeIndex);
				list.AddParam("includeToc", "", IncludeToc);
				list.AddParam("includeBookmarks", "", IncludeBookmarks);
				// The stylesheet receives the temporary folder so image references resolve to the
				// copied resources.
				list.AddParam("imageFolder", "", tempFolder);
				// Any licence type other than Trial is passed to the stylesheet as "full".
				list.AddParam("license", "", license.LicenseType == LicenseType.Trial ? "trial" : "full");

				// transform the DocBook into a PDF design document

				Transform(input, "GeneratePdf.xslt", tempFolder + @"\techwriter.xml", list);

				// generate the PDF from the design document

				Obmevel.Report.Report report = new Obmevel.Report.Report();

				report.Load(tempFolder + @"\techwriter.xml");
				report.Publish(OutputFolder + @"\" + FileName, FileFormat.PDF );
			}
			catch (FileNotFoundException)
			{
				// Rethrown unchanged so a missing file is not reported as a locked PDF by the
				// IOException handler below, since FileNotFoundException derives from IOException.
				throw;
			}
			catch (IOException exc)
			{
				throw new InvalidOperationException("TechWriter was unable to create the PDF output file due to the following system error:\n\n" + exc.Message + "\n\nThis problem is usually caused by having the PDF open for viewing. Please close your PDF reader and try the build again.");
			}
			finally
			{
				// The working folder and everything in it is removed even when publishing fails.
				if (tempFolder != null)
					Directory.Delete(tempFolder, true);
			}
		}
	}
}
