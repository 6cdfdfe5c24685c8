using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Xsl;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// The base of every output a project publishes its DocBook book to.
	/// </summary>
	public abstract class Output
	{
		private const string ResourcePrefix = "Jaltetor.TechWriter.Resources.";

		// Characters Windows forbids in file names, listed explicitly because other platforms forbid fewer.
		private static readonly char[] InvalidFileNameChars = "\\/:*?\"<>|".ToCharArray();

		private string mName;
		private string mFileName;
		private OutputType mOutputType;
		private string mOutputFolder;

		/// <summary>
		/// Gets or sets the name of the output, as shown in the project.
		/// </summary>
		public string Name
		{
			get {return mName;}
			set {mName = value;}
		}

		/// <summary>
		/// Gets or sets the name of the file the output is written to, without a folder.
		/// </summary>
		public virtual string FileName
		{
			get {return mFileName;}
			set {mFileName = value;}
		}

		/// <summary>
		/// Gets or sets the kind of the output.
		/// </summary>
		public OutputType OutputType
		{
			get {return mOutputType;}
			set {mOutputType = value;}
		}

		/// <summary>
		/// Gets or sets the folder the output is written to; set by the project before each build.
		/// </summary>
		[XmlIgnore]
		public string OutputFolder
		{
			get {return mOutputFolder;}
			set {mOutputFolder = value;}
		}

		/// <summary>
		/// Generates the output.
		/// </summary>
		/// <param name="license">Information about the current TechWriter license.</param>
		/// <param name="settings">TechWriter project settings.</param>
		/// <param name="input">The DocBook file containing all content to render.</param>
		public abstract void Publish(TechWriterLicense license, ISettings settings, string input);

		/// <summary>
		/// Opens the built file with the desktop's viewer for its kind.
		/// </summary>
		public virtual void LaunchViewer()
		{
			string path = Path.Combine(OutputFolder, FileName);
			try
			{
				Open(path);
			}
			catch (Win32Exception exc)
			{
				throw new InvalidOperationException("TechWriter was unable to open '" + path + "' for viewing:\n\n" + exc.Message);
			}
		}

		/// <summary>
		/// Opens a file or an address (http:, mailto:) with the desktop's handler for it.
		/// </summary>
		/// <param name="target">The path or address to open.</param>
		public static void Open(string target)
		{
			// Mono hands neither documents nor addresses to the shell; there the desktop's opener does it.
			if (Environment.OSVersion.Platform == PlatformID.Unix)
				Process.Start(new ProcessStartInfo("xdg-open", "\"" + target + "\"") { UseShellExecute = false });
			else
				Process.Start(target);
		}

		/// <summary>
		/// Tells whether the name can be used as a file name on Windows.
		/// </summary>
		/// <param name="fileName">The file name to check.</param>
		/// <returns>False for a null or empty name, or one holding a forbidden character.</returns>
		protected bool IsFileNameValid(string fileName)
		{
			if (fileName == null || fileName.Length == 0)
				return false;

			foreach (char c in fileName)
			{
				if (c < 32 || Array.IndexOf(InvalidFileNameChars, c) >= 0)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Writes an embedded resource into a folder under its own name.
		/// </summary>
		/// <param name="resourceName">The file name of the resource, e.g. "key.gif".</param>
		/// <param name="targetFolder">The folder to write it into.</param>
		protected void CopyResource(string resourceName, string targetFolder)
		{
			using (Stream source = OpenResource(resourceName))
			using (Stream target = File.Create(Path.Combine(targetFolder, resourceName)))
			{
				source.CopyTo(target);
			}
		}

		/// <summary>
		/// Runs an embedded XSLT stylesheet over a file, honouring the stylesheet's xsl:output.
		/// The output file is closed when this returns.
		/// </summary>
		/// <param name="input">The path of the XML file to transform.</param>
		/// <param name="stylesheet">The file name of the embedded stylesheet, e.g. "GenerateHelp1.xslt".</param>
		/// <param name="output">The path of the file to write.</param>
		/// <param name="arguments">The stylesheet parameters.</param>
		protected void Transform(string input, string stylesheet, string output, XsltArgumentList arguments)
		{
			XslCompiledTransform xslt = new XslCompiledTransform();
			ResourceResolver resolver = new ResourceResolver();
			using (XmlReader reader = XmlReader.Create(OpenResource(stylesheet), null, ResourceResolver.BaseUri + stylesheet))
			{
				xslt.Load(reader, XsltSettings.Default, resolver);
			}

			using (XmlReader reader = XmlReader.Create(input))
			using (XmlWriter writer = XmlWriter.Create(output, xslt.OutputSettings))
			{
				xslt.Transform(reader, arguments, writer);
			}
		}

		private static Stream OpenResource(string name)
		{
			Stream stream = typeof(Output).Assembly.GetManifestResourceStream(ResourcePrefix + name);
			if (stream == null)
				throw new InvalidOperationException("The resource '" + name + "' is missing from TechWriter.");
			return stream;
		}

		/// <summary>
		/// Lets one embedded stylesheet import or include another by its file name.
		/// </summary>
		private class ResourceResolver : XmlUrlResolver
		{
			public const string BaseUri = "file:///techwriter-resources/";

			public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
			{
				return OpenResource(Path.GetFileName(absoluteUri.AbsolutePath));
			}
		}
	}
}
