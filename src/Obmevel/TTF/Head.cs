using System;

namespace Obmevel.TTF
{
    /// <summary>
    /// Класс для загрузки и хранения данных из таблицы шрифта TTF/OTF - HEAD
    /// </summary>
    internal class Head
    {
        #region Поля

        /// <summary>
        /// Load reads 54 bytes in on-disk order, so the field reads must keep this sequence. The
        /// version is 16.16 fixed.
        /// </summary>
        private Int32 _version;                             // Версия формата таблицы
        private Int32 _fontRevision;                        // Версия шрифта, присвоенная изготовителем
        /// <summary>
        /// Subset copies head unchanged, so this value is carried over as is.
        /// </summary>
        private UInt32 _checkSumAdjustment;                 // Контрольная сумма
        /// <summary>
        /// The value is read but never checked, so a wrong number does not stop loading.
        /// </summary>
        private UInt32 _magicNumber;                        // Магическое число 0x5F0F3CF5
        private UInt16 _flags;                              // Флаги
        /// <summary>
        /// Font divides by this for every unit conversion. Zero makes every converted value 0 and
        /// leaves Ascent, Descent and Height at 0.
        /// </summary>
        private UInt16 _unitsPerEm;                         // Количество шрифтовых единиц в 1 EM квадратной области
        /// <summary>
        /// Each date is a 64-bit value split into two words: index 1 holds the high word and index
        /// 0 the low word.
        /// </summary>
        private UInt32[] _created;                          // Дата создания
        private UInt32[] _modified;                         // Дата последней модификации
        /// <summary>
        /// These are signed font units. Font converts them to thousandths of an em for the
        /// descriptor box.
        /// </summary>
        private Int16 _xMin;                                // Координата X нижнего левого угла ограничительного прямоугольника для глифы
        private Int16 _yMin;                                // Координата Y нижнего левого угла ограничительного прямоугольника для глифы
        private Int16 _xMax;                                // Координата X верхнего правого угла ограничительного прямоугольника для глифы
        private Int16 _yMax;                                // Координата Y верхнего правого угла ограничительного прямоугольника для глифы
        private UInt16 _macStyle;                           // Стиль для Macintosh systems
        private UInt16 _lowestRecPPEM;                      // Наименьший используемый размер шрифта (пиксели)
        private Int16 _fontDirectionHint;                   // Рекомендуемое направление вывода глиф шрифта
        /// <summary>
        /// Font treats 0 as 2-byte loca entries and any other value as 4-byte entries.
        /// </summary>
        private Int16 _indexToLocFormat;                    // 0 - short; 1 - int
        private Int16 _glyphDataFormat;                     // Формат для таблицы glyph

        #endregion

        #region Конструктор

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public Head()
        {
            // The arrays are allocated here because Load fills them by index.
            _created = new UInt32[2];
            _modified = new UInt32[2];
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает версию формата таблицы
        /// </summary>
        public Int32 Version
        { get { return (_version); } }
        
        /// <summary>
        /// Возвращает версию шрифта, присвоенную изготовителем
        /// </summary>
        public Int32 FontRevision
        { get { return (_fontRevision); } }
        
        /// <summary>
        /// Возвращает значение контрольной суммы
        /// </summary>
        public UInt32 CheckSumAdjustment
        { get { return (_checkSumAdjustment); } }
        
        /// <summary>
        /// Возвращает магическое число 0x5F0F3CF5
        /// </summary>
        public UInt32 MagicNumber
        { get { return (_magicNumber); } }
        
        /// <summary>
        /// Возвращает флаги
        /// </summary>
        public UInt16 Flags
        { get { return (_flags); } }
        
        /// <summary>
        /// Возвращает количество подшрифтовых единиц в 1 EM квадратной области
        /// </summary>
        public UInt16 UnitsPerEm
        { get { return (_unitsPerEm); } }
        
        /// <summary>
        /// Возвращает дату создания
        /// </summary>
        public UInt32[] Created
        { get { return (_created); } }
        
        /// <summary>
        /// Возвращает дату последней модификации
        /// </summary>
        public UInt32[] Modified
        { get { return (_modified); } }
        
        /// <summary>
        /// Возвращает координату X нижнего левого угла ограничительного прямоугольника для глифы
        /// </summary>
        public Int16 XMin
        { get { return (_xMin); } }
        
        /// <summary>
        /// Возвращает координату Y нижнего левого угла ограничительного прямоугольника для глифы
        /// </summary>
        public Int16 YMin
        { get { return (_yMin); } }
        
        /// <summary>
        /// Возвращает координату X верхнего правого угла ограничительного прямоугольника для глифы
        /// </summary>
        public Int16 XMax
        { get { return (_xMax); } }
        
        /// <summary>
        /// Возвращает координату Y верхнего правого угла ограничительного прямоугольника для глифы
        /// </summary>
        public Int16 YMax
        { get { return (_yMax); } }
        
        /// <summary>
        /// Возвращает стиль для Macintosh systems
        /// </summary>
        public UInt16 MacStyle
        { get { return (_macStyle); } }
        
        /// <summary>
        /// Возвращает наименьший используемый размер шрифта (пиксели)
        /// </summary>
        public UInt16 LowestRecPPEM
        { get { return (_lowestRecPPEM); } }
        
        /// <summary>
        /// Возвращает рекомендуемое направление вывода глиф шрифта
        /// </summary>
        public Int16 FontDirectionHint
        { get { return (_fontDirectionHint); } }
        
        /// <summary>
        /// Возвращает формат смещений для таблицы Loca
        /// </summary>
        public Int16 IndexToLocFormat
        { get { return (_indexToLocFormat); } }
        
        /// <summary>
        /// Возвращает формат для данных таблицы Glyph
        /// </summary>
        public Int16 GlyphDataFormat
        { get { return (_glyphDataFormat); } }

        #endregion

        #region Методы

        /// <summary>
        /// Загрузка таблицы данных из шрифта
        /// </summary>
        /// <param name="reader">Ридер данных</param>
        public void Load(Reader reader)
        {
            // The reader must stand at the table start. Font positions it from the directory.
            _version = reader.ReadInt();
            _fontRevision = reader.ReadInt();
            _checkSumAdjustment = reader.ReadUInt();
            _magicNumber = reader.ReadUInt();
            _flags = reader.ReadUShort();
            _unitsPerEm = reader.ReadUShort();
            // The high word comes first in the file, so it goes into index 1.
            _created[1] = reader.ReadUInt();
            _created[0] = reader.ReadUInt();
            _modified[1] = reader.ReadUInt();
            _modified[0] = reader.ReadUInt();
            _xMin = reader.ReadShort();
            _yMin = reader.ReadShort();
            _xMax = reader.ReadShort();
            _yMax = reader.ReadShort();
            _macStyle = reader.ReadUShort();
            _lowestRecPPEM = reader.ReadUShort();
            _fontDirectionHint = reader.ReadShort();
            _indexToLocFormat = reader.ReadShort();
            _glyphDataFormat = reader.ReadShort();
        }

        #endregion
    }
}
