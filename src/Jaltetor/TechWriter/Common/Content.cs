using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Writes the DocBook of one kind of content. Every element is written without a namespace
	/// argument, so it takes the DocBook namespace declared on the book element.
	/// </summary>
	public abstract class Content
	{
		private string mName;
		private string mTitle;
		private ISettings mSettings;
		private Dictionary<string, string> mDefinedIds = new Dictionary<string, string>();
		private Dictionary<string, string> mReferencedIds = new Dictionary<string, string>();

		/// <summary>
		/// Gets or sets the name of the content.
		/// </summary>
		public string Name
		{
			get {return mName;}
			set {mName = value;}
		}

		/// <summary>
		/// Gets or sets the title of the content.
		/// </summary>
		public string Title
		{
			get {return mTitle;}
			set {mTitle = value;}
		}

		/// <summary>
		/// Gets or sets the project settings the content is written with.
		/// </summary>
		[Browsable(false), XmlIgnore]
		public ISettings Settings
		{
			get {return mSettings;}
			set {mSettings = value;}
		}

		/// <summary>
		/// Writes the content of the named sources.
		/// </summary>
		/// <param name="sources">Every source of the project.</param>
		/// <param name="writer">The writer of the DocBook book.</param>
		public abstract void Map(List<Source> sources, XmlWriter writer);

		/// <summary>
		/// Returns the topic id of an item.
		/// </summary>
		/// <param name="itemName">The item name.</param>
		/// <param name="itemType">The item type.</param>
		/// <returns>An id unique to the item.</returns>
		public abstract string GenerateItemId(string itemName, string itemType);

		/// <summary>
		/// Returns the id of a topic that is written, and records it as defined.
		/// </summary>
		protected string GenerateId(string itemName, string itemType)
		{
			string id = GenerateItemId(itemName, itemType);
			mDefinedIds[id] = id;
			return id;
		}

		/// <summary>
		/// Returns the id of a topic that is linked to, and records it as referenced.
		/// </summary>
		protected string GenerateIdRef(string itemName, string itemType)
		{
			string id = GenerateItemId(itemName, itemType);
			mReferencedIds[id] = id;
			return id;
		}

		/// <summary>
		/// Checks that every referenced id names a topic that was written.
		/// </summary>
		/// <exception cref="InvalidOperationException">A link points to a topic that no source wrote.</exception>
		public void VerifyReferences()
		{
			List<string> missing = new List<string>();

			foreach (string id in mReferencedIds.Keys)
			{
				if (!mDefinedIds.ContainsKey(id))
					missing.Add(id);
			}

			if (missing.Count > 0)
			{
				missing.Sort(StringComparer.Ordinal);
				throw new InvalidOperationException("The documentation links to topics that no source defines: " + string.Join(", ", missing.ToArray()));
			}
		}

		/// <summary>
		/// Returns the default title of the list topic of one item type of a source.
		/// </summary>
		protected static string FormatReferenceTitle(string itemType, string sourceName)
		{
			return sourceName + " " + itemType;
		}

		/// <summary>
		/// Writes text as paragraphs, one for each line that is not blank, and at least one.
		/// </summary>
		protected static void WriteDescription(XmlWriter writer, string description)
		{
			int count = 0;

			if (description != null)
			{
				foreach (string line in description.Split('\n'))
				{
					string text = line.TrimEnd('\r');

					if (text.Trim().Length > 0)
					{
						writer.WriteElementString("para", text);
						count++;
					}
				}
			}

			if (count == 0)
				writer.WriteElementString("para", "");
		}

		/// <summary>
		/// Writes an inline link to a topic.
		/// </summary>
		protected static void WriteLinkElement(XmlWriter writer, string text, string idRef)
		{
			writer.WriteStartElement("link");
			writer.WriteAttributeString("linkend", idRef);
			writer.WriteString(text);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a simple list member that links to a topic.
		/// </summary>
		protected static void WriteLinkMember(XmlWriter writer, string text, string idRef)
		{
			writer.WriteStartElement("member");
			WriteLinkElement(writer, text, idRef);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a table column with its width, such as "25%".
		/// </summary>
		public static void WriteColumnWidthElement(XmlWriter writer, string width)
		{
			writer.WriteStartElement("col");
			writer.WriteAttributeString("width", width);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a column heading cell.
		/// </summary>
		public static void WriteColumnHeadingElement(XmlWriter writer, string heading)
		{
			writer.WriteElementString("th", heading);
		}

		/// <summary>
		/// Writes a cell holding a link to a topic.
		/// </summary>
		public static void WriteLinkCell(XmlWriter writer, string text, string idRef)
		{
			writer.WriteStartElement("td");
			WriteLinkElement(writer, text, idRef);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a cell holding plain text, which may be <c>null</c>.
		/// </summary>
		public static void WritePlainCell(XmlWriter writer, string text)
		{
			writer.WriteStartElement("td");
			if (!string.IsNullOrEmpty(text))
				writer.WriteString(text);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a cell holding an error message.
		/// </summary>
		public static void WriteErrorCell(XmlWriter writer, string text)
		{
			writer.WriteStartElement("td");
			writer.WriteElementString("errortext", text);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a cell holding a description; its line breaks are kept.
		/// </summary>
		public static void WriteDescriptionCell(XmlWriter writer, string text)
		{
			WritePlainCell(writer, (text == null || text.Trim().Length == 0) ? null : text);
		}

		/// <summary>
		/// Writes a cell holding the icon of a compositor ("Sequence", "Choice" or "All"): the
		/// images {name}Help1.gif for HTML, {name}Pdf.gif for PDF and {name}Rtf.jpg for RTF.
		/// </summary>
		public static void WriteImageCell(XmlWriter writer, string name)
		{
			writer.WriteStartElement("td");
			writer.WriteStartElement("mediaobject");
			WriteImageObject(writer, name + "Help1.gif", "GIF", "html");
			WriteImageObject(writer, name + "Pdf.gif", "GIF", "print");
			WriteImageObject(writer, name + "Rtf.jpg", "JPEG", "print");
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		private static void WriteImageObject(XmlWriter writer, string fileRef, string format, string role)
		{
			writer.WriteStartElement("imageobject");
			writer.WriteStartElement("imagedata");
			writer.WriteAttributeString("fileref", fileRef);
			writer.WriteAttributeString("format", format);
			writer.WriteAttributeString("role", role);
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
	}
}
