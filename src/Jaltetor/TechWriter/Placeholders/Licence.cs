// TEMPORARY PLACEHOLDER (baseline so that the tree compiles): delete this file once the real classes land.
using System;
using System.Collections.Generic;
using System.Xml;
using Jaltetor.TechWriter.Common;
namespace Jaltetor.TechWriter.Common
{
    public interface ILicensedProduct
    {
        string ProductCode { get; }   // used@ TechWriterLicenseProvider.cs:52
        string StoreCode { get; }   // used@ TechWriterLicenseProvider.cs:140
        System.Configuration.ApplicationSettingsBase Settings { get; }   // used@ TechWriterLicenseProvider.cs:49,54,151,152,155
    }

    public class TechWriterLicense : System.ComponentModel.License
    {
        public TechWriterLicense(string licenseKey, string userName, LicenseType licenseType, double trialDays) { throw null; }   // used@ TechWriterLicenseProvider.cs:60,76
        public override string LicenseKey { get { throw null; } }   // required: abstract in System.ComponentModel.License; read TechWriterLicenseProvider.cs:151
        public void SetLicenseKey(string licenseKey) { throw null; }   // used@ TechWriterLicenseProvider.cs:147
        public string UserName { get; set; }   // uses: get/set | set@ TechWriterLicenseProvider.cs:148 | get@ TechWriterLicenseProvider.cs:152; ExceptionDialog.cs:67; SplashForm.cs:58
        public LicenseType LicenseType { get; set; }   // uses: get/set | set@ TechWriterLicenseProvider.cs:149 | get@ Help1Output.cs:129; PdfOutput.cs:144; RtfOutput.cs:278; MainForm.cs:728,780; SplashForm.cs:30
        public double TrialDays { get { throw null; } }   // used@ SplashForm.cs:36,43,47
        public bool Update(ILicensedProduct product, string licenseKey, string userName) { throw null; }   // used@ MainForm.cs:958
        public override void Dispose() { throw null; }   // required: abstract in System.ComponentModel.License
    }

    public enum LicenseType
    {
        Trial,   // used@ Help1Output.cs:129; PdfOutput.cs:144; RtfOutput.cs:278; TechWriterLicenseProvider.cs:76; MainForm.cs:728,780; SplashForm.cs:30
        Full,   // used@ TechWriterLicenseProvider.cs:60,149
    }
}
namespace Jaltetor.TechWriter
{
    public static class ProductConfiguration
    {
        public static OptionsTab CreateOptionsTab() { throw null; }   // used@ MainForm.cs:74
        public static ISettings NewProject() { throw null; }   // used@ MainForm.cs:839
        public static ISettings OpenProject(string fileName) { throw null; }   // used@ MainForm.cs:179
        public static Dictionary<string, string> GetSourceItems() { throw null; }   // used@ AddSourcePage.cs:144
    }

    public class BackgroundException : Exception
    {
        public BackgroundException(Exception innerException) { throw null; }   // used@ MainForm.cs:979
    }
}
namespace Jaltetor.TechWriter
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args) { throw null; }
    }
}
