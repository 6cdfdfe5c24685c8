using System;

namespace Jaltetor.TechWriter.Schema
{
	/// <summary>
	/// What an element or complex type may contain; the names are those of
	/// System.Xml.Schema.XmlSchemaContentType.
	/// </summary>
	public enum SchemaContentType
	{
		/// <summary>Text only.</summary>
		TextOnly,
		/// <summary>Nothing.</summary>
		Empty,
		/// <summary>Elements only.</summary>
		ElementOnly,
		/// <summary>Text and elements.</summary>
		Mixed
	}

	/// <summary>
	/// How a type derives from its base; the names are those of
	/// System.Xml.Schema.XmlSchemaDerivationMethod.
	/// </summary>
	public enum SchemaDerivationType
	{
		/// <summary>Not derived.</summary>
		None,
		/// <summary>By extension.</summary>
		Extension,
		/// <summary>By restriction.</summary>
		Restriction,
		/// <summary>Empty derivation.</summary>
		Empty,
		/// <summary>By substitution.</summary>
		Substitution,
		/// <summary>By list.</summary>
		List,
		/// <summary>By union.</summary>
		Union,
		/// <summary>All derivations.</summary>
		All
	}

	/// <summary>
	/// The kind of a group of particles in a content model.
	/// </summary>
	public enum SchemaCompositorType
	{
		/// <summary>The particles in order.</summary>
		Sequence,
		/// <summary>One of the particles.</summary>
		Choice,
		/// <summary>All the particles in any order.</summary>
		All
	}
}
