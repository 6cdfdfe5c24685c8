using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Jaltetor.TechWriter.CrashReport
{
	/// <summary>
	/// SOAP client proxy (in the form wsdl.exe generates) of the crash report web service; its address is
	/// the TechWriter_CrashReport_CrashReport setting.
	/// </summary>
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[WebServiceBinding(Name = "CrashReportSoap", Namespace = "urn:TechWriter:CrashReport")]
	public class CrashReport : SoapHttpClientProtocol
	{
		/// <summary>Creates a proxy pointed at the address in the settings.</summary>
		public CrashReport()
		{
			Url = Properties.Settings.Default.TechWriter_CrashReport_CrashReport;
		}

		/// <summary>Sends an error report.</summary>
		[SoapDocumentMethod("urn:TechWriter:CrashReport/Send", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
		[return: XmlElement("SendResponse", Namespace = "urn:TechWriter:CrashReport")]
		public SendResponseType Send([XmlElement(Namespace = "urn:TechWriter:CrashReport")] SendRequestType SendRequest)
		{
			object[] results = Invoke("Send", new object[] { SendRequest });
			return (SendResponseType)results[0];
		}
	}

	/// <summary>The Send request: the report.</summary>
	[XmlType(Namespace = "urn:TechWriter:CrashReport")]
	public class SendRequestType
	{
		/// <summary>The product code.</summary>
		public string SendProductCode { get; set; }
		/// <summary>The product name.</summary>
		public string SendProductName { get; set; }
		/// <summary>The product version.</summary>
		public string SendProductVersion { get; set; }
		/// <summary>The licensed user.</summary>
		public string SendUserName { get; set; }
		/// <summary>The exception's stack trace.</summary>
		public string SendStackTrace { get; set; }
		/// <summary>The exception's message.</summary>
		public string SendMessage { get; set; }
		/// <summary>The exception's source.</summary>
		public string SendSource { get; set; }
		/// <summary>The exception's type name.</summary>
		public string SendExceptionCategory { get; set; }
	}

	/// <summary>The Send response.</summary>
	[XmlType(Namespace = "urn:TechWriter:CrashReport")]
	public class SendResponseType
	{
		/// <summary>An http address to open, if any.</summary>
		public string SendAction { get; set; }
		/// <summary>The status to show otherwise.</summary>
		public string SendStatus { get; set; }
	}
}
