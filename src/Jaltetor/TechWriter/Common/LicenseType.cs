namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// The kind of license the product runs under.
	/// </summary>
	public enum LicenseType
	{
		/// <summary>
		/// An evaluation, limited in time.
		/// </summary>
		Trial,

		/// <summary>
		/// A registered license.
		/// </summary>
		Full
	}
}
