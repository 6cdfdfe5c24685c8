using System;
using System.ComponentModel;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// The license granted by <see cref="TechWriterLicenseProvider"/>.
	/// </summary>
	public class TechWriterLicense : License
	{
		private string mLicenseKey;
		private string mUserName;
		private LicenseType mLicenseType;
		private double mTrialDays;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="licenseKey">The license key.</param>
		/// <param name="userName">The user the key is assigned to.</param>
		/// <param name="licenseType">The kind of license.</param>
		/// <param name="trialDays">The days that have passed in the trial.</param>
		public TechWriterLicense(string licenseKey, string userName, LicenseType licenseType, double trialDays)
		{
			mLicenseKey = licenseKey;
			mUserName = userName;
			mLicenseType = licenseType;
			mTrialDays = trialDays;
		}

		/// <summary>
		/// Gets the license key.
		/// </summary>
		public override string LicenseKey
		{
			get {return mLicenseKey;}
		}

		/// <summary>
		/// Sets the license key.
		/// </summary>
		/// <param name="licenseKey">The new license key.</param>
		public void SetLicenseKey(string licenseKey)
		{
			mLicenseKey = licenseKey;
		}

		/// <summary>
		/// Gets or sets the user the license is assigned to.
		/// </summary>
		public string UserName
		{
			get {return mUserName;}
			set {mUserName = value;}
		}

		/// <summary>
		/// Gets or sets the kind of license.
		/// </summary>
		public LicenseType LicenseType
		{
			get {return mLicenseType;}
			set {mLicenseType = value;}
		}

		/// <summary>
		/// Gets the days that have passed in the trial.
		/// </summary>
		public double TrialDays
		{
			get {return mTrialDays;}
		}

		/// <summary>
		/// Registers the product with the specified key and user. The key must be one of the product's
		/// and pass <see cref="TechWriterLicenseProvider.Validate"/>; only then are the key and user
		/// stored in the product's settings and the license becomes a full one.
		/// </summary>
		/// <param name="product">The licensed product.</param>
		/// <param name="licenseKey">The license key entered.</param>
		/// <param name="userName">The user name entered.</param>
		/// <returns><c>True</c> if the key was accepted, otherwise <c>false</c>.</returns>
		public bool Update(ILicensedProduct product, string licenseKey, string userName)
		{
			if (product == null)
				throw new ArgumentNullException("product");

			if (!licenseKey.StartsWith(product.ProductCode) || !TechWriterLicenseProvider.Validate(licenseKey, userName))
				return false;

			mLicenseKey = licenseKey;
			mUserName = userName;
			mLicenseType = LicenseType.Full;

			product.Settings["LicenseKey"] = licenseKey;
			product.Settings["LicenseUser"] = userName;
			product.Settings.Save();
			return true;
		}

		/// <summary>
		/// Releases the license; it holds no resources.
		/// </summary>
		public override void Dispose()
		{
		}
	}
}
