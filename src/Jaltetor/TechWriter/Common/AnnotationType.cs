using System;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// What an annotation replaces.
	/// </summary>
	public enum AnnotationType
	{
		/// <summary>The title of the item.</summary>
		Title,
		/// <summary>The description of the item.</summary>
		Description
	}
}
