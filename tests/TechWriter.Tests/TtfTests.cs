/*
 * Checks the TrueType reader against DejaVu fonts from the system font folder. It covers metrics,
 * descriptor values, character-to-glyph lookup, widths and subsetting. Tables reads a font's table
 * directory straight from a Reader, so a test can patch bytes before parsing or inspect a subset
 * after it has been written.
 */
using System.IO;
using System.Linq;
using Obmevel.Graphics;
using Obmevel.TTF;
using Xunit;

namespace Jaltetor.TechWriter.Tests
{
	public class TtfTests
	{
		/// <summary>
		/// An absolute path, so these tests need the DejaVu fonts installed at exactly this
		/// location.
		/// </summary>
		const string FontFolder = "/usr/share/fonts/truetype/dejavu/";

		static Font Load(string file)
		{
			Font font = new Font(new MemoryStream(File.ReadAllBytes(FontFolder + file)));
			// Any font the reader marks as corrupted fails the test here.
			Assert.False(font.Corrupted);
			return font;
		}

		// The table directory of the font that the reader's stream holds.
		static DirectoryCollection Tables(Reader reader)
		{
			// numTables is the big-endian ushort at offset 4 of the font header; table records
			// start at offset 12.
			reader.Stream.Position = 4;
			int numTables = reader.ReadUShort();
			reader.Stream.Position = 12;
			DirectoryCollection tables = new DirectoryCollection();
			for (int i = 0; i < numTables; i++)
			{
				var directory = new Obmevel.TTF.Directory();
				directory.Load(reader);
				// Keyed by tag, so a repeated tag would throw here.
				tables.Add(directory.Tag, directory);
			}
			return tables;
		}

		[Fact]
		public void DejaVuSansMetricsAndGlyphIds()
		{
			Font font = Load("DejaVuSans.ttf");
			Assert.Equal("DejaVuSans", font.Name);
			Assert.Equal(0.928223f, font.Ascent, 5);
			Assert.Equal(1.164062f, font.Height, 5);
			Assert.Equal(FontStyle.Regular, font.Style);
			Descriptor d = font.Descriptor;
			Assert.Equal(new[] { 0x20, 760, -240, 88, -1021, -463, 2814, 1695 },
				new[] { (int)d.FontFlags, d.FontAscent, d.FontDescent, d.FontStemVertical, d.FontBBox.X, d.FontBBox.Y, d.FontBBox.Width, d.FontBBox.Height });
			// 'A', А, ж, € and U+F6C5, whose idDelta wraps past 65535
			Assert.Equal(new[] { 36, 933, 971, 2948, 5040 }, new[] { 'A', '\u0410', '\u0436', '\u20AC', '\uF6C5' }.Select(c => (int)font.GlyphId(c)));
			Assert.Equal(new[] { 684, 684, 900, 636 }, new[] { 'A', '\u0410', '\u0436', '\u20AC' }.Select(font.GlyphWidth));
			Assert.Equal("eacute", font.AGLName('é'));
		}

		[Theory]
		[InlineData("DejaVuSans-Bold.ttf", FontStyle.Bold, 0x40020, 0, 995)]
		[InlineData("DejaVuSerif-Italic.ttf", FontStyle.Italic, 0x60, -11, 1136)]
		[InlineData("DejaVuSansMono.ttf", FontStyle.Regular, 0x21, 0, 602)]
		public void StyleFlagsAndPitchComeFromOs2AndPost(string file, FontStyle style, int flags, int angle, int widthOfZhe)
		{
			Font font = Load(file);
			Assert.Equal(style, font.Style);
			Assert.Equal(flags, (int)font.Descriptor.FontFlags);
			Assert.Equal(angle, (int)font.Descriptor.FontItalicAngle);
			Assert.Equal(widthOfZhe, font.GlyphWidth('\u0436'));
		}

		[Fact]
		public void GlyphsPastTheLastHorizontalMetricTakeItsAdvance()
		{
			// DejaVu Sans, proportional, with its hhea numberOfHMetrics cut to 37: 'A' is glyph 36, 'B' 37 and 'C' 38.
			byte[] bytes = File.ReadAllBytes(FontFolder + "DejaVuSans.ttf");
			// The hhea offset comes from the directory. numberOfHMetrics sits 34 bytes in as a
			// big-endian ushort, so writing bytes 0 and 37 makes it 37.
			int hhea = (int)Tables(new Reader(new MemoryStream(bytes)))[Defs.TagHHea].Offset;
			bytes[hhea + 34] = 0;
			bytes[hhea + 35] = 37;
			Font font = new Font(new MemoryStream(bytes));
			// Glyphs 37 and 38 lie past the last metric entry (index 36) and take its advance, the
			// 684 of 'A'.
			Assert.Equal(new[] { 684, 684, 684 }, "ABC".Select(font.GlyphWidth));
		}

		[Fact]
		public void SubsetKeepsComponentsOfNestedComposites()
		{
			Font font = Load("DejaVuSans.ttf");
			foreach (char c in "Ёё")
				font.ActiveGlyphs.Add(font.GlyphId(c));
			font.Subset();
			// Subset rewrites the font into its own stream, which is read back here as bytes.
			byte[] bytes = ((MemoryStream)font.Stream).ToArray();

			// Read the subset back: its tables, then the glyph lengths from its loca
			Reader reader = new Reader(new MemoryStream(bytes));
			DirectoryCollection tables = Tables(reader);
			// The subset keeps exactly 10 tables.
			Assert.Equal(10, tables.Count);
			reader.Stream.Position = tables[Defs.TagHead].Offset;
			Head head = new Head();
			head.Load(reader);
			// indexToLocFormat 0 means 2-byte loca entries, otherwise 4-byte; the entry count is
			// the table length divided by that size.
			Loca loca = new Loca { Short = head.IndexToLocFormat == 0 };
			loca.Length = (ushort)(tables[Defs.TagLoca].Length / (loca.Short ? 2 : 4));
			reader.Stream.Position = tables[Defs.TagLoca].Offset;
			loca.Load(reader);
			// A glyph's data length is the gap between its offset and the next one; 0 means the
			// glyph was emptied.
			System.Func<int, uint> length = g => loca.Offsets[g + 1] - loca.Offsets[g];

			// Ё 918 -> Ë 938 -> E 40, ё 998 -> ë 970 -> e 72, and .notdef; nothing else
			int[] kept = { 0, 40, 72, 918, 938, 970, 998 };
			foreach (int g in kept)
				Assert.True(length(g) > 0, "glyph " + g + " was dropped");
			// Glyph 36 ('A') is not needed by Ё or ё, so it must be empty; a glyf table under 2000
			// bytes shows that the other glyphs went too.
			Assert.Equal(0u, length(36));
			Assert.True(tables[Defs.TagGlyf].Length < 2000);
		}
	}
}
