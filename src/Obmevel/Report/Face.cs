/*
 * Wraps one loaded TrueType font for report layout: it finds the file, measures text, turns
 * strings into glyph codes and finally writes a font subset into the PDF. Encode links the two
 * phases, because every glyph it returns is also recorded in the used-glyph map and the font's
 * active glyph list. Write builds the width array, Unicode map and subset from that record, so it
 * must come after all text in this face has been encoded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Obmevel.Pdf;
using Obmevel.TTF;

namespace Obmevel.Report
{
    /// <summary>
    /// Шрифт TrueType документа: метрики, кодирование текста в идентификаторы глиф и
    /// запись подмножества в PDF (Type0 / CIDFontType2, Identity-H, ToUnicode)
    /// </summary>
    internal class Face
    {
        #region Поля

        private readonly Font _font;                                                    // Данные шрифта
        private readonly string _resource;                                              // Имя ресурса (F1, F2, ...)
        /// <summary>
        /// Glyph id to the first character that produced it, sorted so W and bfchar entries come
        /// out in ascending glyph order; id 0 is never stored.
        /// </summary>
        private readonly SortedDictionary<UInt16, char> _used = new SortedDictionary<UInt16, char>();  // Использованные глифы

        #endregion

        #region Конструктор

        private Face(Font font, string resource)
        {
            _font = font;
            _resource = resource;
        }

        #endregion

        #region Свойства

        public string Resource
        { get { return (_resource); } }

        public float Ascent
        { get { return (_font.Ascent); } }

        public float Height
        { get { return (_font.Height); } }

        #endregion

        #region Методы

        /// <summary>
        /// Ищет файл fileName.ttf в папках шрифтов машины и загружает его (null, если не найден)
        /// </summary>
        public static Face Open(string fileName, string resource)
        {
            // Folders are searched in this order, recursively, and the first uncorrupted match
            // wins; special folders that are unavailable come back empty and are skipped.
            string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            string[] folders =
            {
                Environment.GetFolderPath(Environment.SpecialFolder.Fonts),
                Path.Combine(Environment.GetEnvironmentVariable("WINDIR") ?? "", "Fonts"),
                "/usr/share/fonts", "/usr/local/share/fonts", "/Library/Fonts",
                Path.Combine(home, ".fonts"), Path.Combine(home, ".local/share/fonts")
            };
            foreach (string folder in folders)
            {
                if (folder.Length == 0 || !System.IO.Directory.Exists(folder))
                    continue;
                foreach (string path in System.IO.Directory.GetFiles(folder, fileName + ".ttf", SearchOption.AllDirectories))
                {
                    // A file that the font parser marks corrupted is passed over and the search
                    // goes on.
                    Font font = new Font(new MemoryStream(File.ReadAllBytes(path)));
                    if (!font.Corrupted)
                        return (new Face(font, resource));
                }
            }
            return (null);
        }

        /// <summary>
        /// Есть ли в шрифте глиф для символа
        /// </summary>
        public bool Has(char ch)
        {
            // Glyph id 0 is the TrueType missing-glyph slot, so it counts as not covered.
            return (_font.GlyphId(ch) != 0);
        }

        /// <summary>
        /// Ширина строки в пунктах
        /// </summary>
        public float Width(string text, float size)
        {
            // Widths are summed in thousandths of an em and scaled once; two glyphs of 500 at 9 pt
            // give 1000 * 9 / 1000 = 9 pt.
            int width = 0;
            foreach (char ch in text)
                width += _font.GlyphWidth(ch);
            return (width * size / 1000f);
        }

        /// <summary>
        /// Кодирует строку в шестнадцатеричные идентификаторы глиф (Identity-H) и отмечает их для подмножества
        /// </summary>
        public string Encode(string text)
        {
            StringBuilder sb = new StringBuilder("<");
            foreach (char ch in text)
            {
                // With Identity-H and an identity CID-to-GID map, each character's two-byte code
                // is its glyph id; every id, including 0, also goes into ActiveGlyphs.
                UInt16 gid = _font.GlyphId(ch);
                if (!_font.ActiveGlyphs.Contains(gid))
                    _font.ActiveGlyphs.Add(gid);
                // When several characters share a glyph, only the first one seen goes into the
                // Unicode map.
                if (gid != 0 && !_used.ContainsKey(gid))
                    _used.Add(gid, ch);
                sb.Append(gid.ToString("X4"));
            }
            return (sb.Append('>').ToString());
        }

        /// <summary>
        /// Записывает шрифт (подмножество глиф) в PDF под номером number
        /// </summary>
        public void Write(PdfFile pdf, int number)
        {
            // The caller reserved number for the Type0 font that pages reference; the four helper
            // objects get fresh numbers here.
            int cid = pdf.Reserve(), descriptor = pdf.Reserve(), file = pdf.Reserve(), toUnicode = pdf.Reserve();
            Descriptor d = _font.Descriptor;
            string name = Tag() + "+" + (d.FontName ?? _font.Name ?? "Font").Replace(" ", "");

            StringBuilder widths = new StringBuilder();
            StringBuilder map = new StringBuilder();
            int n = 0;
            foreach (KeyValuePair<UInt16, char> pair in _used)
            {
                // Each used glyph gets a 'gid [width]' entry; unlisted glyphs fall back to DW
                // 1000.
                widths.Append(pair.Key).Append(" [").Append(_font.GlyphWidth(pair.Value)).Append("] ");
                // Mappings are split into bfchar blocks of at most 100; 250 glyphs give blocks of
                // 100, 100 and 50.
                if (n % 100 == 0)
                {
                    if (n > 0)
                        map.Append("endbfchar\n");
                    map.Append(Math.Min(100, _used.Count - n)).Append(" beginbfchar\n");
                }
                map.Append('<').Append(pair.Key.ToString("X4")).Append("> <").Append(((int)pair.Value).ToString("X4")).Append(">\n");
                n++;
            }
            if (n > 0)
                map.Append("endbfchar\n");

            pdf.Object(number, "<< /Type /Font /Subtype /Type0 /BaseFont /" + name + " /Encoding /Identity-H /DescendantFonts [" +
                cid + " 0 R] /ToUnicode " + toUnicode + " 0 R >>");
            pdf.Object(cid, "<< /Type /Font /Subtype /CIDFontType2 /BaseFont /" + name +
                " /CIDSystemInfo << /Registry (Adobe) /Ordering (Identity) /Supplement 0 >> /FontDescriptor " + descriptor +
                " 0 R /DW 1000 /W [" + widths + "] /CIDToGIDMap /Identity >>");
            // The box is stored as corner plus size, while FontBBox needs lower-left and
            // upper-right corners.
            Obmevel.Graphics.Rectangle box = d.FontBBox;
            pdf.Object(descriptor, "<< /Type /FontDescriptor /FontName /" + name + " /Flags " + d.FontFlags +
                " /FontBBox [" + box.X + " " + box.Y + " " + (box.X + box.Width) + " " + (box.Y + box.Height) + "] /ItalicAngle " +
                PdfFile.Num(d.FontItalicAngle) + " /Ascent " + d.FontAscent + " /Descent " + d.FontDescent + " /CapHeight " +
                d.FontCapHeight + " /StemV " + d.FontStemVertical + " /FontFile2 " + file + " 0 R >>");

            // Subsetting works on the glyphs collected by Encode; Length1 carries the size before
            // compression.
            _font.Subset();
            byte[] data = ((MemoryStream)_font.Stream).ToArray();
            pdf.Stream(file, "/Length1 " + data.Length, data);

            // The ToUnicode CMap maps each glyph code back to its recorded character so text can
            // be copied and searched.
            string cmap = "/CIDInit /ProcSet findresource begin\n12 dict begin\nbegincmap\n" +
                "/CIDSystemInfo << /Registry (Adobe) /Ordering (UCS) /Supplement 0 >> def\n/CMapName /Adobe-Identity-UCS def\n/CMapType 2 def\n" +
                "1 begincodespacerange\n<0000> <FFFF>\nendcodespacerange\n" + map +
                "endcmap\nCMapName currentdict /CMapResource defineresource pop\nend\nend\n";
            pdf.Stream(toUnicode, "", PdfFile.Latin1(cmap));
        }

        /// <summary>
        /// Метка подмножества из шести заглавных букв, своя для каждого набора глиф
        /// </summary>
        private string Tag()
        {
            // Hash of the resource name and used glyph ids, wrapping on overflow, read as six
            // base-26 digits lowest first, so different glyph sets usually get different tags.
            int hash = 17;
            foreach (char ch in _resource)
                hash = hash * 31 + ch;
            foreach (UInt16 gid in _used.Keys)
                hash = hash * 31 + gid;
            char[] tag = new char[6];
            uint h = (uint)hash;
            for (int i = 0; i < 6; i++, h /= 26)
                tag[i] = (char)('A' + h % 26);
            return (new string(tag));
        }

        #endregion
    }
}
