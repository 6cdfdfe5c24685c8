/*
 * Holds the settings of a schema documentation project and turns its schema sources into published
 * documents. The settings are the content flags, source and output lists, annotations and file
 * paths. XmlSerializer stores and loads the settings, with Open and Save wrapping Deserialize and
 * Serialize. Both Open and Save move an output folder that sits inside the project's directory
 * along with the project file. Build writes one DocBook book to a temporary file from every
 * source, with the preface and per-source reference sections, then hands that file to each chosen
 * output and deletes it.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
	/// <summary>
	/// Summary description for SchemaProject.
	/// </summary>
	[Serializable]
	public class SchemaProject : ISettings, IDescribable
	{
		private string mFooter;
		private string mAuthor;
		/// <summary>
		/// Full path of the project file. Name, Title, Description and ToString are all derived
		/// from it, and Open and Save set it to the path they used.
		/// </summary>
		private string mPath;
        /// <summary>
        /// Folder given to every output in Build. When it is empty or blank, Open and Save set it
        /// to the project file's directory.
        /// </summary>
        private string mOutputPath;
		/// <summary>
		/// The constructor sets 7.0. XmlSerializer runs the constructor first, so a stored Version
		/// element overwrites this value on load.
		/// </summary>
		private double mVersion;
		/// <summary>
		/// Not serialized. Open and Save clear it after a successful load or write; nothing in this
		/// class sets it.
		/// </summary>
		private bool mIsDirty;
		/// <summary>
		/// Shared by Title, Build and Deserialize; Build reads every entry as a SchemaSource.
		/// </summary>
		private List<Source> mSources;
		private List<Output> mOutputs;

		// Content Options
		private bool mIncludeElementComments;
		private bool mIncludeElementType;
		private bool mIncludeElementEnumerations;
		private bool mIncludeElementRestrictions;
		private bool mIncludeElementDefinition;
		private bool mIncludeAttributeComments;
		private bool mIncludeAttributeType;
		private bool mIncludeAttributeEnumerations;
		private bool mIncludeAttributeRestrictions;
		private bool mIncludeAttributeDefinition;
		private bool mIncludeNamespaceDefinition;
		private bool mIncludeNamespacePrefix;
		private bool mIncludeEnumerationComments;
		private bool mIncludeComplexTypeComments;
		private bool mIncludeSimpleTypeComments;
		private List<Annotation> mAnnotations;
		private bool mOmitDocumentSummary;
		private bool mMarkMissingDescriptions;

		// Equivalent to ElementDefinition
		private bool mIncludeContentModelType;
		private bool mIncludeContentModelOccurs;
		private bool mIncludeContentModelComments;
		private bool mIncludeContentModelCompositor;

		// Formerly ElementEnumerations
		private bool mIncludeComplexTypeBaseType;
		private bool mIncludeSimpleTypeBaseType;
		private bool mIncludeSimpleTypeEnumerations;
		private bool mIncludeComplexTypeDefinition;
		private bool mIncludeSimpleTypeDefinition;

		// Formerly AttributeDefinition
		private bool mIncludeAttributeRequired;
		private bool mIncludeAttributeDefault;
		
		// Formerly AttributeRestrictions
		private bool mIncludeSimpleTypeRestrictions;

		// Namespaces to prefixes
		private Dictionary<string, string> mPrefixes;
		private bool mUseAdvancedFilters;

		/// <summary>
		/// Every Include flag starts true, while OmitDocumentSummary, MarkMissingDescriptions and
		/// UseAdvancedFilters start false. A project file that lacks a flag's element keeps these
		/// defaults after loading, because the serializer only sets properties it finds.
		/// </summary>
		public SchemaProject()
		{
			mVersion = 7.0;
			mSources = new List<Source>();
			mOutputs = new List<Output>();
			mAnnotations = new List<Annotation>();

			mIncludeElementComments = true;
			mIncludeElementType = true;
			mIncludeAttributeComments = true;
			mIncludeComplexTypeComments = true;
			mIncludeSimpleTypeComments = true;
			mIncludeContentModelType = true;
			mIncludeContentModelOccurs = true;
			mIncludeContentModelComments = true;
			mIncludeAttributeType = true;
			mIncludeComplexTypeBaseType = true;
			mIncludeSimpleTypeBaseType = true;
			mIncludeElementEnumerations = true;
			mIncludeEnumerationComments = true;
			mIncludeSimpleTypeEnumerations = true;
			mIncludeElementDefinition = true;
			mIncludeComplexTypeDefinition = true;
			mIncludeSimpleTypeDefinition = true;
			mIncludeAttributeRequired = true;
			mIncludeAttributeDefault = true;
			mIncludeElementRestrictions = true;
			mIncludeSimpleTypeRestrictions = true;
			mIncludeContentModelCompositor = true;
			mIncludeAttributeDefinition = true;
			mIncludeAttributeEnumerations = true;
			mIncludeAttributeRestrictions = true;
			mIncludeNamespaceDefinition = true;
			mIncludeNamespacePrefix = true;
			mPrefixes = new Dictionary<string, string>();
		}

		/// <summary>
		/// Not written to or read from the project file, so it starts empty after every Open.
		/// </summary>
		[XmlIgnore]
		public Dictionary<String, String> Prefixes
		{
			get { return mPrefixes; }
			set { mPrefixes = value; }
		}

		public double Version
		{
			get { return mVersion; }
			set { mVersion = value; }
		}

		public bool UseAdvancedFilters
		{
			get { return mUseAdvancedFilters; }
			set { mUseAdvancedFilters = value; }
		}

		[XmlIgnore]
		public bool IsDirty
		{
			get { return mIsDirty; }
			set { mIsDirty = value; }
		}

		public bool OmitDocumentSummary
		{
			get { return mOmitDocumentSummary; }
			set { mOmitDocumentSummary = value; }
		}

		public bool MarkMissingDescriptions
		{
			get { return mMarkMissingDescriptions; }
			set { mMarkMissingDescriptions = value; }
		}

		public bool IncludeElementComments
		{
			get { return mIncludeElementComments; }
			set { mIncludeElementComments = value; }
		}

		public bool IncludeAttributeComments
		{
			get { return mIncludeAttributeComments; }
			set { mIncludeAttributeComments = value; }
		}

		public bool IncludeNamespaceDefinition
		{
			get { return mIncludeNamespaceDefinition; }
			set { mIncludeNamespaceDefinition = value; }
		}

		public bool IncludeNamespacePrefix
		{
			get { return mIncludeNamespacePrefix; }
			set { mIncludeNamespacePrefix = value; }
		}

		public bool IncludeComplexTypeComments
		{
			get { return mIncludeComplexTypeComments; }
			set { mIncludeComplexTypeComments = value; }
		}

		public bool IncludeSimpleTypeComments
		{
			get { return mIncludeSimpleTypeComments; }
			set { mIncludeSimpleTypeComments = value; }
		}

		public bool IncludeEnumerationComments
		{
			get { return mIncludeEnumerationComments; }
			set { mIncludeEnumerationComments = value; }
		}

		public bool IncludeComplexTypeDefinition
		{
			get { return mIncludeComplexTypeDefinition; }
			set { mIncludeComplexTypeDefinition = value; }
		}

		public bool IncludeSimpleTypeDefinition
		{
			get { return mIncludeSimpleTypeDefinition; }
			set { mIncludeSimpleTypeDefinition = value; }
		}

		public bool IncludeElementDefinition
		{
			get { return mIncludeElementDefinition; }
			set { mIncludeElementDefinition = value; }
		}

		public bool IncludeAttributeRequired
		{
			get { return mIncludeAttributeRequired; }
			set { mIncludeAttributeRequired = value; }
		}

		public bool IncludeAttributeDefault
		{
			get { return mIncludeAttributeDefault; }
			set { mIncludeAttributeDefault = value; }
		}

		public bool IncludeElementRestrictions
		{
			get { return mIncludeElementRestrictions; }
			set { mIncludeElementRestrictions = value; }
		}

		public bool IncludeSimpleTypeRestrictions
		{
			get { return mIncludeSimpleTypeRestrictions; }
			set { mIncludeSimpleTypeRestrictions = value; }
		}

		public bool IncludeContentModelCompositor
		{
			get { return mIncludeContentModelCompositor; }
			set { mIncludeContentModelCompositor = value; }
		}

		public bool IncludeAttributeEnumerations
		{
			get { return mIncludeAttributeEnumerations; }
			set { mIncludeAttributeEnumerations = value; }
		}

		public bool IncludeAttributeRestrictions
		{
			get { return mIncludeAttributeRestrictions; }
			set { mIncludeAttributeRestrictions = value; }
		}

		public bool IncludeAttributeDefinition
		{
			get { return mIncludeAttributeDefinition; }
			set { mIncludeAttributeDefinition = value; }
		}

		/// <summary>
		/// With exactly one source the title comes from that source. For example, a source named
		/// "Orders" gives "Orders XML Schema Reference". Otherwise it uses the project file name,
		/// and it is null when no path is set.
		/// </summary>
		[XmlIgnore]
		public string Title
		{
			get
			{
				if (mSources.Count == 1)
				{
					return mSources[0].Name + " XML Schema Reference";
				}
				else if (Name != null)
				{
					return Name + " XML Schema Reference";
				}
				else
				{
					return null;
				}
			}

			// Assignments are ignored because the value is always computed from the sources and
			// the path.
			set
			{
				// Do nothing
			}
		}

		/// <summary>
		/// Built from Name, so it is null until Path is set, and like Title it ignores assignments
		/// and is not serialized.
		/// </summary>
		[XmlIgnore]
		public string Description
		{
			get 
			{ 
				if (Name != null)
				{
					return "This document contains XML Schema references for the " + Name + " schemas.";
				}
				else
				{
					return null;
				}				
			}

			set
			{
				// Do nothing
			}
		}

		/// <summary>
		/// Always false and read-only, so a project is never excluded.
		/// </summary>
		[XmlIgnore]
		public bool Exclude
		{
			get { return false; }
		}

		public bool IncludeElementType
		{
			get { return mIncludeElementType; }
			set { mIncludeElementType = value; }
		}

		public bool IncludeContentModelType
		{
			get { return mIncludeContentModelType; }
			set { mIncludeContentModelType = value; }
		}

		public bool IncludeContentModelOccurs
		{
			get { return mIncludeContentModelOccurs; }
			set { mIncludeContentModelOccurs = value; }
		}

		public bool IncludeContentModelComments
		{
			get { return mIncludeContentModelComments; }
			set { mIncludeContentModelComments = value; }
		}

		public bool IncludeComplexTypeBaseType
		{
			get { return mIncludeComplexTypeBaseType; }
			set { mIncludeComplexTypeBaseType = value; }
		}

		public bool IncludeSimpleTypeBaseType
		{
			get { return mIncludeSimpleTypeBaseType; }
			set { mIncludeSimpleTypeBaseType = value; }
		}

		public bool IncludeElementEnumerations
		{
			get { return mIncludeElementEnumerations; }
			set { mIncludeElementEnumerations = value; }
		}

		public bool IncludeSimpleTypeEnumerations
		{
			get { return mIncludeSimpleTypeEnumerations; }
			set { mIncludeSimpleTypeEnumerations = value; }
		}

		// Formerly AttributeDefinition
		public bool IncludeAttributeType
		{
			get { return mIncludeAttributeType; }
			set { mIncludeAttributeType = value; }
		}

		/// <summary>
		/// The file name of Path without directory or extension. For example, a path ending in
		/// "Orders.proj" gives "Orders".
		/// </summary>
		[XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		public string Name
		{
			get
			{
				if (mPath == null)
				{
					return null;
				}
				else
				{
					return System.IO.Path.GetFileNameWithoutExtension(mPath);
				}
			}
		}

		[System.ComponentModel.Browsable(false)]
		public string Path
		{
			get { return mPath; }
			set { mPath = value; }
		}

        public string OutputPath
        {
            get { return mOutputPath; }
            set { mOutputPath = value; }
        }


		public string Footer
		{
			get { return mFooter; }
			set { mFooter = value; }
		}

		public string Author
		{
			get { return mAuthor; }
			set { mAuthor = value; }
		}

        /// <summary>
        /// DtdSource and XsdSource are the only Source types the serializer can write or read in
        /// this list.
        /// </summary>
        [XmlArrayItem(typeof(DtdSource))]
		[XmlArrayItem(typeof(XsdSource))]
        [System.ComponentModel.Browsable(false)]
		public List<Source> Sources
		{
			get { return mSources; }
			set { mSources = value; }
		}

		/// <summary>
		/// The serializer knows only these five Output types; Build publishes to them in list
		/// order.
		/// </summary>
		[XmlArrayItem(typeof(DocBookOutput))]
		[XmlArrayItem(typeof(Help1Output))]
		[XmlArrayItem(typeof(PdfOutput))]
		[XmlArrayItem(typeof(RtfOutput))]
		[XmlArrayItem(typeof(WebOutput))]
        [System.ComponentModel.Browsable(false)]
		public List<Output> Outputs
		{
			get { return mOutputs; }
			set { mOutputs = value; }
		}

		/// <summary>
		/// Each annotation is written as a repeated Annotation element directly under the project
		/// element, with no wrapping list element.
		/// </summary>
		[XmlElement(typeof(Annotation), ElementName="Annotation")]
		public List<Annotation> Annotations
		{
			get { return mAnnotations; }
			set { mAnnotations = value; }
		}

		/// <summary>
		/// Returns null, not an empty string, when the project has no path.
		/// </summary>
		public override string ToString()
		{
			if (Name != null)
			{
				return "Project '" + Name + "'";
			}
			else
			{
				return null;
			}
		}

		public void Serialize(TextWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			else
			{
				// GetType() makes a derived project serialize as its own type, while Deserialize
				// always reads a SchemaProject.
				XmlSerializer formatter = new XmlSerializer(GetType());
				formatter.Serialize(writer, this);
			}
		}

		/// <summary>
		/// Returns null instead of throwing for any failure during reading, such as malformed XML.
		/// It only throws for a null reader.
		/// </summary>
		public static SchemaProject Deserialize(TextReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			else
			{
				try
				{
					XmlSerializer formatter = new XmlSerializer(typeof(SchemaProject));
					// Unknown elements and attributes raise these events instead of failing the
					// load, so the loader still reads files that carry extra content.
					formatter.UnknownElement += new XmlElementEventHandler(formatter_UnknownElement);
					formatter.UnknownAttribute += new XmlAttributeEventHandler(formatter_UnknownAttribute);
					formatter.UnreferencedObject += new UnreferencedObjectEventHandler(formatter_UnreferencedObject);

					SchemaProject project = (SchemaProject) formatter.Deserialize(reader);

					// Each LF becomes CRLF, so stored "a\nb" comes back as "a\r\nb". Null texts
					// are skipped.
					foreach (Annotation annotation in project.Annotations)
					{
						if (annotation.Text != null)
						{
							annotation.Text = annotation.Text.Replace("\n", "\r\n");
						}
					}

					// Annotations held by each source get the same line-ending conversion as the
					// project-level ones.
					foreach (Source source in project.Sources)
					{
						foreach (Annotation annotation in source.Annotations)
						{
							if (annotation.Text != null)
							{
								annotation.Text = annotation.Text.Replace("\n", "\r\n");
							}
						}
					}

					return project;
				}
				catch (Exception)
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Unknown attributes are dropped without any output.
		/// </summary>
		private static void formatter_UnknownAttribute(object sender, XmlAttributeEventArgs e)
		{
		}

		/// <summary>
		/// Prints only the element name to the console; loading continues.
		/// </summary>
		private static void formatter_UnknownElement(object sender, System.Xml.Serialization.XmlElementEventArgs eventArgs)
		{
			Console.WriteLine(eventArgs.Element.Name);
		}

		private static void formatter_UnreferencedObject(object sender, UnreferencedObjectEventArgs eventArgs)
		{
			Console.WriteLine(eventArgs.ToString());
		}

		/// <summary>
		/// Returns null when the content cannot be deserialized. Errors opening the file itself,
		/// such as a missing path, come from the StreamReader constructor and are not caught here.
		/// </summary>
		public static SchemaProject Open(string path)
		{
			StreamReader reader = null;
			
			try
			{
				reader = new StreamReader(path);
				SchemaProject project = Deserialize(reader);
				// The reader is closed as soon as reading ends; the finally block closes it again
				// on every path, including when Deserialize or the StreamReader throws.
				reader.Close();

				// Fudge the project path
				if (project != null)
				{
					string newDirectory = System.IO.Path.GetDirectoryName(path);
					// Taken from the path stored inside the file, which is where the project was
					// last saved.
					string oldDirectory = System.IO.Path.GetDirectoryName(project.Path);

					// A project with no stored path, or with no output folder, gets the directory
					// it was opened from.
					if ((project.Path == null)
						|| (project.OutputPath == null) || (project.OutputPath.Trim().Length == 0))
					{
						project.OutputPath = newDirectory;
					}
					else if ((project.OutputPath == oldDirectory)
						|| project.OutputPath.StartsWith(oldDirectory + System.IO.Path.DirectorySeparatorChar))
					{
						// Re-bases an output folder that was inside the old project directory. For
						// example, old "D:\P", output "D:\P\Out" and new file "E:\Q\x.proj" give
						// "E:\Q\Out". The separator check keeps "D:\Pro" from matching "D:\P". Any
						// other folder is kept unchanged.
						project.OutputPath = newDirectory + project.OutputPath.Substring(oldDirectory.Length);
					}

					// The stored path is replaced only after re-basing, because the old directory
					// was read from it.
					project.Path = path;
					project.IsDirty = false;
				}

				return project;
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}
		public void Save(string path)
		{
            string newDirectory = System.IO.Path.GetDirectoryName(path);
            string oldDirectory = System.IO.Path.GetDirectoryName(mPath);

            // A blank or whitespace-only output folder is reset to the target directory.
            if ((mOutputPath == null) || (mOutputPath.Trim().Length == 0))
            {
                mOutputPath = newDirectory;
            }
            else if ((oldDirectory != null) && ((mOutputPath == oldDirectory)
                || mOutputPath.StartsWith(oldDirectory + System.IO.Path.DirectorySeparatorChar)))
            {
                // The same re-basing runs on save: an output folder
                // under the current project directory is moved under the directory of the new
                // file, so moving a project keeps its output folder relative to it.
                mOutputPath = newDirectory + mOutputPath.Substring(oldDirectory.Length);
            }

			// mPath has to stay unchanged until the output folder has been re-based, since
			// oldDirectory is taken from it.
			mPath = path;
			// The file is overwritten. If writing fails the exception propagates, but mPath and
			// the output folder have already been changed.
			StreamWriter writer = new StreamWriter(path);
			try
			{
				Serialize(writer);
			}
			finally
			{
				writer.Close();
			}
			// Only reached when Serialize completes without throwing.
			mIsDirty = false;
		}

		/// <summary>
		/// Publishes to every output, because a null output name matches all of them.
		/// </summary>
		public void Build(TechWriterLicense license, bool view)
		{
			Build(license, null, view);
		}

		/// <summary>
		/// Throws for a null license. A non-null outputName restricts publishing to outputs with
		/// exactly that name; an unmatched name publishes nothing but still builds and deletes the
		/// temporary file.
		/// </summary>
		public void Build(TechWriterLicense license, string outputName, bool view)
		{
			if (license == null)
			{
				throw new ArgumentNullException("license");
			}
			else
			{
				string path = null;
				XmlTextWriter writer = null;

				try
				{
					// Create a dictionary that lists substitution groups
					// and the element names that may be in those groups.
					Dictionary<string, List<SchemaParticle>> substitutions = new Dictionary<string, List<SchemaParticle>>();
					foreach (SchemaSource source in mSources)
					{
						// Filters run before the element list is read, so the substitution map
						// only sees what the filters leave.
						source.ApplyFilters();
						foreach (SchemaElement element in source.Elements)
						{
							// Only global elements that have a head name join a group. Entries are
							// keyed by Head, and each gets its own list on first sight.
							if ((element.IsLocal == false) && (element.HeadName != null))
							{
								if (substitutions.ContainsKey(element.Head) == false)
								{
									substitutions.Add(element.Head, new List<SchemaParticle>());
								}

								substitutions[element.Head].Add(element);
							}
						}
					}

					// The key of type Title for "Sources" and an empty name is used to look up the
					// book title among the project annotations, with this.Title passed to GetText
					// as well.
					Annotation sourcesAnnotation = new Annotation("Sources", String.Empty, AnnotationType.Title);
					Dictionary<string, Annotation> annotationDictionary = Annotation.ListToDictionary(this.Annotations);
					string title = Annotation.GetText(annotationDictionary, sourcesAnnotation, this.Title);

					// A fresh temporary file receives the whole DocBook book. Outputs read it by
					// path and the finally block deletes it.
					path = System.IO.Path.GetTempFileName();
					writer = new XmlTextWriter(path, System.Text.Encoding.UTF8);
                    writer.WriteStartElement("book");
                    // Written as an xmlns attribute on the root, this declares the DocBook
                    // namespace as the default for every element that follows.
                    writer.WriteAttributeString("xmlns", "http://docbook.org/ns/docbook");
					writer.WriteElementString("titleabbrev", this.mFooter);
					writer.WriteStartElement("info");
					writer.WriteStartElement("editor");
					writer.WriteElementString("personname", "");
					writer.WriteElementString("email", "");
					writer.WriteEndElement();
					writer.WriteStartElement("keywordset");
					writer.WriteElementString("keyword", title);
					writer.WriteEndElement();
					writer.WriteEndElement();

					// Map the XML Schema files
					SchemaReferenceContent references = new SchemaReferenceContent(this);
						
					// The preface holds a description section when its text is not empty, followed
					// by a table of sources, each linking to its reference section.
					if (this.mOmitDocumentSummary == false)
					{
						writer.WriteStartElement("preface");

						sourcesAnnotation.AnnotationType = AnnotationType.Description;
						// The same annotation key is switched to Description, and this.Description
						// is passed as the other argument.
						string blurb = Annotation.GetText(annotationDictionary, sourcesAnnotation, this.Description);
						writer.WriteElementString("title", title);

						if ((blurb != null) && (blurb.Length > 0))
						{
							writer.WriteStartElement("simplesect");
                            writer.WriteAttributeString("role", "xmlSchemas");
							writer.WriteElementString("title", "Description");
							writer.WriteElementString("para", blurb);
							writer.WriteEndElement();
						}

						writer.WriteStartElement("simplesect");
                        writer.WriteAttributeString("role", "xmlSchemas");
						writer.WriteElementString("title", "XML Schemas");
						// Two columns at 25% and 75% for name and description.
						writer.WriteStartElement("informaltable");
                        writer.WriteAttributeString("class", "reference");
						Content.WriteColumnWidthElement(writer, "25%");
						Content.WriteColumnWidthElement(writer, "75%");

						writer.WriteStartElement("thead");
						writer.WriteStartElement("tr");
						Content.WriteColumnHeadingElement(writer, "Name");
						Content.WriteColumnHeadingElement(writer, "Description");
						writer.WriteEndElement();
						writer.WriteEndElement();

						writer.WriteStartElement("tbody");
						foreach (Source source in this.mSources)
						{
							annotationDictionary = Annotation.ListToDictionary(source.Annotations);
							sourcesAnnotation = new Annotation("Sources", source.Name, AnnotationType.Description);
							blurb = Annotation.GetText(annotationDictionary, sourcesAnnotation, source.Description);
							writer.WriteStartElement("tr");

							// The link target comes from the same references object that later
							// maps the sections, so the item ids it generates are expected to
							// agree.
							Content.WriteLinkCell(writer, source.Name, references.GenerateItemId(source.Name, "Sources"));
							Content.WritePlainCell(writer, blurb);

							writer.WriteEndElement();
						}
						// Closes tbody. The next three calls close informaltable, simplesect and
						// preface, in that order.
						writer.WriteEndElement();

						writer.WriteEndElement();
						writer.WriteEndElement();
						writer.WriteEndElement();
					}
					else if (this.mSources.Count == 1)
					{
						Source source = mSources[0];
						sourcesAnnotation = new Annotation("Sources", source.Name, AnnotationType.Title);
					}

					// Must be set before any Map call so that every source sees the groups
					// collected from all sources.
					references.SubstitutionGroupMap = substitutions;

					foreach (Source source in this.mSources)
					{
						references.Title = source.Name + " XML Schema Reference";
						references.Name = source.Name;
						references.Source = source.Name;
						// Maps one source per pass while passing the full list and the shared
						// writer, so all sections land in the same book in source order.
						references.Map(this.mSources, writer);
					}

					// Runs once, after every source has been mapped.
					references.VerifyReferences();

                    writer.WriteEndElement();
                    // The writer must be closed so the book is complete on disk before any output
                    // reads the temporary file.
                    writer.Close();

					for (int i = 0; i < mOutputs.Count; i++)
					{
						Output output = mOutputs[i];

						if ((outputName == null) || (output.Name == outputName))
						{
							// Each published output is pointed at the project's output folder just
							// before publishing.
							output.OutputFolder = mOutputPath;
							output.Publish(license, this, path);

							if (view)
							{
								output.LaunchViewer();
							}
						}
					}
				}
				finally
				{
					if (writer != null)
						writer.Close();

					// The temporary file is removed even when an output fails, so each Publish
					// call has to finish with the file before Build returns.
					if (path != null)
						File.Delete(path);
				}
			}
		}
	}
}
