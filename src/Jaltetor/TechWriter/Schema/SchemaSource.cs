using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
	/// <summary>
	/// A source read from a schema file: its elements, attributes, complex types and simple
	/// types. Only the name, path, filters and annotations are saved with the project; the items
	/// are read again by Load.
	/// </summary>
	public abstract class SchemaSource : Source
	{
		/// <summary>
		/// The item type of elements.
		/// </summary>
		public const string ElementItems = "Elements";

		/// <summary>
		/// The item type of attributes.
		/// </summary>
		public const string AttributeItems = "Attributes";

		/// <summary>
		/// The item type of complex types.
		/// </summary>
		public const string ComplexTypeItems = "Complex Types";

		/// <summary>
		/// The item type of simple types.
		/// </summary>
		public const string SimpleTypeItems = "Simple Types";

		/// <summary>
		/// The item type of the values of an element, an attribute or a simple type.
		/// </summary>
		public const string EnumerationItems = "Enumeration Values";

		private string mSchemaPath;
		private string mDescription;
		private SchemaNamespace mTargetNamespace;
		private List<SchemaNamespace> mNamespaces = new List<SchemaNamespace>();
		private List<SchemaElement> mElements = new List<SchemaElement>();
		private List<SchemaAttribute> mAttributes = new List<SchemaAttribute>();
		private List<SchemaComplexType> mComplexTypes = new List<SchemaComplexType>();
		private List<SchemaSimpleType> mSimpleTypes = new List<SchemaSimpleType>();
		private bool mExcludeAllElements;
		private bool mExcludeAllAttributes;
		private bool mExcludeAllComplexTypes;
		private bool mExcludeAllSimpleTypes;

		/// <summary>
		/// Gets or sets the path of the schema file.
		/// </summary>
		public string SchemaPath
		{
			get {return mSchemaPath;}
			set {mSchemaPath = value;}
		}

		/// <summary>
		/// Gets or sets the target namespace, or <c>null</c>.
		/// </summary>
		[XmlIgnore]
		public SchemaNamespace TargetNamespace
		{
			get {return mTargetNamespace;}
			set {mTargetNamespace = value;}
		}

		/// <summary>
		/// Gets the namespaces the items use.
		/// </summary>
		[XmlIgnore]
		public List<SchemaNamespace> Namespaces
		{
			get {return mNamespaces;}
		}

		/// <summary>
		/// Gets the elements, global and local, sorted by name.
		/// </summary>
		[XmlIgnore]
		public List<SchemaElement> Elements
		{
			get {return mElements;}
		}

		/// <summary>
		/// Gets the attributes, sorted by name.
		/// </summary>
		[XmlIgnore]
		public List<SchemaAttribute> Attributes
		{
			get {return mAttributes;}
		}

		/// <summary>
		/// Gets the complex types, sorted by name.
		/// </summary>
		[XmlIgnore]
		public List<SchemaComplexType> ComplexTypes
		{
			get {return mComplexTypes;}
		}

		/// <summary>
		/// Gets the simple types, sorted by name.
		/// </summary>
		[XmlIgnore]
		public List<SchemaSimpleType> SimpleTypes
		{
			get {return mSimpleTypes;}
		}

		/// <summary>
		/// Gets whether a "*" filter leaves out every element.
		/// </summary>
		[XmlIgnore]
		public bool ExcludeAllElements
		{
			get {return mExcludeAllElements;}
		}

		/// <summary>
		/// Gets whether a "*" filter leaves out every attribute.
		/// </summary>
		[XmlIgnore]
		public bool ExcludeAllAttributes
		{
			get {return mExcludeAllAttributes;}
		}

		/// <summary>
		/// Gets whether a "*" filter leaves out every complex type.
		/// </summary>
		[XmlIgnore]
		public bool ExcludeAllComplexTypes
		{
			get {return mExcludeAllComplexTypes;}
		}

		/// <summary>
		/// Gets whether a "*" filter leaves out every simple type.
		/// </summary>
		[XmlIgnore]
		public bool ExcludeAllSimpleTypes
		{
			get {return mExcludeAllSimpleTypes;}
		}

		/// <summary>
		/// Gets or sets the description the schema gives itself.
		/// </summary>
		[XmlIgnore]
		public override string Description
		{
			get {return mDescription;}
			set {mDescription = value;}
		}

		/// <summary>
		/// Gets the title of the source, its name.
		/// </summary>
		public override string Title
		{
			get {return Name;}
		}

		/// <summary>
		/// Gets the path of the schema file.
		/// </summary>
		[XmlIgnore]
		public override string Location
		{
			get {return mSchemaPath;}
		}

		/// <summary>
		/// Sets each item's Exclude flag and the ExcludeAll flags from the filters.
		/// </summary>
		public override void ApplyFilters()
		{
			mExcludeAllElements = ApplyFilters(ElementItems, mElements);
			mExcludeAllAttributes = ApplyFilters(AttributeItems, mAttributes);
			mExcludeAllComplexTypes = ApplyFilters(ComplexTypeItems, mComplexTypes);
			mExcludeAllSimpleTypes = ApplyFilters(SimpleTypeItems, mSimpleTypes);
		}

		private bool ApplyFilters<T>(string itemType, List<T> items) where T : IDescribable
		{
			bool all = false;

			foreach (Filter filter in Filters)
			{
				if ((filter.ItemType == itemType) && (filter.ItemName == "*"))
					all = true;
			}

			foreach (T item in items)
			{
				bool exclude = all;

				foreach (Filter filter in Filters)
				{
					if (!exclude && filter.Matches(itemType, item.Name))
						exclude = true;
				}

				SetExclude(item, exclude);
			}

			return all;
		}

		private static void SetExclude(IDescribable item, bool exclude)
		{
			if (item is SchemaElement)
				((SchemaElement) item).Exclude = exclude;
			else if (item is SchemaAttribute)
				((SchemaAttribute) item).Exclude = exclude;
			else if (item is SchemaComplexType)
				((SchemaComplexType) item).Exclude = exclude;
			else if (item is SchemaSimpleType)
				((SchemaSimpleType) item).Exclude = exclude;
		}

		/// <summary>
		/// Returns the global elements.
		/// </summary>
		public override List<IDescribable> GetPreviewItems()
		{
			List<IDescribable> items = new List<IDescribable>();

			foreach (SchemaElement element in mElements)
			{
				if (!element.IsLocal)
					items.Add(element);
			}

			return items;
		}

		/// <summary>
		/// Returns the label of an item type, which is the item type itself.
		/// </summary>
		public override string GetItemTypeLabel(string itemType)
		{
			return itemType;
		}

		/// <summary>
		/// Returns the item type of an item of this source, or <c>null</c>.
		/// </summary>
		public override string GetTypeOfItem(IDescribable item)
		{
			if (item is SchemaElement)
				return ElementItems;
			if (item is SchemaAttribute)
				return AttributeItems;
			if (item is SchemaComplexType)
				return ComplexTypeItems;
			if (item is SchemaSimpleType)
				return SimpleTypeItems;
			if (item is SchemaEnumeration)
				return EnumerationItems;

			return null;
		}

		/// <summary>
		/// Returns "Elements", "Attributes", "Complex Types" and "Simple Types".
		/// </summary>
		public override List<string> GetTopLevelItemTypes()
		{
			return new List<string>(new string[] {ElementItems, AttributeItems, ComplexTypeItems, SimpleTypeItems});
		}

		/// <summary>
		/// Returns the items of one of the top-level item types.
		/// </summary>
		public override List<IDescribable> GetTopLevelItems(string itemType)
		{
			List<IDescribable> items = new List<IDescribable>();

			switch (itemType)
			{
				case ElementItems:
					items.AddRange(mElements.ConvertAll<IDescribable>(delegate(SchemaElement i) {return i;}));
					break;
				case AttributeItems:
					items.AddRange(mAttributes.ConvertAll<IDescribable>(delegate(SchemaAttribute i) {return i;}));
					break;
				case ComplexTypeItems:
					items.AddRange(mComplexTypes.ConvertAll<IDescribable>(delegate(SchemaComplexType i) {return i;}));
					break;
				case SimpleTypeItems:
					items.AddRange(mSimpleTypes.ConvertAll<IDescribable>(delegate(SchemaSimpleType i) {return i;}));
					break;
			}

			return items;
		}

		/// <summary>
		/// Returns "Enumeration Values" for elements, attributes and simple types, and
		/// <c>null</c> for complex types, which have no sub-items.
		/// </summary>
		public override string GetSubItemType(string itemType)
		{
			if ((itemType == ElementItems) || (itemType == AttributeItems) || (itemType == SimpleTypeItems))
				return EnumerationItems;

			return null;
		}

		/// <summary>
		/// Returns the enumeration values of an element, an attribute or a simple type.
		/// </summary>
		public override List<IDescribable> GetSubItems(IDescribable item, string itemType)
		{
			List<SchemaEnumeration> values = null;

			if (item is SchemaElement)
				values = ((SchemaElement) item).Enumerations;
			else if (item is SchemaAttribute)
				values = ((SchemaAttribute) item).Enumerations;
			else if (item is SchemaSimpleType)
				values = ((SchemaSimpleType) item).Enumerations;

			List<IDescribable> items = new List<IDescribable>();
			if ((values != null) && ((itemType == null) || (itemType == EnumerationItems)))
				items.AddRange(values.ConvertAll<IDescribable>(delegate(SchemaEnumeration i) {return i;}));

			return items;
		}

		/// <summary>
		/// Returns the annotations whose item the loaded schema no longer has; none before the
		/// source has been loaded.
		/// </summary>
		public override List<Annotation> GetMismatchedAnnotations()
		{
			List<Annotation> mismatched = new List<Annotation>();

			if (Status != "Connected")
				return mismatched;

			foreach (Annotation annotation in Annotations)
			{
				bool found;

				if (annotation.ItemType == SourceItems)
					found = true;

				else if (annotation.ItemType == EnumerationItems)
				{
					IDescribable parent = FindItem(annotation.ParentType, annotation.ParentName);
					found = false;

					if (parent != null)
					{
						foreach (IDescribable value in GetSubItems(parent, EnumerationItems))
						{
							if (value.Name == annotation.ItemName)
								found = true;
						}
					}
				}

				else if (string.IsNullOrEmpty(annotation.ItemName))
					found = GetTopLevelItemTypes().Contains(annotation.ItemType);

				else
					found = FindItem(annotation.ItemType, annotation.ItemName) != null;

				if (!found)
					mismatched.Add(annotation);
			}

			return mismatched;
		}

		private IDescribable FindItem(string itemType, string itemName)
		{
			foreach (IDescribable item in GetTopLevelItems(itemType))
			{
				if (item.Name == itemName)
					return item;
			}

			return null;
		}

		internal static string QualifiedName(string prefix, string localName)
		{
			if (string.IsNullOrEmpty(prefix))
				return localName;

			return prefix + ":" + localName;
		}

		internal static int CompareNames(string a, string b)
		{
			return string.Compare(a, b, StringComparison.Ordinal);
		}
	}
}
