// TEMPORARY PLACEHOLDER (baseline so that the tree compiles): delete this file once the real classes land.
using System;
using System.Collections.Generic;
using System.Xml;
using Jaltetor.TechWriter.Common;
namespace Jaltetor.TechWriter.ProductUpdate
{
    public class ProductUpdate : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        public GetLatestVersionResponseType GetLatestVersion(GetLatestVersionRequestType request) { throw null; }   // used@ MainForm.cs:1001
        public GetLatestDownloadResponseType GetLatestDownload(GetLatestDownloadRequestType request) { throw null; }   // used@ MainForm.cs:1058
    }
    public class GetLatestVersionRequestType
    {
        public string GetLatestVersionProductCode { get; set; }   // uses: set | set@ MainForm.cs:994
    }
    public class GetLatestVersionResponseType
    {
        public bool GetLatestVersionSuccessful { get; set; }   // uses: get | get@ MainForm.cs:1004
        public int GetLatestVersionMajor { get; set; }   // uses: get | get@ MainForm.cs:1006,1010,1034
        public int GetLatestVersionMinor { get; set; }   // uses: get | get@ MainForm.cs:1012,1016,1034
        public int GetLatestVersionRevision { get; set; }   // uses: get | get@ MainForm.cs:1018,1022,1034
        public int GetLatestVersionBuild { get; set; }   // uses: get | get@ MainForm.cs:1024,1034
    }
    public class GetLatestDownloadRequestType
    {
        public string GetLatestDownloadProductCode { get; set; }   // uses: set | set@ MainForm.cs:1057
    }
    public class GetLatestDownloadResponseType
    {
        public bool GetLatestDownloadSuccessful { get; set; }   // uses: get | get@ MainForm.cs:1059
        public string GetLatestDownloadUrl { get; set; }   // uses: get | get@ MainForm.cs:1061
        public string GetLatestDownloadStatus { get; set; }   // uses: get | get@ MainForm.cs:1081
    }
}

namespace Jaltetor.TechWriter.CrashReport
{
    public class CrashReport : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        public SendResponseType Send(SendRequestType request) { throw null; }   // used@ ExceptionDialog.cs:88
    }
    public class SendRequestType
    {
        public string SendProductCode { get; set; }   // uses: set | set@ ExceptionDialog.cs:79
        public string SendProductName { get; set; }   // uses: set | set@ ExceptionDialog.cs:80
        public string SendProductVersion { get; set; }   // uses: set | set@ ExceptionDialog.cs:81
        public string SendUserName { get; set; }   // uses: set | set@ ExceptionDialog.cs:82
        public string SendStackTrace { get; set; }   // uses: set | set@ ExceptionDialog.cs:83
        public string SendMessage { get; set; }   // uses: set | set@ ExceptionDialog.cs:84
        public string SendSource { get; set; }   // uses: set | set@ ExceptionDialog.cs:85
        public string SendExceptionCategory { get; set; }   // uses: set | set@ ExceptionDialog.cs:86
    }
    public class SendResponseType
    {
        public string SendAction { get; set; }   // uses: get | get@ ExceptionDialog.cs:94
        public string SendStatus { get; set; }   // uses: get | get@ ExceptionDialog.cs:106
    }
}
