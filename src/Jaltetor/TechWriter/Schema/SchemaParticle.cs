using System;
using System.Collections.Generic;

namespace Jaltetor.TechWriter.Schema
{
	/// <summary>
	/// A part of a content model: an element, a group of particles or a wildcard.
	/// Particles sort by name.
	/// </summary>
	public abstract class SchemaParticle : IComparable
	{
		private string mDescription;
		private int mMinOccurs = 1;
		private int mMaxOccurs = 1;

		/// <summary>
		/// Gets the name shown for the particle.
		/// </summary>
		public abstract string Name {get;}

		/// <summary>
		/// Gets or sets the description of the particle.
		/// </summary>
		public string Description
		{
			get {return mDescription;}
			set {mDescription = value;}
		}

		/// <summary>
		/// Gets or sets the least number of times the particle occurs.
		/// </summary>
		public int MinOccurs
		{
			get {return mMinOccurs;}
			set {mMinOccurs = value;}
		}

		/// <summary>
		/// Gets or sets the most number of times the particle occurs; Int32.MaxValue for unbounded.
		/// </summary>
		public int MaxOccurs
		{
			get {return mMaxOccurs;}
			set {mMaxOccurs = value;}
		}

		/// <summary>
		/// Compares particles by name.
		/// </summary>
		public int CompareTo(object obj)
		{
			SchemaParticle other = obj as SchemaParticle;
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

	/// <summary>
	/// A sequence, choice or all group of particles.
	/// </summary>
	public class SchemaCompositor : SchemaParticle
	{
		private SchemaCompositorType mCompositorType;
		private List<SchemaParticle> mParticles = new List<SchemaParticle>();

		/// <summary>
		/// Gets the compositor type's name ("Sequence", "Choice" or "All"), which also names its icons.
		/// </summary>
		public override string Name
		{
			get {return mCompositorType.ToString();}
		}

		/// <summary>
		/// Gets or sets the kind of group.
		/// </summary>
		public SchemaCompositorType CompositorType
		{
			get {return mCompositorType;}
			set {mCompositorType = value;}
		}

		/// <summary>
		/// Gets or sets the particles of the group.
		/// </summary>
		public List<SchemaParticle> Particles
		{
			get {return mParticles;}
			set {mParticles = value;}
		}
	}

	/// <summary>
	/// A wildcard that allows elements of other namespaces.
	/// </summary>
	public class SchemaAny : SchemaParticle
	{
		private string mNamespace;

		/// <summary>
		/// Gets "any", followed by the allowed namespaces when they are restricted.
		/// </summary>
		public override string Name
		{
			get {return ((mNamespace == null) || (mNamespace == "##any")) ? "any" : "any (" + mNamespace + ")";}
		}

		/// <summary>
		/// Gets or sets the namespaces allowed, as written in the schema.
		/// </summary>
		public string Namespace
		{
			get {return mNamespace;}
			set {mNamespace = value;}
		}
	}
}
