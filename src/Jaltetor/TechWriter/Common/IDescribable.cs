using System;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Something that can be listed, annotated and filtered: a project, a source or an item of a source.
	/// </summary>
	public interface IDescribable
	{
		/// <summary>
		/// Gets the name that identifies the item.
		/// </summary>
		string Name {get;}

		/// <summary>
		/// Gets the title shown for the item.
		/// </summary>
		string Title {get;}

		/// <summary>
		/// Gets the description the item carries in its source.
		/// </summary>
		string Description {get;}

		/// <summary>
		/// Gets whether the item is left out of the documentation.
		/// </summary>
		bool Exclude {get;}
	}
}
