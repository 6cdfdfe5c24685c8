/*
 * Holds the four-character table tags used to find TrueType/OpenType tables, plus two lookup
 * tables that static initialisers build once and that are then only read. One table gives
 * floor(log2(n)) for the font header's entrySelector. The other maps WinAnsi characters, keyed by
 * Unicode code point, to Adobe Glyph List names.
 */
using System;
using System.Collections.Generic;

namespace Obmevel.TTF
{
    /// <summary>
    /// Константы и справочные таблицы шрифтов TTF/OTF
    /// </summary>
    internal static class Defs
    {
        #region Метки таблиц

        /// <summary>
        /// Each tag packs the four ASCII letters of a table name in big-endian order, so it equals
        /// the value Reader.ReadUInt returns for those four bytes in the table directory.
        /// </summary>
        public const UInt32 TagCMap = 0x636D6170;   // 'cmap'
        public const UInt32 TagHead = 0x68656164;   // 'head'
        public const UInt32 TagLoca = 0x6C6F6361;   // 'loca'
        public const UInt32 TagHHea = 0x68686561;   // 'hhea'
        public const UInt32 TagMaxP = 0x6D617870;   // 'maxp'
        public const UInt32 TagHMtx = 0x686D7478;   // 'hmtx'
        public const UInt32 TagName = 0x6E616D65;   // 'name'
        public const UInt32 TagOS2 = 0x4F532F32;    // 'OS/2'
        public const UInt32 TagPost = 0x706F7374;   // 'post'
        public const UInt32 TagGlyf = 0x676C7966;   // 'glyf'
        /// <summary>
        /// This tag ends with a space (0x20) because every tag must be exactly four bytes.
        /// </summary>
        public const UInt32 TagCVT = 0x63767420;    // 'cvt '
        public const UInt32 TagFPGM = 0x6670676D;   // 'fpgm'
        public const UInt32 TagPrep = 0x70726570;   // 'prep'

        // 'ttcf' в виде little-endian DWORD для GetFontData
        public const Int32 TagTTC = 0x66637474;

        #endregion

        #region Справочные таблицы

        // entrySelector заголовка шрифта: floor(log2(n)) для n таблиц
        public static readonly Int32[] EntrySelector = BuildEntrySelector(256);

        // Имена глиф по Adobe Glyph List для символов WinAnsi
        public static readonly Dictionary<char, string> AGLNames = BuildAGLNames();

        #endregion

        #region Методы

        /// <summary>
        /// Uses result[n] = result[n / 2] + 1, since halving n lowers floor(log2 n) by one; indices
        /// 0 and 1 stay 0. Example: for n = 12 it takes result[6] + 1, which is result[3] + 2,
        /// which is result[1] + 3, giving 3. Valid indices run 0..size-1, so with size 256 a table
        /// count of 256 or more falls outside the array.
        /// </summary>
        private static Int32[] BuildEntrySelector(int size)
        {
            Int32[] result = new Int32[size];
            for (int n = 2; n < size; n++)
                result[n] = result[n / 2] + 1;
            return (result);
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so every character may appear only once across
        /// the three sections.
        /// </summary>
        private static Dictionary<char, string> BuildAGLNames()
        {
            Dictionary<char, string> names = new Dictionary<char, string>(256);

            // 0x20 - 0x7E
            string[] ascii = ("space exclam quotedbl numbersign dollar percent ampersand quotesingle parenleft parenright " +
                "asterisk plus comma hyphen period slash zero one two three four five six seven eight nine colon semicolon " +
                "less equal greater question at A B C D E F G H I J K L M N O P Q R S T U V W X Y Z bracketleft backslash " +
                "bracketright asciicircum underscore grave a b c d e f g h i j k l m n o p q r s t u v w x y z braceleft bar " +
                "braceright asciitilde").Split(' ');
            // Each key is 0x20 plus the name's position in the split list, so a missing or extra
            // name shifts every key that follows it.
            for (int i = 0; i < ascii.Length; i++)
                names.Add((char)(0x20 + i), ascii[i]);

            // 0xA0 - 0xFF
            string[] latin1 = ("space exclamdown cent sterling currency yen brokenbar section dieresis copyright ordfeminine " +
                "guillemotleft logicalnot hyphen registered macron degree plusminus twosuperior threesuperior acute mu " +
                "paragraph periodcentered cedilla onesuperior ordmasculine guillemotright onequarter onehalf threequarters " +
                "questiondown Agrave Aacute Acircumflex Atilde Adieresis Aring AE Ccedilla Egrave Eacute Ecircumflex " +
                "Edieresis Igrave Iacute Icircumflex Idieresis Eth Ntilde Ograve Oacute Ocircumflex Otilde Odieresis " +
                "multiply Oslash Ugrave Uacute Ucircumflex Udieresis Yacute Thorn germandbls agrave aacute acircumflex " +
                "atilde adieresis aring ae ccedilla egrave eacute ecircumflex edieresis igrave iacute icircumflex " +
                "idieresis eth ntilde ograve oacute ocircumflex otilde odieresis divide oslash ugrave uacute ucircumflex " +
                "udieresis yacute thorn ydieresis").Split(' ');
            for (int i = 0; i < latin1.Length; i++)
                names.Add((char)(0xA0 + i), latin1[i]);

            // Символы позиций 0x80 - 0x9F кодировки WinAnsi
            names.Add('\u20AC', "Euro");
            // The keys in this section are Unicode code points, not the WinAnsi bytes 0x80-0x9F. A
            // lookup therefore needs the character already converted from the code page.
            names.Add('\u201A', "quotesinglbase");
            names.Add('\u0192', "florin");
            names.Add('\u201E', "quotedblbase");
            names.Add('\u2026', "ellipsis");
            names.Add('\u2020', "dagger");
            names.Add('\u2021', "daggerdbl");
            names.Add('\u02C6', "circumflex");
            names.Add('\u2030', "perthousand");
            names.Add('\u0160', "Scaron");
            names.Add('\u2039', "guilsinglleft");
            names.Add('\u0152', "OE");
            names.Add('\u017D', "Zcaron");
            names.Add('\u2018', "quoteleft");
            names.Add('\u2019', "quoteright");
            names.Add('\u201C', "quotedblleft");
            names.Add('\u201D', "quotedblright");
            names.Add('\u2022', "bullet");
            names.Add('\u2013', "endash");
            names.Add('\u2014', "emdash");
            names.Add('\u02DC', "tilde");
            names.Add('\u2122', "trademark");
            names.Add('\u0161', "scaron");
            names.Add('\u203A', "guilsinglright");
            names.Add('\u0153', "oe");
            names.Add('\u017E', "zcaron");
            names.Add('\u0178', "Ydieresis");

            return (names);
        }

        #endregion
    }
}
