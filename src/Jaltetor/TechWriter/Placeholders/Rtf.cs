// TEMPORARY PLACEHOLDER (baseline so that the tree compiles): delete this file once the real classes land.
using System;
using System.Collections.Generic;
using System.Xml;
using Jaltetor.TechWriter.Common;
namespace Jaltetor.TechWriter.Rtf
{
    using System.Drawing;

    public class RtfDocument
    {
        public RtfDocument(RtfDocumentFormat format) { throw null; }   // used@ RtfOutput.cs:378
        public RtfTextAlignment CurrentAlignment { get; set; }   // uses: set | set@ RtfOutput.cs:215,322
        public void SetFont(Font font) { throw null; }   // used@ RtfOutput.cs:168,220,258,327,332,381,436
        public void SetTextAlignment(RtfTextAlignment alignment) { throw null; }   // used@ RtfOutput.cs:393,423,437,441
        public void SetParagraph(int indent) { throw null; }   // used@ RtfOutput.cs:178,187,205,216,257,323,336
        public void WriteControlWord(string word) { throw null; }   // used@ RtfOutput.cs:169,221,252,261,328,333
        public void Write(string text) { throw null; }   // used@ RtfOutput.cs:394,426
        public void WriteLine() { throw null; }   // used@ RtfOutput.cs:177,182,186,192,196,217,324,334,432
        public void WriteLine(string text) { throw null; }   // used@ RtfOutput.cs:179,188,209,226,237,262,329,337,438
        public void NewPage() { throw null; }   // used@ RtfOutput.cs:253
        public void HeaderStart() { throw null; }   // used@ RtfOutput.cs:421
        public void HeaderEnd() { throw null; }   // used@ RtfOutput.cs:428
        public void FooterStart() { throw null; }   // used@ RtfOutput.cs:391
        public void FooterEnd() { throw null; }   // used@ RtfOutput.cs:396
        public RtfTable NewTable(Font font, Color borderColor, int rows, int columns, int cellPadding) { throw null; }   // used@ RtfOutput.cs:101
        public int AddColorAndGetID(Color color) { throw null; }   // used@ RtfOutput.cs:124
        public void SaveToFile(string fileName) { throw null; }   // used@ RtfOutput.cs:473
    }

    public class RtfTable
    {
        public RtfTableColumn[] Columns { get { throw null; } }   // used@ RtfOutput.cs:111,116
        public RtfTableRow[] Rows { get { throw null; } }   // used@ RtfOutput.cs:118,122,143,150,153,155
        public void SetBorders(Color color, int width, bool left, bool top, bool right, bool bottom) { throw null; }   // used@ RtfOutput.cs:160
        public void SaveToDocument(int width, int indent) { throw null; }   // used@ RtfOutput.cs:162
    }

    public class RtfTableColumn
    {
        public int Width { get; set; }   // uses: set | set@ RtfOutput.cs:116
        public void SetContentAlignment(ContentAlignment alignment) { throw null; }   // used@ RtfOutput.cs:111
    }

    public class RtfTableRow
    {
        public RtfTableCell this[int column] { get { throw null; } }   // used@ RtfOutput.cs:118,143,150,153,155
        public void SetBackgroundColor(Color color) { throw null; }   // used@ RtfOutput.cs:122
    }

    public class RtfTableCell
    {
        public void Write(string text) { throw null; }   // used@ RtfOutput.cs:118,143,155
        public void PutImage(string fileName, int scalePercent) { throw null; }   // used@ RtfOutput.cs:150,153
    }

    public enum RtfTextAlignment
    {
        Left,   // used@ RtfOutput.cs:215,322,393,423,441
        Right,   // used@ RtfOutput.cs:437
    }
    public enum RtfDocumentFormat
    {
        Letter_8_5x11,   // used@ RtfOutput.cs:378
    }
}
