using System;
using System.Collections.Generic;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
	/// <summary>
	/// An attribute declaration, or a use of one by an element or a type. Attributes sort by name.
	/// </summary>
	public class SchemaAttribute : IDescribable, IComparable
	{
		private string mNamespace;
		private string mLocalName;
		private string mPrefix;
		private string mDescription;
		private bool mExclude;
		private string mParentName;
		private string mParentType;
		private string mPath;
		private string mTypeName;
		private string mBaseType;
		private SchemaDerivationType mDerivedBy;
		private List<SchemaEnumeration> mEnumerations = new List<SchemaEnumeration>();
		private List<string> mRestrictions = new List<string>();
		private bool mRequired;
		private string mDefaultValue;
		private string mDefinition;

		/// <summary>
		/// Gets or sets the namespace URI.
		/// </summary>
		public string Namespace
		{
			get {return mNamespace;}
			set {mNamespace = value;}
		}

		/// <summary>
		/// Gets or sets the local name.
		/// </summary>
		public string LocalName
		{
			get {return mLocalName;}
			set {mLocalName = value;}
		}

		/// <summary>
		/// Gets or sets the namespace prefix; empty when there is none.
		/// </summary>
		public string Prefix
		{
			get {return mPrefix;}
			set {mPrefix = value;}
		}

		/// <summary>
		/// Gets "prefix:local", or the local name when there is no prefix.
		/// </summary>
		public string Name
		{
			get {return SchemaSource.QualifiedName(mPrefix, mLocalName);}
		}

		/// <summary>
		/// Gets the title of the attribute's topic.
		/// </summary>
		public string Title
		{
			get {return Name;}
		}

		/// <summary>
		/// Gets or sets the description of the attribute.
		/// </summary>
		public string Description
		{
			get {return mDescription;}
			set {mDescription = value;}
		}

		/// <summary>
		/// Gets whether a filter leaves the attribute out.
		/// </summary>
		public bool Exclude
		{
			get {return mExclude;}
			internal set {mExclude = value;}
		}

		/// <summary>
		/// Gets or sets the name of the element, type or group the attribute is declared in;
		/// <c>null</c> for a global attribute.
		/// </summary>
		public string ParentName
		{
			get {return mParentName;}
			set {mParentName = value;}
		}

		/// <summary>
		/// Gets or sets the item type of the parent.
		/// </summary>
		public string ParentType
		{
			get {return mParentType;}
			set {mParentType = value;}
		}

		/// <summary>
		/// Gets or sets the path of the element the attribute is declared on.
		/// </summary>
		public string Path
		{
			get {return mPath;}
			set {mPath = value;}
		}

		/// <summary>
		/// Gets whether the attribute is declared locally.
		/// </summary>
		public bool IsLocal
		{
			get {return mParentName != null;}
		}

		/// <summary>
		/// Gets or sets the name of the attribute's type.
		/// </summary>
		public string TypeName
		{
			get {return mTypeName;}
			set {mTypeName = value;}
		}

		/// <summary>
		/// Gets or sets the base of the attribute's anonymous type.
		/// </summary>
		public string BaseType
		{
			get {return mBaseType;}
			set {mBaseType = value;}
		}

		/// <summary>
		/// Gets or sets how the anonymous type derives from its base.
		/// </summary>
		public SchemaDerivationType DerivedBy
		{
			get {return mDerivedBy;}
			set {mDerivedBy = value;}
		}

		/// <summary>
		/// Gets the values the attribute may take.
		/// </summary>
		public List<SchemaEnumeration> Enumerations
		{
			get {return mEnumerations;}
		}

		/// <summary>
		/// Gets the restrictions on the attribute's value, in words.
		/// </summary>
		public List<string> Restrictions
		{
			get {return mRestrictions;}
		}

		/// <summary>
		/// Gets or sets whether the attribute must be given.
		/// </summary>
		public bool Required
		{
			get {return mRequired;}
			set {mRequired = value;}
		}

		/// <summary>
		/// Gets or sets the default or fixed value, or <c>null</c>.
		/// </summary>
		public string DefaultValue
		{
			get {return mDefaultValue;}
			set {mDefaultValue = value;}
		}

		/// <summary>
		/// Gets or sets the text of the declaration.
		/// </summary>
		public string Definition
		{
			get {return mDefinition;}
			set {mDefinition = value;}
		}

		/// <summary>
		/// Returns a copy to list among the attributes of an element or a type.
		/// </summary>
		public SchemaAttribute ToReference()
		{
			return (SchemaAttribute) MemberwiseClone();
		}

		/// <summary>
		/// Compares attributes by name.
		/// </summary>
		public int CompareTo(object obj)
		{
			SchemaAttribute other = obj as SchemaAttribute;
			return SchemaSource.CompareNames(Name, other == null ? null : other.Name);
		}

		/// <summary>
		/// Returns <see cref="Name"/>.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}
	}
}
