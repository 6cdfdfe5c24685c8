using System;
using System.Collections.Generic;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
	/// <summary>
	/// A named complex type. Complex types sort by name.
	/// </summary>
	public class SchemaComplexType : IDescribable, IComparable
	{
		private string mNamespace;
		private string mLocalName;
		private string mPrefix;
		private string mDescription;
		private bool mExclude;
		private List<SchemaAttribute> mAttributes = new List<SchemaAttribute>();
		private SchemaCompositor mContentModel;
		private SchemaContentType mContentType;
		private string mBaseType;
		private bool mIsBaseComplex;
		private SchemaDerivationType mDerivedBy;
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
		/// Gets the attributes of the type.
		/// </summary>
		public List<SchemaAttribute> Attributes
		{
			get {return mAttributes;}
		}

		/// <summary>
		/// Gets or sets the content model, or <c>null</c> when the type has none.
		/// </summary>
		public SchemaCompositor ContentModel
		{
			get {return mContentModel;}
			set {mContentModel = value;}
		}

		/// <summary>
		/// Gets or sets what elements of the type may contain.
		/// </summary>
		public SchemaContentType ContentType
		{
			get {return mContentType;}
			set {mContentType = value;}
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
		/// Gets or sets whether the base type is a complex type.
		/// </summary>
		public bool IsBaseComplex
		{
			get {return mIsBaseComplex;}
			set {mIsBaseComplex = value;}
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
			SchemaComplexType other = obj as SchemaComplexType;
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
