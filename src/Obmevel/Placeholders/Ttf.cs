// TEMPORARY PLACEHOLDER (baseline so that the tree compiles): delete this file once the real classes land.
using System;
using System.Collections.Generic;
using System.Xml;
namespace Obmevel.Graphics
{
    public struct Rectangle
    {
        public Rectangle(int x, int y, int width, int height) { throw null; }   // used@ Descriptor.cs:37; Font.cs:245
    }
    [Flags] public enum FontStyle
    {
        Regular = 0,   // used@ Font.cs:87
        Bold = 1,   // used@ Font.cs:347
        Italic = 2,   // used@ Font.cs:349
    }
}

namespace Obmevel.Utils
{
    public class HashSet<T>
    {
        public HashSet(int capacity) { throw null; }   // used@ Font.cs:91
        public List<T> Items { get { throw null; } }   // used@ Font.cs:483
        public bool Contains(T item) { throw null; }   // used@ Font.cs:487,514
        public void Add(T item) { throw null; }   // used@ Font.cs:489,516
    }
}

namespace Obmevel.TTF
{
    using System.IO;

    internal class Reader
    {
        public Reader(Stream stream) { throw null; }   // used@ Font.cs:95,493,827
        public Stream Stream { get { throw null; } }   // used@ Font.cs:828,834,835,836,838,853,894,904
        public uint ReadUInt() { throw null; }   // used@ Directory.cs:55,56,57,58; Font.cs:829,833; Head.cs:161,162,165,166,167,168
        public int ReadInt() { throw null; }   // used@ HHea.cs:146; Head.cs:159,160
        public ushort ReadUShort() { throw null; }   // used@ Font.cs:101,512,513,837; HHea.cs:150,162; Head.cs:163,164,173,174
        public short ReadShort() { throw null; }   // used@ Font.cs:504; HHea.cs:147,148,149,151,152,153,154,155,156,157,158,159,160,161; Head.cs:169,170,171,172,175,176,177
        public void ReadBlock(byte[] buffer, int length) { throw null; }   // used@ Font.cs:691,895
        public void ReadBlock(byte[] buffer, int offset, int length) { throw null; }   // used@ Font.cs:573
    }

    internal class Writer
    {
        public Writer(Stream stream) { throw null; }   // used@ Font.cs:592,622,864
        public void WriteUInt(uint value) { throw null; }   // used@ Font.cs:599,624,640,643,648,653,657,658,865,878,879,881,882
        public void WriteUShort(ushort value) { throw null; }   // used@ Font.cs:597,625,627,628,629,866,869,870,871
        public void WriteBlock(byte[] buffer) { throw null; }   // used@ Font.cs:676,681,692,896
    }

    internal static class Defs
    {
        public const uint TagCMap = 0;   // used@ Font.cs:113,115,603
        public const uint TagHead = 0;   // used@ Font.cs:122,124,607
        public const uint TagLoca = 0;   // used@ Font.cs:131,133,610,646,679
        public const uint TagHHea = 0;   // used@ Font.cs:152,154,608
        public const uint TagMaxP = 0;   // used@ Font.cs:161,163,611
        public const uint TagHMtx = 0;   // used@ Font.cs:170,172,609
        public const uint TagName = 0;   // used@ Font.cs:181,183,851,853
        public const uint TagOS2 = 0;   // used@ Font.cs:190,192
        public const uint TagPost = 0;   // used@ Font.cs:199,201
        public const uint TagGlyf = 0;   // used@ Font.cs:208,482,606,641,674,707
        public const uint TagCVT = 0;   // used@ Font.cs:604
        public const uint TagFPGM = 0;   // used@ Font.cs:605
        public const uint TagPrep = 0;   // used@ Font.cs:612
        public const int TagTTC = 0;   // used@ Font.cs:821,825
        public static readonly int[] EntrySelector = null;   // used@ Font.cs:626,868
        public static readonly Dictionary<char, string> AGLNames = null;   // used@ Font.cs:724,725
    }

    internal class CMap
    {
        public CMapFormat4 Win { get { throw null; } }   // used@ Font.cs:252,276,278,279,290,292,295,296,299,300,301
        public CMapFormat0 Mac { get { throw null; } }   // used@ Font.cs:324,329
        public void Load(Reader reader) { throw null; }   // used@ Font.cs:117
    }

    internal class CMapFormat4
    {
        public ushort EncodingId { get { throw null; } }   // used@ Font.cs:252
        public ushort Length { get { throw null; } }   // used@ Font.cs:279
        public ushort SegCountX2 { get { throw null; } }   // used@ Font.cs:278
        public ushort[] EndCount { get { throw null; } }   // used@ Font.cs:292
        public ushort[] StartCount { get { throw null; } }   // used@ Font.cs:290
        public short[] IdDelta { get { throw null; } }   // used@ Font.cs:296,301
        public ushort[] IdRangeOffs { get { throw null; } }   // used@ Font.cs:295,299
        public ushort[] GlyphIdArray { get { throw null; } }   // used@ Font.cs:300,301
    }

    internal class CMapFormat0
    {
        public byte[] GlyphIdArray { get { throw null; } }   // used@ Font.cs:329
    }

    internal class Loca
    {
        public bool Short { get; set; }   // uses: get/set | set@ Font.cs:139,144 | get@ Font.cs:581,596
        public ushort Length { get; set; }   // uses: get/set | set@ Font.cs:140,145 | get@ Font.cs:554,702
        public uint[] Offsets { get { throw null; } }   // used@ Font.cs:503,571,705,706
        public void Load(Reader reader) { throw null; }   // used@ Font.cs:147
    }

    internal class MaxP
    {
        public void Load(Reader reader) { throw null; }   // used@ Font.cs:165
    }

    internal class HMtx
    {
        public HHea HHea { get; set; }   // uses: set | set@ Font.cs:174
        public MaxP MaxP { get; set; }   // uses: set | set@ Font.cs:175
        public HMetric[] Metrics { get { throw null; } }   // used@ Font.cs:311,313,334,336
        public void Load(Reader reader) { throw null; }   // used@ Font.cs:176
    }

    internal struct HMetric
    {
        public ushort AdvanceWidth;   // used@ Font.cs:311,313,334,336
    }

    internal class Name
    {
        public string[] Names { get { throw null; } }   // used@ Font.cs:215,217,857,859
        public void Load(Reader reader) { throw null; }   // used@ Font.cs:185,855
    }

    internal class OS2
    {
        public ushort Version { get { throw null; } }   // used@ Font.cs:282,284
        public ushort USWeightClass { get { throw null; } }   // used@ Font.cs:238
        public ushort FSSelection { get { throw null; } }   // used@ Font.cs:263,266
        public short STypoAscender { get { throw null; } }   // used@ Font.cs:232
        public short STypoDescender { get { throw null; } }   // used@ Font.cs:233
        public ushort USWinAscent { get { throw null; } }   // used@ Font.cs:223,225
        public ushort USWinDescent { get { throw null; } }   // used@ Font.cs:224,225
        public uint[] ULCodePageRange { get { throw null; } }   // used@ Font.cs:285
        public short SCapHeight { get { throw null; } }   // used@ Font.cs:235,236
        public void Load(Reader reader) { throw null; }   // used@ Font.cs:194
    }

    internal class Post
    {
        public int ItalicAngle { get { throw null; } }   // used@ Font.cs:247
        public uint IsFixedPitch { get { throw null; } }   // used@ Font.cs:248
        public void Load(Reader reader) { throw null; }   // used@ Font.cs:203
    }
}
