using System;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;
using System.Xml;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// An output of Windows Html Help 1 files.
	/// </summary>
	public class Help1Output : Output
	{
		private bool mIncludeIndex;
		private bool mIncludeSearch;

		/// <summary>
		/// Creates a new Help1Output with the given name and file name.
		/// </summary>
		/// <param name="name">The name to assign to the output.</param>
		/// <param name="fileName">The file name to assign to the output.</param>
		public Help1Output(string name, string fileName) : this()
		{
			if (name == null)
				throw new ArgumentNullException("name");

			if (fileName == null)
				throw new ArgumentNullException("fileName");

			Name = name;
			// The extension is replaced with ".chm" and any folder part is dropped.
			FileName = Path.GetFileNameWithoutExtension(fileName) + ".chm";
		}

		/// <summary>Creates a new instance of <see cref="Help1Output"/>.</summary>
		public Help1Output()
		{
			OutputType = OutputType.Help1;

			IncludeIndex = true;
			IncludeSearch = true;
		}

		/// <summary>
		/// Gets or sets whether the index is included in the CHM output.
		/// </summary>
		public bool IncludeIndex
		{
			get {return mIncludeIndex;}
			set {mIncludeIndex = value;}
		}

		/// <summary>
		/// Gets or sets whether full-text search is included in the CHM output.
		/// </summary>
		public bool IncludeSearch
		{
			get {return mIncludeSearch;}
			set {mIncludeSearch = value;}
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
				if (base.FileName != null && base.FileName.Length > 0 &&
					!base.FileName.ToLower().EndsWith(".chm"))
					base.FileName += ".chm";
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
			RegistryKey helpWorkshopKey = null;
			StreamWriter outputWriter = null;
			TextWriter projectWriter = null;
			StreamReader inputReader = null;
			Process process = null;

			try
			{
				// create a temporary working folder to output files

				tempFolder = Path.GetTempFileName();
				File.Delete(tempFolder);
				// The file is deleted so a directory can reuse its unique name.
				Directory.CreateDirectory(tempFolder);

				// copy image resources to the temporary folder

				CopyResource("techwriter.css", tempFolder);
				CopyResource("key.gif", tempFolder);
				CopyResource("watermark.png", tempFolder);
				CopyResource("TopTab.gif", tempFolder);
				CopyResource("BottomTab.gif", tempFolder);
				CopyResource("AllHelp1.gif", tempFolder);
				CopyResource("ChoiceHelp1.gif", tempFolder);
				CopyResource("SequenceHelp1.gif", tempFolder);

				// set up the stylesheet arguments

				System.Xml.Xsl.XsltArgumentList list = new System.Xml.Xsl.XsltArgumentList();
				list.AddParam("license", "", license.LicenseType == LicenseType.Trial ? "trial" : "full");
				
				// transform the DocBook into a bunch of HTML files

				Transform(input, "GenerateHelp1.xslt", tempFolder + @"\techwriter.html", list);

				// now, cruise through and split the file up at each <DIV class="snip">...</DIV>

				projectWriter = new StreamWriter(tempFolder + @"\techwriter.hhp");
				// The [FILES] section lists every resource copied above so the compiler embeds
				// them.
				projectWriter.WriteLine("[FILES]");
				projectWriter.WriteLine(tempFolder + @"\techwriter.css");
				projectWriter.WriteLine(tempFolder + @"\key.gif");
				projectWriter.WriteLine(tempFolder + @"\watermark.png");
				projectWriter.WriteLine(tempFolder + @"\TopTab.gif");
				projectWriter.WriteLine(tempFolder + @"\BottomTab.gif");
				projectWriter.WriteLine(tempFolder + @"\AllHelp1.gif");
				projectWriter.WriteLine(tempFolder + @"\ChoiceHelp1.gif");
				projectWriter.WriteLine(tempFolder + @"\SequenceHelp1.gif");

				inputReader = new StreamReader(tempFolder + "\\techwriter.html");
				string inputText = inputReader.ReadLine();

				string defaultFile = null;

				while (inputText != null)
				{
					// see if the label is in this string
					if (inputText.StartsWith("<DIV class=\"snip\">"))
					{
						// close any previously active file
						if (outputWriter != null)
							outputWriter.Close();

						int nameStart = inputText.IndexOf('>') + 1;
						int nameEnd = inputText.IndexOf("</DIV>");

						string fileName = inputText.Substring(nameStart, nameEnd - nameStart);
						inputText = inputText.Substring(nameEnd + 6);

						// The first ".html" file split out becomes the default topic; if none
						// exists, an empty value is written.
						if (defaultFile == null && fileName.EndsWith(".html"))
							defaultFile = fileName;

						string fullPath = tempFolder + "\\" + fileName;
						projectWriter.WriteLine(fullPath);
						outputWriter = new StreamWriter(fullPath);
					}

					// write the text to the open file
					outputWriter.WriteLine(inputText);
					inputText = inputReader.ReadLine();
				}

				if (outputWriter != null)
					outputWriter.Close();

				inputReader.Close();

				// write the rest of the project file
				projectWriter.WriteLine("[OPTIONS]");
				projectWriter.WriteLine("Title=" + settings.Title);
				projectWriter.WriteLine("Binary TOC=Yes");
				projectWriter.WriteLine("Compatibility=1.1 or later");
				projectWriter.WriteLine("Compiled file=" + OutputFolder + "\\" + FileName);
				projectWriter.WriteLine("Default Window=MsdnHelp");
				projectWriter.WriteLine("Default topic=" + defaultFile);
				projectWriter.WriteLine("Display compile progress=No");
				projectWriter.WriteLine("Error log file=techwriter.log");
				if (mIncludeSearch)
					projectWriter.WriteLine("Full-text search=Yes");

				// Left empty when the index is off so the window definition names no index file.
				string indexFile = "";
				if (mIncludeIndex)
				{
					projectWriter.WriteLine("Index file=techwriter.hhk");
					indexFile = "techwriter.hhk";
				}

				projectWriter.WriteLine("Language=0x409 English (United States)");
				projectWriter.WriteLine("Contents file=techwriter.hhc");
				projectWriter.WriteLine("");
				projectWriter.WriteLine("[WINDOWS]");

				// determine windows flags

				string winFlags = "0x42120";
				if (mIncludeSearch)
					winFlags = "0x62520";

				projectWriter.WriteLine("MsdnHelp=\"" + settings.Title + "\",\"techwriter.hhc\",\"" + indexFile + "\",\"" + defaultFile + "\",\"" + defaultFile + "\",,,,," + winFlags + ",220,0x387e,[86,51,872,558],,,,,,,0");
				projectWriter.WriteLine("");
				projectWriter.WriteLine("[INFOTYPES]");
				projectWriter.Close();

				// now, compile the CHM

				helpWorkshopKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\hhw.exe");
				if (helpWorkshopKey != null)
				{
					string exePath = helpWorkshopKey.GetValue("Path") + "\\hhc.exe";
				
					process = new Process();
					process.EnableRaisingEvents = false;
					process.StartInfo.FileName = exePath;
					process.StartInfo.Arguments = String.Format("\"{0}{1}\"", tempFolder, "\\techwriter.hhp");
					process.StartInfo.CreateNoWindow = true;
					process.StartInfo.UseShellExecute = false;
					process.StartInfo.RedirectStandardOutput = true;
					process.StartInfo.RedirectStandardError = true;

					process.Start();

					// Both redirected streams are drained, so a compiler writing a large amount
					// can't block before exiting.
					process.BeginOutputReadLine();
					process.BeginErrorReadLine();
					process.WaitForExit();
					int exitCode = process.ExitCode;

					// the help compiler reports success with exit code 1
					if (exitCode != 1)
						throw new InvalidOperationException("TechWriter was unable to create the HTML Help file due to a compiler error.\n\nThis problem is usually caused by having the file open for viewing. Please close the HTML Help file and try the build again.");	
				}
				else
				{
					throw new InvalidOperationException("Unable to build '" + Name + "' output.\n\nIn order to create HTML Help Files you must first install the\nHTML Help Workshop SDK. Visit http://www.vendor.example/htmlhelp\nfor download details.");
				}
			}
			finally
			{
				if (process != null)
					process.Close();

				if (outputWriter != null)
					outputWriter.Close();

				if (projectWriter != null)
					projectWriter.Close();

				if (inputReader != null)
					inputReader.Close();

				// Deleting the folder also removes the generated project and HTML files.
				if (tempFolder != null)
					Directory.Delete(tempFolder, true);

				if (helpWorkshopKey != null)
					helpWorkshopKey.Close();
			}
		}
	}
}
