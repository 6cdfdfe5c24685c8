/*
 * Parses a TrueType/OpenType font from a stream into metrics, a descriptor and character-to-glyph
 * maps, and can rewrite it as a subset that keeps only the glyphs in use. The constructor reads
 * the table directory and loads each needed table by seeking to its offset. It marks the font
 * corrupted if any required table is absent, and only an uncorrupted font gets its name, heights,
 * descriptor values and maps filled. Callers then add glyph ids to ActiveGlyphs while laying out
 * text and call Subset, which swaps the instance's stream for a new font holding a rebuilt glyf
 * and loca plus copies of a fixed set of other tables. GetData separately pulls raw font bytes for
 * an installed System.Drawing.Font through GDI, extracting one face when the font comes from a
 * collection.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Collections.Generic;

using Obmevel.Graphics;
using Obmevel.Utils;

namespace Obmevel.TTF
{
    /// <summary>
    /// Класс для загрузки и хранения данных TTF/OTF шрифта
    /// </summary>
    public class Font
    {
        #region Поля

        /// <summary>
        /// Source font bytes; the constructor and Subset seek in it freely, and Subset replaces it
        /// with the in-memory subset font.
        /// </summary>
        private Stream _stream;                                         // Поток данных

        /// <summary>
        /// Table directory records keyed by tag; when a tag repeats in the file, the first record
        /// is kept.
        /// </summary>
        private DirectoryCollection _directories;                       // Хранилище таблиц
        private CMap _tableCMap;                                        // Таблица CMAP
        private Head _tableHead;                                        // Таблица HEAD
        private Loca _tableLoca;                                        // Таблица LOCA
        private HHea _tableHHea;                                        // Таблица HHEA
        private MaxP _tableMaxP;                                        // Таблица MAXP
        private HMtx _tableHMtx;                                        // Таблица HMTX
        private Name _tableName;                                        // Таблица NAME
        private OS2 _tableOS2;                                          // Таблица OS/2
        private Post _tablePost;                                        // Таблица POST

        #region Данные

        private string _name;                                           // Наименование семейства шрифта
        private float _ascent;                                          // Возвышение над базовой линией
        private float _descent;                                         // Спуск под базовой линией
        private float _height;                                          // Высота строки документа
        private FontStyle _style;                                       // Стиль шрифта

        /// <summary>
        /// Advance widths in thousandths of an em per character, filled from the Windows cmap first
        /// and then the Mac cmap; the first width recorded for a character wins.
        /// </summary>
        private Dictionary<char, Int32> _glyphWidths;                   // Ширины глиф
        /// <summary>
        /// Glyph id per character, filled in the same pass and order as the widths.
        /// </summary>
        private Dictionary<char, UInt16> _glyphIds;                     // Идентификаторы glyph для символов
        /// <summary>
        /// Glyph ids that callers report as used; Subset extends it with glyph 0 and composite
        /// components and keeps only these outlines.
        /// </summary>
        private Obmevel.Utils.HashSet<UInt16> _activeGlyphs;            // Подмножество идентификаторов глиф, используемых в документе

        private Descriptor _descriptor;                                 // Дескриптор шрифта

        /// <summary>
        /// Set only when the Windows cmap subtable has encoding id 0, together with the symbolic
        /// bit in the descriptor flags.
        /// </summary>
        private bool _symbolic;                                         // Флаг символьного (не юникодного) шрифта (например, Wingdings)
        /// <summary>
        /// Set when any of cmap, head, loca, hhea, maxp, hmtx, name, OS/2, post or glyf is missing;
        /// a corrupted font keeps default metrics and empty maps, and Subset returns without
        /// changes.
        /// </summary>
        private bool _corrupted;                                        // Флаг повреждения шрифта

        #endregion
        
        #endregion

        #region Импорт функции

        /// <summary>
        /// Win32 user and GDI entry points used only by GetData to obtain a screen device context,
        /// select a font into it and read its raw table bytes.
        /// </summary>
        [DllImport("user32.dll")]
        [SuppressUnmanagedCodeSecurity]
        private static extern int GetDC(int hWnd);

        [DllImport("user32.dll")]
        [SuppressUnmanagedCodeSecurity]
        private static extern int ReleaseDC(int hWnd, int hDC);

        [DllImport("gdi32.dll")]
        [SuppressUnmanagedCodeSecurity]
        private static extern int SelectObject(int hDC, int hGDIObj);

        [DllImport("gdi32.dll")]
        [SuppressUnmanagedCodeSecurity]
        private static extern int DeleteObject(int hGDIObj);

        [DllImport("gdi32.dll")]
        [SuppressUnmanagedCodeSecurity]
        private static extern IntPtr GetFontData(int hDC, int table, int offset, [In, Out] byte[] buffer, int length);

        #endregion

        #region Конструктор
        
        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="stream">Поток данных</param>
        public Font(Stream stream)
        {
            _stream = stream;

            // Style starts as Regular and gains Bold or Italic only from the OS/2 selection bits
            // at the end of parsing.
            _style = FontStyle.Regular;

            _glyphWidths = new Dictionary<char, int>(256);
            _glyphIds = new Dictionary<char, UInt16>(256);
            _activeGlyphs = new Obmevel.Utils.HashSet<UInt16>(256);

            _descriptor = new Descriptor();

            // One reader serves every table load; each load starts wherever _stream.Position was
            // last set.
            Reader reader = new Reader(_stream);

            // Skips the 4-byte sfnt version at the start of the offset table to reach the table
            // count.
            _stream.Position = 4;

            _directories = new DirectoryCollection();

            Int32 numTables = reader.ReadUShort();
            // Skips searchRange, entrySelector and rangeShift, three 16-bit fields, so the reader
            // lands on the first 16-byte directory record.
            _stream.Position += 6;

            for (int i = 0; i < numTables; i++)
            {
                Directory directory = new Directory();
                directory.Load(reader);
                
                // Duplicate tags are ignored, so the earliest record for a tag is the one used.
                if (!_directories.ContainsKey(directory.Tag))
                    _directories.Add(directory.Tag, directory);
            }

            // Each table is loaded by seeking to its recorded offset; a missing table sets the
            // corrupted flag.
            if (_directories.ContainsKey(Defs.TagCMap))
            {
                _stream.Position = _directories[Defs.TagCMap].Offset;
                _tableCMap = new CMap();
                _tableCMap.Load(reader);
            }
            else
                _corrupted = true;

            if (_directories.ContainsKey(Defs.TagHead))
            {
                _stream.Position = _directories[Defs.TagHead].Offset;
                _tableHead = new Head();
                _tableHead.Load(reader);
            }
            else
                _corrupted = true;

            if (_directories.ContainsKey(Defs.TagLoca))
            {
                Directory directory = _directories[Defs.TagLoca];
                _stream.Position = directory.Offset;
                
                _tableLoca = new Loca();
                // The loca entry size depends on head's index-to-loc format, so head has to be
                // loaded before this block: format 0 means 2-byte entries, otherwise 4-byte, and
                // the entry count is the table length divided by that size, e.g. 1002 bytes in
                // short format give 501 entries.
                if (_tableHead.IndexToLocFormat == 0)
                {
                    _tableLoca.Short = true;
                    _tableLoca.Length = (UInt16)(directory.Length / 2);
                }
                else
                {
                    _tableLoca.Short = false;
                    _tableLoca.Length = (UInt16)(directory.Length / 4);
                }
                _tableLoca.Load(reader);
            }
            else
                _corrupted = true;

            if (_directories.ContainsKey(Defs.TagHHea))
            {
                _stream.Position = _directories[Defs.TagHHea].Offset;
                _tableHHea = new HHea();
                _tableHHea.Load(reader);
            }
            else
                _corrupted = true;

            if (_directories.ContainsKey(Defs.TagMaxP))
            {
                _stream.Position = _directories[Defs.TagMaxP].Offset;
                _tableMaxP = new MaxP();
                _tableMaxP.Load(reader);
            }
            else
                _corrupted = true;

            if (_directories.ContainsKey(Defs.TagHMtx))
            {
                _stream.Position = _directories[Defs.TagHMtx].Offset;
                _tableHMtx = new HMtx();
                // hmtx has no count of its own; its loader is given hhea and maxp before Load, so
                // those must be read first.
                _tableHMtx.HHea = _tableHHea;
                _tableHMtx.MaxP = _tableMaxP;
                _tableHMtx.Load(reader);
            }
            else
                _corrupted = true;

            if (_directories.ContainsKey(Defs.TagName))
            {
                _stream.Position = _directories[Defs.TagName].Offset;
                _tableName = new Name();
                _tableName.Load(reader);
            }
            else
                _corrupted = true;

            if (_directories.ContainsKey(Defs.TagOS2))
            {
                _stream.Position = _directories[Defs.TagOS2].Offset;
                _tableOS2 = new OS2();
                _tableOS2.Load(reader);
            }
            else
                _corrupted = true;

            if (_directories.ContainsKey(Defs.TagPost))
            {
                _stream.Position = _directories[Defs.TagPost].Offset;
                _tablePost = new Post();
                _tablePost.Load(reader);
            }
            else
                _corrupted = true;

            // glyf is not parsed here, only required, because Subset reads outlines from it by
            // offset.
            if (!_directories.ContainsKey(Defs.TagGlyf))
                _corrupted = true;
            
            if (!_corrupted)
            {
                #region Имя и высоты

                // Entry 6 of the name table becomes both the font name and the descriptor's name;
                // an empty entry leaves both unset.
                if (_tableName.Names[6].Length > 0)
                {
                    _name = _tableName.Names[6];
                    _descriptor.FontName = _name;
                }

                // Without units per em the em-relative heights stay 0 instead of dividing by zero.
                if (_tableHead.UnitsPerEm != 0)
                {
                    // Heights are fractions of the em, not points: Win ascent 1900 and descent 500
                    // at 2048 units give about 0.928, 0.244 and a height of 1.172.
                    _ascent = (float)_tableOS2.USWinAscent / (float)_tableHead.UnitsPerEm;
                    _descent = (float)_tableOS2.USWinDescent / (float)_tableHead.UnitsPerEm;
                    _height = (float)(_tableOS2.USWinAscent + _tableOS2.USWinDescent) / (float)_tableHead.UnitsPerEm;
                }

                #endregion

                #region Дескриптор

                // Descriptor metrics are in thousandths of an em, rounded; the typo ascender and
                // descender replace the constructor's defaults of 800 and -200.
                _descriptor.FontAscent = ValueToPoints(_tableOS2.STypoAscender, true);
                _descriptor.FontDescent = ValueToPoints(_tableOS2.STypoDescender, true);
                
                // A zero or negative cap height keeps the default of 700 set by Descriptor's
                // constructor.
                if (_tableOS2.SCapHeight > 0)
                    _descriptor.FontCapHeight = ValueToPoints(_tableOS2.SCapHeight, true);

                // Vertical stem thickness is estimated from the weight class as 50 + (weight/65)²
                // rounded: 400 gives 50 + 37.87, so 88, and 700 gives 50 + 115.98, so 166.
                float weight = _tableOS2.USWeightClass / 65f;
                _descriptor.FontStemVertical = (int)(50 + weight * weight + .5f);

                // The bounding box is converted corner by corner and stored as origin plus size:
                // xMin -1000 and xMax 3000 at 2048 units give x -488 and width 1465 - (-488) =
                // 1953.
                int xMin = ValueToPoints(_tableHead.XMin, true);
                int yMin = ValueToPoints(_tableHead.YMin, true);
                int width = ValueToPoints(_tableHead.XMax, true) - xMin;
                int height = ValueToPoints(_tableHead.YMax, true) - yMin;
                _descriptor.FontBBox = new Rectangle(xMin, yMin, width, height);

                // post stores the italic angle as 16.16 fixed point, so dividing by 65536 gives
                // degrees, e.g. -786432 becomes -12.
                _descriptor.FontItalicAngle = (float)_tablePost.ItalicAngle / 65536;
                bool isFixedPitch = (_tablePost.IsFixedPitch != 0);

                // The flag word starts with bit 0x20 set; the checks below add 0x4 for a symbolic
                // cmap, 0x1 for fixed pitch, 0x40 for OS/2 selection bit 0 and 0x40000 for
                // selection bit 5.
                UInt32 flags = 0x00000020;
                
                if ((_tableCMap.Win != null) && (_tableCMap.Win.EncodingId == 0))
                {
                    // Символьный шрифт
                    flags |= 0x00000004;
                    // The mask clears exactly bit 0x20, so a symbolic font never carries both 0x4
                    // and 0x20.
                    flags &= 0xffffffdf;
                    _symbolic = true;
                }
                
                if (isFixedPitch)
                    flags |= 0x00000001;
                
                if ((_tableOS2.FSSelection & 1) == 1)
                    flags |= 0x00000040;
                
                if ((_tableOS2.FSSelection & 32) == 32)
                    flags |= 0x00040000;

                _descriptor.FontFlags = flags;

                #endregion

                #region CMAP

                // Glyphs with ids past the metric count share the last advance width; with no
                // metrics at all every width falls back to 1000.
                UInt16 numberOfHMetrics = _tableHHea.NumberOfHMetrics;
                if (_tableCMap.Win != null)
                {
                    int segCount = _tableCMap.Win.SegCountX2 / 2;
                    // Entries in the glyph id array are whatever bytes remain after the 16-byte
                    // header and the four segment arrays of segCount 16-bit values each: a length
                    // of 100 with 5 segments leaves (100 - 56) / 2 = 22 entries.
                    int gidLength = (_tableCMap.Win.Length - (8 * 2 + segCount * 8)) / 2;

                    // Symbol-code folding is enabled when the OS/2 table is version 0 or, for
                    // later versions, when the top bit of the first code page range word is set.
                    bool symForW = false;
                    if (_tableOS2.Version == 0)
                        symForW = true;
                    else if (_tableOS2.Version > 0)
                        if ((_tableOS2.ULCodePageRange[0] & 0x80000000) == 0x80000000)
                            symForW = true;

                    for (int i = 0; i < segCount; i++)
                    {
                        int start = _tableCMap.Win.StartCount[i];

                        // Each code in the segment's inclusive range is mapped; cid is an int, so
                        // an end code of 0xFFFF does not wrap the loop.
                        for (int cid = start; cid <= _tableCMap.Win.EndCount[i]; cid++)
                        {
                            UInt16 gid = 0;
                            // With a zero range offset the glyph id is the code plus the delta,
                            // truncated to 16 bits: code 0x41 with delta -29 gives 36.
                            if (_tableCMap.Win.IdRangeOffs[i] == 0)
                                gid = (UInt16)(cid + _tableCMap.Win.IdDelta[i]);
                            else
                            {
                                // The range offset is a byte distance measured from this segment's
                                // own slot in the range-offset array, which lies segCount - i
                                // words before the glyph id array; halving it and subtracting that
                                // distance gives an index into GlyphIdArray. With segCount 4, i 1,
                                // offset 8 and cid = start + 2 the index is 4 + 2 - 3 = 3.
                                int glyphIdIndex = _tableCMap.Win.IdRangeOffs[i] / 2 + (cid - start) - (segCount - i);
                                // Indexes outside the array and zero entries leave gid 0, so the
                                // character still gets a map entry, pointing at glyph 0.
                                if ((glyphIdIndex >= 0) && (glyphIdIndex < gidLength) && (_tableCMap.Win.GlyphIdArray[glyphIdIndex] != 0))
                                    gid = (UInt16)(_tableCMap.Win.GlyphIdArray[glyphIdIndex] + _tableCMap.Win.IdDelta[i]);
                            }

                            char ch = (char)cid;
                            // When folding applies, codes 0xF000–0xF0FF are stored under their low
                            // byte, e.g. 0xF041 is recorded as 'A' (0x41).
                            if (symForW && (cid >= 0xf000) && (cid <= 0xf0ff))
                                ch = (char)(cid - 0xf000);

                            // Only the first mapping of a character counts, so an earlier segment,
                            // or the Windows table over the Mac one, wins.
                            if (!_glyphWidths.ContainsKey(ch))
                            {
                                // Widths are truncated, not rounded: an advance of 1229 units at
                                // 2048 per em gives 600.
                                if (gid < numberOfHMetrics)
                                    _glyphWidths.Add(ch, ValueToPoints(_tableHMtx.Metrics[gid].AdvanceWidth, false));
                                else if (numberOfHMetrics > 0)
                                    _glyphWidths.Add(ch, ValueToPoints(_tableHMtx.Metrics[numberOfHMetrics - 1].AdvanceWidth, false));
                                else
                                    _glyphWidths.Add(ch, 1000);
                            }

                            if (!_glyphIds.ContainsKey(ch))
                                _glyphIds.Add(ch, gid);
                        }
                    }
                }
                
                // The Mac subtable covers codes 0–255 directly by index and only fills characters
                // the Windows pass left unmapped.
                if (_tableCMap.Mac != null)
                {
                    for (int cid = 0; cid < 256; cid++)
                    {
                        char ch = (char)cid;
                        UInt16 gid = _tableCMap.Mac.GlyphIdArray[cid];

                        if (!_glyphWidths.ContainsKey(ch))
                        {
                            if (gid < numberOfHMetrics)
                                _glyphWidths.Add(ch, ValueToPoints(_tableHMtx.Metrics[gid].AdvanceWidth, false));
                            else if (numberOfHMetrics > 0)
                                _glyphWidths.Add(ch, ValueToPoints(_tableHMtx.Metrics[numberOfHMetrics - 1].AdvanceWidth, false));
                            else
                                _glyphWidths.Add(ch, 1000);
                        }

                        if (!_glyphIds.ContainsKey(ch))
                            _glyphIds.Add(ch, gid);
                    }
                }

                // The style is derived back from the flag word: 0x40000 (selection bit 5) adds
                // Bold and 0x40 (selection bit 0) adds Italic.
                if ((flags & 0x00040000) == 0x00040000)
                    _style |= FontStyle.Bold;
                if ((flags & 0x00000040) == 0x00000040)
                    _style |= FontStyle.Italic;
                
                #endregion
            }
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает поток данных шрифта
        /// </summary>
        public Stream Stream
        { get { return (_stream); } }

        /// <summary>
        /// Возвращает имя семейства шрифта
        /// </summary>
        public string Name
        { get { return (_name); } }

        /// <summary>
        /// Возвращает возвышение над базовой линией
        /// </summary>
        public float Ascent
        { get { return (_ascent); } }

        /// <summary>
        /// Возвращает спуск под базовой линией
        /// </summary>
        public float Descent
        { get { return (_descent); } }

        /// <summary>
        /// Возвращает высоту строки документа
        /// </summary>
        public float Height
        { get { return (_height); } }

        /// <summary>
        /// Возврашает стиль шрифта
        /// </summary>
        public FontStyle Style
        { get { return (_style); } }

        /// <summary>
        /// Возвращает ширины глиф
        /// </summary>
        public Dictionary<char, Int32> GlyphWidths
        {
            // The live dictionary is returned, so changes made through it also affect GlyphWidth.
            get { return (_glyphWidths); }
        }

        /// <summary>
        /// Возвращает идентификаторов глиф для символов
        /// </summary>
        public Dictionary<char, UInt16> GlyphIds
        {
            get { return (_glyphIds); }
        }

        /// <summary>
        /// Возвращает подмножество идентификаторов глиф, используемых в документе
        /// </summary>
        [CLSCompliant(false)]
        public Obmevel.Utils.HashSet<UInt16> ActiveGlyphs
        {
            get { return (_activeGlyphs); }
        }

        /// <summary>
        /// Возвращает дескриптор шрифта
        /// </summary>
        public Descriptor Descriptor
        { get { return (_descriptor); } }

        /// <summary>
        /// Возвращает флаг символьного (не юникодного) шрифта (например, Wingdings)
        /// </summary>
        public bool Symbolic
        { get { return (_symbolic); } }

        /// <summary>
        /// Возвращает флаг повреждения шрифта
        /// </summary>
        public bool Corrupted
        { get { return (_corrupted); } }

        #endregion

        #region Методы

        #region Перевод значения шрифтовых единиц в пункты

        /// <summary>
        /// Метод перевода значения шрифтовых единиц в пункты
        /// </summary>
        /// <param name="value">Значение в шрифтовых единицах</param>
        /// <param name="round">Признак округления результата</param>
        /// <returns>Значение в пунктах</returns>
        public int ValueToPoints(Int32 value, bool round)
        {
            int pointValue = 0;
            if (_tableHead.UnitsPerEm != 0)
            {
                // Scales to a 1000-unit em; with round set it moves half a unit away from zero
                // before the int cast truncates, so 1854 at 2048 units gives 905 either way, while
                // -434 gives -212 rounded and -211 truncated. Units per em of 0 returns 0.
                float f = (float)(value * 1000) / (float)_tableHead.UnitsPerEm;
                if (round)
                {
                    if (f < 0)
                        f -= .5f;
                    else
                        f += .5f;
                }

                pointValue = (int)f;
            }
            
            return (pointValue);
        }

        #endregion
        
        #region Создание подмножества шрифта

        /// <summary>
        /// Метод создания подмножества шрифта
        /// </summary>
        public void Subset()
        {
            // Only a fully parsed font has the loca and glyf data this needs.
            if (_corrupted)
                return;

            UInt32 oldGlyfOffset = _directories[Defs.TagGlyf].Offset;
            List<UInt16> glyphIds = _activeGlyphs.Items;

            // Выбираются также glyph, зависимые от активных
            UInt16 glyphId = 0;
            // Glyph 0 is always kept, since the font format reserves it for characters with no
            // glyph and GlyphId falls back to it.
            if (!_activeGlyphs.Contains(glyphId))
            {
                _activeGlyphs.Add(glyphId);
                glyphIds.Add(glyphId);
            }

            Reader reader = new Reader(_stream);
            _stream.Position = oldGlyfOffset;

            // The list grows inside the loop as composite components are appended, so components
            // of components are also visited before the loop ends.
            for (int k = 0; k < glyphIds.Count; k++)
            {
                glyphId = glyphIds[k];
                UInt32 glyphLength = GlyphLength(glyphId);

                if (glyphLength > 0)
                {
                    // Loca offsets are byte offsets relative to the start of glyf.
                    _stream.Position = oldGlyfOffset + _tableLoca.Offsets[glyphId];
                    Int32 numberOfContours = reader.ReadShort();

                    // A negative contour count marks a composite glyph; the 8 skipped bytes are
                    // its bounding box, followed by component records.
                    if (numberOfContours < 0)
                    {
                        _stream.Position += 8;
                        bool moreComponents = true;
                        while (moreComponents)
                        {
                            // Each record starts with flags and the component's glyph index; the
                            // remaining fields are skipped by size so the next record can be
                            // reached.
                            UInt32 flags = reader.ReadUShort();
                            UInt16 glyphIndex = reader.ReadUShort();
                            if (!_activeGlyphs.Contains(glyphIndex))
                            {
                                _activeGlyphs.Add(glyphIndex);
                                glyphIds.Add(glyphIndex);
                            }

                            // Flag 0x0001 means the two placement arguments are 16-bit words (4
                            // bytes), otherwise single bytes (2 bytes).
                            if ((flags & 0x0001) != 0)
                                _stream.Position += 4;
                            else
                                _stream.Position += 2;

                            // Transform size: 0x0008 means one 2-byte scale, 0x0040 separate x and
                            // y scales (4 bytes), 0x0080 a 2×2 matrix (8 bytes).
                            if ((flags & 0x0008) != 0)
                                _stream.Position += 2;
                            else if ((flags & 0x0040) != 0)
                                _stream.Position += 4;
                            else if ((flags & 0x0080) != 0)
                                _stream.Position += 8;

                            // Flag 0x0020 signals that another component record follows.
                            if ((flags & 0x0020) == 0)
                                moreComponents = false;
                        }
                    }
                }
            }

            // The copy loop below walks glyph ids in ascending order with a single cursor into
            // this list, so the list must be sorted.
            glyphIds.Sort();

            UInt32 length = 0;
            
            for (int k = 0, count = glyphIds.Count; k < count; k++)
            {
                glyphId = glyphIds[k];
                length += GlyphLength(glyphId);
            }

            // The true glyf length goes into the directory, while the buffer is rounded up to a
            // multiple of 4 so the table ends on a 4-byte boundary: 13 becomes 16.
            UInt32 newGlyfLength = length;
            length += 3;
            length &= 0xfffffffc;
            byte[] newGlyfBuffer = new byte[length];

            // The new loca keeps the original entry count so every glyph id stays valid; a dropped
            // glyph gets the same offset as the entry after it, i.e. zero length.
            UInt32[] newOffsets = new UInt32[_tableLoca.Length];

            UInt32 newOffset = 0;
            int kk = 0;

            // Example: four entries (three glyphs) with kept glyphs 0 and 2 of lengths 10 and 20
            // give offsets 0, 10, 10, 30.
            for (int k = 0, count = newOffsets.Length; k < count; k++)
            {
                newOffsets[k] = newOffset;

                if ((kk < glyphIds.Count) && (glyphIds[kk] == k))
                {
                    kk++;

                    UInt32 glyphLength = GlyphLength(k);

                    if (glyphLength > 0)
                    {
                        _stream.Position = oldGlyfOffset + _tableLoca.Offsets[k];

                        // Bytes are copied straight from the original glyf into their new
                        // position; only the offsets change, so component references by glyph id
                        // remain valid.
                        reader.ReadBlock(newGlyfBuffer, (int)newOffset, (int)glyphLength);

                        newOffset += glyphLength;
                    }
                }
            }

            length = 0;
            // Short-format loca stores each offset divided by 2, which represents it exactly only
            // when the offsets are even.
            if (_tableLoca.Short)
                length = (UInt32)(newOffsets.Length * 2);
            else
                length = (UInt32)(newOffsets.Length * 4);
            
            UInt32 newLocaLength = length;
            length += 3;
            length &= 0xfffffffc;
            byte[] newLocaBuffer = new byte[length];

            MemoryStream stream = new MemoryStream(newLocaBuffer);
            Writer writer = new Writer(stream);
            
            for (int k = 0, count = newOffsets.Length; k < count; k++)
            {
                if (_tableLoca.Short)
                    writer.WriteUShort((UInt16)(newOffsets[k] / 2));
                else
                    writer.WriteUInt(newOffsets[k]);
            }

            // Only these tables are carried into the subset, and only those present in the source;
            // name, OS/2, post and any others are dropped. Their order here is the order of both
            // the directory and the data.
            List<UInt32> tableTags = new List<uint>(25);
            tableTags.Add(Defs.TagCMap);
            tableTags.Add(Defs.TagCVT);
            tableTags.Add(Defs.TagFPGM);
            tableTags.Add(Defs.TagGlyf);
            tableTags.Add(Defs.TagHead);
            tableTags.Add(Defs.TagHHea);
            tableTags.Add(Defs.TagHMtx);
            tableTags.Add(Defs.TagLoca);
            tableTags.Add(Defs.TagMaxP);
            tableTags.Add(Defs.TagPrep);

            UInt16 numTables = 0;
            for (int k = 0, count = tableTags.Count; k < count; k++)
            {
                if (_directories.ContainsKey(tableTags[k]))
                    numTables++;
            }

            stream = new MemoryStream();
            writer = new Writer(stream);

            writer.WriteUInt(0x00010000);
            writer.WriteUShort(numTables);
            // The header follows the offset-table layout: searchRange is 16 × 2^entry and
            // rangeShift is the rest of 16 × numTables; with entry 3 and 10 tables that is 128 and
            // 32.
            int entry = Defs.EntrySelector[numTables];
            writer.WriteUShort((UInt16)((1 << entry) * 16));
            writer.WriteUShort((UInt16)(entry));
            writer.WriteUShort((UInt16)((numTables - (1 << entry)) * 16));

            // Data starts after the 12-byte header and one 16-byte record per table; 9 tables put
            // the first table at 156.
            UInt32 offset = 16 * (UInt32)numTables + 12;
            for (int k = 0, count = tableTags.Count; k < count; k++)
            {
                UInt32 tableTag = tableTags[k];

                Directory directory;
                _directories.TryGetValue(tableTag, out directory);
                if (directory != null)
                {
                    writer.WriteUInt(tableTag);
                    // glyf and loca get checksums of their new padded buffers and their unpadded
                    // lengths; other tables keep the source checksum and length.
                    if (tableTag == Defs.TagGlyf)
                    {
                        writer.WriteUInt(Checksum(newGlyfBuffer));
                        length = newGlyfLength;
                    }
                    else if (tableTag == Defs.TagLoca)
                    {
                        writer.WriteUInt(Checksum(newLocaBuffer));
                        length = newLocaLength;
                    }
                    else
                    {
                        writer.WriteUInt(directory.Checksum);
                        length = directory.Length;
                    }

                    writer.WriteUInt(offset);
                    writer.WriteUInt(length);
                    
                    // Each table's data is padded to a 4-byte boundary, so the next offset
                    // advances by the rounded length.
                    length += 3;
                    length &= 0xfffffffc;
                    offset += length;
                }
            }

            // This loop must visit tags in the same order as the directory loop so each table
            // lands at the offset recorded for it.
            for (int k = 0, count = tableTags.Count; k < count; k++)
            {
                UInt32 tableTag = tableTags[k];

                Directory directory;
                _directories.TryGetValue(tableTag, out directory);
                if (directory != null)
                {
                    if (tableTag == Defs.TagGlyf)
                    {
                        writer.WriteBlock(newGlyfBuffer);
                        newGlyfBuffer = null;
                    }
                    else if (tableTag == Defs.TagLoca)
                    {
                        writer.WriteBlock(newLocaBuffer);
                        newLocaBuffer = null;
                    }
                    else
                    {
                        // Copied tables are read at their source offset into a zeroed buffer
                        // rounded up to 4 bytes, which supplies the padding.
                        length = directory.Length;
                        length += 3;
                        length &= 0xfffffffc;
                        byte[] buffer = new byte[length];
                        _stream.Position = directory.Offset;
                        reader.ReadBlock(buffer, (int)directory.Length);
                        writer.WriteBlock(buffer);
                    }
                }
            }

            // From here the Stream property returns the subset font, positioned at its end; the
            // parsed tables and directory still describe the source font.
            _stream = stream;
        }

        /// <summary>
        /// Length of a glyph's outline from consecutive loca offsets; ids outside the loca, empty
        /// glyphs and entries whose end runs past the glyf table length give 0, and callers treat 0
        /// as nothing to copy or parse.
        /// </summary>
        private UInt32 GlyphLength(int glyphId)
        {
            if ((glyphId < 0) || (glyphId + 1 >= _tableLoca.Length))
                return (0);

            UInt32 start = _tableLoca.Offsets[glyphId];
            UInt32 end = _tableLoca.Offsets[glyphId + 1];
            if ((end <= start) || (end > _directories[Defs.TagGlyf].Length))
                return (0);

            return (end - start);
        }
        
        #endregion

        #region Поиск GLYPH-имени символа

        /// <summary>
        /// Метод поиска GLYPH-имени символа
        /// </summary>
        /// <param name="ch">Символ</param>
        /// <returns>AGL-имя символа</returns>
        public string AGLName(char ch)
        {
            // Known characters get their glyph-list name; other characters above 255 that the font
            // maps get a name built from their glyph id, e.g. id 1234 gives "g1234"; everything
            // else, including unlisted codes up to 255, returns "bullet".
            if (Defs.AGLNames.ContainsKey(ch))
                return (Defs.AGLNames[ch]);
            else
            {
                if ((ch > 255) && _glyphIds.ContainsKey(ch))
                {
                    int glyphId = _glyphIds[ch];
                    return ("g" + glyphId.ToString());
                }
            }
            return ("bullet");
        }

        #endregion

        #region Поиск ширины символа

        /// <summary>
        /// Метод поиска ширины символа
        /// </summary>
        /// <param name="ch">Символ</param>
        /// <returns>Ширина в пунктах</returns>
        public int GlyphWidth(char ch)
        {
            // Unmapped characters get 1000, a full em, the same fallback the constructor uses when
            // hmtx has no metrics.
            if (_glyphWidths.ContainsKey(ch))
                return (_glyphWidths[ch]);
            else
                return (1000);
        }

        #endregion

        #region Поиск идентификатора glyph символа

        /// <summary>
        /// Метод поиска идентификатора glyph символа
        /// </summary>
        /// <param name="ch">Символ</param>
        /// <returns>Идентификатор glyph</returns>
        [CLSCompliant(false)]
        public UInt16 GlyphId(char ch)
        {
            // Unmapped characters map to glyph 0.
            if (_glyphIds.ContainsKey(ch))
                return (_glyphIds[ch]);

            return (0);
        }

        #endregion

        #region Подсчет суммарной контрольной суммы

        /// <summary>
        /// Метод подсчета суммарной контрольной суммы
        /// </summary>
        /// <param name="buffer">Фрагменты данных.</param>
        /// <returns>Суммарная контрольная сумма.</returns>
        [CLSCompliant(false)]
        public static UInt32 Checksum(byte[] buffer)
        {
            // Sums the buffer as big-endian 32-bit words modulo 2^32 by accumulating each byte
            // lane separately and shifting the lanes into place, which gives the same result
            // because carries from lower lanes add into higher ones. Bytes past the last full word
            // are ignored, which is why callers pass 4-byte padded buffers. Bytes 00 00 01 00 00
            // 00 00 02 give 0x102.
            UInt32 b0 = 0;
            UInt32 b1 = 0;
            UInt32 b2 = 0;
            UInt32 b3 = 0;

            UInt32 index = 0;

            for (int i = 0, count = buffer.Length / 4; i < count; i++)
            {
                b3 += (buffer[index++] & 0xffu);
                b2 += (buffer[index++] & 0xffu);
                b1 += (buffer[index++] & 0xffu);
                b0 += (buffer[index++] & 0xffu);
            }

            return (b0 + (b1 << 8) + (b2 << 16) + (b3 << 24));
        }

        #endregion

        #region Формирование подмножества TTF файла из данных шрифта

        /// <summary>
        /// Метод формирования подмножества TTF файла из данных шрифта
        /// </summary>
        /// <param name="font">Данные о шрифте</param>
        /// <returns>Подготовленный поток данных</returns>
        public static MemoryStream GetData(System.Drawing.Font font)
        {
            MemoryStream stream = null;

            // ToHfont creates a GDI font handle that this method owns; it is deleted at the end,
            // after the previous font is reselected into the screen device context.
            IntPtr hFont = font.ToHfont();
            int nFont = hFont.ToInt32();

            int hDC = GetDC(0);
            int hOldFont = SelectObject(hDC, nFont);
            
            // Passing no buffer asks GDI for the data size only. A positive size for the
            // collection tag means the font comes from a collection, which is parsed to find the
            // matching face.
            int size = (int)GetFontData(hDC, Defs.TagTTC, 0, null, 0);
            if (size > 0)
            {
                byte[] buffer = new byte[size];
                GetFontData(hDC, Defs.TagTTC, 0, buffer, size);

                Reader reader = new Reader(new MemoryStream(buffer));
                // Skips the collection tag and version to reach the font count, followed by one
                // 32-bit offset per font.
                reader.Stream.Position = 8;
                UInt32 numFonts = reader.ReadUInt();

                for (int k = 0; k < numFonts; k++)
                {
                    UInt32 offset = reader.ReadUInt();
                    // The position after this font's offset entry is saved so the next entry can
                    // be read after visiting the font's table directory.
                    long pos = reader.Stream.Position;
                    reader.Stream.Position = offset;
                    // Offsets in a collection count from the start of the whole buffer, so the
                    // table offsets read below are used directly.
                    reader.Stream.Position += 4;
                    UInt16 numTables = reader.ReadUShort();
                    reader.Stream.Position += 6;

                    DirectoryCollection directories = new DirectoryCollection();

                    for (int i = 0; i < numTables; i++)
                    {
                        Directory directory = new Directory();
                        directory.Load(reader);

                        if (!directories.ContainsKey(directory.Tag))
                            directories.Add(directory.Tag, directory);
                    }

                    if (directories.ContainsKey(Defs.TagName))
                    {
                        reader.Stream.Position = directories[Defs.TagName].Offset;
                        Name tableName = new Name();
                        tableName.Load(reader);

                        // A face matches when entry 1 of its name table equals the requested font
                        // name exactly.
                        if (tableName.Names[1].Length > 0)
                        {
                            string name = tableName.Names[1];

                            if (font.Name == name)
                            {
                                // A standalone font is built with the same header layout as
                                // Subset, keeping every table of the matched face.
                                stream = new MemoryStream();
                                Writer writer = new Writer(stream);
                                writer.WriteUInt(0x00010000);
                                writer.WriteUShort(numTables);

                                int entry = Defs.EntrySelector[numTables];
                                writer.WriteUShort((UInt16)((1 << entry) * 16));
                                writer.WriteUShort((UInt16)(entry));
                                writer.WriteUShort((UInt16)((numTables - (1 << entry)) * 16));

                                UInt32 tableOffset = 16 * (UInt32)numTables + 12;

                                // Both loops enumerate the same unchanged dictionary, so the data
                                // is written in the order the directory records promise.
                                Dictionary<uint, Directory>.ValueCollection directoriesValues = directories.Values;
                                foreach (Directory directory in directoriesValues)
                                {
                                    writer.WriteUInt(directory.Tag);
                                    writer.WriteUInt(directory.Checksum);
                                    UInt32 length = directory.Length;
                                    writer.WriteUInt(tableOffset);
                                    writer.WriteUInt(length);
                                    length += 3;
                                    length &= 0xfffffffc;
                                    tableOffset += length;
                                }

                                foreach (Directory directory in directoriesValues)
                                {
                                    UInt32 length = directory.Length;
                                    length += 3;
                                    length &= 0xfffffffc;
                                    byte[] buf = new byte[length];
                                    reader.Stream.Position = directory.Offset;
                                    reader.ReadBlock(buf, (int)directory.Length);
                                    writer.WriteBlock(buf);
                                }

                                // Stops after the first matching face; if none matches, the result
                                // stays null.
                                break;
                            }
                        }
                    }

                    reader.Stream.Position = pos;
                }
            }
            else
            {
                // Not a collection: table id 0 asks GDI for the whole font file, which is returned
                // as is.
                size = (int)GetFontData(hDC, 0, 0, null, 0);
                if (size > 0)
                {
                    byte[] buffer = new byte[size];
                    GetFontData(hDC, 0, 0, buffer, size);
                    stream = new MemoryStream(buffer);
                }
            }

            // Cleanup runs on every path that returns normally; the result is null when GDI
            // reports no data.
            SelectObject(hDC, hOldFont);
            DeleteObject(nFont);
            ReleaseDC(0, hDC);

            return (stream);
        }

        #endregion
        
        #endregion

        #region Подкласс ключа

        /// <summary>
        /// Класс для формирования ключа в хэше
        /// </summary>
        public class HashKey
        {
            private string _name;
            private FontStyle _style;

            /// <summary>
            /// Name is required, so GetHashCode and Equals never work on a null name.
            /// </summary>
            public HashKey(string name, FontStyle style)
            {
                if (name == null)
                    throw new ArgumentNullException("name");
                _name = name;
                _style = style;
            }

            public string Name
            { get { return (_name); } }

            public FontStyle Style
            { get { return (_style); } }

            /// <summary>
            /// Keys with the same name and style hash alike, matching Equals, so they address the
            /// same dictionary entry.
            /// </summary>
            public override int GetHashCode()
            {
                return _name.GetHashCode() ^ _style.GetHashCode();
            }

            public override bool Equals(object key)
            {
                if (key == null)
                    return (false);
                if (key == this)
                    return (true);
                if (key is HashKey)
                {
                    HashKey k = (HashKey)key;
                    // Names compare with string equality, which is case-sensitive and ordinal.
                    if (_name == k.Name && _style == k.Style)
                        return (true);
                }

                return (false);
            }
        }

        #endregion
    }
}
