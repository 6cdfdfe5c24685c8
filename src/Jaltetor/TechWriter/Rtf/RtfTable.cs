using System.Drawing;
using System.IO;
using System.Text;

namespace Jaltetor.TechWriter.Rtf
{
	/// <summary>
	/// A table made by RtfDocument.NewTable, filled cell by cell and written by SaveToDocument.
	/// </summary>
	public class RtfTable
	{
		private RtfDocument mDocument;
		private string mFont;
		private int mPadding;
		private string mBorders = "";
		private RtfTableColumn[] mColumns;
		private RtfTableRow[] mRows;

		internal RtfTable(RtfDocument document, string font, int rows, int columns, int padding)
		{
			mDocument = document;
			mFont = font;
			mPadding = padding;

			mColumns = new RtfTableColumn[columns];
			for (int i = 0; i < columns; i ++)
				mColumns[i] = new RtfTableColumn();

			mRows = new RtfTableRow[rows];
			for (int i = 0; i < rows; i ++)
				mRows[i] = new RtfTableRow(document, columns);
		}

		/// <summary>
		/// Gets the columns.
		/// </summary>
		public RtfTableColumn[] Columns
		{
			get {return mColumns;}
		}

		/// <summary>
		/// Gets the rows.
		/// </summary>
		public RtfTableRow[] Rows
		{
			get {return mRows;}
		}

		/// <summary>
		/// Gives every cell single-line borders on the chosen sides.
		/// </summary>
		/// <param name="color">The colour of the lines.</param>
		/// <param name="width">The width of the lines in pixels (15 twips).</param>
		/// <param name="left">Whether cells have a left border.</param>
		/// <param name="top">Whether cells have a top border.</param>
		/// <param name="right">Whether cells have a right border.</param>
		/// <param name="bottom">Whether cells have a bottom border.</param>
		public void SetBorders(Color color, int width, bool left, bool top, bool right, bool bottom)
		{
			string line = "\\brdrs\\brdrw" + width * 15 + "\\brdrcf" + mDocument.AddColorAndGetID(color);
			mBorders = (top ? "\\clbrdrt" + line : "") + (left ? "\\clbrdrl" + line : "") +
				(bottom ? "\\clbrdrb" + line : "") + (right ? "\\clbrdrr" + line : "");
		}

		/// <summary>
		/// Writes the table into the document at the current position.
		/// </summary>
		/// <param name="width">The table width in twips, shared by the columns in proportion to their Width.</param>
		/// <param name="indent">The table's left indent in twips.</param>
		public void SaveToDocument(int width, int indent)
		{
			// Column widths are percentages; they are scaled to their sum, which may not be 100.
			int total = 0;
			foreach (RtfTableColumn column in mColumns)
				total += column.Width;

			StringBuilder rtf = new StringBuilder();
			foreach (RtfTableRow row in mRows)
			{
				rtf.Append("\\trowd\\trgaph").Append(mPadding).Append("\\trleft").Append(indent);
				int sum = 0;
				foreach (RtfTableColumn column in mColumns)
				{
					sum += column.Width;
					rtf.Append(column.mVertical).Append(mBorders).Append(row.mBackground);
					rtf.Append("\\cellx").Append(indent + width * sum / total);
				}
				for (int i = 0; i < mColumns.Length; i ++)
					rtf.Append("\r\n\\pard\\intbl").Append(mColumns[i].mHorizontal).Append('{').Append(mFont).Append(' ').Append(row[i].mContent).Append("}\\cell");
				rtf.Append("\\row\r\n");
			}
			rtf.Append("\\pard ");
			mDocument.Append(rtf);
		}
	}

	/// <summary>
	/// A column of an RtfTable.
	/// </summary>
	public class RtfTableColumn
	{
		private int mWidth;
		internal string mVertical = "\\clvertalt";
		internal string mHorizontal = "\\ql";

		/// <summary>
		/// Gets or sets the width in percent of the table width.
		/// </summary>
		public int Width
		{
			get {return mWidth;}
			set {mWidth = value;}
		}

		/// <summary>
		/// Sets the vertical and horizontal alignment of the column's cells.
		/// </summary>
		/// <param name="alignment">The alignment.</param>
		public void SetContentAlignment(ContentAlignment alignment)
		{
			// ContentAlignment holds one bit: Top* below 0x10, Middle* below 0x100, Bottom* above;
			// Left is 0x001, 0x010 or 0x100 and Center twice that.
			int value = (int)alignment;
			mVertical = value < 0x10 ? "\\clvertalt" : value < 0x100 ? "\\clvertalc" : "\\clvertalb";
			mHorizontal = (value & 0x111) != 0 ? "\\ql" : (value & 0x222) != 0 ? "\\qc" : "\\qr";
		}
	}

	/// <summary>
	/// A row of an RtfTable.
	/// </summary>
	public class RtfTableRow
	{
		private RtfDocument mDocument;
		private RtfTableCell[] mCells;
		internal string mBackground = "";

		internal RtfTableRow(RtfDocument document, int columns)
		{
			mDocument = document;
			mCells = new RtfTableCell[columns];
			for (int i = 0; i < columns; i ++)
				mCells[i] = new RtfTableCell();
		}

		/// <summary>
		/// Gets the cell in the given column.
		/// </summary>
		public RtfTableCell this[int column]
		{
			get {return mCells[column];}
		}

		/// <summary>
		/// Shades the row's cells.
		/// </summary>
		/// <param name="color">The background colour.</param>
		public void SetBackgroundColor(Color color)
		{
			mBackground = "\\clcbpat" + mDocument.AddColorAndGetID(color);
		}
	}

	/// <summary>
	/// A cell of an RtfTable, holding text and JPEG images in the order written.
	/// </summary>
	public class RtfTableCell
	{
		internal StringBuilder mContent = new StringBuilder();

		/// <summary>
		/// Appends text to the cell.
		/// </summary>
		/// <param name="text">The text.</param>
		public void Write(string text)
		{
			mContent.Append(RtfDocument.Escape(text));
		}

		/// <summary>
		/// Appends a JPEG image to the cell, shown at its size at 96 dpi scaled by the given percentage.
		/// </summary>
		/// <param name="fileName">The JPEG file.</param>
		/// <param name="scalePercent">The scale in percent.</param>
		/// <exception cref="InvalidDataException">The file is not a JPEG image.</exception>
		public void PutImage(string fileName, int scalePercent)
		{
			byte[] data = File.ReadAllBytes(fileName);

			// Walk the segments after the start-of-image marker (FF D8) up to a start-of-frame
			// marker (C0 to CF but C4, C8, CC), which holds the height and width in pixels.
			int width = 0, height = 0;
			for (int i = 2; i + 8 < data.Length && data[0] == 0xFF && data[1] == 0xD8 && data[i] == 0xFF; i += 2 + (data[i + 2] << 8 | data[i + 3]))
			{
				byte marker = data[i + 1];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					height = data[i + 5] << 8 | data[i + 6];
					width = data[i + 7] << 8 | data[i + 8];
					break;
				}
			}
			if (width == 0)
				throw new InvalidDataException(fileName + " is not a JPEG image.");

			mContent.Append("{\\pict\\jpegblip\\picw").Append(width).Append("\\pich").Append(height);
			mContent.Append("\\picwgoal").Append(width * 15).Append("\\pichgoal").Append(height * 15);
			mContent.Append("\\picscalex").Append(scalePercent).Append("\\picscaley").Append(scalePercent);
			for (int i = 0; i < data.Length; i ++)
				mContent.Append(i % 64 == 0 ? "\r\n" : "").Append(data[i].ToString("x2"));
			mContent.Append('}');
		}
	}
}
