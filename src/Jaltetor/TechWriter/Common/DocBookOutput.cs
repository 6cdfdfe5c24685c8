using System;
using System.IO;
using System.Xml.Xsl;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// An output of the DocBook book itself.
	/// </summary>
	public class DocBookOutput : Output
	{
		/// <summary>
		/// Creates a new DocBookOutput with the given name and file name.
		/// </summary>
		/// <param name="name">The name to assign to the output.</param>
		/// <param name="fileName">The file name to assign to the output.</param>
		public DocBookOutput(string name, string fileName) : this()
		{
			if (name == null)
				throw new ArgumentNullException("name");

			if (fileName == null)
				throw new ArgumentNullException("fileName");

			Name = name;
			FileName = Path.GetFileNameWithoutExtension(fileName) + ".xml";
		}

		/// <summary>Creates a new instance of <see cref="DocBookOutput"/>.</summary>
		public DocBookOutput()
		{
			OutputType = OutputType.DocBook;
		}

		/// <summary>
		/// Sets or gets the file name that will contain the book; ".xml" is appended when missing.
		/// </summary>
		public override string FileName
		{
			get {return base.FileName;}
			set
			{
				base.FileName = value;
				if (base.FileName != null && base.FileName.Length > 0 &&
					!base.FileName.ToLower().EndsWith(".xml"))
					base.FileName += ".xml";
			}
		}

		/// <summary>
		/// Writes the book to OutputFolder\FileName; with a trial license every topic carries the trial notice.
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

			XsltArgumentList list = new XsltArgumentList();
			list.AddParam("license", "", license.LicenseType == LicenseType.Trial ? "trial" : "full");

			try
			{
				Transform(input, "GenerateDocBook.xslt", Path.Combine(OutputFolder, FileName), list);
			}
			catch (IOException exc)
			{
				throw new InvalidOperationException("TechWriter was unable to write the DocBook file due to the following system error:\n\n" + exc.Message);
			}
		}
	}
}
