using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Jaltetor.TechWriter.Schema;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// A title or description written by the user that replaces the one an item has in its source.
	/// An item is named by its type and name, and an enumeration value also by its parent's type
	/// and name. An empty item name with a list type ("Elements", ...) names the list topic;
	/// ("Sources", "") at project level names the whole book.
	/// </summary>
	[Serializable]
	public class Annotation
	{
		private const string CsvHeader = "Source,ItemType,ItemName,ParentType,ParentName,AnnotationType,Text";

		private string mItemType;
		private string mItemName;
		private string mParentType;
		private string mParentName;
		private AnnotationType mAnnotationType;
		private string mText;

		/// <summary>
		/// Constructor for serialization.
		/// </summary>
		public Annotation()
		{
		}

		/// <summary>
		/// Constructor for an annotation of an item.
		/// </summary>
		/// <param name="itemType">The item type, such as "Elements".</param>
		/// <param name="itemName">The item name.</param>
		/// <param name="annotationType">What the annotation replaces.</param>
		public Annotation(string itemType, string itemName, AnnotationType annotationType)
			: this(itemType, itemName, null, null, annotationType)
		{
		}

		/// <summary>
		/// Constructor for an annotation of a sub-item, such as an enumeration value.
		/// </summary>
		/// <param name="itemType">The item type, such as "Enumeration Values".</param>
		/// <param name="itemName">The item name.</param>
		/// <param name="parentType">The type of the item that holds it.</param>
		/// <param name="parentName">The name of the item that holds it.</param>
		/// <param name="annotationType">What the annotation replaces.</param>
		public Annotation(string itemType, string itemName, string parentType, string parentName, AnnotationType annotationType)
		{
			mItemType = itemType;
			mItemName = itemName;
			mParentType = parentType;
			mParentName = parentName;
			mAnnotationType = annotationType;
		}

		/// <summary>
		/// Gets or sets the type of the annotated item.
		/// </summary>
		public string ItemType
		{
			get {return mItemType;}
			set {mItemType = value;}
		}

		/// <summary>
		/// Gets or sets the name of the annotated item.
		/// </summary>
		public string ItemName
		{
			get {return mItemName;}
			set {mItemName = value;}
		}

		/// <summary>
		/// Gets or sets the type of the item that holds the annotated item, or <c>null</c>.
		/// </summary>
		public string ParentType
		{
			get {return mParentType;}
			set {mParentType = value;}
		}

		/// <summary>
		/// Gets or sets the name of the item that holds the annotated item, or <c>null</c>.
		/// </summary>
		public string ParentName
		{
			get {return mParentName;}
			set {mParentName = value;}
		}

		/// <summary>
		/// Gets or sets what the annotation replaces.
		/// </summary>
		public AnnotationType AnnotationType
		{
			get {return mAnnotationType;}
			set {mAnnotationType = value;}
		}

		/// <summary>
		/// Gets or sets the text that replaces the item's own.
		/// </summary>
		public string Text
		{
			get {return mText;}
			set {mText = value;}
		}

		/// <summary>
		/// Gets the key that identifies the annotated item and what is replaced; a null
		/// part counts as empty.
		/// </summary>
		[XmlIgnore]
		public string Key
		{
			get {return mItemType + "|" + mItemName + "|" + mParentType + "|" + mParentName + "|" + mAnnotationType;}
		}

		/// <summary>
		/// Returns a map from key to annotation; a later annotation with the same key wins.
		/// </summary>
		/// <param name="annotations">The annotations.</param>
		/// <returns>The annotations by <see cref="Key"/>.</returns>
		public static Dictionary<string, Annotation> ListToDictionary(List<Annotation> annotations)
		{
			Dictionary<string, Annotation> map = new Dictionary<string, Annotation>();

			if (annotations != null)
			{
				foreach (Annotation annotation in annotations)
					map[annotation.Key] = annotation;
			}

			return map;
		}

		/// <summary>
		/// Returns the text of the annotation with the key of <paramref name="key"/>, or
		/// <paramref name="defaultText"/> when there is none or its text is blank.
		/// </summary>
		/// <param name="annotations">A map made by <see cref="ListToDictionary"/>.</param>
		/// <param name="key">An annotation naming the item and what is replaced.</param>
		/// <param name="defaultText">The item's own text.</param>
		/// <returns>The text to show.</returns>
		public static string GetText(Dictionary<string, Annotation> annotations, Annotation key, string defaultText)
		{
			Annotation annotation;

			if ((annotations != null) && annotations.TryGetValue(key.Key, out annotation)
				&& (annotation.Text != null) && (annotation.Text.Trim().Length > 0))
				return annotation.Text;

			return defaultText;
		}

		/// <summary>
		/// Writes every annotation of the project and of its sources to a CSV file with the
		/// columns Source, ItemType, ItemName, ParentType, ParentName, AnnotationType and Text;
		/// Source is empty for the project's own annotations.
		/// </summary>
		/// <param name="project">The project.</param>
		/// <param name="fileName">The CSV file to write.</param>
		public static void Export(ISettings project, string fileName)
		{
			if (project == null)
				throw new ArgumentNullException("project");

			using (StreamWriter writer = new StreamWriter(fileName, false, Encoding.UTF8))
			{
				writer.Write(CsvHeader + "\r\n");

				SchemaProject schemaProject = project as SchemaProject;
				if (schemaProject != null)
					WriteRows(writer, "", schemaProject.Annotations);

				foreach (Source source in project.Sources)
					WriteRows(writer, source.Name, source.Annotations);
			}
		}

		/// <summary>
		/// Reads annotations from a CSV file written by <see cref="Export"/>. Each one replaces
		/// the annotation with the same key in the project or the named source, or is added;
		/// rows naming a source the project lacks are skipped. The project is marked changed.
		/// </summary>
		/// <param name="project">The project.</param>
		/// <param name="fileName">The CSV file to read.</param>
		/// <exception cref="InvalidDataException">The file is not such a CSV file.</exception>
		public static void Import(ISettings project, string fileName)
		{
			if (project == null)
				throw new ArgumentNullException("project");

			string text;
			using (StreamReader reader = new StreamReader(fileName, Encoding.UTF8, true))
				text = reader.ReadToEnd();

			List<List<string>> rows = ParseCsv(text);

			if ((rows.Count == 0) || (string.Join(",", rows[0].ToArray()) != CsvHeader))
				throw new InvalidDataException("The file " + fileName + " is not an annotation file: the first line must be " + CsvHeader + ".");

			// Every row is checked before anything is changed, so a bad file changes nothing.
			List<KeyValuePair<string, Annotation>> imported = new List<KeyValuePair<string, Annotation>>();
			for (int i = 1; i < rows.Count; i++)
			{
				List<string> row = rows[i];

				if ((row.Count == 1) && (row[0].Length == 0))
					continue;

				if (row.Count != 7)
					throw new InvalidDataException(string.Format("Row {0} of {1} has {2} fields instead of 7.", i + 1, fileName, row.Count));

				AnnotationType type;
				if (row[5] == "Title")
					type = AnnotationType.Title;
				else if (row[5] == "Description")
					type = AnnotationType.Description;
				else
					throw new InvalidDataException(string.Format("Row {0} of {1} has the unknown annotation type '{2}'.", i + 1, fileName, row[5]));

				Annotation annotation = new Annotation(row[1], row[2], Blank(row[3]), Blank(row[4]), type);
				annotation.Text = row[6];
				imported.Add(new KeyValuePair<string, Annotation>(row[0], annotation));
			}

			SchemaProject schemaProject = project as SchemaProject;
			foreach (KeyValuePair<string, Annotation> pair in imported)
			{
				List<Annotation> target = null;

				if (pair.Key.Length == 0)
				{
					if (schemaProject != null)
						target = schemaProject.Annotations;
				}

				else
				{
					foreach (Source source in project.Sources)
					{
						if (source.Name == pair.Key)
							target = source.Annotations;
					}
				}

				if (target == null)
					continue;

				target.RemoveAll(delegate(Annotation a) {return a.Key == pair.Value.Key;});
				target.Add(pair.Value);
			}

			project.IsDirty = true;
		}

		private static string Blank(string value)
		{
			return value.Length == 0 ? null : value;
		}

		private static void WriteRows(TextWriter writer, string sourceName, List<Annotation> annotations)
		{
			foreach (Annotation a in annotations)
			{
				string[] fields = {sourceName, a.ItemType, a.ItemName, a.ParentType, a.ParentName, a.AnnotationType.ToString(), a.Text};

				for (int i = 0; i < fields.Length; i++)
				{
					if (i > 0)
						writer.Write(",");

					writer.Write("\"" + (fields[i] ?? "").Replace("\"", "\"\"") + "\"");
				}

				writer.Write("\r\n");
			}
		}

		/// <summary>
		/// Splits CSV text (RFC 4180: quoted fields may hold commas, quotes doubled, and line
		/// breaks) into rows of fields.
		/// </summary>
		private static List<List<string>> ParseCsv(string text)
		{
			List<List<string>> rows = new List<List<string>>();
			List<string> row = new List<string>();
			StringBuilder field = new StringBuilder();
			bool quoted = false;
			int i = 0;

			while (i < text.Length)
			{
				char c = text[i];

				if (quoted)
				{
					if (c != '"')
						field.Append(c);

					else if ((i + 1 < text.Length) && (text[i + 1] == '"'))
					{
						field.Append('"');
						i++;
					}

					else
					{
						quoted = false;
						if ((i + 1 < text.Length) && (",\r\n".IndexOf(text[i + 1]) < 0))
							throw new InvalidDataException("Unexpected character after a closing quote at offset " + (i + 1) + ".");
					}
				}

				else if ((c == '"') && (field.Length == 0))
					quoted = true;

				else if (c == ',')
				{
					row.Add(field.ToString());
					field.Length = 0;
				}

				else if ((c == '\r') || (c == '\n'))
				{
					if ((c == '\r') && (i + 1 < text.Length) && (text[i + 1] == '\n'))
						i++;

					row.Add(field.ToString());
					field.Length = 0;
					rows.Add(row);
					row = new List<string>();
				}

				else
					field.Append(c);

				i++;
			}

			if (quoted)
				throw new InvalidDataException("A quoted field is not closed.");

			if ((field.Length > 0) || (row.Count > 0))
			{
				row.Add(field.ToString());
				rows.Add(row);
			}

			return rows;
		}
	}
}
