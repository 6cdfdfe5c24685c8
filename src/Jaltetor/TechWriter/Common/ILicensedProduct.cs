using System.Configuration;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// A product that is licensed through <see cref="TechWriterLicenseProvider"/>.
	/// </summary>
	public interface ILicensedProduct
	{
		/// <summary>
		/// Gets the code that every license key of the product starts with.
		/// </summary>
		string ProductCode {get;}

		/// <summary>
		/// Gets the code of the store that sells the product.
		/// </summary>
		string StoreCode {get;}

		/// <summary>
		/// Gets the settings that keep the license key and user.
		/// </summary>
		ApplicationSettingsBase Settings {get;}
	}
}
