using System.Collections.Generic;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Schema;

namespace Jaltetor.TechWriter
{
	/// <summary>
	/// The parts that make this edition of TechWriter: its options tab, its projects and its source types.
	/// </summary>
	public static class ProductConfiguration
	{
		/// <summary>
		/// Creates the tab that edits the project's content options.
		/// </summary>
		public static OptionsTab CreateOptionsTab()
		{
			return new SchemaOptionsTab();
		}

		/// <summary>
		/// Creates an empty project.
		/// </summary>
		public static ISettings NewProject()
		{
			return new SchemaProject();
		}

		/// <summary>
		/// Opens the project saved in the specified file.
		/// </summary>
		/// <param name="fileName">A project file.</param>
		public static ISettings OpenProject(string fileName)
		{
			return SchemaProject.Open(fileName);
		}

		/// <summary>
		/// Returns the source types this edition documents, keyed by type, with the text shown for each.
		/// </summary>
		public static Dictionary<string, string> GetSourceItems()
		{
			Dictionary<string, string> items = new Dictionary<string, string>();
			items.Add("Xsd", "XML Schema");
			items.Add("Dtd", "Document Type Definition");
			return items;
		}
	}
}
