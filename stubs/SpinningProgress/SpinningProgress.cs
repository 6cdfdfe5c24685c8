// TEMPORARY PLACEHOLDER (baseline so that the tree compiles): delete this file once the real classes land.
using System;
using System.Collections.Generic;
using System.Xml;
namespace CircularProgress.SpinningProgress
{
    public class SpinningProgress : System.Windows.Forms.UserControl
    {
        public double AutoIncrementFrequency { get; set; }   // uses: set | set@ MainForm.Designer.cs:611
        public bool BehindTransistionSegmentIsActive { get; set; }   // uses: set | set@ MainForm.Designer.cs:612
        public int TransistionSegment { get; set; }   // uses: set | set@ MainForm.Designer.cs:618
    }
}
