/*
 * Exercises the schema side of the program on data files copied under Data/Schema next to the test
 * assembly. XSD and DTD sources are loaded into a SchemaProject, their items are checked one by
 * one, and the project is built to DocBook. Load registers each source with its project before
 * loading it. Build attaches a CaptureOutput, so the built book comes back as an XmlDocument that
 * XPath queries using the 'd' prefix can inspect. Further tests cover the project file round trip,
 * annotations whose item has disappeared, and CSV export and import of annotations, including
 * files that import must reject while leaving the project as it was.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Schema;
using Xunit;

namespace Jaltetor.TechWriter.Tests
{
	public class SchemaTests
	{
		/// <summary>
		/// Seven columns in this order; the second InlineData case below has a row with one field
		/// too few against it, and the first uses a different header altogether.
		/// </summary>
		const string CsvHeader = "Source,ItemType,ItemName,ParentType,ParentName,AnnotationType,Text";

		// Keeps the DocBook book that SchemaProject.Build hands to its outputs.
		class CaptureOutput : Output
		{
			public XmlDocument Book;
			/// <summary>
			/// Receives the path of the built file, not its text, so the document is loaded from
			/// that path; Book stays null until the project calls Publish.
			/// </summary>
			public override void Publish(TechWriterLicense license, ISettings settings, string input)
			{
				Book = new XmlDocument();
				Book.Load(input);
			}
		}

		static string DataPath(string name)
		{
			// Resolved from the assembly's folder, so the data is found whatever the working
			// directory is.
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Schema", name);
		}

		static T Load<T>(SchemaProject project, string name, string file) where T : SchemaSource, new()
		{
			T source = new T();
			source.Name = name;
			source.SchemaPath = DataPath(file);
			// Added before Load runs, so the project that Load receives already lists this source.
			project.Sources.Add(source);
			source.Load(project);
			return source;
		}

		static XmlDocument Build(SchemaProject project, out XmlNamespaceManager ns)
		{
			CaptureOutput output = new CaptureOutput();
			output.Name = "capture";
			project.Outputs.Add(output);
			// The built book is written under the temp folder, and CaptureOutput loads it from
			// there.
			project.OutputPath = Path.GetTempPath();
			// Build hands the finished book to its outputs, which is what fills output.Book; if
			// Publish is never reached, the next line fails on a null Book.
			project.Build(new TechWriterLicense("", "", LicenseType.Trial, 0), false);
			ns = new XmlNamespaceManager(output.Book.NameTable);
			// Built elements are in the DocBook namespace, so XPath needs a bound prefix; 'd' is
			// the one every query below uses.
			ns.AddNamespace("d", "http://docbook.org/ns/docbook");
			return output.Book;
		}

		// A content model as text: Sequence(a,Choice(b,c)*,d?).
		static string Model(SchemaParticle p)
		{
			// The suffix works like a regular-expression quantifier. Exactly once adds nothing and
			// 0..1 gives '?'. An unbounded maximum (int.MaxValue) gives '*' from a minimum of 0
			// and '+' from any other minimum. Any other range is written out, so min 2, max 5
			// gives '{2,5}'.
			string occurs = p.MinOccurs == 1 && p.MaxOccurs == 1 ? "" : p.MinOccurs == 0 && p.MaxOccurs == 1 ? "?"
				: p.MaxOccurs == int.MaxValue ? (p.MinOccurs == 0 ? "*" : "+") : "{" + p.MinOccurs + "," + p.MaxOccurs + "}";
			SchemaCompositor c = p as SchemaCompositor;
			// Compositors recurse into their particles, while a leaf particle gives just its name
			// plus suffix. For example, a sequence of a, an optional unbounded choice of b and c,
			// and an optional d reads Sequence(a,Choice(b,c)*,d?).
			return c == null ? p.Name + occurs : c.Name + "(" + string.Join(",", c.Particles.Select(Model)) + ")" + occurs;
		}

		static string[] Names(IEnumerable<IDescribable> items)
		{
			// Order is kept, so each expected array also checks the order in which the source
			// lists its items.
			return items.Select(i => i.Name).ToArray();
		}

		[Fact]
		public void XsdWithImportListsItsItemsAndGivesTheImportAsDependency()
		{
			XsdSource po = Load<XsdSource>(new SchemaProject(), "po", "order.xsd");
			// Loading leaves the schema file free for others to open.
			new FileStream(DataPath("order.xsd"), FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();

			Assert.Equal(new[] {"po:customer", "po:internal", "po:item", "po:note", "po:order", "po:sku"}, Names(po.Elements));
			Assert.Equal(new[] {"po:qty", "po:status"}, Names(po.Attributes));
			Assert.Equal(new[] {"po:ItemType"}, Names(po.ComplexTypes));
			// A simple type can be named by a path through its owner, here po:ItemType/po:sku, and
			// the sku element (index 5 of the element list) refers to it by that same path.
			Assert.Equal(new[] {"po:ItemType/po:sku", "po:Status"}, Names(po.SimpleTypes));
			Assert.Equal("po:ItemType/po:sku", po.Elements[5].TypeName);
			Assert.Equal("urn:test:order", po.TargetNamespace.Namespace);
			// Element 4 is po:order: customer once, item one or more times, then an optional
			// choice of internal or note.
			Assert.Equal("Sequence(po:customer,po:item+,Choice(po:internal,po:note)?)", Model(po.Elements[4].ContentModel));
			Assert.Contains("name=\"ItemType\"", po.ComplexTypes[0].Definition);

			// Assert.Single fails unless exactly one dependency is reported; its path comes back
			// absolute, so the expected path is normalised with GetFullPath.
			SchemaSource dependency = (SchemaSource) Assert.Single(po.GetDependencies());
			Assert.Equal("cmn", dependency.Name);
			Assert.Equal(Path.GetFullPath(DataPath("common.xsd")), dependency.SchemaPath);
		}

		[Fact]
		public void DtdLoadsElementsContentModelsAndAttributes()
		{
			DtdSource lib = Load<DtdSource>(new SchemaProject(), "lib", "library.dtd");
			// Keyed by name for the lookups below; ToDictionary would throw on a duplicate name.
			Dictionary<string, SchemaElement> el = lib.Elements.ToDictionary(e => e.Name);

			Assert.Equal("A small library catalogue.", lib.Description);
			Assert.Equal(new[] {"author", "book", "box", "em", "library", "note", "shelf", "title"}, Names(lib.Elements));
			Assert.Equal("Sequence(book+,Choice(shelf,box)*,note?)", Model(el["library"].ContentModel));
			Assert.Equal("Sequence(title,author*)", Model(el["book"].ContentModel));
			Assert.Equal(SchemaContentType.ElementOnly, el["book"].ContentType);
			Assert.Equal("Choice(em)*", Model(el["title"].ContentModel));
			Assert.Equal(SchemaContentType.Mixed, el["title"].ContentType);
			// Every element the DTD declares appears in this choice, in name order, repeated any
			// number of times.
			Assert.Equal("Choice(author,book,box,em,library,note,shelf,title)*", Model(el["note"].ContentModel));
			Assert.Equal(SchemaContentType.TextOnly, el["author"].ContentType);
			// ContentModel is null for a text-only element, so Model must not be called on one.
			Assert.Null(el["author"].ContentModel);
			Assert.Equal(SchemaContentType.Empty, el["shelf"].ContentType);

			Assert.Equal("The catalogue.", el["library"].Description);
			Assert.Equal("Emphasis.", el["em"].Description);
			Assert.Null(el["author"].Description);
			// The definition joins each declaration about book with '\n' in file order and leaves
			// the %ids; parameter entity as written.
			Assert.Equal("<!ELEMENT book (title, author*)>\n<!ATTLIST book loan (open | reference | closed) #REQUIRED>\n<!ATTLIST book %ids;>", el["book"].Definition);

			Assert.Equal(new[] {"id", "loan", "version", "xml:lang"}, Names(lib.Attributes));
			// Attributes of book come in declaration order: loan from the first ATTLIST, then id
			// from the %ids; line.
			SchemaAttribute loan = el["book"].Attributes[0], id = el["book"].Attributes[1];
			Assert.Equal(new object[] {"loan", "Enumeration", true, null, "How the book may be lent."}, new object[] {loan.Name, loan.TypeName, loan.Required, loan.DefaultValue, loan.Description});
			Assert.Equal(new[] {"open", "reference", "closed"}, Names(loan.Enumerations));
			Assert.Equal(new object[] {"id", "ID", false, null}, new object[] {id.Name, id.TypeName, id.Required, id.DefaultValue});
			SchemaAttribute version = el["library"].Attributes[0], lang = el["library"].Attributes[1];
			// Single throws unless version carries exactly one restriction text alongside its
			// default of 1.0.
			Assert.Equal(new object[] {"CDATA", "1.0", "The value must be 1.0."}, new object[] {version.TypeName, version.DefaultValue, version.Restrictions.Single()});
			// xml:lang is split at the colon into prefix and local name.
			Assert.Equal(new object[] {"xml", "lang", "en", null}, new object[] {lang.Prefix, lang.LocalName, lang.DefaultValue, lang.Description});

			Assert.Empty(lib.GetDependencies());
		}

		[Theory]
		[InlineData("missing.dtd")]
		[InlineData("bad.dtd")]
		public void DtdThatCannotBeReadFailsLoad(string file)
		{
			// A missing file and malformed content must end in the same exception type; ThrowsAny
			// also accepts derived types, so comparing the full name pins the exact one.
			Exception e = Assert.ThrowsAny<Exception>(() => Load<DtdSource>(new SchemaProject(), "bad", file));
			Assert.Equal("System.Data.DataException", e.GetType().FullName);
		}

		[Fact]
		public void BuildDocumentsBothSourcesWithAnnotationsAndFilters()
		{
			SchemaProject project = new SchemaProject();
			XsdSource po = Load<XsdSource>(project, "po", "order.xsd");
			DtdSource lib = Load<DtdSource>(project, "lib", "library.dtd");
			Load<XsdSource>(project, "cmn", "common.xsd").Filters.Add(new Filter("Complex Types", "cmn:Party"));
			po.Filters.Add(new Filter("Elements", "po:in*"));
			po.Filters.Add(new Filter("Simple Types", "*"));
			lib.Filters.Add(new Filter("Elements", "b?x"));
			po.Annotations.Add(new Annotation("Elements", "po:note", AnnotationType.Description) {Text = "Overridden remark."});
			lib.Annotations.Add(new Annotation("Enumeration Values", "open", "Attributes", "loan", AnnotationType.Description) {Text = "Anyone may borrow it."});

			XmlNamespaceManager ns;
			XmlDocument book = Build(project, out ns);

			// No element of the book may fall outside the DocBook namespace.
			Assert.Empty(book.SelectNodes("//*[namespace-uri() != 'http://docbook.org/ns/docbook']").Cast<XmlNode>());
			// Collects every xml:id. The ':' of a qualified name becomes '_', so element
			// po:customer gives EL-po_customer and attribute xml:lang gives AT-xml_lang.
			HashSet<string> ids = new HashSet<string>(book.SelectNodes("//@xml:id", ns).Cast<XmlNode>().Select(a => a.Value));
			foreach (string id in new[] {"XS-po", "EL-po_customer", "EL-po_item", "EL-po_note", "EL-po_order", "EL-po_sku", "AT-po_qty", "AT-po_status", "CT-po_ItemType",
				"XS-lib", "EL-author", "EL-book", "EL-em", "EL-library", "EL-note", "EL-shelf", "EL-title", "AT-id", "AT-loan", "AT-version", "AT-xml_lang"})
				Assert.Contains(id, ids);
			// Filters drop items by pattern. 'po:in*' removes po:internal, and 'b?x' removes box
			// but keeps book, because '?' matches exactly one character. The cmn filter removes
			// its Party complex type.
			Assert.DoesNotContain("EL-po_internal", ids);
			Assert.DoesNotContain("EL-box", ids);
			Assert.DoesNotContain("CT-cmn_Party", ids);
			// Checks that no ST- topic exists anywhere in the book, not only for po.
			Assert.DoesNotContain(ids, id => id.StartsWith("ST-"));
			// Every link must point at an id written somewhere in the book, so a dangling linkend
			// fails here.
			foreach (XmlNode link in book.SelectNodes("//d:link", ns))
				Assert.Contains(link.Attributes["linkend"].Value, ids);

			Assert.Equal("Overridden remark.", book.SelectSingleNode("//d:refentry[@xml:id='EL-po_note']//d:refpurpose", ns).InnerText);
			// The overriding description replaces the schema text in both places: the topic's
			// purpose and the po:note row of the po reference table.
			Assert.Equal("Overridden remark.", book.SelectSingleNode("//d:reference[@xml:id='EL-po']//d:tr[d:td/d:link/@linkend='EL-po_note']/d:td[2]", ns).InnerText);
			// An enumeration-value annotation is scoped by its parent; this one is value 'open' of
			// attribute loan, shown in the value table of the AT-loan topic.
			Assert.Equal("Anyone may borrow it.", book.SelectSingleNode("//d:refentry[@xml:id='AT-loan']//d:tr[d:td='open']/d:td[2]", ns).InnerText);
			Assert.NotNull(book.SelectSingleNode("//d:refentry[@xml:id='CT-po_ItemType']//d:programlisting", ns));
			// A reference's use="required" holds, though the global attribute it names has no use.
			Assert.Equal("Yes", book.SelectSingleNode("//d:refentry[@xml:id='EL-po_order']//d:tr[d:td/d:link/@linkend='AT-cmn_code']/d:td[3]", ns).InnerText);

			// Each body row must have as many cells as its nearest table declares columns.
			foreach (XmlNode row in book.SelectNodes("//d:tbody/d:tr", ns))
				Assert.Equal(row.SelectNodes("ancestor::d:informaltable[1]/d:col", ns).Count, row.SelectNodes("d:td", ns).Count);
			// Table cells must contain icons, and each icon must offer a JPEG image for print.
			XmlNodeList icons = book.SelectNodes("//d:td/d:mediaobject", ns);
			Assert.NotEmpty(icons.Cast<XmlNode>());
			foreach (XmlNode icon in icons)
				Assert.EndsWith("Rtf.jpg", icon.SelectSingleNode("d:imageobject/d:imagedata[@format='JPEG' and @role='print']/@fileref", ns).Value);
		}

		[Fact]
		public void BuildFailsOnALinkToATopicNoSourceWrote()
		{
			SchemaProject project = new SchemaProject();
			// Building abstract.xsd alone yields a link to EL-head that no topic carries, so Build
			// throws instead of publishing, and the message names the id.
			Load<XsdSource>(project, "abs", "abstract.xsd");
			XmlNamespaceManager ns;
			InvalidOperationException e = Assert.Throws<InvalidOperationException>(() => Build(project, out ns));
			Assert.Contains("EL-head", e.Message);
		}

		[Fact]
		public void ProjectFileKeepsSourcesFiltersAndAnnotations()
		{
			SchemaProject project = new SchemaProject();
			Load<XsdSource>(project, "po", "order.xsd");
			DtdSource lib = Load<DtdSource>(project, "lib", "library.dtd");
			lib.Filters.Add(new Filter("Elements", "b?x"));
			lib.Annotations.Add(new Annotation("Elements", "book", AnnotationType.Title) {Text = "Books"});
			string file = Path.GetTempFileName();
			// Saved state is the settings only: name, path, filters and annotations survive, but
			// loaded schema items do not, as the assertions below show.
			project.Save(file);

			SchemaProject opened = SchemaProject.Open(file);
			File.Delete(file);
			// Sources keep their order, so the DTD added second is at index 1.
			DtdSource copy = Assert.IsType<DtdSource>(opened.Sources[1]);
			Assert.Equal(new[] {"lib", lib.SchemaPath, "Elements", "b?x"}, new[] {copy.Name, copy.SchemaPath, copy.Filters[0].ItemType, copy.Filters[0].ItemName});
			Assert.Equal(new[] {lib.Annotations[0].Key, "Books"}, new[] {copy.Annotations[0].Key, copy.Annotations[0].Text});
			// An opened source starts unloaded; its items exist only after Load, which brings back
			// all 8 DTD elements.
			Assert.Empty(copy.Elements);
			copy.Load(opened);
			Assert.Equal(8, copy.Elements.Count);
		}

		[Fact]
		public void MismatchedAnnotationsAreThoseWhoseItemIsGone()
		{
			// Not loaded, so no schema items are known yet.
			DtdSource lib = new DtdSource {Name = "lib", SchemaPath = DataPath("library.dtd")};
			Annotation[] gone = {new Annotation("Elements", "magazine", AnnotationType.Title), new Annotation("Enumeration Values", "lost", "Attributes", "loan", AnnotationType.Description)};
			// None of these four is reported after loading: book exists, loan has an 'open' value,
			// and the Sources and empty-name Attributes annotations are not counted as mismatched
			// either.
			lib.Annotations.AddRange(new[] {new Annotation("Sources", "lib", AnnotationType.Title), new Annotation("Attributes", "", AnnotationType.Title),
				new Annotation("Elements", "book", AnnotationType.Title), new Annotation("Enumeration Values", "open", "Attributes", "loan", AnnotationType.Description)});
			lib.Annotations.AddRange(gone);

			// Before Load nothing is reported, since there are no items to compare against.
			Assert.Empty(lib.GetMismatchedAnnotations());
			lib.Load(new SchemaProject());
			// After loading, only the annotations whose item is absent come back, in the order
			// they were added.
			Assert.Equal(gone, lib.GetMismatchedAnnotations());
		}

		[Fact]
		public void AnnotationsExportThenImportIntoAnotherProject()
		{
			string file = Path.GetTempFileName();
			SchemaProject project = new SchemaProject();
			XsdSource source = new XsdSource {Name = "po"};
			project.Sources.Add(source);
			// A comma and quotes here, and a CRLF in the next annotation, check that CSV quoting
			// survives the round trip.
			project.Annotations.Add(new Annotation("Sources", "", AnnotationType.Title) {Text = "Orders, \"all\" of them"});
			source.Annotations.Add(new Annotation("Enumeration Values", "open", "Simple Types", "po:Status", AnnotationType.Description) {Text = "line one\r\nline two"});
			Annotation.Export(project, file);

			SchemaProject copy = new SchemaProject();
			XsdSource target = new XsdSource {Name = "po"};
			copy.Sources.Add(target);
			// The target already has an annotation with the same key; import must replace it,
			// leaving exactly one, rather than add a second.
			target.Annotations.Add(new Annotation("Enumeration Values", "open", "Simple Types", "po:Status", AnnotationType.Description) {Text = "old"});
			Annotation.Import(copy, file);
			File.Delete(file);

			// A successful import marks the receiving project dirty.
			Assert.True(copy.IsDirty);
			Assert.Equal("Orders, \"all\" of them", Assert.Single(copy.Annotations).Text);
			Annotation imported = Assert.Single(target.Annotations);
			Assert.Equal(source.Annotations[0].Key, imported.Key);
			Assert.Equal("line one\r\nline two", imported.Text);
		}

		/// <summary>
		/// Three bad files: a foreign header, a row of six fields under the seven-column header,
		/// and a quoted field that is never closed.
		/// </summary>
		[Theory]
		[InlineData("Name,Text\r\nx,y\r\n")]
		[InlineData(CsvHeader + "\r\npo,Elements,a,,,Title,ok\r\npo,Elements,b,,Title,short\r\n")]
		[InlineData(CsvHeader + "\r\npo,Elements,a,,,Title,\"not closed\r\n")]
		public void ImportRejectsAFileThatIsNotAnAnnotationCsv(string text)
		{
			string file = Path.GetTempFileName();
			File.WriteAllText(file, text);
			SchemaProject project = new SchemaProject();
			XsdSource source = new XsdSource {Name = "po"};
			project.Sources.Add(source);

			// A bad file throws InvalidDataException and leaves annotations and the dirty flag
			// untouched, even when an earlier row (the 'a' row in the second case) was valid.
			Assert.Throws<InvalidDataException>(() => Annotation.Import(project, file));
			File.Delete(file);
			Assert.Empty(source.Annotations);
			Assert.False(project.IsDirty);
		}
	}
}
