// TEMPORARY PLACEHOLDER (baseline so that the tree compiles): delete this file once the real classes land.
using System;
using System.Collections.Generic;
using System.Xml;
using Jaltetor.TechWriter.Common;
namespace Jaltetor.TechWriter.Common
{
    public interface ISettings
    {
        string Name { get; }   // used@ MainForm.cs:270,357,496,568,720,1045; OutputWizard.cs:99,103
        string Title { get; }   // used@ Help1Output.cs:192,223
        string Path { get; set; }   // uses: get/set | set@ MainForm.cs:525 | get@ MainForm.cs:288,375,516,526,529,531,565,567,578,1067
        string OutputPath { get; set; }   // uses: get | get@ MainForm.cs:307,309,316,378,380,387; OutputTab.cs:214,215
        double Version { get; set; }   // uses: get/set | set@ MainForm.cs:235 | get@ MainForm.cs:229
        bool IsDirty { get; set; }   // uses: get/set | set@ MainForm.cs:298,608; SourceTab.cs:294,358,372,441,463 | get@ MainForm.cs:493,725,1043
        List<Source> Sources { get; set; }   // uses: get | get@ SourceList.cs:25; MainForm.cs:236,470,518,520,570,572,687; OutputWizard.cs:106,109; SourceTab.cs:245,274,280,289,332,338,342,353,371,435,438,440,459,460,462
        List<Output> Outputs { get; set; }   // uses: get | get@ MainForm.cs:284,291,297,371,642,644; OutputTab.cs:74,178,190,198,226; OutputWizard.cs:74
        void Save(string path);   // used@ MainForm.cs:531,577
        void Build(TechWriterLicense license, bool view);   // used@ MainForm.cs:460
        void Build(TechWriterLicense license, string outputName, bool view);   // used@ MainForm.cs:448
    }

    public interface IDescribable
    {
        string Name { get; }   // IDescribable: not referenced at compile time; inferred (Source & SchemaProject both have it)
        string Title { get; }   // IDescribable: not referenced at compile time; inferred (Source & SchemaProject both have it)
        string Description { get; }   // IDescribable: not referenced at compile time; inferred (Source & SchemaProject both have it)
        bool Exclude { get; }   // IDescribable: not referenced at compile time; inferred (Source & SchemaProject both have it)
    }

    public class Annotation
    {
        public Annotation() { throw null; }   // used@ SchemaReferenceContent.cs:1660,2036
        public Annotation(string itemType, string itemName, AnnotationType annotationType) { throw null; }   // used@ SchemaProject.cs:652,717,735; SchemaReferenceContent.cs:200,333,409,451,622,699,741,929,1008,1050,1325,1402,1444,1861,1870
        public Annotation(string itemType, string itemName, string parentType, string parentName, AnnotationType annotationType) { throw null; }   // used@ SchemaReferenceContent.cs:874,1234,1242,1591,1599
        public string ItemType { get; set; }   // uses: set | set@ SchemaReferenceContent.cs:2203
        public string ItemName { get; set; }   // uses: set | set@ SchemaReferenceContent.cs:2204
        public AnnotationType AnnotationType { get; set; }   // uses: set | set@ SchemaProject.cs:683; SchemaReferenceContent.cs:206,336,411,454,625,701,744,932,1010,1053,1328,1404,1447,1661,2037
        public string Text { get; set; }   // uses: get/set | set@ SchemaProject.cs:497,507 | get@ SchemaProject.cs:495,497,505,507
        public string Key { get { throw null; } }   // used@ SchemaReferenceContent.cs:1240,1597
        public static Dictionary<string, Annotation> ListToDictionary(List<Annotation> annotations) { throw null; }   // used@ SchemaProject.cs:653,716; SchemaReferenceContent.cs:203
        public static string GetText(Dictionary<string, Annotation> annotations, Annotation key, string defaultText) { throw null; }   // used@ SchemaProject.cs:654,684,718; SchemaReferenceContent.cs:204,207,334,337,412,452,455,623,626,702,742,745,875,930,933,1011,1051,1054,1246,1326,1329,1405,1445,1448,1602,1862,1871,2206
        public static void Export(ISettings project, string fileName) { throw null; }   // used@ MainForm.cs:1144
        public static void Import(ISettings project, string fileName) { throw null; }   // used@ MainForm.cs:1155
    }

    public enum AnnotationType
    {
        Title,   // used@ SchemaProject.cs:652,735; SchemaReferenceContent.cs:200,333,409,451,622,699,741,929,1008,1050,1325,1402,1444
        Description,   // used@ SchemaProject.cs:683,717; SchemaReferenceContent.cs:206,336,411,454,625,701,744,874,932,1010,1053,1235,1243,1328,1404,1447,1592,1600,1661,1861,1870,2037
    }

    public class Filter { }

    public abstract class Content
    {
        public string Name { get; set; }   // uses: set | set@ SchemaProject.cs:747; SchemaReferenceContent.cs:88
        public string Title { get; set; }   // uses: set | set@ SchemaProject.cs:746
        public ISettings Settings { get; set; }   // uses: get/set | set@ SchemaReferenceContent.cs:40 | get@ SourceList.cs:25; SchemaReferenceContent.cs:136,182,191
        public abstract void Map(List<Source> sources, XmlWriter writer);   // overridden SchemaReferenceContent.cs:117; called SchemaProject.cs:749
        public virtual string GenerateItemId(string itemName, string itemType) { throw null; }   // overridden SchemaReferenceContent.cs:2242; called SchemaProject.cs:721
        protected string GenerateId(string itemName, string itemType) { throw null; }   // used@ SchemaReferenceContent.cs:212,353,460,642,750,949,1059,1345,1453
        protected string GenerateIdRef(string itemName, string itemType) { throw null; }   // used@ SchemaReferenceContent.cs:282,287,292,297,418,431,523,535,708,721,810,1017,1030,1136,1148,1306,1411,1424,1526,1859,1868,1898,1905,2151,2180
        public void VerifyReferences() { throw null; }   // used@ SchemaProject.cs:754
        protected string FormatReferenceTitle(string itemType, string sourceName) { throw null; }   // used@ SchemaReferenceContent.cs:334,623,930,1326
        protected void WriteDescription(XmlWriter writer, string description) { throw null; }   // used@ SchemaReferenceContent.cs:229,240,251,370,659,966,1362
        protected void WriteLinkElement(XmlWriter writer, string text, string idRef) { throw null; }   // used@ SchemaReferenceContent.cs:523,535,810,1136,1148,1305,1526
        protected void WriteLinkMember(XmlWriter writer, string text, string idRef) { throw null; }   // used@ SchemaReferenceContent.cs:282,287,292,297
        public static void WriteColumnWidthElement(XmlWriter writer, string width) { throw null; }   // used@ SchemaProject.cs:703,704; SchemaReferenceContent.cs:383,384,393,672,673,682,851,852,861,979,980,989,1211,1212,1221,1375,1376,1385,1568,1569,1578,1720,1724,1729,1734,2077,2081,2086,2091,2096
        public static void WriteColumnHeadingElement(XmlWriter writer, string heading) { throw null; }   // used@ SchemaProject.cs:708,709; SchemaReferenceContent.cs:388,389,397,677,678,686,856,857,865,984,985,993,1216,1217,1225,1380,1381,1389,1573,1574,1582,1740,1744,1749,1754,2102,2106,2111,2116,2121
        public static void WriteLinkCell(XmlWriter writer, string text, string idRef) { throw null; }   // used@ SchemaProject.cs:721; SchemaReferenceContent.cs:418,431,708,721,1017,1030,1411,1424,1938,1957,2151,2179
        public static void WritePlainCell(XmlWriter writer, string text) { throw null; }   // used@ SchemaProject.cs:722; SchemaReferenceContent.cs:881,894,1252,1265,1608,1621,1946,1953,1963,2003,2007,2012,2017,2147,2184,2190,2196
        public static void WriteErrorCell(XmlWriter writer, string text) { throw null; }   // used@ SchemaReferenceContent.cs:422,712,885,1021,1256,1415,1612,1972,2210
        public static void WriteDescriptionCell(XmlWriter writer, string text) { throw null; }   // used@ SchemaReferenceContent.cs:426,716,889,1025,1260,1419,1616,1976,2214
        public static void WriteImageCell(XmlWriter writer, string text) { throw null; }   // used@ SchemaReferenceContent.cs:1942
    }
}
namespace Jaltetor.TechWriter.Schema
{
    using Jaltetor.TechWriter.Common;

    public abstract class SchemaSource : Source
    {
        public const string ElementItems = "Elements";   // used@ XsdSource.cs:772
        public const string ComplexTypeItems = "Complex Types";   // used@ XsdSource.cs:621,968,972,974
        public string SchemaPath { get; set; }   // uses: get/set | set@ XsdSource.cs:380 | get@ XsdSource.cs:51,62,64,68,152,168,211,375
        public SchemaNamespace TargetNamespace { get; set; }   // uses: get/set | set@ XsdSource.cs:204,381 | get@ SchemaReferenceContent.cs:76,78,233,240,246,251,267,269,342,344,631,633,938,940,1334,1336; XsdSource.cs:207,382,383
        public List<SchemaNamespace> Namespaces { get { throw null; } }   // used@ XsdSource.cs:172,563
        public List<SchemaElement> Elements { get { throw null; } }   // used@ SchemaProject.cs:638; SchemaReferenceContent.cs:56,280,308,310; XsdSource.cs:176,251,356,752,878
        public List<SchemaAttribute> Attributes { get { throw null; } }   // used@ SchemaReferenceContent.cs:61,285,313,315; XsdSource.cs:175,252,321,1212
        public List<SchemaComplexType> ComplexTypes { get { throw null; } }   // used@ SchemaReferenceContent.cs:71,290,318,320; XsdSource.cs:177,253,334
        public List<SchemaSimpleType> SimpleTypes { get { throw null; } }   // used@ SchemaReferenceContent.cs:66,295,323,325; XsdSource.cs:178,254,345,856
        public bool ExcludeAllElements { get { throw null; } }   // used@ SchemaReferenceContent.cs:280,308
        public bool ExcludeAllAttributes { get { throw null; } }   // used@ SchemaReferenceContent.cs:285,313
        public bool ExcludeAllComplexTypes { get { throw null; } }   // used@ SchemaReferenceContent.cs:290,318
        public bool ExcludeAllSimpleTypes { get { throw null; } }   // used@ SchemaReferenceContent.cs:295,323
        // Source's abstract members that XsdSource does not override:
        public override string Description { get { throw null; } set { throw null; } }   // abstract in Source (CS0534 at XsdSource.cs:13); set XsdSource.cs:195,303; get SchemaProject.cs:718, SchemaReferenceContent.cs:207
        public override string Title { get { throw null; } }   // abstract in Source; get SchemaReferenceContent.cs:204
        public override string Location { get { throw null; } }   // abstract in Source; get SourceTab.cs:307,322,350, DependenciesPage.cs:63, SourceNamePage.cs:154, Source.cs:245 (dict key in ListToDictionary)
        public override void ApplyFilters() { throw null; }   // abstract in Source; called SchemaReferenceContent.cs:198 (must set the Exclude flags)
        public override List<IDescribable> GetPreviewItems() { throw null; }   // abstract in Source; no caller in existing sources
        public override string GetItemTypeLabel(string itemType) { throw null; }   // abstract in Source; no caller in existing sources
        public override string GetTypeOfItem(IDescribable item) { throw null; }   // abstract in Source; no caller in existing sources
        public override List<string> GetTopLevelItemTypes() { throw null; }   // abstract in Source; no caller in existing sources
        public override List<IDescribable> GetTopLevelItems(string itemType) { throw null; }   // abstract in Source; no caller in existing sources
        public override string GetSubItemType(string itemType) { throw null; }   // abstract in Source; no caller in existing sources
        public override List<IDescribable> GetSubItems(IDescribable item, string itemType) { throw null; }   // abstract in Source; no caller in existing sources
        public override List<Annotation> GetMismatchedAnnotations() { throw null; }   // abstract in Source; called MainForm.cs:238
    }

    public class DtdSource : SchemaSource
    {
        public override string SourceType { get { throw null; } }   // required: abstract in Source (XsdSource overrides its own)
        public override void Load(ISettings settings) { throw null; }   // required: abstract in Source
        public override List<Source> GetDependencies() { throw null; }   // required: abstract in Source
    }

    public abstract class SchemaParticle
    {
        public virtual string Name { get { throw null; } }   // used@ SchemaReferenceContent.cs:58,1008,1017,1030,1050,1060,1073,1166,1172,1194,1197,1234,1815,1828,1835,1839,1853,1857,1859,1861,1866,1868,1870,1876; XsdSource.cs:746,747,750,771,888
        public string Description { get; set; }   // uses: get/set | set@ XsdSource.cs:757 | get@ SchemaReferenceContent.cs:1011,1054,1810,1862,1871
        public int MinOccurs { get; set; }   // uses: get/set | set@ SchemaReferenceContent.cs:1832; XsdSource.cs:580,638,650,729 | get@ SchemaReferenceContent.cs:1813
        public int MaxOccurs { get; set; }   // uses: get/set | set@ SchemaReferenceContent.cs:1833; XsdSource.cs:584,637,649,728 | get@ SchemaReferenceContent.cs:1814
    }

    public class SchemaElement : SchemaParticle
    {
        public string Namespace { get; set; }   // uses: get/set | set@ XsdSource.cs:724 | get@ XsdSource.cs:726,793,796,852,880
        public string LocalName { get; set; }   // uses: get/set | set@ XsdSource.cs:725 | get@ SchemaReferenceContent.cs:1064,1874; XsdSource.cs:778,880
        public string Prefix { get; set; }   // uses: get/set | set@ XsdSource.cs:726 | get@ SchemaReferenceContent.cs:1874; XsdSource.cs:778
        public string Title { get { throw null; } }   // used@ SchemaReferenceContent.cs:1051
        public bool Exclude { get { throw null; } }   // used@ SchemaReferenceContent.cs:1006,1048,1857,1866
        public string ParentName { get; set; }   // uses: get/set | set@ XsdSource.cs:736 | get@ SchemaReferenceContent.cs:1296,1298,1305,1306
        public string ParentType { get; set; }   // uses: get/set | set@ XsdSource.cs:737 | get@ SchemaReferenceContent.cs:1295,1297,1306
        public string Path { get; set; }   // uses: set | set@ XsdSource.cs:738
        public bool IsLocal { get { throw null; } }   // used@ SchemaProject.cs:640; SchemaReferenceContent.cs:1290,1855; XsdSource.cs:751,769
        public bool IsAbstract { get; set; }   // uses: get/set | set@ XsdSource.cs:755 | get@ SchemaReferenceContent.cs:1006,1048,1839
        public string HeadName { get; set; }   // uses: get/set | set@ XsdSource.cs:761 | get@ SchemaProject.cs:640
        public string HeadPrefix { get; set; }   // uses: set | set@ XsdSource.cs:762
        public string Head { get { throw null; } }   // used@ SchemaProject.cs:642,644,647
        public bool IsComplexType { get; set; }   // uses: get/set | set@ XsdSource.cs:784 | get@ SchemaReferenceContent.cs:1132,1175,1891
        public List<SchemaAttribute> Attributes { get { throw null; } }   // used@ SchemaReferenceContent.cs:1165,1180; XsdSource.cs:793,796
        public SchemaCompositor ContentModel { get; set; }   // uses: get/set | set@ XsdSource.cs:798 | get@ SchemaReferenceContent.cs:1162,1170; XsdSource.cs:806,812
        public SchemaContentType ContentType { get; set; }   // uses: get/set | set@ XsdSource.cs:799,807,813 | get@ SchemaReferenceContent.cs:1171,1179; XsdSource.cs:804,810
        public string TypeName { get; set; }   // uses: get/set | set@ XsdSource.cs:826,859,864,882 | get@ SchemaReferenceContent.cs:1097,1106,1109,1185,1186,1242,1877; XsdSource.cs:882
        public string BaseType { get; set; }   // uses: get/set | set@ XsdSource.cs:818 | get@ SchemaReferenceContent.cs:1097,1113,1885
        public SchemaDerivationType DerivedBy { get; set; }   // uses: get/set | set@ XsdSource.cs:820 | get@ SchemaReferenceContent.cs:1115,1127,1886
        public List<SchemaEnumeration> Enumerations { get { throw null; } }   // used@ SchemaReferenceContent.cs:1200,1232; XsdSource.cs:840
        public List<string> Restrictions { get { throw null; } }   // used@ XsdSource.cs:841
        public string Definition { get; set; }   // uses: get/set | set@ XsdSource.cs:888 | get@ SchemaReferenceContent.cs:1278,1285,1286
        public SchemaElement ToReference() { throw null; }   // used@ XsdSource.cs:636
    }

    public class SchemaCompositor : SchemaParticle
    {
        public SchemaCompositorType CompositorType { get; set; }   // uses: get/set | set@ SchemaReferenceContent.cs:1831; XsdSource.cs:589,596,603 | get@ SchemaReferenceContent.cs:1846; XsdSource.cs:680
        public List<SchemaParticle> Particles { get; set; }   // uses: get/set | set@ SchemaReferenceContent.cs:1834 | get@ SchemaReferenceContent.cs:1715,1841,1988; XsdSource.cs:639,651,658,681,806,812,979,986
    }

    public class SchemaAny : SchemaParticle
    {
        public string Namespace { get; set; }   // uses: set | set@ XsdSource.cs:648
    }

    public class SchemaAttribute
    {
        public string Namespace { get; set; }   // uses: get/set | set@ XsdSource.cs:1188,1192 | get@ XsdSource.cs:1191,1195
        public string LocalName { get; set; }   // uses: get/set | set@ XsdSource.cs:1194 | get@ SchemaReferenceContent.cs:1458,2147,2151
        public string Prefix { get; set; }   // uses: get/set | set@ XsdSource.cs:1195 | get@ SchemaReferenceContent.cs:2147,2151
        public string Name { get { throw null; } }   // used@ SchemaReferenceContent.cs:63,1402,1411,1424,1444,1454,1467,1591,2134,2151,2204; XsdSource.cs:1207,1208,1210,1250
        public string Title { get { throw null; } }   // used@ SchemaReferenceContent.cs:1445
        public string Description { get; set; }   // uses: get/set | set@ XsdSource.cs:1214 | get@ SchemaReferenceContent.cs:1405,1448,2206
        public bool Exclude { get { throw null; } }   // used@ SchemaReferenceContent.cs:1400,1442,2140
        public string ParentName { get; set; }   // uses: set | set@ XsdSource.cs:1199
        public string ParentType { get; set; }   // uses: set | set@ XsdSource.cs:1200
        public string Path { get; set; }   // uses: set | set@ XsdSource.cs:1201
        public bool IsLocal { get { throw null; } }   // used@ XsdSource.cs:1211
        public string TypeName { get; set; }   // uses: get/set | set@ XsdSource.cs:1239,1245 | get@ SchemaReferenceContent.cs:1489,1498,1501,1597,1599,2159,2162
        public string BaseType { get; set; }   // uses: get/set | set@ XsdSource.cs:1236 | get@ SchemaReferenceContent.cs:1489,1505,2166
        public SchemaDerivationType DerivedBy { get; set; }   // uses: get/set | set@ XsdSource.cs:1235 | get@ SchemaReferenceContent.cs:1507,1518,2167
        public List<SchemaEnumeration> Enumerations { get { throw null; } }   // used@ SchemaReferenceContent.cs:1557,1589; XsdSource.cs:1223
        public List<string> Restrictions { get { throw null; } }   // used@ SchemaReferenceContent.cs:1539,1546; XsdSource.cs:1224
        public bool Required { get; set; }   // uses: get/set | set@ XsdSource.cs:1248 | get@ SchemaReferenceContent.cs:2190
        public string DefaultValue { get; set; }   // uses: get/set | set@ XsdSource.cs:1249 | get@ SchemaReferenceContent.cs:2196
        public string Definition { get; set; }   // uses: get/set | set@ XsdSource.cs:1250 | get@ SchemaReferenceContent.cs:1632,1639,1640
        public SchemaAttribute ToReference() { throw null; }   // used@ XsdSource.cs:700,703
    }

    public class SchemaSimpleType
    {
        public string Namespace { get; set; }   // uses: get/set | set@ XsdSource.cs:852,1015 | get@ XsdSource.cs:1017
        public string LocalName { get; set; }   // uses: get/set | set@ XsdSource.cs:1016 | get@ SchemaReferenceContent.cs:755
        public string Prefix { get; set; }   // uses: set | set@ XsdSource.cs:1017
        public string Name { get { throw null; } }   // used@ SchemaReferenceContent.cs:68,699,708,721,741,751,764,874; XsdSource.cs:346,853,855,859,1025,1039
        public string Title { get { throw null; } }   // used@ SchemaReferenceContent.cs:742
        public string Description { get; set; }   // uses: get/set | set@ XsdSource.cs:1019 | get@ SchemaReferenceContent.cs:702,745
        public bool Exclude { get { throw null; } }   // used@ SchemaReferenceContent.cs:533,697,739,808,1146,1298,1524,1903,2177
        public string ParentName { get; set; }   // uses: set | set@ XsdSource.cs:849
        public string ParentType { get; set; }   // uses: set | set@ XsdSource.cs:850
        public string Path { get; set; }   // uses: set | set@ XsdSource.cs:851
        public string BaseType { get; set; }   // uses: get/set | set@ XsdSource.cs:1023,1026 | get@ SchemaReferenceContent.cs:784,808,810,811,815; XsdSource.cs:1025
        public SchemaDerivationType DerivedBy { get; set; }   // uses: get/set | set@ XsdSource.cs:1029 | get@ SchemaReferenceContent.cs:791,804
        public List<SchemaEnumeration> Enumerations { get { throw null; } }   // used@ SchemaReferenceContent.cs:840,872; XsdSource.cs:1035
        public List<string> Restrictions { get { throw null; } }   // used@ SchemaReferenceContent.cs:822,829; XsdSource.cs:1036
        public string Definition { get; set; }   // uses: get/set | set@ XsdSource.cs:1039 | get@ SchemaReferenceContent.cs:905,912,913
    }

    public class SchemaComplexType
    {
        public string Namespace { get; set; }   // uses: get/set | set@ XsdSource.cs:957 | get@ XsdSource.cs:959,968,972
        public string LocalName { get; set; }   // uses: get/set | set@ XsdSource.cs:958 | get@ SchemaReferenceContent.cs:465
        public string Prefix { get; set; }   // uses: set | set@ XsdSource.cs:959
        public string Name { get { throw null; } }   // used@ SchemaReferenceContent.cs:73,409,418,431,451,461,474,550,558; XsdSource.cs:335,968,972,974,999,1006
        public string Title { get { throw null; } }   // used@ SchemaReferenceContent.cs:452
        public string Description { get; set; }   // uses: get/set | set@ XsdSource.cs:961 | get@ SchemaReferenceContent.cs:412,455
        public bool Exclude { get { throw null; } }   // used@ SchemaReferenceContent.cs:407,449,521,1134,1296,1896
        public List<SchemaAttribute> Attributes { get { throw null; } }   // used@ SchemaReferenceContent.cs:549,1190; XsdSource.cs:968,972
        public SchemaCompositor ContentModel { get; set; }   // uses: get/set | set@ XsdSource.cs:974 | get@ SchemaReferenceContent.cs:553,556,1188; XsdSource.cs:979,986
        public SchemaContentType ContentType { get; set; }   // uses: get/set | set@ XsdSource.cs:975,980,987 | get@ SchemaReferenceContent.cs:557,1189; XsdSource.cs:977,984
        public string BaseType { get; set; }   // uses: get/set | set@ XsdSource.cs:992,1000 | get@ SchemaReferenceContent.cs:494,521,523,524,528,533,535,536,540; XsdSource.cs:999
        public bool IsBaseComplex { get; set; }   // uses: get/set | set@ XsdSource.cs:997 | get@ SchemaReferenceContent.cs:516
        public SchemaDerivationType DerivedBy { get; set; }   // uses: get/set | set@ XsdSource.cs:1003 | get@ SchemaReferenceContent.cs:501,512
        public string Definition { get; set; }   // uses: get/set | set@ XsdSource.cs:1006 | get@ SchemaReferenceContent.cs:562,571,572
    }

    public class SchemaNamespace
    {
        public string Name { get { throw null; } }   // used@ SchemaReferenceContent.cs:78
        public string Namespace { get; set; }   // uses: get/set | set@ XsdSource.cs:382,560 | get@ SchemaReferenceContent.cs:240
        public string Prefix { get; set; }   // uses: get/set | set@ XsdSource.cs:383,561 | get@ SchemaReferenceContent.cs:246,251,269,344,633,940,1336; XsdSource.cs:207
    }

    public class SchemaEnumeration
    {
        public string Name { get; set; }   // uses: get/set | set@ XsdSource.cs:1053 | get@ SchemaReferenceContent.cs:874,881,894,1234,1242,1252,1265,1591,1599,1608,1621
        public string Description { get; set; }   // uses: get/set | set@ XsdSource.cs:1054 | get@ SchemaReferenceContent.cs:875,1246,1602
    }

    // runtime: names must match System.Xml.Schema.XmlSchemaContentType (Enum.Parse at XsdSource.cs:799,975)
    public enum SchemaContentType
    {
        TextOnly,   // used@ SchemaReferenceContent.cs:1697; XsdSource.cs:807,980
        Empty,   // used@ SchemaReferenceContent.cs:1700; XsdSource.cs:813,987
        ElementOnly,   // used@ SchemaReferenceContent.cs:1703; XsdSource.cs:810,984
        Mixed,   // used@ SchemaReferenceContent.cs:1706; XsdSource.cs:804,977
    }
    public enum SchemaDerivationType
    {
        None,   // used@ SchemaReferenceContent.cs:801,1509
        Extension,   // used@ SchemaReferenceContent.cs:503,793,1117,1511
        Restriction,   // used@ SchemaReferenceContent.cs:506,796,1120,1514
        // runtime only: XsdSource.cs:820,1003,1029,1235 Enum.Parse(XmlSchemaDerivationMethod.ToString()) also needs
        Empty, Substitution, List, Union, All,
    }
    public enum SchemaCompositorType
    {
        Sequence,   // used@ XsdSource.cs:589
        Choice,   // used@ SchemaReferenceContent.cs:1831; XsdSource.cs:596,680
        All,   // used@ XsdSource.cs:603
    }
}
