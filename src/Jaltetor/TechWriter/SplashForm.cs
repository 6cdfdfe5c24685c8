/*
 * Shows a borderless splash window with a product image and either the licensee's name or the
 * trial status, and for a trial lets the user try, buy or exit. The constructor picks the label
 * text and the visible buttons from the license type, the trial days and the preview flag.
 * mExpired and the Try button's text carry that choice into the click handlers. Status lets other
 * code replace the label text after construction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
using System.Reflection;

namespace Jaltetor.TechWriter
{
    public partial class SplashForm : Form
    {
        private bool mExpired;
        private TechWriterLicense mLicense;
        private ILicensedProduct mProduct;
        public SplashForm(ILicensedProduct product, TechWriterLicense license, bool preview)
        {
            InitializeComponent();

            Assembly assembly = Assembly.GetExecutingAssembly();
            System.IO.Stream bitmapStream = assembly.GetManifestResourceStream("Jaltetor.TechWriter.Icons.SchemaWriterSplash.png");
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(bitmapStream);
            mSplashPanel.BackgroundImage = bitmap;
            // Pixels in the form's back color become transparent, so the panel's image shapes the
            // visible window.
            TransparencyKey = BackColor;

            mProduct = product;
            mLicense = license;
            if (license.LicenseType == LicenseType.Trial)
            {
                // In preview mode, a trial license leaves the label and all buttons as the
                // designer set them.
                if (!preview)
                {
                    // The trial lasts 15 days, and from day 15 on the label says it has expired.
                    // Below that the remaining days are rounded, e.g. TrialDays 10.4 gives 15 -
                    // 10.4 = 4.6, shown as 5.
                    if (license.TrialDays >= 15d)
                    {
                        mTrialLabel.Text = "Your trial period has expired.";
                        mExpired = true;
                    }
                    else
                    {
                        mTrialLabel.Text = string.Format("There are {0} days left in your trial.", Convert.ToInt32(15d - license.TrialDays));
                    }
                    // After more than 30 days, Try becomes Cancel, and its handler then exits the
                    // application instead of continuing.
                    if (license.TrialDays > 30d)
                    {
                        mTryButton.Text = "Cancel";
                    }
                    mTryButton.Visible = true;
                    mBuyButton.Visible = true;
                    mExitButton.Visible = true;
                }
            }
            else
            {
                mTrialLabel.Text = "Licensed to " + license.UserName;
            }
        }

        public string Status
        {
            get
            {
                return mTrialLabel.Text;
            }
            set
            {
                mTrialLabel.Text = value;
            }
        }
        private void mTryButton_Click(object sender, EventArgs e)
        {
            // The button text marks the over-30-days case. An expired trial within that limit
            // shows a notice and then still closes the splash.
            if (mTryButton.Text == "Cancel")
            {
                Close();
                Application.Exit();
                return;
            }
            if (mExpired)
            {
                MessageBox.Show("Your trial period for this product has expired.", "TechWriter", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            Close();
        }

        private void mBuyButton_Click(object sender, EventArgs e)
        {
            // The splash stays open unless Buy returns 0.
            int result = TechWriterLicenseProvider.Buy(mProduct, mLicense);
            if (result == 0)
            {
                Close();
            }
        }

        private void mExit_Click(object sender, EventArgs e)
        {
            Close();
            Application.Exit();
        }
    }
}
