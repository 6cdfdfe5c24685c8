using System;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
	/// <summary>
	/// A namespace and the prefix its names are shown with.
	/// </summary>
	public class SchemaNamespace
	{
		private string mNamespace;
		private string mPrefix = "";

		/// <summary>
		/// Gets the namespace URI, which names the namespace.
		/// </summary>
		public string Name
		{
			get {return mNamespace ?? "";}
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
		/// Gets or sets the prefix; empty when there is none.
		/// </summary>
		public string Prefix
		{
			get {return mPrefix;}
			set {mPrefix = value;}
		}
	}

	/// <summary>
	/// A value that an element, an attribute or a simple type allows.
	/// </summary>
	public class SchemaEnumeration : IDescribable
	{
		private string mName;
		private string mDescription;

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		public string Name
		{
			get {return mName;}
			set {mName = value;}
		}

		/// <summary>
		/// Gets the value.
		/// </summary>
		public string Title
		{
			get {return mName;}
		}

		/// <summary>
		/// Gets or sets the description of the value.
		/// </summary>
		public string Description
		{
			get {return mDescription;}
			set {mDescription = value;}
		}

		/// <summary>
		/// Gets <c>false</c>: values are not filtered.
		/// </summary>
		public bool Exclude
		{
			get {return false;}
		}
	}
}
