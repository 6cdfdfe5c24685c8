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
		const string DocBookNs = "http://docbook.org/ns/docbook";

		// Keeps the DocBook book that SchemaProject.Build hands to its outputs.
		class CaptureOutput : Output
		{
			public XmlDocument Book;
			public override void Publish(TechWriterLicense license, ISettings settings, string input)
			{
				Book = new XmlDocument();
				Book.Load(input);
			}
		}

		static string DataPath(string name)
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Schema", name);
		}

		static T Load<T>(SchemaProject project, string name, string file) where T : SchemaSource, new()
		{
			T source = new T();
			source.Name = name;
			source.SchemaPath = DataPath(file);
			source.Load(project);
			project.Sources.Add(source);
			return source;
		}

		static XmlDocument Build(SchemaProject project, out XmlNamespaceManager ns)
		{
			CaptureOutput output = new CaptureOutput();
			output.Name = "capture";
			project.Outputs.Add(output);
			project.OutputPath = Path.GetTempPath();
			project.Build(new TechWriterLicense("", "", LicenseType.Trial, 0), false);
			ns = new XmlNamespaceManager(output.Book.NameTable);
			ns.AddNamespace("d", DocBookNs);
			return output.Book;
		}

		[Fact]
		public void Dump()
		{
			SchemaProject project = new SchemaProject();
			Load<XsdSource>(project, "po", "order.xsd");
			Load<DtdSource>(project, "lib", "library.dtd");
			XmlNamespaceManager ns;
			XmlDocument book = Build(project, out ns);
			File.WriteAllText("/tmp/schema-dump.xml", book.OuterXml);
		}
	}
}
