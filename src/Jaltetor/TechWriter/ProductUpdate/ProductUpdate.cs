using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Jaltetor.TechWriter.ProductUpdate
{
	/// <summary>
	/// SOAP client proxy (in the form wsdl.exe generates) of the product update web service; its address is
	/// the TechWriter_ProductUpdate_ProductUpdate setting.
	/// </summary>
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[WebServiceBinding(Name = "ProductUpdateSoap", Namespace = "urn:TechWriter:ProductUpdate")]
	public class ProductUpdate : SoapHttpClientProtocol
	{
		/// <summary>Creates a proxy pointed at the address in the settings.</summary>
		public ProductUpdate()
		{
			Url = Properties.Settings.Default.TechWriter_ProductUpdate_ProductUpdate;
		}

		/// <summary>Asks for the latest version of a product.</summary>
		[SoapDocumentMethod("urn:TechWriter:ProductUpdate/GetLatestVersion", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
		[return: XmlElement("GetLatestVersionResponse", Namespace = "urn:TechWriter:ProductUpdate")]
		public GetLatestVersionResponseType GetLatestVersion([XmlElement(Namespace = "urn:TechWriter:ProductUpdate")] GetLatestVersionRequestType GetLatestVersionRequest)
		{
			object[] results = Invoke("GetLatestVersion", new object[] { GetLatestVersionRequest });
			return (GetLatestVersionResponseType)results[0];
		}

		/// <summary>Asks for the download address of the latest version of a product.</summary>
		[SoapDocumentMethod("urn:TechWriter:ProductUpdate/GetLatestDownload", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
		[return: XmlElement("GetLatestDownloadResponse", Namespace = "urn:TechWriter:ProductUpdate")]
		public GetLatestDownloadResponseType GetLatestDownload([XmlElement(Namespace = "urn:TechWriter:ProductUpdate")] GetLatestDownloadRequestType GetLatestDownloadRequest)
		{
			object[] results = Invoke("GetLatestDownload", new object[] { GetLatestDownloadRequest });
			return (GetLatestDownloadResponseType)results[0];
		}
	}

	/// <summary>The GetLatestVersion request.</summary>
	[XmlType(Namespace = "urn:TechWriter:ProductUpdate")]
	public class GetLatestVersionRequestType
	{
		/// <summary>The product code.</summary>
		public string GetLatestVersionProductCode { get; set; }
	}

	/// <summary>The GetLatestVersion response: the fields carry the names of System.Version's.</summary>
	[XmlType(Namespace = "urn:TechWriter:ProductUpdate")]
	public class GetLatestVersionResponseType
	{
		/// <summary>Whether the version is known.</summary>
		public bool GetLatestVersionSuccessful { get; set; }
		/// <summary>The major version.</summary>
		public int GetLatestVersionMajor { get; set; }
		/// <summary>The minor version.</summary>
		public int GetLatestVersionMinor { get; set; }
		/// <summary>The revision.</summary>
		public int GetLatestVersionRevision { get; set; }
		/// <summary>The build.</summary>
		public int GetLatestVersionBuild { get; set; }
	}

	/// <summary>The GetLatestDownload request.</summary>
	[XmlType(Namespace = "urn:TechWriter:ProductUpdate")]
	public class GetLatestDownloadRequestType
	{
		/// <summary>The product code.</summary>
		public string GetLatestDownloadProductCode { get; set; }
	}

	/// <summary>The GetLatestDownload response.</summary>
	[XmlType(Namespace = "urn:TechWriter:ProductUpdate")]
	public class GetLatestDownloadResponseType
	{
		/// <summary>Whether a download is offered.</summary>
		public bool GetLatestDownloadSuccessful { get; set; }
		/// <summary>The address of the update file.</summary>
		public string GetLatestDownloadUrl { get; set; }
		/// <summary>The reason when no download is offered.</summary>
		public string GetLatestDownloadStatus { get; set; }
	}
}
