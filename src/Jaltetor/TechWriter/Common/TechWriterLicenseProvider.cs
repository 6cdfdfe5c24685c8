using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Custom license provider used to master unlock the system.
	/// </summary>
	public class TechWriterLicenseProvider : LicenseProvider
	{
		/// <summary>
		/// Static, so the first licence decided is cached for the whole process and later calls
		/// skip every check.
		/// </summary>
		private static TechWriterLicense mLicense;

		/// <summary>
		/// Checks if a product license exists for the specified product and decides if it should be shared.
		/// </summary>
		/// <param name="context">The LicenseContext where the method is called.</param>
		/// <param name="type">The Type of the product requesting the license.</param>
		/// <param name="instance">An object that invokes the licensing process. Can be null.</param>
		/// <param name="allowExceptions">Specifies whether or not a LicenseException should be raised if a license cannot be granted.</param>
		/// <returns>A valid license.</returns>
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			if (context == null)
				throw new ArgumentNullException("context");

			if (type == null)
				throw new ArgumentNullException("type");

			if (instance == null)
				throw new ArgumentNullException("instance");

			string message = null;

			if (mLicense == null)
			{
				// take a look and see if this instance has settings with license information

				ILicensedProduct lic = instance as ILicensedProduct;
				if (lic != null)
				{
					// see if we have a license key that relates to this product

					string key = lic.Settings["LicenseKey"] as string;
					// A key without the product code prefix, such as the empty default, falls
					// through to a trial.
					if ((key.StartsWith(lic.ProductCode)) )
					{
						string user = lic.Settings["LicenseUser"] as string;

						// A matching prefix with a failed validation leaves mLicense null, so no
						// trial is granted on this path.
						if (Validate(key, user))
						{
							mLicense = new TechWriterLicense(key, user, LicenseType.Full, 0);
						}
					}
					else
					{
						// see if we can determine if we're still within the usage period

						string assemblyPath = Assembly.GetAssembly(type).Location;
						DirectoryInfo di = new DirectoryInfo(Path.GetDirectoryName(assemblyPath));
						DateTime now = DateTime.Now;
						// Trial age is measured from the last write time of the folder holding the
						// assembly, in days as a fraction.
						TimeSpan ts = now.Subtract(di.LastWriteTime);

						// otherwise, create a trial license

						mLicense = new TechWriterLicense(key, key, LicenseType.Trial, ts.TotalDays);
					}
				}
			}

			// implement standard licensing behavior

			if (allowExceptions && mLicense == null)
			{
				// message is never assigned, so only the single-argument exception is ever thrown.
				if (message == null)
					throw new LicenseException(type);

				throw new LicenseException(type, instance, message);
			}

			// return our license object

			return mLicense;
		}

		/// <summary>
		/// Validates the specified serial number.
		/// </summary>
		/// <param name="key">The key to validate.</param>
		/// <param name="user">The user the key is assigned to.</param>
		/// <returns><c>True</c> if the key is valid, otherwise <c>false</c>.</returns>
		public static bool Validate(string key, string user)
		{
			if (key == null)
				throw new ArgumentNullException("key");

			if (user == null)
				throw new ArgumentNullException("user");

			ESELLERATECONTROL350Lib.eSellerClass eSeller = new ESELLERATECONTROL350Lib.eSellerClass();

			int retvalue = eSeller.ValidateSerialNumber(key, user, "", "YOUR_VALIDATION_KEY");

			// Any positive result from the validator counts as valid; zero and negatives are
			// rejected.
			if ( retvalue > 0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Purchases a license and returns the information about the purchase to the specified
		/// license information object.
		/// </summary>
		/// <param name="product">Licensed product information.</param>
		/// <param name="license">A license object to populate with license information about the purchase.</param>
		/// <returns>Returns 0 if the purchase was successful, otherwise it returns an error code from the purchase service.</returns>
		public static int Buy(ILicensedProduct product, TechWriterLicense license)
		{
			if (product == null)
				throw new ArgumentNullException("product");

			if (license == null)
				throw new ArgumentNullException("license");

			ESELLERATECONTROL350Lib.eSellerClass eSeller = new ESELLERATECONTROL350Lib.eSellerClass();

			int result = eSeller.Purchase("YOUR_PUBLISHER_ID", product.StoreCode, "", "http://www.vendor.example/", "", "", 0, "", "", "", "", "");
				
			if (result == 0)
			{
				// The newest serial is taken by using the count as the index, which assumes
				// GetSerialNumber is one-based.
				int count = eSeller.GetSerialNumberCount();
				license.SetLicenseKey(eSeller.GetSerialNumber(count));
				license.UserName = eSeller.GetSerialNumberKey(1);
				license.LicenseType = Common.LicenseType.Full;

				product.Settings["LicenseKey"] = license.LicenseKey;
				product.Settings["LicenseUser"] = license.UserName;

				// The key and user are persisted only when the purchase returns 0.
				product.Settings.Save();
			}

			return result;
		}
	}
}
