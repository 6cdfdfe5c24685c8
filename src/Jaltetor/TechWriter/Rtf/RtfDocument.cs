using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace Jaltetor.TechWriter.Rtf
{
	/// <summary>
	/// A Rich Text Format document, built in memory and written out by SaveToFile.
	/// </summary>
	/// <remarks>
	/// The style sheet holds s1 (body text), s2 (section title) and s3 to s9 (the Word heading
	/// styles "heading 1" to "heading 7"), which WriteControlWord may name.
	/// </remarks>
	public class RtfDocument
	{
		// Paper width and height in twips, indexed by RtfDocumentFormat.
		private static readonly int[,] PaperSizes = {{12240, 15840}};

		private RtfDocumentFormat mFormat;
		private RtfTextAlignment mAlignment;
		private List<string> mFonts = new List<string>();
		private List<int> mColors = new List<int>();
		private StringBuilder mBody = new StringBuilder();
		private StringBuilder mHeader;
		private StringBuilder mFooter;
		// Where writes go: the body, or the header or footer while it is open.
		private StringBuilder mText;

		/// <summary>
		/// Creates an empty document.
		/// </summary>
		/// <param name="format">The page format.</param>
		public RtfDocument(RtfDocumentFormat format)
		{
			mFormat = format;
			mText = mBody;
		}

		/// <summary>
		/// Gets or sets the alignment that SetParagraph gives to new paragraphs.
		/// </summary>
		public RtfTextAlignment CurrentAlignment
		{
			get {return mAlignment;}
			set {mAlignment = value;}
		}

		/// <summary>
		/// Sets the character formatting (font, size, bold, italic, underline) of the text that follows.
		/// </summary>
		/// <param name="font">The font to use.</param>
		public void SetFont(Font font)
		{
			mText.Append(FontControls(font)).Append(' ');
		}

		/// <summary>
		/// Aligns the current paragraph and makes the alignment current.
		/// </summary>
		/// <param name="alignment">The new alignment.</param>
		public void SetTextAlignment(RtfTextAlignment alignment)
		{
			mAlignment = alignment;
			mText.Append(AlignmentControl()).Append(' ');
		}

		/// <summary>
		/// Resets the paragraph formatting: the given left indent and the current alignment.
		/// </summary>
		/// <param name="indent">The left indent in twips.</param>
		public void SetParagraph(int indent)
		{
			mText.Append("\\pard\\li").Append(indent).Append(AlignmentControl()).Append(' ');
		}

		/// <summary>
		/// Writes an RTF control word, such as "s1" for the body text style.
		/// </summary>
		/// <param name="word">The control word without its backslash.</param>
		public void WriteControlWord(string word)
		{
			mText.Append('\\').Append(word).Append(' ');
		}

		/// <summary>
		/// Writes text into the current paragraph.
		/// </summary>
		/// <param name="text">The text; line breaks become line breaks within the paragraph.</param>
		public void Write(string text)
		{
			mText.Append(Escape(text));
		}

		/// <summary>
		/// Ends the current paragraph.
		/// </summary>
		public void WriteLine()
		{
			mText.Append("\\par\r\n");
		}

		/// <summary>
		/// Writes text and ends the paragraph.
		/// </summary>
		/// <param name="text">The text to write.</param>
		public void WriteLine(string text)
		{
			Write(text);
			WriteLine();
		}

		/// <summary>
		/// Starts a new page.
		/// </summary>
		public void NewPage()
		{
			mText.Append("\\page ");
		}

		/// <summary>
		/// Sends what is written next, up to HeaderEnd, to the page header.
		/// </summary>
		public void HeaderStart()
		{
			mText = mHeader = new StringBuilder();
		}

		/// <summary>
		/// Ends the page header; writing goes on in the body.
		/// </summary>
		public void HeaderEnd()
		{
			mText = mBody;
		}

		/// <summary>
		/// Sends what is written next, up to FooterEnd, to the page footer.
		/// </summary>
		public void FooterStart()
		{
			mText = mFooter = new StringBuilder();
		}

		/// <summary>
		/// Ends the page footer; writing goes on in the body.
		/// </summary>
		public void FooterEnd()
		{
			mText = mBody;
		}

		/// <summary>
		/// Creates a table that SaveToDocument writes into this document.
		/// </summary>
		/// <param name="font">The font of the cell text.</param>
		/// <param name="textColor">The colour of the cell text.</param>
		/// <param name="rows">The number of rows.</param>
		/// <param name="columns">The number of columns.</param>
		/// <param name="cellPadding">Half the space between cell texts, in twips.</param>
		/// <returns>The new table.</returns>
		public RtfTable NewTable(Font font, Color textColor, int rows, int columns, int cellPadding)
		{
			return new RtfTable(this, FontControls(font) + "\\cf" + AddColorAndGetID(textColor), rows, columns, cellPadding);
		}

		/// <summary>
		/// Adds a colour to the colour table unless it is there already.
		/// </summary>
		/// <param name="color">The colour.</param>
		/// <returns>The colour's number in the colour table (from 1).</returns>
		public int AddColorAndGetID(Color color)
		{
			int rgb = color.ToArgb() & 0xFFFFFF;
			if (!mColors.Contains(rgb))
				mColors.Add(rgb);
			return mColors.IndexOf(rgb) + 1;
		}

		/// <summary>
		/// Writes, on a new page under the given title, a Word field listing the headings
		/// (styles s3 to s5) with their page numbers; Word fills it in when it updates fields.
		/// </summary>
		/// <param name="title">The title above the table of contents.</param>
		public void WriteTableOfContents(string title)
		{
			WriteFieldPage(title, "TOC \\o \"1-3\" \\h \\z", "table of contents");
		}

		/// <summary>
		/// Writes, on a new page under the given title, a Word field listing the index entries
		/// that WriteIndexEntry marked, with their page numbers.
		/// </summary>
		/// <param name="title">The title above the index.</param>
		public void WriteIndex(string title)
		{
			WriteFieldPage(title, "INDEX", "index");
		}

		/// <summary>
		/// Marks the current position as the page of an index entry.
		/// </summary>
		/// <param name="text">The entry's text; a blank text marks nothing.</param>
		public void WriteIndexEntry(string text)
		{
			if (text.Trim().Length == 0)
				return;

			// A quote or a colon (which would start a subentry) is escaped in the field code.
			mText.Append("{\\field{\\*\\fldinst XE \"").Append(Escape(text.Replace("\"", "\\\"").Replace(":", "\\:"))).Append("\"}{\\fldrslt }}");
		}

		/// <summary>
		/// Writes the document to a file as 7-bit RTF.
		/// </summary>
		/// <param name="fileName">The file to create or overwrite.</param>
		/// <exception cref="IOException">The file can't be written, for example because it is open elsewhere.</exception>
		public void SaveToFile(string fileName)
		{
			if (mFonts.Count == 0)
				mFonts.Add("Helvetica");

			StringBuilder rtf = new StringBuilder("{\\rtf1\\ansi\\ansicpg1252\\deff0\\uc1\r\n{\\fonttbl");
			for (int i = 0; i < mFonts.Count; i ++)
				rtf.Append("{\\f").Append(i).Append("\\fswiss\\fcharset0 ").Append(Escape(mFonts[i])).Append(";}");
			rtf.Append("}\r\n{\\colortbl ;");
			foreach (int rgb in mColors)
				rtf.Append("\\red").Append(rgb >> 16).Append("\\green").Append((rgb >> 8) & 0xFF).Append("\\blue").Append(rgb & 0xFF).Append(';');
			rtf.Append("}\r\n{\\stylesheet{\\ql\\f0\\fs20 Normal;}{\\s1\\ql\\f0\\fs18\\sbasedon0\\snext1 Body Text;}{\\s2\\ql\\f0\\fs20\\b\\sbasedon0\\snext1 Section Title;}");
			for (int level = 0; level < 7; level ++)
				rtf.Append("{\\s").Append(level + 3).Append("\\ql\\keepn\\outlinelevel").Append(level).Append("\\f0\\fs").Append(28 - 2 * level).Append("\\b\\sbasedon0\\snext1 heading ").Append(level + 1).Append(";}");
			rtf.Append("}\r\n\\paperw").Append(PaperSizes[(int)mFormat, 0]).Append("\\paperh").Append(PaperSizes[(int)mFormat, 1]);
			rtf.Append("\\margl900\\margr900\\margt1080\\margb1080\\sectd\r\n");
			if (mHeader != null)
				rtf.Append("{\\header\\pard\\plain\\f0\\fs18 ").Append(mHeader).Append("\\par}\r\n");
			if (mFooter != null)
				rtf.Append("{\\footer\\pard\\plain\\f0\\fs18 ").Append(mFooter).Append("\\par}\r\n");
			rtf.Append(mBody).Append("}\r\n");

			File.WriteAllText(fileName, rtf.ToString(), Encoding.ASCII);
		}

		internal void Append(StringBuilder rtf)
		{
			mBody.Append(rtf);
		}

		internal string FontControls(Font font)
		{
			// Under Mono, Name is the substitute actually loaded; OriginalFontName is the one asked for.
			string name = font.OriginalFontName ?? font.Name;
			if (!mFonts.Contains(name))
				mFonts.Add(name);

			return "\\plain\\f" + mFonts.IndexOf(name) + "\\fs" + (int)System.Math.Round(font.SizeInPoints * 2) +
				(font.Bold ? "\\b" : "") + (font.Italic ? "\\i" : "") + (font.Underline ? "\\ul" : "");
		}

		/// <summary>
		/// Escapes text for RTF: \ { } escaped, tabs and line breaks as control words, characters
		/// outside ASCII as \uN? escapes, other control characters dropped.
		/// </summary>
		internal static string Escape(string text)
		{
			StringBuilder rtf = new StringBuilder(text.Length);
			for (int i = 0; i < text.Length; i ++)
			{
				char c = text[i];
				if (c == '\\' || c == '{' || c == '}')
					rtf.Append('\\').Append(c);
				else if (c == '\t')
					rtf.Append("\\tab ");
				else if (c == '\r' || c == '\n')
				{
					if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
						i ++;
					rtf.Append("\\line ");
				}
				else if (c > 127)
					rtf.Append("\\u").Append((short)c).Append('?');
				else if (c >= ' ')
					rtf.Append(c);
			}
			return rtf.ToString();
		}

		private string AlignmentControl()
		{
			return mAlignment == RtfTextAlignment.Right ? "\\qr" : "\\ql";
		}

		private void WriteFieldPage(string title, string instruction, string what)
		{
			mText.Append("\\page\\pard\\plain\\f0\\fs28\\b ").Append(Escape(title)).Append("\\par\r\n\\pard\\plain\\f0\\fs18 ");
			// \flddirty asks Word to update the field when it opens the document. LibreOffice keeps
			// the field only if it has a result, so the result until then is a hint.
			mText.Append("{\\field\\flddirty{\\*\\fldinst ").Append(Escape(instruction)).Append("}{\\fldrslt Update this field to build the ").Append(what).Append(".}}\\par\r\n");
		}
	}
}
