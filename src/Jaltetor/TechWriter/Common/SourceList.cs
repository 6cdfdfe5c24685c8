using System;
using System.ComponentModel;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Property converter that populates a dropdown list on the property grid
	/// with the list of sources in the current project.
	/// </summary>
	public class SourceList : StringConverter
	{
		/// <summary>
		/// Returns the collection of sources that may be used in the dropdown list.
		/// </summary>
		/// <param name="context">A reference to the project that contains the current content being edited.</param>
		/// <returns>The sources of the current project.</returns>
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			if (context == null)
				throw new ArgumentNullException("context");

			// Assumes the grid is editing a Content instance; any other instance type throws
			// InvalidCastException.
			return new StandardValuesCollection(((Content) context.Instance).Settings.Sources);
		}

		/// <summary>
		/// Always returns true indicating that it is possible to select from a list
		/// of predefined options.
		/// </summary>
		/// <param name="context">Unused</param>
		/// <returns>Always returns true.</returns>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			// Enables the dropdown on the property grid.
			return true;
		}

		/// <summary>
		/// Always returns true indicating that the list should not be editable.
		/// </summary>
		/// <param name="context">Unused.</param>
		/// <returns>Always returns true.</returns>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// Restricts the value to one of the listed sources; free text cannot be typed.
			return true;
		}
	}
}
