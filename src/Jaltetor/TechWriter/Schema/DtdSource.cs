using System;
using System.Collections.Generic;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
	/// <summary>
	/// A source read from a DTD.
	/// </summary>
	public class DtdSource : SchemaSource
	{
		/// <summary>Gets "Dtd".</summary>
		public override string SourceType { get {return "Dtd";} }
		/// <summary>Loads the DTD.</summary>
		public override void Load(ISettings settings) { throw new NotImplementedException(); }
		/// <summary>Returns the external DTDs.</summary>
		public override List<Source> GetDependencies() { return new List<Source>(); }
	}
}
