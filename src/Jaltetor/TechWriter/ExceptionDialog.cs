/*
 * Shows a notice for a fatal exception and, if the user agrees, sends that exception's details to
 * a crash report web service. The constructor stores the exception to report, unwrapping a
 * BackgroundException to its inner exception, before it builds the controls. SendReport reads that
 * stored exception along with the license user name and the assembly version. The send button
 * calls SendReport and then closes with OK, and the don't-send button closes with Cancel. The
 * service's reply either gives an http address, which is opened with Output.Open, or gives a
 * status, which is shown in a message box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
using System.Reflection;
using Jaltetor.TechWriter.CrashReport;

namespace Jaltetor.TechWriter
{
    public partial class ExceptionDialog : Form
    {
        /// <summary>
        /// Exception whose details are reported. It is set once in the constructor and read only by
        /// SendReport.
        /// </summary>
        private Exception mFatalException;
        public ExceptionDialog()
            : this(null)
        {
        }
        public ExceptionDialog(Exception ex)
        {
            // For a BackgroundException the report describes its InnerException instead of the
            // wrapper itself. Any other exception, including null, is stored unchanged.
            BackgroundException bex = ex as BackgroundException;
            if (bex != null)
            {
                mFatalException = bex.InnerException;
            }
            else
            {
                mFatalException = ex;
            }
            InitializeComponent();
        }

        private void mDataLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Output.Open("http://www.jaltetor.example/error-reports.aspx");
        }

        private void mWhyLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Output.Open("http://www.jaltetor.example/error-reports.aspx");
        }

        private void mOkayButton_Click(object sender, EventArgs e)
        {
            // DialogResult is set only after SendReport returns, so the caller sees OK once the
            // send attempt has finished, including any browser or message box it opened.
            SendReport();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void mCancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void SendReport()
        {
            TechWriterLicense license = MainForm.License;
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            string   productVersion = string.Format("{0}.{1}.{2} Build {3}", 
                version.Major, 
                version.Minor, 
                version.Revision, 
                version.Build);
            string productName = "TechWriter XML Schema";
            // With no license loaded, the report gives "(unknown)" as the user name.
            string userName = license == null ? "(unknown)" : license.UserName;
            string   stackTrace = mFatalException.StackTrace;
            string message = mFatalException.Message;
            string source = mFatalException.Source;
            string categoryName = mFatalException.GetType().Name;

            CrashReport.CrashReport crashReport = new CrashReport.CrashReport();
            // A SoapException from the service is swallowed, so the send button still closes the
            // dialog with OK.
            try
            {
                SendRequestType request = new SendRequestType();
                request.SendProductCode = "TW07XSE";
                request.SendProductName = productName;
                request.SendProductVersion = productVersion;
                request.SendUserName = userName;
                request.SendStackTrace = stackTrace;
                request.SendMessage = message;
                request.SendSource = source;
                request.SendExceptionCategory = categoryName;
                // The wait cursor covers the blocking service call, and the finally block restores
                // it even if Send throws.
                Cursor = Cursors.WaitCursor;
                SendResponseType response = crashReport.Send(request);
                Cursor = DefaultCursor;
                // Hiding the dialog and pumping pending messages makes it disappear before a
                // browser or message box appears.
                Visible = false;
                Application.DoEvents();
                string action = response.SendAction;
                Uri actionUri;
                // Only an absolute http address is opened. A null action, an https address or
                // anything else falls back to showing SendStatus.
                if (action != null && action.StartsWith(@"http://")
                    && Uri.TryCreate(action, UriKind.Absolute, out actionUri)
                    && actionUri.Scheme == Uri.UriSchemeHttp)
                {
                    Output.Open(actionUri.AbsoluteUri);
                }
                else
                {
                    MessageBox.Show(response.SendStatus, "TechWriter", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (System.Web.Services.Protocols.SoapException)
            {
            }
            finally
            {
                Cursor = DefaultCursor;
            }
        }

    }
}
