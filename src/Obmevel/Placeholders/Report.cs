// TEMPORARY PLACEHOLDER (baseline so that the tree compiles): delete this file once the real classes land.
using System;
using System.Collections.Generic;
using System.Xml;
namespace Obmevel.Report
{
    public class Report
    {
        public void Load(string fileName) { throw null; }   // used@ PdfOutput.cs:154
        public void Publish(string fileName, FileFormat format) { throw null; }   // used@ PdfOutput.cs:155
    }
    public enum FileFormat
    {
        PDF,   // used@ PdfOutput.cs:155
    }
}
