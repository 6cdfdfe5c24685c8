/*
 * Checks the licence that constructing MainForm leaves in MainForm.License: a fresh start holds a
 * trial, and a serial the validator refuses keeps both that trial and the key stored in Settings.
 */
using System.Linq;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
using Xunit;

namespace Jaltetor.TechWriter.Tests
{
	public class LicenceTests
	{
		private static TechWriterLicense StartProgram()
		{
			using (MainForm form = new MainForm(null))
			{
				// The list is copied to an array first, so closing a form doesn't change the
				// collection being walked.
				foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
				{
					open.Close();
				}
				return MainForm.License;
			}
		}

		[Fact]
		public void StartGrantsAFreshInstallATrial()
		{
			TechWriterLicense license = StartProgram();

			Assert.NotNull(license);
			Assert.Equal(LicenseType.Trial, license.LicenseType);
			Assert.InRange(license.TrialDays, 0d, 1d);
		}

		[Fact]
		public void SerialRefusedByTheValidatorLeavesTheTrial()
		{
			TechWriterLicense license = StartProgram();
			MainForm product = new MainForm(null);
			// Read before Update so the key kept after the refused serial can be compared with it.
			string storedKey = (string)product.Settings["LicenseKey"];

			Assert.False(license.Update(product, "TW07XSE-0000-0000", "A. User"));

			Assert.Equal(LicenseType.Trial, license.LicenseType);
			Assert.Equal(storedKey, product.Settings["LicenseKey"]);
		}
	}
}
