/*
 * Turns one schema source's elements, attributes, simple types and complex types into
 * DocBook-style XML: one part for the source, then for each kind a list topic holding one refentry
 * per item. The project constructor indexes the items of every source by name in shared
 * dictionaries. The topic writers use those dictionaries to decide whether a type, element or
 * attribute name becomes a cross-reference link or stays plain text. Map(List<Source>, XmlWriter)
 * picks the source named by Source and passes it to Map(SchemaSource, XmlWriter), which stores the
 * project, source and annotation map in fields before any private writer runs. Titles and
 * descriptions come from annotation lookups, and project Include flags switch table columns and
 * sections on or off.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Collections.Generic;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
	public class SchemaReferenceContent : Content
	{
		/// <summary>
		/// Name of the source to document. Map(List&lt;Source&gt;, XmlWriter) looks the source up
		/// by this name and throws while it is null.
		/// </summary>
		private string mSourceName;

		/// <summary>
		/// Source being written. Map(SchemaSource, XmlWriter) sets it, and the topic writers read
		/// its name, namespace prefix and SourceType from it instead of taking it as an argument.
		/// </summary>
		private SchemaSource mSource;
		/// <summary>
		/// Settings cast to SchemaProject at the start of Map(SchemaSource, XmlWriter). Every
		/// Include flag and MarkMissingDescriptions is read from it.
		/// </summary>
		private SchemaProject mProject;
		/// <summary>
		/// Annotations of the current source, keyed for GetText lookups. It is built in
		/// Map(SchemaSource, XmlWriter) and stays null until that method runs, so the private topic
		/// writers depend on that call.
		/// </summary>
		private Dictionary<string, Annotation> mAnnotationMap;
		/// <summary>
		/// Elements of all project sources keyed by Name. MapParticles resolves content-model
		/// particles against it, so every element a particle refers to must be present.
		/// </summary>
		private Dictionary<string, SchemaElement> mElementMap;
		/// <summary>
		/// Attributes of all project sources keyed by Name. MapAttributes looks each attribute use
		/// up here to decide between a link and plain text.
		/// </summary>
		private Dictionary<string, SchemaAttribute> mAttributeMap;
		/// <summary>
		/// Simple types of all sources by Name. A type name becomes a "Simple Types" link only if
		/// it is a key here and the entry is not excluded.
		/// </summary>
		private Dictionary<string, SchemaSimpleType> mSimpleTypeMap;
		/// <summary>
		/// Complex types of all sources by Name. It decides complex-type links, and an element with
		/// no inline content model uses it to find its named type's content and attributes.
		/// </summary>
		private Dictionary<string, SchemaComplexType> mComplexTypeMap;
		/// <summary>
		/// Target namespaces keyed by namespace Name. Two sources with the same target namespace
		/// name make Add throw.
		/// </summary>
		private Dictionary<string, SchemaNamespace> mNamespaceMap;
		/// <summary>
		/// Maps an element name to the particles that may stand in for it. When MapParticles meets
		/// an element named here, it renders a choice among these particles instead of the element
		/// alone. The map starts empty and is filled only through the SubstitutionGroupMap
		/// property.
		/// </summary>
		private Dictionary<string, List<SchemaParticle>> mSubstitutionGroupMap;

		/// <summary>
		/// Chaining to this() creates the dictionaries before MapSchemaItems fills them.
		/// </summary>
		public SchemaReferenceContent(SchemaProject project) : this()
		{
			#region Validate Input

			// A null project throws before Settings is assigned, so the object is never half set
			// up.
			if (project == null)
			{
				throw new ArgumentNullException("project");
			}

			#endregion

			Settings = project;

			// Add references to all the sources.
			foreach (SchemaSource source in project.Sources)
			{
				// Items from all sources go into one set of maps, so any name defined in two
				// sources makes Dictionary.Add throw an ArgumentException.
				MapSchemaItems(source);
			}
		}

		/// <summary>
		/// Indexes one source's elements, attributes, simple types, complex types and target
		/// namespace by name. Duplicate names within or across sources throw, because Add refuses
		/// existing keys.
		/// </summary>
		private void MapSchemaItems(SchemaSource source)
		{
			foreach (SchemaElement element in source.Elements)
			{
				mElementMap.Add(element.Name, element);
			}

			foreach (SchemaAttribute attribute in source.Attributes)
			{
				mAttributeMap.Add(attribute.Name, attribute);
			}

			foreach (SchemaSimpleType simpleType in source.SimpleTypes)
			{
				mSimpleTypeMap.Add(simpleType.Name, simpleType);
			}

			foreach (SchemaComplexType complexType in source.ComplexTypes)
			{
				mComplexTypeMap.Add(complexType.Name, complexType);
			}

			// A source without a target namespace adds nothing to the namespace map.
			if (source.TargetNamespace != null)
			{
				mNamespaceMap.Add(source.TargetNamespace.Name, source.TargetNamespace);
			}
		}

		/// <summary>
		/// Creates the maps but leaves mAnnotationMap null. Settings and Source still have to be
		/// set before Map can run.
		/// </summary>
		public SchemaReferenceContent()
		{
			Name = "Schema Reference";

			mElementMap = new Dictionary<string, SchemaElement>();
			mAttributeMap = new Dictionary<string, SchemaAttribute>();
			mSimpleTypeMap = new Dictionary<string, SchemaSimpleType>();
			mComplexTypeMap = new Dictionary<string, SchemaComplexType>();
			mNamespaceMap = new Dictionary<string, SchemaNamespace>();
			mSubstitutionGroupMap = new Dictionary<string, List<SchemaParticle>>();
		}

		#region Public Properties

		/// <exclude />
		public Dictionary<string, List<SchemaParticle>> SubstitutionGroupMap
		{
			get { return mSubstitutionGroupMap; }
			set { mSubstitutionGroupMap = value; }
		}

		/// <summary>
		/// The component model uses SourceList as the converter for this property.
		/// </summary>
		[TypeConverter(typeof(SourceList))]
		public string Source
		{
			get { return mSourceName; }
			set { mSourceName = value; }
		}

		#endregion

		/// <exclude />
		public override void Map(List<Source> sources, XmlWriter writer)
		{
			#region Validate Input

			// The four checks run before any output, so a failed call writes nothing.
			if (sources == null)
			{
				throw new ArgumentNullException("sources");
			}

			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			// Only a null Source is rejected here. A name not present among sources makes the
			// dictionary indexer throw KeyNotFoundException. A source that is not a SchemaSource
			// becomes null through the as cast and then fails the overload's null check.
			if (mSourceName == null)
			{
				throw new InvalidOperationException("Source property must be set.");
			}

			if (Settings == null)
			{
				throw new InvalidOperationException("Settings property must be set.");
			}

			#endregion

			// Create a name-to-source map for quick lookup.
			Dictionary<string, Source> map = MakeSourceMap(sources);

			// Call the Map() method with the proper source.
			Map(map[mSourceName] as SchemaSource, writer);
		}

		#region Private Methods

		/// <summary>
		/// Builds a name-to-source lookup. Two sources with the same Name make Add throw an
		/// ArgumentException.
		/// </summary>
		private static Dictionary<string, Source> MakeSourceMap(List<Source> sources)
		{
			Dictionary<string, Source> map = new Dictionary<string, Source>();

			foreach (Source source in sources)
			{
				map.Add(source.Name, source);
			}

			return map;
		}

		#endregion

		/// <exclude />
		public void Map(SchemaSource source, XmlWriter writer)
		{
			#region Validate Input

			// The overload can be called directly with a source, bypassing Source and the name
			// lookup. Settings must still be set.
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			if (Settings == null)
			{
				throw new InvalidOperationException("Settings property must be set.");
			}

			#endregion

			// Settings is only checked for null. It must really be a SchemaProject, because
			// mProject is dereferenced on the next line and by every topic writer.
			mProject = Settings as SchemaProject;
			Console.WriteLine(mProject.Name);

			// Kept in a field because the topic writers read mSource, and the prefix below reads
			// it too.
			mSource = source;

			// Runs before any Exclude or ExcludeAll flag is read below, so whatever it changes on
			// the source applies to this whole pass.
			source.ApplyFilters();

			// The key names the source itself: item type "Sources" and item name source.Name.
			// GetText receives the source's own Title as the default.
			Annotation key = new Annotation("Sources", source.Name, AnnotationType.Title);
			// Rebuilt from this source's annotations on every call, then shared by every topic
			// writer for this source.
			mAnnotationMap = Annotation.ListToDictionary(source.Annotations);
			string title = Annotation.GetText(mAnnotationMap, key, source.Title);

			// The same key object is reused with only its type changed, so the description lookup
			// addresses the same item as the title.
			key.AnnotationType = AnnotationType.Description;
			string description = Annotation.GetText(mAnnotationMap, key, source.Description);

			#region Topic

			// This part stays open while every list topic and refentry below is written inside it.
			// The last WriteEndElement of the method closes it.
			writer.WriteStartElement("part");
			// The part's id combines the source name with the item type "Sources", which
			// GenerateItemId maps to the "XS" code.
			writer.WriteAttributeString("xml:id", GenerateId(
				source.Name, "Sources")); // From Content
			writer.WriteElementString("title", title);

			writer.WriteStartElement("info");
			writer.WriteStartElement("keywordset");
			writer.WriteElementString("keyword", title);
			writer.WriteEndElement();
			writer.WriteEndElement();

			// partintro holds the description, namespace, prefix and See Also sections. It is
			// closed before any topic is written.
			writer.WriteStartElement("partintro");

			// A description of only whitespace counts as missing, so no empty Description section
			// appears.
			if (description != null && description.Trim().Length > 0)
			{
				writer.WriteStartElement("simplesect");
				writer.WriteAttributeString("role", "xsdHeading");
				writer.WriteElementString("title", "Description");
				WriteDescription(writer, description);
				writer.WriteEndElement();
			}
			
			// Namespace sections need a target namespace. The prefix section also needs a
			// non-empty prefix, so a namespace without a prefix shows only its Namespace value.
			if (source.TargetNamespace != null)
			{
				if (mProject.IncludeNamespaceDefinition)
				{
					writer.WriteStartElement("simplesect");
					writer.WriteAttributeString("role", "xsdHeading");
					writer.WriteElementString("title", "Namespace");
					WriteDescription(writer, source.TargetNamespace.Namespace);
					writer.WriteEndElement();				
				}

				if (mProject.IncludeNamespacePrefix && source.TargetNamespace.Prefix.Length > 0)
				{
					writer.WriteStartElement("simplesect");
					writer.WriteAttributeString("role", "xsdHeading");
					writer.WriteElementString("title", "Prefix");
					WriteDescription(writer, source.TargetNamespace.Prefix);
					writer.WriteEndElement();				
				}				
			}

			writer.WriteStartElement("simplesect");
			writer.WriteAttributeString("role", "xsdHeading");
			writer.WriteElementString("title", "See Also");

			writer.WriteStartElement("simplelist");
			writer.WriteAttributeString("type", "inline");

			// The list topics compute their prefix the same way, and the links below must match
			// those topics' xml:ids. Example: with no target namespace the prefix is "x", and the
			// Elements link uses GenerateIdRef("x", "Elements"), matching GenerateId("x",
			// "Elements") in MapElementTopics.
			string prefix = string.Empty;
			if (mSource.TargetNamespace != null)
			{
				prefix = mSource.TargetNamespace.Prefix;
			}

			if (prefix.Length == 0)
			{
				prefix = "x";
			}

			// Each link uses the same condition that decides below whether that list topic is
			// written, so See Also never links to a topic that is absent.
			if (!source.ExcludeAllElements && source.Elements.Count > 0)
			{
				WriteLinkMember(writer, "Elements", GenerateIdRef(prefix, "Elements"));
			}

			if (!source.ExcludeAllAttributes && source.Attributes.Count > 0)
			{
				WriteLinkMember(writer, "Attributes", GenerateIdRef(prefix, "Attributes"));
			}

			if (!source.ExcludeAllComplexTypes && source.ComplexTypes.Count > 0)
			{
				WriteLinkMember(writer, "Complex Types", GenerateIdRef(prefix, "Complex Types"));
			}

			if (!source.ExcludeAllSimpleTypes && source.SimpleTypes.Count > 0)
			{
				WriteLinkMember(writer, "Simple Types", GenerateIdRef(prefix, "Simple Types"));
			}

			// Closes the simplelist, then the See Also simplesect, then partintro. The part itself
			// stays open.
			writer.WriteEndElement();

			writer.WriteEndElement();

			writer.WriteEndElement();

			#endregion

			// Topics follow the See Also order: elements, attributes, complex types, simple types.
			// A kind that is excluded or empty is skipped.
			if (!source.ExcludeAllElements && source.Elements.Count > 0)
			{
				MapElementTopics(writer, source.Elements);
			}

			if (!source.ExcludeAllAttributes && source.Attributes.Count > 0)
			{
				MapAttributeTopics(writer, source.Attributes);
			}

			if (!source.ExcludeAllComplexTypes && source.ComplexTypes.Count > 0)
			{
				MapComplexTypeTopics(writer, source.ComplexTypes);
			}

			if (!source.ExcludeAllSimpleTypes && source.SimpleTypes.Count > 0)
			{
				MapSimpleTypeTopics(writer, source.SimpleTypes);
			}

			// Closes the part opened at the start, after all topics have been written inside it.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a reference topic whose intro table lists every non-excluded complex type,
		/// followed by one refentry per such type nested in it. It relies on mSource, mProject and
		/// mAnnotationMap set by Map(SchemaSource, XmlWriter).
		/// </summary>
		private void MapComplexTypeTopics(XmlWriter writer, List<SchemaComplexType> complexTypes)
		{
			// An empty item name addresses the list topic itself rather than one type.
			// FormatReferenceTitle supplies the default title from "Complex Types" and the source
			// name.
			Annotation key = new Annotation("Complex Types", string.Empty, AnnotationType.Title);
			string title = Annotation.GetText(mAnnotationMap, key, FormatReferenceTitle("Complex Types", mSource.Name));

			key.AnnotationType = AnnotationType.Description;
			// The default is the empty string, so the Description section only appears when an
			// annotation supplies text.
			string description = Annotation.GetText(mAnnotationMap, key, string.Empty);

			#region Complex type list topic

			// Same prefix rule as the See Also list, so this topic's id matches the link written
			// there.
			string prefix = string.Empty;
			if (mSource.TargetNamespace != null)
			{
				prefix = mSource.TargetNamespace.Prefix;
			}

			if (prefix.Length == 0)
			{
				prefix = "x";
			}

			// The reference element stays open to the end of the method, and the refentries
			// written later are its children.
			writer.WriteStartElement("reference");
			writer.WriteAttributeString("xml:id", GenerateId(
				prefix, "Complex Types")); // From Content
			writer.WriteElementString("title", title);

			writer.WriteStartElement("info");
			writer.WriteStartElement("keywordset");
			writer.WriteElementString("keyword", "Complex Types");
			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteStartElement("partintro");

			if (description != null && description.Trim().Length > 0)
			{
				writer.WriteStartElement("simplesect");
				writer.WriteAttributeString("role", "xsdHeading");
				writer.WriteElementString("title", "Description");
				WriteDescription(writer, description);
				writer.WriteEndElement();				
			}
		
			writer.WriteStartElement("simplesect");
			writer.WriteAttributeString("role", "xsdHeading");
			writer.WriteElementString("title", "Complex Types");

			writer.WriteStartElement("informaltable");
			writer.WriteAttributeString("class", "reference");

			// The column layout follows IncludeComplexTypeComments, and the row loop tests the
			// same flag, so each row has as many cells as there are columns.
			if (mProject.IncludeComplexTypeComments)
			{
				WriteColumnWidthElement(writer, "35%");
				WriteColumnWidthElement(writer, "65%");

				writer.WriteStartElement("thead");
				writer.WriteStartElement("tr");				
				WriteColumnHeadingElement(writer, "Name");
				WriteColumnHeadingElement(writer, "Description");
			}
			else
			{
				WriteColumnWidthElement(writer, "100%");

				writer.WriteStartElement("thead");
				writer.WriteStartElement("tr");
				WriteColumnHeadingElement(writer, "Name");
			}
			
			// Closes the tr and thead opened in whichever branch ran.
			writer.WriteEndElement();
			writer.WriteEndElement();			
			
			writer.WriteStartElement("tbody");	
			// Write out the complex type list.
			foreach (SchemaComplexType complexType in complexTypes)
			{
				// Excluded types get neither a row nor a refentry, because both loops test the
				// same flag.
				if (!complexType.Exclude)
				{
					// A Title key is built and then switched to Description at once. A table row
					// only needs the description.
					key = new Annotation("Complex Types", complexType.Name, AnnotationType.Title);

					key.AnnotationType = AnnotationType.Description;
					description = Annotation.GetText(mAnnotationMap, key, complexType.Description);

					writer.WriteStartElement("tr");
				
					if (mProject.IncludeComplexTypeComments)
					{
						Content.WriteLinkCell(writer, complexType.Name, GenerateIdRef(complexType.Name, "Complex Types"));

						// A blank description with MarkMissingDescriptions set produces an error
						// cell. Otherwise the description cell is written even when the text is
						// empty.
						if ((description == null || description.Trim().Length == 0) && mProject.MarkMissingDescriptions)
						{
							Content.WriteErrorCell(writer, "Missing description.");
						}
						else
						{
							Content.WriteDescriptionCell(writer, description);
						}
					}
					else
					{
						Content.WriteLinkCell(writer, complexType.Name, GenerateIdRef(complexType.Name, "Complex Types"));
					}
				
					writer.WriteEndElement();
				}
			}
			
			// Closes tbody, then informaltable, simplesect and partintro in turn. The reference
			// element stays open for the refentries.
			writer.WriteEndElement();
			
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteEndElement();

			#endregion

			// Write out the complex types.
			foreach (SchemaComplexType complexType in complexTypes)
			{
				if (!complexType.Exclude)
				{
					key = new Annotation("Complex Types", complexType.Name, AnnotationType.Title);
					title = Annotation.GetText(mAnnotationMap, key, complexType.Title);

					key.AnnotationType = AnnotationType.Description;
					description = Annotation.GetText(mAnnotationMap, key, complexType.Description);

					#region Topic

					// The refentry id comes from the same name and item type as the GenerateIdRef
					// calls in the table rows and in links from other topics, so those links
					// resolve here.
					writer.WriteStartElement("refentry");
					writer.WriteAttributeString("xml:id", GenerateId(
						complexType.Name, "Complex Types")); // From Content

					writer.WriteStartElement("info");
					writer.WriteStartElement("keywordset");
					// The keyword uses LocalName while refname below uses the full Name.
					writer.WriteElementString("keyword", complexType.LocalName);
					writer.WriteEndElement();
					writer.WriteEndElement();

					writer.WriteStartElement("refmeta");
					writer.WriteElementString("refentrytitle", title);
					writer.WriteEndElement();

					writer.WriteStartElement("refnamediv");
					writer.WriteElementString("refname", complexType.Name);

					// refpurpose is always written, even empty when comments are off, so the
					// refnamediv structure is the same for every type.
					writer.WriteStartElement("refpurpose");
					
					if (mProject.IncludeComplexTypeComments)
					{
						if ((description == null || description.Trim().Length == 0) && mProject.MarkMissingDescriptions)
						{
							writer.WriteElementString("errortext", "Missing description.");
						}
						else
						{
							writer.WriteString(description);
						}
					}

					// Closes refpurpose, then refnamediv.
					writer.WriteEndElement();

					writer.WriteEndElement();

					// The Derived By section needs both the project flag and a base type.
					if (mProject.IncludeComplexTypeBaseType && complexType.BaseType != null)
					{
						writer.WriteStartElement("refsection");
						writer.WriteAttributeString("role", "xsHeading");
						writer.WriteElementString("title", "Derived By");
						writer.WriteStartElement("para");

						// Example: an Extension of base "BaseT" writes "Extending " followed by
						// the base name.
						switch (complexType.DerivedBy)
						{
							case SchemaDerivationType.Extension:
								writer.WriteString("Extending ");
								break;
							case SchemaDerivationType.Restriction:
								writer.WriteString("Restricting ");
								break;
							default:
								writer.WriteString(complexType.DerivedBy.ToString());
								break;
						}

						// IsBaseComplex chooses which map is checked. The base becomes a link only
						// when it is in that map and not excluded. A base name not defined in any
						// project source is written as plain text.
						if (complexType.IsBaseComplex)
						{
							if (mComplexTypeMap.ContainsKey(complexType.BaseType) && !mComplexTypeMap[complexType.BaseType].Exclude)
							{
								WriteLinkElement(writer, complexType.BaseType, GenerateIdRef(
									complexType.BaseType, "Complex Types")); // From Content
							}
							else
							{
								writer.WriteString(complexType.BaseType);
							}
						}
						else
						{
							if (mSimpleTypeMap.ContainsKey(complexType.BaseType) && !mSimpleTypeMap[complexType.BaseType].Exclude)
							{
								WriteLinkElement(writer, complexType.BaseType, GenerateIdRef(
									complexType.BaseType, "Simple Types")); // From Content
							}
							else
							{
								writer.WriteString(complexType.BaseType);
							}
						}

						writer.WriteEndElement();
						writer.WriteEndElement();
					}

					// Always called, because MapAttributes writes nothing for an empty list.
					MapAttributes(writer, 
						complexType.Attributes,
						complexType.Name,
						mAnnotationMap);

					// Without a content model, a complex type topic gets no Content Model section.
					if (complexType.ContentModel != null)
					{
						MapContents(writer, 
							complexType.ContentModel,
							complexType.ContentType,
							complexType.Name,
							mAnnotationMap);
					}

					if (mProject.IncludeComplexTypeDefinition && complexType.Definition != null)
					{
						writer.WriteStartElement("refsection");
						writer.WriteAttributeString("role", "xsHeading");
						writer.WriteElementString("title", "Definition");

						// For an "Xsd" source the definition is re-indented by FormatXml, which
						// throws on text that is not well-formed XML. Other source types are
						// written verbatim.
						writer.WriteElementString("programlisting", mSource.SourceType == "Xsd" ?
							FormatXml(complexType.Definition) :
							complexType.Definition);

						writer.WriteEndElement();
					}

					writer.WriteEndElement();

					#endregion
				}
			}
			
			// Closes the reference topic after its last refentry.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Re-indents an XML fragment for display. It parses the text, writes the document's
		/// content with two-space indentation, then removes the xsd prefix declaration for the XML
		/// Schema namespace from the result.
		/// </summary>
		private string FormatXml(string xml)
		{
			StringWriter stringOut = new StringWriter();
			XmlTextWriter xWriter = new XmlTextWriter(stringOut);
			XmlDocument doc = new XmlDocument();
			// A null XmlResolver stops LoadXml from resolving external resources such as a DTD.
			doc.XmlResolver = null;


			try
			{			
				// Malformed input throws an XmlException here. The finally block still closes both
				// writers, and the exception reaches the caller.
				doc.LoadXml(xml);
				xWriter.Formatting = Formatting.Indented;
				xWriter.Indentation = 2;
				xWriter.IndentChar = ' ';
				// WriteContentTo writes the document node's children, so the root element and any
				// siblings are written without a wrapper.
				doc.WriteContentTo(xWriter);
				xWriter.Flush();
				xWriter.Close();
				stringOut.Close();
				// Only that exact attribute text is removed, with one leading space and double
				// quotes. A declaration spelled with single quotes or on another prefix is left in
				// place.
				return stringOut.ToString().Replace(" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"","");
			}
			finally
			{
				stringOut.Close();
				xWriter.Close();
			}
		}

		/// <summary>
		/// Writes the simple type list topic and one refentry per type, with the same layout as the
		/// complex type topics. Each refentry can also carry Restrictions and Enumeration sections.
		/// It relies on the fields set by Map(SchemaSource, XmlWriter).
		/// </summary>
		private void MapSimpleTypeTopics(XmlWriter writer, List<SchemaSimpleType> simpleTypes)
		{
			Annotation key = new Annotation("Simple Types", string.Empty, AnnotationType.Title);
			string title = Annotation.GetText(mAnnotationMap, key, FormatReferenceTitle("Simple Types", mSource.Name));

			key.AnnotationType = AnnotationType.Description;
			string description = Annotation.GetText(mAnnotationMap, key, string.Empty);

			#region Simple type list topic

			// Same prefix rule as the See Also list, so the "Simple Types" link there resolves to
			// this topic's id.
			string prefix = string.Empty;
			if (mSource.TargetNamespace != null)
			{
				prefix = mSource.TargetNamespace.Prefix;
			}

			if (prefix.Length == 0)
			{
				prefix = "x";
			}

			writer.WriteStartElement("reference");
			writer.WriteAttributeString("xml:id", GenerateId(
				prefix, "Simple Types")); // From Content
			writer.WriteElementString("title", title);

			writer.WriteStartElement("info");
			writer.WriteStartElement("keywordset");
			writer.WriteElementString("keyword", "Simple Types");
			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteStartElement("partintro");

			if (description != null && description.Trim().Length > 0)
			{
				writer.WriteStartElement("simplesect");
				writer.WriteAttributeString("role", "xsdHeading");
				writer.WriteElementString("title", "Description");
				WriteDescription(writer, description);
				writer.WriteEndElement();	
			}
			
			writer.WriteStartElement("simplesect");
			writer.WriteAttributeString("role", "xsdHeading");
			writer.WriteElementString("title", "Simple Types");

			writer.WriteStartElement("informaltable");
			writer.WriteAttributeString("class", "reference");

			// The column count follows IncludeSimpleTypeComments, and the row loop below tests the
			// same flag.
			if (mProject.IncludeSimpleTypeComments)
			{
				WriteColumnWidthElement(writer, "35%");
				WriteColumnWidthElement(writer, "65%");

				writer.WriteStartElement("thead");
				writer.WriteStartElement("tr");				
				WriteColumnHeadingElement(writer, "Name");
				WriteColumnHeadingElement(writer, "Description");
			}
			else
			{
				WriteColumnWidthElement(writer, "100%");

				writer.WriteStartElement("thead");
				writer.WriteStartElement("tr");
				WriteColumnHeadingElement(writer, "Name");
			}
			
			writer.WriteEndElement();
			writer.WriteEndElement();
			
			writer.WriteStartElement("tbody");

			// Write out the simple type list.
			foreach (SchemaSimpleType simpleType in simpleTypes)
			{
				// Excluded simple types are left out of both the table and the refentries.
				if (!simpleType.Exclude)
				{
					key = new Annotation("Simple Types", simpleType.Name, AnnotationType.Title);

					key.AnnotationType = AnnotationType.Description;
					description = Annotation.GetText(mAnnotationMap, key, simpleType.Description);

					writer.WriteStartElement("tr");
				
					if (mProject.IncludeSimpleTypeComments)
					{
						Content.WriteLinkCell(writer, simpleType.Name, GenerateIdRef(simpleType.Name, "Simple Types"));

						// A blank description with MarkMissingDescriptions set shows an error
						// cell. Otherwise the description cell is written even if empty.
						if ((description == null || description.Trim().Length == 0) && mProject.MarkMissingDescriptions)
						{
							Content.WriteErrorCell(writer, "Missing description.");
						}
						else
						{
							Content.WriteDescriptionCell(writer, description);
						}
					}
					else
					{
						Content.WriteLinkCell(writer, simpleType.Name, GenerateIdRef(simpleType.Name, "Simple Types"));
					}
				
					writer.WriteEndElement();
				}
			}
			
			writer.WriteEndElement();
			
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteEndElement();

			#endregion

			// Write out the simple types.
			foreach (SchemaSimpleType simpleType in simpleTypes)
			{
				if (!simpleType.Exclude)
				{
					key = new Annotation("Simple Types", simpleType.Name, AnnotationType.Title);
					title = Annotation.GetText(mAnnotationMap, key, simpleType.Title);

					key.AnnotationType = AnnotationType.Description;
					description = Annotation.GetText(mAnnotationMap, key, simpleType.Description);

					#region Topic

					// The refentry id is built from the type name and "Simple Types".
					// GenerateIdRef calls elsewhere use the same pair to link here.
					writer.WriteStartElement("refentry");
					writer.WriteAttributeString("xml:id", GenerateId(
						simpleType.Name, "Simple Types")); // From Content

					writer.WriteStartElement("info");
					writer.WriteStartElement("keywordset");
					writer.WriteElementString("keyword", simpleType.LocalName);
					writer.WriteEndElement();
					writer.WriteEndElement();

					writer.WriteStartElement("refmeta");
					writer.WriteElementString("refentrytitle", title);
					writer.WriteEndElement();

					writer.WriteStartElement("refnamediv");
					writer.WriteElementString("refname", simpleType.Name);

					writer.WriteStartElement("refpurpose");
					
					if (mProject.IncludeSimpleTypeComments)
					{
						if ((description == null || description.Trim().Length == 0) && mProject.MarkMissingDescriptions)
						{
							writer.WriteElementString("errortext", "Missing description.");
						}
						else
						{
							writer.WriteString(description);
						}
					}

					writer.WriteEndElement();

					writer.WriteEndElement();

					// The Derived By section needs both the project flag and a base type name.
					if (mProject.IncludeSimpleTypeBaseType && simpleType.BaseType != null)
					{
						writer.WriteStartElement("refsection");
						writer.WriteAttributeString("role", "xsHeading");
						writer.WriteElementString("title", "Derived By");
						writer.WriteStartElement("para");

						// None writes no verb, so the base name stands alone. A kind not named in
						// the switch writes its enum name followed by a space.
						switch (simpleType.DerivedBy)
						{
							case SchemaDerivationType.Extension:
								writer.WriteString("Extending ");
								break;
							case SchemaDerivationType.Restriction:
								writer.WriteString("Restricting ");
								break;
							case SchemaDerivationType.None:
								break;
							default:
								writer.WriteString(simpleType.DerivedBy.ToString() + " ");
								break;
						}

						// Only the simple type map is checked, so the base becomes a link only if
						// it is a known, non-excluded simple type.
						if (mSimpleTypeMap.ContainsKey(simpleType.BaseType) && !mSimpleTypeMap[simpleType.BaseType].Exclude)
						{
							WriteLinkElement(writer, simpleType.BaseType, GenerateIdRef(
								simpleType.BaseType, "Simple Types")); // From Content
						}
						else
						{
							writer.WriteString(simpleType.BaseType);
						}

						writer.WriteEndElement();
						writer.WriteEndElement();
					}

					// Each restriction string becomes one list item, written verbatim.
					if (mProject.IncludeSimpleTypeRestrictions && simpleType.Restrictions.Count > 0)
					{
						writer.WriteStartElement("refsection");
						writer.WriteAttributeString("role", "xsHeading");
						writer.WriteElementString("title", "Restrictions");
						writer.WriteStartElement("itemizedlist");
						
						foreach (string restriction in simpleType.Restrictions)
						{
							writer.WriteStartElement("listitem");
							writer.WriteElementString("para", restriction);
							writer.WriteEndElement();
						}
						
						writer.WriteEndElement();
						writer.WriteEndElement();
					}

					// Whether the table has a Description column depends on
					// IncludeEnumerationComments, not on IncludeSimpleTypeComments.
					if (mProject.IncludeSimpleTypeEnumerations && simpleType.Enumerations.Count > 0)
					{
						writer.WriteStartElement("refsection");
						writer.WriteAttributeString("role", "xsHeading");
						writer.WriteElementString("title", "Enumeration");

						writer.WriteStartElement("informaltable");
						writer.WriteAttributeString("class", "reference");

						if (mProject.IncludeEnumerationComments)
						{
							WriteColumnWidthElement(writer, "35%");
							WriteColumnWidthElement(writer, "65%");

							writer.WriteStartElement("thead");
							writer.WriteStartElement("tr");				
							WriteColumnHeadingElement(writer, "Value");
							WriteColumnHeadingElement(writer, "Description");
						}
						else
						{
							WriteColumnWidthElement(writer, "100%");

							writer.WriteStartElement("thead");
							writer.WriteStartElement("tr");
							WriteColumnHeadingElement(writer, "Value");
						}

						writer.WriteEndElement();
						writer.WriteEndElement();			

						writer.WriteStartElement("tbody");				
						foreach (SchemaEnumeration value in simpleType.Enumerations)
						{
							// The five-argument key scopes the annotation to a value of this type.
							// Example: value "red" of type "Color" is looked up as "Enumeration
							// Values" "red" under "Simple Types" "Color", with the value's own
							// Description as the default.
							key = new Annotation("Enumeration Values", value.Name, "Simple Types", simpleType.Name, AnnotationType.Description);
							description = Annotation.GetText(mAnnotationMap, key, value.Description);

							writer.WriteStartElement("tr");
							
							if (mProject.IncludeEnumerationComments)
							{
								Content.WritePlainCell(writer, value.Name);

								if ((description == null || description.Trim().Length == 0) && mProject.MarkMissingDescriptions)
								{
									Content.WriteErrorCell(writer, "Missing description.");
								}
								else
								{
									Content.WriteDescriptionCell(writer, description);
								}
							}
							else
							{
								Content.WritePlainCell(writer, value.Name);
							}
							
							writer.WriteEndElement();
						}
						writer.WriteEndElement();							
						writer.WriteEndElement();
						
						writer.WriteEndElement();
					}

					if (mProject.IncludeSimpleTypeDefinition && simpleType.Definition != null)
					{
						writer.WriteStartElement("refsection");
						writer.WriteAttributeString("role", "xsHeading");
						writer.WriteElementString("title", "Definition");

						writer.WriteElementString("programlisting", mSource.SourceType == "Xsd" ?
							FormatXml(simpleType.Definition) :
							simpleType.Definition);

						writer.WriteEndElement();
					}

					// Closes this type's refentry. The reference topic closes after the loop.
					writer.WriteEndElement();

					#endregion
				}
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the element list topic and one refentry per element. Elements that are excluded
		/// or abstract are skipped in both the table and the refentries. It relies on the fields
		/// set by Map(SchemaSource, XmlWriter).
		/// </summary>
		private void MapElementTopics(XmlWriter writer, List<SchemaElement> elements)
		{
			Annotation key = new Annotation("Elements", string.Empty, AnnotationType.Title);
			string title = Annotation.GetText(mAnnotationMap, key, FormatReferenceTitle("Elements", mSource.Name));

			key.AnnotationType = AnnotationType.Description;
			string description = Annotation.GetText(mAnnotationMap, key, string.Empty);

			#region Element list topic

			// Same prefix rule as the See Also list, so the "Elements" link there resolves to this
			// topic's id.
			string prefix = string.Empty;
			if (mSource.TargetNamespace != null)
			{
				prefix = mSource.TargetNamespace.Prefix;
			}

			if (prefix.Length == 0)
			{
				prefix = "x";
			}

			writer.WriteStartElement("reference");
			writer.WriteAttributeString("xml:id", GenerateId(
				prefix, "Elements")); // From Content
			writer.WriteElementString("title", title);

			writer.WriteStartElement("info");
			writer.WriteStartElement("keywordset");
			writer.WriteElementString("keyword", "Elements");
			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteStartElement("partintro");

			if (description != null && description.Trim().Length > 0)
			{
				writer.WriteStartElement("simplesect");
				writer.WriteAttributeString("role", "xsHeading");
				writer.WriteElementString("title", "Description");
				WriteDescription(writer, description);
				writer.WriteEndElement();
			}
			
			writer.WriteStartElement("simplesect");
			writer.WriteAttributeString("role", "xsHeading");
			writer.WriteElementString("title", "Elements");

			writer.WriteStartElement("informaltable");
			writer.WriteAttributeString("class", "reference");

			if (mProject.IncludeElementComments)
			{
				WriteColumnWidthElement(writer, "35%");
				WriteColumnWidthElement(writer, "65%");

				writer.WriteStartElement("thead");
				writer.WriteStartElement("tr");				
				WriteColumnHeadingElement(writer, "Name");
				WriteColumnHeadingElement(writer, "Description");
			}
			else
			{
				WriteColumnWidthElement(writer, "100%");

				writer.WriteStartElement("thead");
				writer.WriteStartElement("tr");
				WriteColumnHeadingElement(writer, "Name");
			}
			
			writer.WriteEndElement();
			writer.WriteEndElement();			
			
			writer.WriteStartElement("tbody");

			// Write out the element list.
			foreach (SchemaElement element in elements)
			{
				// Abstract elements get no row. They still appear in content models through
				// substitution groups.
				if (!element.Exclude && !element.IsAbstract)
				{
					key = new Annotation("Elements", element.Name, AnnotationType.Title);

					key.AnnotationType = AnnotationType.Description;
					description = Annotation.GetText(mAnnotationMap, key, element.Description);

					writer.WriteStartElement("tr");
				
					if (mProject.IncludeElementComments)
					{
						Content.WriteLinkCell(writer, element.Name, GenerateIdRef(element.Name, "Elements"));

						if ((description == null || description.Trim().Length == 0) && mProject.MarkMissingDescriptions)
						{
							Content.WriteErrorCell(writer, "Missing description.");
						}
						else
						{
							Content.WriteDescriptionCell(writer, description);
						}
					}
					else
					{
						Content.WriteLinkCell(writer, element.Name, GenerateIdRef(element.Name, "Elements"));
					}
				
					writer.WriteEndElement();
				}
			}

			writer.WriteEndElement();
			
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteEndElement();

			#endregion

			// Write out the elements.
			foreach (SchemaElement element in elements)
			{
				// Uses the same filter as the table, so every row's link has a matching refentry.
				if (!element.Exclude && !element.IsAbstract)
				{
					key = new Annotation("Elements", element.Name, AnnotationType.Title);
					title = Annotation.GetText(mAnnotationMap, key, element.Title);

					key.AnnotationType = AnnotationType.Description;
					description = Annotation.GetText(mAnnotationMap, key, element.Description);

					#region Topic

					writer.WriteStartElement("refentry");
					writer.WriteAttributeString("xml:id", GenerateId(
						element.Name, "Elements")); // From Content

					writer.WriteStartElement("info");
					writer.WriteStartElement("keywordset");
					writer.WriteElementString("keyword", element.LocalName);
					writer.WriteEndElement();
					writer.WriteEndElement();

					writer.WriteStartElement("refmeta");
					writer.WriteElementString("refentrytitle", title);
					writer.WriteEndElement();

					writer.WriteStartElement("refnamediv");
					writer.WriteElementString("refname", element.Name);

					writer.WriteStartElement("refpurpose");
					
					if (mProject.IncludeElementComments)
					{
						if ((description == null || description.Trim().Length == 0) && mProject.MarkMissingDescriptions)
						{
							writer.WriteElementString("errortext", "Missing description.");
						}
						else
						{
							writer.WriteString(description);
						}
					}

					writer.WriteEndElement();

					writer.WriteEndElement();

					// TypeName takes priority. With it, the text reads "Type " plus the type name.
					// Without it, the base type is shown after a derivation word such as
					// "Restricting ".
					if (mProject.IncludeElementType)
					{
						if (element.TypeName != null || element.BaseType != null)
						{
							writer.WriteStartElement("refsection");
							writer.WriteAttributeString("role", "xsHeading");
							writer.WriteElementString("title", "Defined By");
							writer.WriteStartElement("para");

							string type = null;

							if (element.TypeName != null)
							{
								writer.WriteString("Type ");
								type = element.TypeName;
							}
							else
							{
								type = element.BaseType;

								switch (element.DerivedBy)
								{
									case SchemaDerivationType.Extension:
										writer.WriteString("Extending ");
										break;
									case SchemaDerivationType.Restriction:
										writer.WriteString("Restricting ");
										break;
									default:
										writer.WriteString(element.DerivedBy.ToString());
										break;
								}
							}

							// IsComplexType decides which map is searched. The type becomes a link
							// only if that map holds it and it is not excluded, otherwise it is
							// plain text.
							if (element.IsComplexType)
							{
								if (mComplexTypeMap.ContainsKey(type) && !mComplexTypeMap[type].Exclude)
								{
									WriteLinkElement(writer, type, GenerateIdRef(
										type, "Complex Types")); // From Content
								}
								else
								{
									writer.WriteString(type);
								}
							}
							else
							{
								if (mSimpleTypeMap.ContainsKey(type) && !mSimpleTypeMap[type].Exclude)
								{
									WriteLinkElement(writer, type, GenerateIdRef(
										type, "Simple Types")); // From Content
								}
								else
								{
									writer.WriteString(type);
								}
							}

							writer.WriteEndElement();
							writer.WriteEndElement();
						}
					}

					// An inline content model documents the element's own attributes and content.
					if (element.ContentModel != null)
					{
						MapAttributes(writer, 
							element.Attributes, 
							element.Name, 
							mAnnotationMap);

						MapContents(writer, 
							element.ContentModel,
							element.ContentType,
							element.Name,
							mAnnotationMap);
					}
					else if (element.IsComplexType)
					{
						SchemaComplexType complexType = null;
						SchemaCompositor contentModel = null;
						SchemaContentType contentType = element.ContentType;
						List<SchemaAttribute> attributes = element.Attributes;

						// A complex element without an inline content model takes its content and
						// attributes from its named complex type. If that type is not mapped, contentModel
						// stays null and only the element's own content type sentence is written.
						if (element.TypeName != null &&
							mComplexTypeMap.TryGetValue(element.TypeName, out complexType))
						{
							contentModel = complexType.ContentModel;
							contentType = complexType.ContentType;
							attributes = complexType.Attributes;
						}

						MapAttributes(writer, attributes,
							element.Name, mAnnotationMap);

						MapContents(writer, contentModel, contentType,
							element.Name, mAnnotationMap);
					}

					// Same enumeration table as for simple types, shown here when the element has
					// its own enumeration values.
					if (mProject.IncludeElementEnumerations && element.Enumerations.Count > 0)
					{
						writer.WriteStartElement("refsection");
						writer.WriteAttributeString("role", "xsHeading");
						writer.WriteElementString("title", "Enumeration");

						writer.WriteStartElement("informaltable");
						writer.WriteAttributeString("class", "reference");

						if (mProject.IncludeEnumerationComments)
						{
							WriteColumnWidthElement(writer, "35%");
							WriteColumnWidthElement(writer, "65%");

							writer.WriteStartElement("thead");
							writer.WriteStartElement("tr");				
							WriteColumnHeadingElement(writer, "Value");
							WriteColumnHeadingElement(writer, "Description");
						}
						else
						{
							WriteColumnWidthElement(writer, "100%");

							writer.WriteStartElement("thead");
							writer.WriteStartElement("tr");
							WriteColumnHeadingElement(writer, "Value");
						}

						writer.WriteEndElement();
						writer.WriteEndElement();			

						writer.WriteStartElement("tbody");				
						foreach (SchemaEnumeration value in element.Enumerations)
						{
							key = new Annotation("Enumeration Values", value.Name, "Elements", element.Name, 
								AnnotationType.Description);

							// An annotation scoped to this element wins. Otherwise the key falls
							// back to the same value under the element's simple type. Example:
							// value "L" of element "size" typed "SizeType" first tries the
							// "Elements" "size" key, then the "Simple Types" "SizeType" key.
							// Either way value.Description is the default.
							if (!mAnnotationMap.ContainsKey(key.Key))
							{
								key = new Annotation("Enumeration Values", value.Name, "Simple Types", element.TypeName, 
									AnnotationType.Description);
							}

							description = Annotation.GetText(mAnnotationMap, key, value.Description);

							writer.WriteStartElement("tr");
							
							if (mProject.IncludeEnumerationComments)
							{
								Content.WritePlainCell(writer, value.Name);

								if ((description == null || description.Trim().Length == 0) && mProject.MarkMissingDescriptions)
								{
									Content.WriteErrorCell(writer, "Missing description.");
								}
								else
								{
									Content.WriteDescriptionCell(writer, description);
								}
							}
							else
							{
								Content.WritePlainCell(writer, value.Name);
							}
							
							writer.WriteEndElement();
						}
						writer.WriteEndElement();							
						writer.WriteEndElement();
						
						writer.WriteEndElement();
					}

					// An element with its own definition shows it as a listing. A local element
					// without one instead points to its parent's topic.
					if (mProject.IncludeElementDefinition)
					{
						if (element.Definition != null) 
						{
							writer.WriteStartElement("refsection");
							writer.WriteAttributeString("role", "xsHeading");
							writer.WriteElementString("title", "Definition");

							writer.WriteElementString("programlisting", mSource.SourceType == "Xsd" ? 
								FormatXml(element.Definition) : 
								element.Definition);

							writer.WriteEndElement();
						}
						else if (element.IsLocal) 
						{
							// The parent name must be a key of the map matching ParentType, or the
							// indexer throws KeyNotFoundException. A ParentType other than
							// "Complex Types" or "Simple Types" writes no Definition section, and
							// neither does an excluded parent.
							if ((element.ParentType == "Complex Types" &&
								!mComplexTypeMap[element.ParentName].Exclude) ||
								(element.ParentType == "Simple Types" &&
								!mSimpleTypeMap[element.ParentName].Exclude))
							{
								writer.WriteStartElement("refsection");
								writer.WriteAttributeString("role", "xsHeading");
								writer.WriteElementString("title", "Definition");
								writer.WriteStartElement("para");

								// The link text is "See " plus the parent name, and the target is
								// the parent's refentry id.
								WriteLinkElement(writer, "See " + element.ParentName,
									GenerateIdRef(element.ParentName, element.ParentType));

								writer.WriteEndElement();
								writer.WriteEndElement();
							}
						}
					}

					// Closes this element's refentry. The reference topic closes after the loop.
					writer.WriteEndElement();

					#endregion
				}
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the attribute list topic and one refentry per non-excluded attribute. Besides the
		/// usual description, each refentry can carry Defined By, Restrictions, Enumeration and
		/// Definition sections. It relies on the fields set by Map(SchemaSource, XmlWriter).
		/// </summary>
		private void MapAttributeTopics(XmlWriter writer, List<SchemaAttribute> attributes)
		{
			Annotation key = new Annotation("Attributes", string.Empty, AnnotationType.Title);
			string title = Annotation.GetText(mAnnotationMap, key, FormatReferenceTitle("Attributes", mSource.Name));

			key.AnnotationType = AnnotationType.Description;
			string description = Annotation.GetText(mAnnotationMap, key, string.Empty);

			#region Attribute list topic

			// Same prefix rule as the See Also list, so the "Attributes" link there resolves to
			// this topic's id.
			string prefix = string.Empty;
			if (mSource.TargetNamespace != null)
			{
				prefix = mSource.TargetNamespace.Prefix;
			}

			if (prefix.Length == 0)
			{
				prefix = "x";
			}

			writer.WriteStartElement("reference");
			writer.WriteAttributeString("xml:id", GenerateId(
				prefix, "Attributes")); // From Content
			writer.WriteElementString("title", title);

			writer.WriteStartElement("info");
			writer.WriteStartElement("keywordset");
			writer.WriteElementString("keyword", "Attributes");
			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteStartElement("partintro");

			if (description != null && description.Trim().Length > 0)
			{
				writer.WriteStartElement("simplesect");
				writer.WriteAttributeString("role", "xsHeading");
				writer.WriteElementString("title", "Description");
				WriteDescription(writer, description);
				writer.WriteEndElement();				
			}
		
			writer.WriteStartElement("simplesect");
			writer.WriteAttributeString("role", "xsHeading");
			writer.WriteElementString("title", "Attributes");

			writer.WriteStartElement("informaltable");
			writer.WriteAttributeString("class", "reference");

			if (mProject.IncludeAttributeComments)
			{
				WriteColumnWidthElement(writer, "35%");
				WriteColumnWidthElement(writer, "65%");

				writer.WriteStartElement("thead");
				writer.WriteStartElement("tr");				
				WriteColumnHeadingElement(writer, "Name");
				WriteColumnHeadingElement(writer, "Description");
			}
			else
			{
				WriteColumnWidthElement(writer, "100%");

				writer.WriteStartElement("thead");
				writer.WriteStartElement("tr");
				WriteColumnHeadingElement(writer, "Name");
			}
			
			writer.WriteEndElement();
			writer.WriteEndElement();			
			
			writer.WriteStartElement("tbody");

			// Write out the attribute list.
			foreach (SchemaAttribute attribute in attributes)
			{
				// Excluded attributes get neither a row nor a refentry, because both loops test
				// the same flag.
				if (!attribute.Exclude)
				{
					key = new Annotation("Attributes", attribute.Name, AnnotationType.Title);

					key.AnnotationType = AnnotationType.Description;
					description = Annotation.GetText(mAnnotationMap, key, attribute.Description);

					writer.WriteStartElement("tr");
				
					if (mProject.IncludeAttributeComments)
					{
						Content.WriteLinkCell(writer, attribute.Name, GenerateIdRef(attribute.Name, "Attributes"));

						if ((description == null || description.Trim().Length == 0) && mProject.MarkMissingDescriptions)
						{
							Content.WriteErrorCell(writer, "Missing description.");
						}
						else
						{
							Content.WriteDescriptionCell(writer, description);
						}
					}
					else
					{
						Content.WriteLinkCell(writer, attribute.Name, GenerateIdRef(attribute.Name, "Attributes"));
					}
				
					writer.WriteEndElement();
				}
			}
			
			writer.WriteEndElement();
			
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteEndElement();

			#endregion

			// Write out the attributes.
			foreach (SchemaAttribute attribute in attributes)
			{
				if (!attribute.Exclude)
				{
					key = new Annotation("Attributes", attribute.Name, AnnotationType.Title);
					title = Annotation.GetText(mAnnotationMap, key, attribute.Title);

					key.AnnotationType = AnnotationType.Description;
					description = Annotation.GetText(mAnnotationMap, key, attribute.Description);

					#region Topic

					writer.WriteStartElement("refentry");
					writer.WriteAttributeString("xml:id", GenerateId(
						attribute.Name, "Attributes")); // From Content

					writer.WriteStartElement("info");
					writer.WriteStartElement("keywordset");
					writer.WriteElementString("keyword", attribute.LocalName);
					writer.WriteEndElement();
					writer.WriteEndElement();

					writer.WriteStartElement("refmeta");
					writer.WriteElementString("refentrytitle", title);
					writer.WriteEndElement();

					writer.WriteStartElement("refnamediv");
					writer.WriteElementString("refname", attribute.Name);

					writer.WriteStartElement("refpurpose");
					
					if (mProject.IncludeAttributeComments)
					{
						if ((description == null || description.Trim().Length == 0) && mProject.MarkMissingDescriptions)
						{
							writer.WriteElementString("errortext", "Missing description.");
						}
						else
						{
							writer.WriteString(description);
						}
					}

					writer.WriteEndElement();

					writer.WriteEndElement();

					// IncludeAttributeType switches both this section and the Type column of
					// MapAttributes.
					if (mProject.IncludeAttributeType)
					{
						if (attribute.TypeName != null || attribute.BaseType != null)
						{
							writer.WriteStartElement("refsection");
							writer.WriteAttributeString("role", "xsHeading");
							writer.WriteElementString("title", "Defined By");
							writer.WriteStartElement("para");

							string type = null;

							if (attribute.TypeName != null)
							{
								writer.WriteString("Type ");
								type = attribute.TypeName;
							}
							else
							{
								type = attribute.BaseType;

								// None writes no verb, so only the base name follows. A kind not
								// named in the switch writes its enum name plus a space.
								switch (attribute.DerivedBy)
								{
									case SchemaDerivationType.None:
										break;
									case SchemaDerivationType.Extension:
										writer.WriteString("Extending ");
										break;
									case SchemaDerivationType.Restriction:
										writer.WriteString("Restricting ");
										break;
									default:
										writer.WriteString(attribute.DerivedBy.ToString() + " ");
										break;
								}
							}
							// Attribute types are resolved only against simple types.
							if (mSimpleTypeMap.ContainsKey(type) && !mSimpleTypeMap[type].Exclude)
							{
								WriteLinkElement(writer, type, GenerateIdRef(
									type, "Simple Types")); // From Content
							}
							else
							{
								writer.WriteString(type);
							}

							writer.WriteEndElement();
							writer.WriteEndElement();
						}
					}

					if (mProject.IncludeAttributeRestrictions && attribute.Restrictions.Count > 0)
					{
						writer.WriteStartElement("refsection");
						writer.WriteAttributeString("role", "xsHeading");
						writer.WriteElementString("title", "Restrictions");
						writer.WriteStartElement("itemizedlist");
						
						foreach (string restriction in attribute.Restrictions)
						{
							writer.WriteStartElement("listitem");
							writer.WriteElementString("para", restriction);
							writer.WriteEndElement();
						}
						
						writer.WriteEndElement();
						writer.WriteEndElement();
					}

					if (mProject.IncludeAttributeEnumerations && attribute.Enumerations.Count > 0)
					{
						writer.WriteStartElement("refsection");
						writer.WriteAttributeString("role", "xsHeading");
						writer.WriteElementString("title", "Enumeration");

						writer.WriteStartElement("informaltable");
						writer.WriteAttributeString("class", "reference");

						if (mProject.IncludeEnumerationComments)
						{
							WriteColumnWidthElement(writer, "35%");
							WriteColumnWidthElement(writer, "65%");

							writer.WriteStartElement("thead");
							writer.WriteStartElement("tr");				
							WriteColumnHeadingElement(writer, "Value");
							WriteColumnHeadingElement(writer, "Description");
						}
						else
						{
							WriteColumnWidthElement(writer, "100%");

							writer.WriteStartElement("thead");
							writer.WriteStartElement("tr");
							WriteColumnHeadingElement(writer, "Value");
						}

						writer.WriteEndElement();
						writer.WriteEndElement();			

						writer.WriteStartElement("tbody");				
						foreach (SchemaEnumeration value in attribute.Enumerations)
						{
							key = new Annotation("Enumeration Values", value.Name, "Attributes", attribute.Name,
								AnnotationType.Description);

							// The fallback to the simple type's annotation happens only when the
							// attribute has a TypeName, so for an anonymous type the
							// attribute-scoped key is always used.
							if (!mAnnotationMap.ContainsKey(key.Key) && attribute.TypeName != null)
							{
								key = new Annotation("Enumeration Values", value.Name, "Simple Types", attribute.TypeName,
									AnnotationType.Description);
							}
							description = Annotation.GetText(mAnnotationMap, key, value.Description);

							writer.WriteStartElement("tr");
							
							if (mProject.IncludeEnumerationComments)
							{
								Content.WritePlainCell(writer, value.Name);

								if ((description == null || description.Trim().Length == 0) && mProject.MarkMissingDescriptions)
								{
									Content.WriteErrorCell(writer, "Missing description.");
								}
								else
								{
									Content.WriteDescriptionCell(writer, description);
								}
							}
							else
							{
								Content.WritePlainCell(writer, value.Name);
							}
							
							writer.WriteEndElement();
						}
						writer.WriteEndElement();							
						writer.WriteEndElement();
						
						writer.WriteEndElement();
					}

					if (mProject.IncludeAttributeDefinition && attribute.Definition != null)
					{
						writer.WriteStartElement("refsection");
						writer.WriteAttributeString("role", "xsHeading");
						writer.WriteElementString("title", "Definition");

						// For an "Xsd" source the definition is re-indented by FormatXml, and
						// malformed text throws from there. Other source types are written
						// verbatim.
						writer.WriteElementString("programlisting", mSource.SourceType == "Xsd" ?
							FormatXml(attribute.Definition) :
							attribute.Definition);

						writer.WriteEndElement();
					}

					writer.WriteEndElement();

					#endregion
				}
			}

			writer.WriteEndElement();
		}	

		/// <summary>
		/// Writes a Content Model section with a sentence for the content type. When there are
		/// particles it adds a table whose rows MapParticles writes, with columns chosen by the
		/// project flags.
		/// </summary>
		private void MapContents(XmlWriter writer,
			SchemaCompositor contentModel,
			SchemaContentType contentType,
			string elementName,
			Dictionary<string, Annotation> annotationMap)
		{
			Annotation key = new Annotation();
			key.AnnotationType = AnnotationType.Description;
			
			// These are relative weights, not percentages. The weights of the enabled columns are
			// summed, and each column then gets its share of that sum.
			int nameWidth = 25;
			int typeWidth = 25;
			int occursWidth = 15;
			int descriptionWidth = 50;
			int totalWidth = 0;

			totalWidth = nameWidth;

			if (mProject.IncludeContentModelType) 
			{
				totalWidth += typeWidth;
			}

			if (mProject.IncludeContentModelOccurs) 
			{
				totalWidth += occursWidth;
			}

			if (mProject.IncludeContentModelComments) 
			{
				totalWidth += descriptionWidth;
			}

			writer.WriteStartElement("refsection");
			writer.WriteAttributeString("role", "xsHeading");
			writer.WriteElementString("title", "Content Model");

			switch (contentType) 
			{
				case SchemaContentType.TextOnly:
					writer.WriteElementString("para", "Contains text only.");
					break;
				case SchemaContentType.Empty:
					writer.WriteElementString("para", "Always empty.");
					break;
				case SchemaContentType.ElementOnly:
					writer.WriteElementString("para", "Contains elements as defined in the following table.");
					break;
				case SchemaContentType.Mixed:
					writer.WriteElementString("para", "Can contain a mix of text and the elements defined in the following table.");
					break;
				default:
					// A content type outside the four handled values throws before any table is
					// written, leaving the refsection open in the output.
					throw new InvalidOperationException("Unrecognized content type: " + contentType.ToString());
			}

			// With a null or empty content model, only the sentence is written.
			if (contentModel != null && contentModel.Particles.Count > 0) 
			{
				writer.WriteStartElement("informaltable");
				writer.WriteAttributeString("class", "grouped");

				// Integer division truncates. With all four columns on, the total is 115, and the
				// widths are 21%, 21%, 13% and 43%. With only the name column, the total is 25 and
				// it gets 100%.
				WriteColumnWidthElement(writer, (nameWidth * 100 / totalWidth) + "%");

				if (mProject.IncludeContentModelType) 
				{
					WriteColumnWidthElement(writer, (typeWidth * 100 / totalWidth) + "%");
				}

				if (mProject.IncludeContentModelOccurs) 
				{
					WriteColumnWidthElement(writer, (occursWidth * 100 / totalWidth) + "%");
				}

				if (mProject.IncludeContentModelComments)
				{
					WriteColumnWidthElement(writer, (descriptionWidth * 100 / totalWidth) + "%");
				}

				writer.WriteStartElement("thead");

				writer.WriteStartElement("tr");
				WriteColumnHeadingElement(writer, "Component");

				if (mProject.IncludeContentModelType) 
				{
					WriteColumnHeadingElement(writer, "Type");
				}

				if (mProject.IncludeContentModelOccurs) 
				{
					WriteColumnHeadingElement(writer, "Occurs");
				}

				if (mProject.IncludeContentModelComments)
				{
					WriteColumnHeadingElement(writer, "Description");
				}

				writer.WriteEndElement();
				writer.WriteEndElement();

				writer.WriteStartElement("tbody");

				// The root compositor is wrapped in a list so MapParticles treats it like any
				// nested compositor. It gets its own startGroup0 row, and an endGroup0 row when
				// compositor rows are shown.
				List<SchemaParticle> particles = new List<SchemaParticle>();
				particles.Add(contentModel);

				MapParticles(writer,
					mElementMap,
					annotationMap,
					particles,
					0,
					nameWidth,
					typeWidth,
					occursWidth,
					descriptionWidth,
					totalWidth,
					false);

				writer.WriteEndElement();
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one table row per particle and recurses into compositors, so nesting depth
		/// becomes the level number in the row classes. isSubstitutionGroup is true while expanding
		/// a substitution group's members, so those members are not expanded again.
		/// </summary>
		private void MapParticles(XmlWriter writer,
			Dictionary<string, SchemaElement> elementMap,
			Dictionary<string, Annotation> annotationMap,
			List<SchemaParticle> particles,
			int level,
			int nameWidth,
			int typeWidth,
			int occursWidth,
			int descriptionWidth,
			int totalWidth,
			bool isSubstitutionGroup)
		{
			// With compositor rows hidden, level is reset to 0 on every call, so nesting depth no
			// longer shows in the row class names.
			if (!mProject.IncludeContentModelCompositor)
			{
				level = 0;
			}

			foreach (SchemaParticle particle in particles)
			{
				string idRef = null;
				string type = null;
				string typeSuffix = null;
				string description = particle.Description;
				// Example: MinOccurs 0 with MaxOccurs Int32.MaxValue gives "0..*". MinOccurs 1
				// with MaxOccurs 1 gives "1..1".
				string occurs = particle.MinOccurs + ".." + 
					(particle.MaxOccurs != Int32.MaxValue ? particle.MaxOccurs.ToString() : "*");
				string name = particle.Name;
				Annotation key = null;

				SchemaCompositor compositor = null;
				SchemaElement element = particle as SchemaElement;

				if (element != null)
				{
					// A substitution group head is replaced by a synthetic optional choice (0..1)
					// among the group's members. Recursion passes isSubstitutionGroup as true, so
					// a member that heads its own group is not expanded again.
					if (!isSubstitutionGroup &&
						mSubstitutionGroupMap.ContainsKey(element.Name))
					{
						compositor = new SchemaCompositor();
						compositor.CompositorType = SchemaCompositorType.Choice;
						compositor.MinOccurs = 0;
						compositor.MaxOccurs = 1;
						compositor.Particles = new List<SchemaParticle>(
							mSubstitutionGroupMap[element.Name].ToArray());

						// The head element itself is offered first in the choice unless it is
						// abstract. The index throws KeyNotFoundException if the head is not in
						// the element map.
						if (!elementMap[element.Name].IsAbstract)
						{
							compositor.Particles.Insert(0, element);
						}

						// The choice row is labelled with the compositor type's name, "Choice".
						name = compositor.CompositorType.ToString();
					}
					else
					{
						// The particle is replaced by the declaration stored in the element map.
						// An element name missing from the map throws KeyNotFoundException here.
						element = elementMap[element.Name];

						if (element.IsLocal) 
						{
							if (!elementMap[element.Name].Exclude)
							{
								idRef = GenerateIdRef(element.Name, "Elements");
							}
							// The description comes from the element's "Elements" annotation, with
							// the declaration's own Description as the default.
							key = new Annotation("Elements", element.Name, AnnotationType.Description);
							description = Annotation.GetText(annotationMap, key, element.Description);
						} 
						else 
						{
							if (!elementMap[element.Name].Exclude)
							{
								idRef = GenerateIdRef(element.Name, "Elements");
							}
							key = new Annotation("Elements", element.Name, AnnotationType.Description);
							description = Annotation.GetText(annotationMap, key, element.Description);
						}

						// The name cell shows the qualified form, for example "xs:item" for prefix
						// "xs" and local name "item".
						name = FormatName(element.LocalName, element.Prefix);

						SchemaElement baseElement = elementMap[element.Name];
						type = baseElement.TypeName;
						typeSuffix = "";

						// Without a TypeName, the base type is shown with the lowercased
						// derivation kind. Example: base "BaseT" derived by Restriction displays
						// as "BaseT (restriction)".
						if (type == null)
						{
							type = baseElement.BaseType;
							typeSuffix = " (" + baseElement.DerivedBy.ToString().ToLower() + ")";
						}

						if (type != null) 
						{
							if (baseElement.IsComplexType) 
							{
								// When the type is a known, non-excluded type, idRef is replaced
								// with the type's id. From then on, both the name cell and the
								// type cell point at the type's topic.
								if (mComplexTypeMap.ContainsKey(type) && !mComplexTypeMap[type].Exclude)
								{
									idRef = GenerateIdRef(type, "Complex Types");
								}
							}
							else 
							{
								if (mSimpleTypeMap.ContainsKey(type) &&	!mSimpleTypeMap[type].Exclude)
								{
									idRef = GenerateIdRef(type, "Simple Types");
								}
							}
						}
					}
				}
				else 
				{
					// Any particle that is neither an element nor a compositor leaves compositor
					// null and is written as a plain row.
					compositor = particle as SchemaCompositor;
				}

				// Hidden compositor rows are skipped, but their children are still written by the
				// recursion below.
				if (compositor == null || mProject.IncludeContentModelCompositor) 
				{
					writer.WriteStartElement("tr");

					if (compositor != null)
					{
						// Example: the root compositor at level 0 gets class "startGroup0" and its
						// element children "group0". A nested compositor at level 1 gets
						// "startGroup1", its children get "group1", and it closes with
						// "endGroup1". The description is cleared so compositor rows never show
						// the missing-description error.
						writer.WriteAttributeString("class", "startGroup" + level);
						description = "";
					}
					else
					{
						writer.WriteAttributeString("class", "group" + (level - 1));
					}

					if (idRef != null)
					{
						Content.WriteLinkCell(writer, name, idRef);
					}
					else if (compositor != null) 
					{
						Content.WriteImageCell(writer, name);
					}
					else 
					{
						Content.WritePlainCell(writer, name);
					}

					if (mProject.IncludeContentModelType)
					{
						// C# treats null as empty in string concatenation, so a compositor row
						// with no type writes an empty cell instead of throwing.
						if (type == null || idRef == null)
						{
							Content.WritePlainCell(writer, type + typeSuffix);
						}
						else
						{
							Content.WriteLinkCell(writer, type + typeSuffix, idRef);
						}
					}

					if (mProject.IncludeContentModelOccurs)
					{
						Content.WritePlainCell(writer, occurs);
					}

					if (mProject.IncludeContentModelComments)
					{
						if ((description == null || description.Trim().Length == 0) && mProject.MarkMissingDescriptions)
						{
							Content.WriteErrorCell(writer, "Missing description.");
						}
						else
						{
							Content.WriteDescriptionCell(writer, description);
						}
					}

					writer.WriteEndElement();
				}

				if (compositor != null)
				{
					// The last argument is true only for a substitution choice built from an
					// element, which marks the nested call as inside a substitution group.
					MapParticles(writer,
						elementMap,
						annotationMap,
						compositor.Particles,
						level + 1,
						nameWidth,
						typeWidth,
						occursWidth,
						descriptionWidth,
						totalWidth, 
						element != null);

					// The end row has one empty cell per enabled column, so it lines up with the
					// header.
					if (mProject.IncludeContentModelCompositor) 
					{
						writer.WriteStartElement("tr");
						writer.WriteAttributeString("class", "endGroup" + level);
						Content.WritePlainCell(writer, "");

						if (mProject.IncludeContentModelType)
						{
							Content.WritePlainCell(writer, "");
						}

						if (mProject.IncludeContentModelOccurs) 
						{
							Content.WritePlainCell(writer, "");
						}

						if (mProject.IncludeContentModelComments)
						{
							Content.WritePlainCell(writer, "");
						}

						writer.WriteEndElement();
					}
				}
			}
		}

		/// <summary>
		/// Writes an Attributes table for an element or complex type. Each attribute use is matched
		/// against the global attribute map by name, which supplies the link target, type, default
		/// value and description.
		/// </summary>
		private void MapAttributes(XmlWriter writer,
			List<SchemaAttribute> attributes,
			String elementName,
			Dictionary<string, Annotation> annotationMap)
		{
			// An empty list writes no section at all, which lets callers call this
			// unconditionally.
			if (attributes.Count == 0)
			{
				return;
			}

			Annotation key = new Annotation();
			key.AnnotationType = AnnotationType.Description;

			// Relative weights, handled as in MapContents. With all five columns on, the total is
			// 145, and the integer shares are 17%, 17%, 13%, 17% and 34%.
			int nameWidth = 25;
			int typeWidth = 25;
			int requiredWidth = 20;
			int defaultWidth = 25;
			int descriptionWidth = 50;
			int totalWidth = 0;

			totalWidth = nameWidth;

			if (mProject.IncludeAttributeType) 
			{
				totalWidth += typeWidth;
			}

			if (mProject.IncludeAttributeRequired) 
			{
				totalWidth += requiredWidth;
			}

			if (mProject.IncludeAttributeDefault) 
			{
				totalWidth += defaultWidth;
			}

			if (mProject.IncludeAttributeComments) 
			{
				totalWidth += descriptionWidth;
			}

			writer.WriteStartElement("refsection");
			writer.WriteAttributeString("role", "xsHeading");
			writer.WriteElementString("title", "Attributes");

			writer.WriteStartElement("informaltable");
			writer.WriteAttributeString("class", "reference");

			WriteColumnWidthElement(writer, (nameWidth * 100 / totalWidth) + "%");

			if (mProject.IncludeAttributeType)
			{
				WriteColumnWidthElement(writer, (typeWidth * 100 / totalWidth) + "%");
			}

			if (mProject.IncludeAttributeRequired) 
			{
				WriteColumnWidthElement(writer, (requiredWidth * 100 / totalWidth) + "%");
			}

			if (mProject.IncludeAttributeDefault) 
			{
				WriteColumnWidthElement(writer, (defaultWidth * 100 / totalWidth) + "%");
			}

			if (mProject.IncludeAttributeComments)
			{
				WriteColumnWidthElement(writer, (descriptionWidth * 100 / totalWidth) + "%");
			}

			writer.WriteStartElement("thead");

			writer.WriteStartElement("tr");
			WriteColumnHeadingElement(writer, "Name");

			if (mProject.IncludeAttributeType) 
			{
				WriteColumnHeadingElement(writer, "Type");
			}

			if (mProject.IncludeAttributeRequired) 
			{
				WriteColumnHeadingElement(writer, "Required?");
			}

			if (mProject.IncludeAttributeDefault) 
			{
				WriteColumnHeadingElement(writer, "Default");
			}

			if (mProject.IncludeAttributeComments)
			{
				WriteColumnHeadingElement(writer, "Description");
			}

			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteStartElement("tbody");

			foreach (SchemaAttribute attribute in attributes) 
			{
				SchemaAttribute attrib = null;
				// A use whose name is not in the global map leaves attrib null and is handled
				// below.
				mAttributeMap.TryGetValue(attribute.Name, out attrib);

				writer.WriteStartElement("tr");

				// An unmapped use falls back to itself and an excluded global gets plain text.
				// Only a mapped, non-excluded attribute becomes a link to its topic.
				if (attrib == null || attrib.Exclude)
				{
					if (attrib == null)
					{
						attrib = attribute;
					}

					Content.WritePlainCell(writer, FormatName(attrib.LocalName, attrib.Prefix));
				}
				else
				{
					Content.WriteLinkCell(writer, FormatName(attrib.LocalName, attrib.Prefix), GenerateIdRef(attrib.Name, "Attributes"));
				}

				if (mProject.IncludeAttributeType) 
				{
					string type = null;
					string typeSuffix = null;

					// An explicit TypeName is shown as is. Otherwise the base type is shown with
					// the lowercased derivation kind in parentheses.
					if (attrib.TypeName != null)
					{
						typeSuffix = "";
						type = attrib.TypeName;
					}
					else
					{
						type = attrib.BaseType;
						typeSuffix = " (" + attrib.DerivedBy.ToString().ToLower() + ")";
					}

					SchemaSimpleType simpleType = null;

					if (type != null)
					{
						mSimpleTypeMap.TryGetValue(type, out simpleType);
					}

					// The type cell links only to a known, non-excluded simple type. Anything
					// else, including a null type, is written as plain text.
					if (simpleType != null && !simpleType.Exclude)
					{
						Content.WriteLinkCell(writer, type + typeSuffix,
							GenerateIdRef(type, "Simple Types"));
					}
					else
					{
						Content.WritePlainCell(writer, type + typeSuffix);
					}
				}

				if (mProject.IncludeAttributeRequired) 
				{
					// Required is read from the attribute use in the list, not from the global
					// declaration, because it belongs to the place of use.
					Content.WritePlainCell(writer, attribute.Required ? "Yes" : "No");
				}

				if (mProject.IncludeAttributeDefault) 
				{
					// The default value comes from the resolved declaration, which is the use
					// itself when no global entry exists.
					Content.WritePlainCell(writer, attrib.DefaultValue);
				}

				if (mProject.IncludeAttributeComments) 
				{
					// One key object is reused for every row. Only its item name changes, and its
					// type was set to Description once above.
					key.ItemType = "Attributes";
					key.ItemName = attrib.Name;

					string description = Annotation.GetText(annotationMap, key, attrib.Description);

					if ((description == null || description.Trim().Length == 0) && mProject.MarkMissingDescriptions)
					{
						Content.WriteErrorCell(writer, "Missing description.");
					}
					else
					{
						Content.WriteDescriptionCell(writer, description);
					}
				}

				writer.WriteEndElement();
			}

			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		/// <summary>
		/// Joins a prefix and a local name. Example: ("item", "xs") gives "xs:item", and an empty
		/// prefix returns the name alone. A null prefix throws on the Length check.
		/// </summary>
		public string FormatName(string name, string prefix)
		{
			if (prefix.Length > 0)
			{
				return prefix + ":" + name;
			}
			else
			{
				return name;
			}
		}

		#region Overridden Methods

		/// <summary>
		/// Builds an item id: a two-letter code for the item type, a hyphen, then the item name
		/// with certain characters replaced. Any item type other than the five handled throws,
		/// including "Enumeration Values", which only appears in annotation keys.
		/// </summary>
		public override string GenerateItemId(string itemName, string itemType)
		{
			#region Validate Input

			if (itemName == null)
			{
				throw new ArgumentNullException("itemName");
			}

			if (itemType == null)
			{
				throw new ArgumentNullException("itemType");
			}

			#endregion

			string prefix = null;
			switch (itemType)
			{
				case "Elements":
					prefix = "EL";
					break;
				case "Attributes":
					prefix = "AT";
					break;
				case "Complex Types":
					prefix = "CT";
					break;
				case "Simple Types":
					prefix = "ST";
					break;
				case "Sources":
					prefix = "XS";
					break;
				default:
					throw new InvalidOperationException("Unknown item type: " + itemType);
			}

			// Slashes, backslashes, question marks, colons, brackets and spaces all become
			// underscores. Example: "xs:item list" as "Elements" gives "EL-xs_item_list". Distinct
			// names that differ only in these characters map to the same id.
			return prefix + "-" + itemName.Replace('/', '_').Replace('\\', '_').Replace('?', '_').Replace(':', '_').Replace(']', '_').Replace('[', '_').Replace(' ', '_');
		}

		#endregion
	}
}
