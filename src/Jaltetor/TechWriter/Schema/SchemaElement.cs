using System;
using System.Collections.Generic;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
	/// <summary>
	/// An element declaration, or a reference to one inside a content model.
	/// </summary>
	public class SchemaElement : SchemaParticle, IDescribable
	{
		private string mNamespace;
		private string mLocalName;
		private string mPrefix;
		private bool mExclude;
		private string mParentName;
		private string mParentType;
		private string mPath;
		private bool mIsAbstract;
		private string mHeadName;
		private string mHeadPrefix;
		private bool mIsComplexType;
		private List<SchemaAttribute> mAttributes = new List<SchemaAttribute>();
		private SchemaCompositor mContentModel;
		private SchemaContentType mContentType;
		private string mTypeName;
		private string mBaseType;
		private SchemaDerivationType mDerivedBy;
		private List<SchemaEnumeration> mEnumerations = new List<SchemaEnumeration>();
		private List<string> mRestrictions = new List<string>();
		private string mDefinition;

		/// <summary>
		/// Gets "prefix:local", or the local name when there is no prefix.
		/// </summary>
		public override string Name
		{
			get {return SchemaSource.QualifiedName(mPrefix, mLocalName);}
		}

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
		/// Gets the title of the element's topic.
		/// </summary>
		public string Title
		{
			get {return Name;}
		}

		/// <summary>
		/// Gets whether a filter leaves the element out.
		/// </summary>
		public bool Exclude
		{
			get {return mExclude;}
			internal set {mExclude = value;}
		}

		/// <summary>
		/// Gets or sets the name of the global element or type a local element is declared in;
		/// <c>null</c> for a global element.
		/// </summary>
		public string ParentName
		{
			get {return mParentName;}
			set {mParentName = value;}
		}

		/// <summary>
		/// Gets or sets the item type of the parent ("Elements" or "Complex Types").
		/// </summary>
		public string ParentType
		{
			get {return mParentType;}
			set {mParentType = value;}
		}

		/// <summary>
		/// Gets or sets the path of a local element below its parent.
		/// </summary>
		public string Path
		{
			get {return mPath;}
			set {mPath = value;}
		}

		/// <summary>
		/// Gets whether the element is declared locally.
		/// </summary>
		public bool IsLocal
		{
			get {return mParentName != null;}
		}

		/// <summary>
		/// Gets or sets whether the element is abstract.
		/// </summary>
		public bool IsAbstract
		{
			get {return mIsAbstract;}
			set {mIsAbstract = value;}
		}

		/// <summary>
		/// Gets or sets the local name of the head of the element's substitution group.
		/// </summary>
		public string HeadName
		{
			get {return mHeadName;}
			set {mHeadName = value;}
		}

		/// <summary>
		/// Gets or sets the prefix of the head of the element's substitution group.
		/// </summary>
		public string HeadPrefix
		{
			get {return mHeadPrefix;}
			set {mHeadPrefix = value;}
		}

		/// <summary>
		/// Gets the name of the head of the element's substitution group, in the form of <see cref="Name"/>.
		/// </summary>
		public string Head
		{
			get {return mHeadName == null ? null : SchemaSource.QualifiedName(mHeadPrefix, mHeadName);}
		}

		/// <summary>
		/// Gets or sets whether the element has a complex type.
		/// </summary>
		public bool IsComplexType
		{
			get {return mIsComplexType;}
			set {mIsComplexType = value;}
		}

		/// <summary>
		/// Gets the attributes of an element with an anonymous type.
		/// </summary>
		public List<SchemaAttribute> Attributes
		{
			get {return mAttributes;}
		}

		/// <summary>
		/// Gets or sets the content model of an element with an anonymous type.
		/// </summary>
		public SchemaCompositor ContentModel
		{
			get {return mContentModel;}
			set {mContentModel = value;}
		}

		/// <summary>
		/// Gets or sets what the element may contain.
		/// </summary>
		public SchemaContentType ContentType
		{
			get {return mContentType;}
			set {mContentType = value;}
		}

		/// <summary>
		/// Gets or sets the name of the element's type.
		/// </summary>
		public string TypeName
		{
			get {return mTypeName;}
			set {mTypeName = value;}
		}

		/// <summary>
		/// Gets or sets the base of the element's anonymous type.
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
		/// Gets the values the element's text may take.
		/// </summary>
		public List<SchemaEnumeration> Enumerations
		{
			get {return mEnumerations;}
		}

		/// <summary>
		/// Gets the restrictions on the element's text, in words.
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
		/// Returns a copy to place in a content model, whose occurrence may then be set apart
		/// from the declaration's.
		/// </summary>
		public SchemaElement ToReference()
		{
			return (SchemaElement) MemberwiseClone();
		}
	}
}
