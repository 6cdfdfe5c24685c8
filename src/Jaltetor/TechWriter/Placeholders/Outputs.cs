// TEMPORARY PLACEHOLDER (baseline so that the tree compiles): delete this file once the real classes land.
using System;
using System.Collections.Generic;
using System.Xml;
using Jaltetor.TechWriter.Common;
namespace Jaltetor.TechWriter.Common
{
    public abstract class Output
    {
        public string Name { get; set; }   // uses: get/set | set@ Help1Output.cs:30; PdfOutput.cs:29; RtfOutput.cs:33 | get@ Help1Output.cs:257; MainForm.cs:645,646; OutputTab.cs:76,179; SchemaProject.cs:769
        public virtual string FileName { get; set; }   // virtual: overridden Help1Output.cs:68, PdfOutput.cs:80, RtfOutput.cs:78 (base.FileName get/set); get/set MainForm.cs:286,288,373,375
        public OutputType OutputType { get; set; }   // uses: get/set | set@ Help1Output.cs:38; PdfOutput.cs:40; RtfOutput.cs:43 | get@ OutputTab.cs:76,106,179
        public string OutputFolder { get; set; }   // uses: get/set | set@ SchemaProject.cs:771 | get@ Help1Output.cs:195; PdfOutput.cs:155; RtfOutput.cs:473
        public abstract void Publish(TechWriterLicense license, ISettings settings, string input);   // overridden Help1Output.cs:86, PdfOutput.cs:100, RtfOutput.cs:346; called SchemaProject.cs:772
        public virtual void LaunchViewer() { throw null; }   // used@ SchemaProject.cs:776
        protected bool IsFileNameValid(string fileName) { throw null; }   // used@ Help1Output.cs:97; PdfOutput.cs:111; RtfOutput.cs:357
        protected void CopyResource(string resourceName, string targetFolder) { throw null; }   // used@ Help1Output.cs:117,118,119,120,121,122,123,124; PdfOutput.cs:128,129,130,131,132; RtfOutput.cs:370,371,372,373
        protected void Transform(string input, string stylesheet, string output, System.Xml.Xsl.XsltArgumentList arguments) { throw null; }   // used@ Help1Output.cs:133; PdfOutput.cs:148
    }

    public enum OutputType
    {
        Help1,   // used@ Help1Output.cs:38; OutputTab.cs:108; OutputWizard.cs:120
        Pdf,   // used@ PdfOutput.cs:40; OutputTab.cs:114; OutputWizard.cs:124
        Rtf,   // used@ RtfOutput.cs:43; OutputTab.cs:120; OutputWizard.cs:128
        Web,   // used@ OutputTab.cs:126; OutputWizard.cs:132
        DocBook,   // used@ OutputTab.cs:132; OutputWizard.cs:136
    }

    public class WebOutput : Output
    {
        public WebOutput() { throw null; }   // runtime: XmlSerializer (SchemaProject.Outputs [XmlArrayItem])
        public WebOutput(string name, string fileName) { throw null; }   // used@ OutputWizard.cs:133
        public string Template { get; set; }   // runtime: data-bound by name, WebGroup.cs:187
        public int TocLevels { get; set; }   // runtime: data-bound by name to NumericUpDown.Value (1..3), WebGroup.cs:190
        public override void Publish(TechWriterLicense license, ISettings settings, string input) { throw null; }   // required: Output.Publish is abstract (called SchemaProject.cs:772)
    }

    public class DocBookOutput : Output
    {
        public DocBookOutput() { throw null; }   // runtime: XmlSerializer (SchemaProject.Outputs [XmlArrayItem])
        public DocBookOutput(string name, string fileName) { throw null; }   // used@ OutputWizard.cs:137
        public override void Publish(TechWriterLicense license, ISettings settings, string input) { throw null; }   // required: Output.Publish is abstract (called SchemaProject.cs:772)
    }

}

