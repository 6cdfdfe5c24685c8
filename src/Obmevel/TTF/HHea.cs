using System;

namespace Obmevel.TTF
{
    /// <summary>
    /// Класс для загрузки и хранения данных из таблицы шрифта TTF/OTF - HHEA
    /// </summary>
    internal class HHea
    {
        #region Поля

        /// <summary>
        /// Load reads these fields in on-disk order, 36 bytes in total, so none may be reordered or
        /// removed. The version is 16.16 fixed, so 1.0 reads as 0x00010000.
        /// </summary>
        private Int32 _version;                         // Версия таблицы
        private Int16 _ascender;                        // Метрика шрифта
        private Int16 _descender;                       // Метрика шрифта
        private Int16 _lineGap;                         // Метрика шрифта
        private UInt16 _advanceWidthMax;                // Метрика шрифта
        private Int16 _minLeftSideBearing;              // Метрика шрифта
        private Int16 _minRightSideBearing;             // Метрика шрифта
        private Int16 _xMaxExtent;                      // Метрика шрифта
        private Int16 _caretSlopeRise;                  // Метрика шрифта
        private Int16 _caretSlopeRun;                   // Метрика шрифта
        /// <summary>
        /// Load still reads these five 16-bit fields to keep the stream position right for the
        /// fields after them.
        /// </summary>
        private Int16 _res1;                            // Зарезервировано
        private Int16 _res2;                            // Зарезервировано
        private Int16 _res3;                            // Зарезервировано
        private Int16 _res4;                            // Зарезервировано
        private Int16 _res5;                            // Зарезервировано
        /// <summary>
        /// This is read only to reach the next field. Font never consults it.
        /// </summary>
        private Int16 _metricDataFormat;                // Тип таблицы шрифта
        /// <summary>
        /// Glyph ids at or beyond this count have no hmtx entry of their own. Font gives them the
        /// last entry's width, or 1000 when the count is 0.
        /// </summary>
        private UInt16 _numberOfHMetrics;               // Количество записей метрик в «hmtx» таблице

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает версию таблицы
        /// </summary>
        public Int32 Version
        { get { return (_version); } }
        
        /// <summary>
        /// Возвращает метрику шрифта
        /// </summary>
        public Int16 Ascender
        { get { return (_ascender); } }
        
        /// <summary>
        /// Возвращает метрику шрифта
        /// </summary>
        public Int16 Descender
        { get { return (_descender); } }
        
        /// <summary>
        /// Возвращает метрику шрифта
        /// </summary>
        public Int16 LineGap
        { get { return (_lineGap); } }
        
        /// <summary>
        /// Возвращает метрику шрифта
        /// </summary>
        public UInt16 AdvanceWidthMax
        { get { return (_advanceWidthMax); } }
        
        /// <summary>
        /// Возвращает метрику шрифта
        /// </summary>
        public Int16 MinLeftSideBearing
        { get { return (_minLeftSideBearing); } }
        
        /// <summary>
        /// Возвращает метрику шрифта
        /// </summary>
        public Int16 MinRightSideBearing
        { get { return (_minRightSideBearing); } }
        
        /// <summary>
        /// Возвращает метрику шрифта
        /// </summary>
        public Int16 XMaxExtent
        { get { return (_xMaxExtent); } }

        /// <summary>
        /// Возвращает метрику шрифта
        /// </summary>
        public Int16 CaretSlopeRise
        { get { return (_caretSlopeRise); } }
        
        /// <summary>
        /// Возвращает метрику шрифта
        /// </summary>
        public Int16 CaretSlopeRun
        { get { return (_caretSlopeRun); } }
        
        /// <summary>
        /// Возвращает зарезервированную метрику шрифта
        /// </summary>
        public Int16 Res1
        { get { return (_res1); } }
        
        /// <summary>
        /// Возвращает зарезервированную метрику шрифта
        /// </summary>
        public Int16 Res2
        { get { return (_res2); } }
        
        /// <summary>
        /// Возвращает зарезервированную метрику шрифта
        /// </summary>
        public Int16 Res3
        { get { return (_res3); } }
        
        /// <summary>
        /// Возвращает зарезервированную метрику шрифта
        /// </summary>
        public Int16 Res4
        { get { return (_res4); } }
        
        /// <summary>
        /// Возвращает зарезервированную метрику шрифта
        /// </summary>
        public Int16 Res5
        { get { return (_res5); } }
        
        /// <summary>
        /// Возвращает тип таблицы шрифта
        /// </summary>
        public Int16 MetricDataFormat
        { get { return (_metricDataFormat); } }
        
        /// <summary>
        /// Возвращает количество записей метрик в «hmtx» таблице
        /// </summary>
        public UInt16 NumberOfHMetrics
        { get { return (_numberOfHMetrics); } }

        #endregion

        #region Методы

        /// <summary>
        /// Загрузка таблицы из файла шрифта
        /// </summary>
        /// <param name="reader">Ридер данных</param>
        public void Load(Reader reader)
        {
            // The reader must stand at the table start. Font sets the position from the directory
            // before calling.
            _version = reader.ReadInt();
            _ascender = reader.ReadShort();
            _descender = reader.ReadShort();
            _lineGap = reader.ReadShort();
            _advanceWidthMax = reader.ReadUShort();
            _minLeftSideBearing = reader.ReadShort();
            _minRightSideBearing = reader.ReadShort();
            _xMaxExtent = reader.ReadShort();
            _caretSlopeRise = reader.ReadShort();
            _caretSlopeRun = reader.ReadShort();
            _res1 = reader.ReadShort();
            _res2 = reader.ReadShort();
            _res3 = reader.ReadShort();
            _res4 = reader.ReadShort();
            _res5 = reader.ReadShort();
            _metricDataFormat = reader.ReadShort();
            // Font needs this for width lookup, and HMtx receives this whole object for its own
            // loading.
            _numberOfHMetrics = reader.ReadUShort();
        }

        #endregion
    }
}
