// TEMPORARY PLACEHOLDER (baseline so that the tree compiles): delete this file once the real classes land.
using System;
using System.Collections.Generic;
using System.Xml;
using Jaltetor.TechWriter.Common;
namespace Jaltetor.TechWriter
{
    using Jaltetor.TechWriter.Common;

    public class FilterTab : System.Windows.Forms.UserControl
    {
        public void Bind(ISettings project) { throw null; }   // used@ MainForm.cs:596
    }

    public class AnnotateTab : System.Windows.Forms.UserControl
    {
        public void Bind(ISettings project) { throw null; }   // used@ MainForm.cs:599,923,1158
        public void ShowMismatches() { throw null; }   // used@ MainForm.cs:241
    }

    public class RtfGroup : System.Windows.Forms.UserControl
    {
        public void Bind(RtfOutput output) { throw null; }   // used@ OutputTab.cs:122
    }

    public class DocBookGroup : System.Windows.Forms.UserControl
    {
        public void Bind(DocBookOutput output) { throw null; }   // used@ OutputTab.cs:134
    }

    public class AddOutputPage : WizardPageBase
    {
        public void Bind(List<Output> outputs) { throw null; }   // used@ OutputWizard.cs:74
        public OutputType ItemType { get { throw null; } }   // used@ OutputWizard.cs:118
        public string ItemName { get { throw null; } }   // used@ OutputWizard.cs:121,125,129,133,137
    }

    public class SourceWizard : WizardDialog
    {
        public SourceWizard(ISettings project, List<Source> sources) { throw null; }   // used@ SourceTab.cs:274
        public SourceWizard(ISettings project, Source source) { throw null; }   // used@ SourceTab.cs:332
        public Source Source { get { throw null; } }   // used@ SourceTab.cs:280,281,338,339
        public List<Source> Dependencies { get { throw null; } }   // used@ SourceTab.cs:282,343
    }

    public class AboutDialog : System.Windows.Forms.Form
    {
        public AboutDialog(TechWriterLicense license) { throw null; }   // used@ MainForm.cs:829
    }

    public class UpdateDialog : System.Windows.Forms.Form
    {
        public UpdateDialog(string heading, string message, bool askToUpdate) { throw null; }   // used@ MainForm.cs:1034,1086,1098
        public bool CheckForUpdates { get; set; }   // uses: get/set | set@ MainForm.cs:1035,1088,1100 | get@ MainForm.cs:1037,1090,1102
    }

}

