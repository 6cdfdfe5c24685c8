using System;
using System.Collections.Generic;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
	/// <summary>
	/// A simple type, named or declared anonymously in an element. Simple types sort by name.
	/// </summary>
	public class SchemaSimpleType : IDescribable, IComparable
	{
		private string mNamespace;
		private string mLocalName;
		private string mPrefix;
		private string mDescription;
		private bool mExclude;
		private string mParentName;
		private string mParentType;
		private string mPath;
		private string mBaseType;
		private SchemaDerivationType mDerivedBy;
		private List<SchemaEnumeration> mEnumerations = new List<SchemaEnumeration>();
		private List<string> mRestrictions = new List<string>();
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
		/// Gets or sets the local name; empty for an anonymous type.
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
		/// Gets "prefix:local" for a named type; an anonymous type is named by the element
		/// that declares it: its parent's name followed by its path, such as "po:order/po:item".
		/// </summary>
		public string Name
		{
			get
			{
				if (!string.IsNullOrEmpty(mLocalName))
					return SchemaSource.QualifiedName(mPrefix, mLocalName);

				return mParentName + mPath;
			}
		}

		/// <summary>
		/// Gets the title of the type's topic.
		/// </summary>
		public string Title
		{
			get {return Name;}
		}

		/// <summary>
		/// Gets or sets the description of the type.
		/// </summary>
		public string Description
		{
			get {return mDescription;}
			set {mDescription = value;}
		}

		/// <summary>
		/// Gets whether a filter leaves the type out.
		/// </summary>
		public bool Exclude
		{
			get {return mExclude;}
			internal set {mExclude = value;}
		}

		/// <summary>
		/// Gets or sets the name of the element that declares an anonymous type.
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
		/// Gets or sets the path of the declaring element below its parent.
		/// </summary>
		public string Path
		{
			get {return mPath;}
			set {mPath = value;}
		}

		/// <summary>
		/// Gets or sets the name of the base type.
		/// </summary>
		public string BaseType
		{
			get {return mBaseType;}
			set {mBaseType = value;}
		}

		/// <summary>
		/// Gets or sets how the type derives from its base.
		/// </summary>
		public SchemaDerivationType DerivedBy
		{
			get {return mDerivedBy;}
			set {mDerivedBy = value;}
		}

		/// <summary>
		/// Gets the values the type allows.
		/// </summary>
		public List<SchemaEnumeration> Enumerations
		{
			get {return mEnumerations;}
		}

		/// <summary>
		/// Gets the restrictions of the type, in words.
		/// </summary>
		public List<string> Restrictions
		{
			get {return mRestrictions;}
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
		/// Compares types by name.
		/// </summary>
		public int CompareTo(object obj)
		{
			SchemaSimpleType other = obj as SchemaSimpleType;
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
