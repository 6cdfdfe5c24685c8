using System;

namespace Obmevel.TTF
{
    /// <summary>
    /// Класс для загрузки и хранения данных из таблицы шрифта TTF/OTF - CMAP
    /// </summary>
    internal class CMap
    {
        #region Поля

        private CMapFormat4 _win;                       // Подтаблица Windows (3,1 или 3,0) формата 4
        private CMapFormat0 _mac;                       // Подтаблица Macintosh (1,0) формата 0

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает подтаблицу Windows формата 4 (или null)
        /// </summary>
        public CMapFormat4 Win
        { get { return (_win); } }

        /// <summary>
        /// Возвращает подтаблицу Macintosh формата 0 (или null)
        /// </summary>
        public CMapFormat0 Mac
        { get { return (_mac); } }

        #endregion

        #region Методы

        /// <summary>
        /// Загрузка таблицы из файла шрифта
        /// </summary>
        /// <param name="reader">Ридер данных</param>
        public void Load(Reader reader)
        {
            long tableStart = reader.Stream.Position;

            reader.Stream.Position += 2;            // version
            UInt16 numTables = reader.ReadUShort();

            UInt32 offsetUnicode = 0;               // Смещение подтаблицы (3,1)
            UInt32 offsetSymbol = 0;                // Смещение подтаблицы (3,0)
            UInt32 offsetMac = 0;                   // Смещение подтаблицы (1,0)

            for (int i = 0; i < numTables; i++)
            {
                UInt16 platformId = reader.ReadUShort();
                UInt16 encodingId = reader.ReadUShort();
                UInt32 offset = reader.ReadUInt();

                if ((platformId == 3) && (encodingId == 1) && (offsetUnicode == 0) && (Format(reader, tableStart + offset) == 4))
                    offsetUnicode = offset;
                else if ((platformId == 3) && (encodingId == 0) && (offsetSymbol == 0) && (Format(reader, tableStart + offset) == 4))
                    offsetSymbol = offset;
                else if ((platformId == 1) && (encodingId == 0) && (offsetMac == 0) && (Format(reader, tableStart + offset) == 0))
                    offsetMac = offset;
            }

            if ((offsetUnicode != 0) || (offsetSymbol != 0))
            {
                reader.Stream.Position = tableStart + ((offsetUnicode != 0) ? offsetUnicode : offsetSymbol);
                _win = new CMapFormat4();
                _win.Load(reader, (UInt16)((offsetUnicode != 0) ? 1 : 0));
            }

            if (offsetMac != 0)
            {
                reader.Stream.Position = tableStart + offsetMac;
                _mac = new CMapFormat0();
                _mac.Load(reader);
            }
        }

        /// <summary>
        /// Чтение формата подтаблицы без изменения текущей позиции потока
        /// </summary>
        private static UInt16 Format(Reader reader, long position)
        {
            long current = reader.Stream.Position;
            reader.Stream.Position = position;
            UInt16 format = reader.ReadUShort();
            reader.Stream.Position = current;
            return (format);
        }

        #endregion
    }

    /// <summary>
    /// Подтаблица CMAP формата 4 (сегменты Unicode BMP)
    /// </summary>
    internal class CMapFormat4
    {
        #region Поля

        private UInt16 _encodingId;                     // Идентификатор кодировки (1 - Unicode, 0 - Symbol)
        private UInt16 _length;                         // Длина подтаблицы в байтах
        private UInt16 _segCountX2;                     // Удвоенное количество сегментов
        private UInt16[] _endCount;                     // Последние коды символов сегментов
        private UInt16[] _startCount;                   // Первые коды символов сегментов
        private Int16[] _idDelta;                       // Смещения кодов символов сегментов
        private UInt16[] _idRangeOffs;                  // Смещения в массив идентификаторов глиф (в байтах)
        private UInt16[] _glyphIdArray;                 // Массив идентификаторов глиф

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает идентификатор кодировки (1 - Unicode, 0 - Symbol)
        /// </summary>
        public UInt16 EncodingId
        { get { return (_encodingId); } }

        /// <summary>
        /// Возвращает длину подтаблицы в байтах
        /// </summary>
        public UInt16 Length
        { get { return (_length); } }

        /// <summary>
        /// Возвращает удвоенное количество сегментов
        /// </summary>
        public UInt16 SegCountX2
        { get { return (_segCountX2); } }



        /// <summary>
        /// Возвращает последние коды символов сегментов
        /// </summary>
        public UInt16[] EndCount
        { get { return (_endCount); } }

        /// <summary>
        /// Возвращает первые коды символов сегментов
        /// </summary>
        public UInt16[] StartCount
        { get { return (_startCount); } }

        /// <summary>
        /// Возвращает смещения кодов символов сегментов
        /// </summary>
        public Int16[] IdDelta
        { get { return (_idDelta); } }

        /// <summary>
        /// Возвращает смещения в массив идентификаторов глиф (в байтах)
        /// </summary>
        public UInt16[] IdRangeOffs
        { get { return (_idRangeOffs); } }

        /// <summary>
        /// Возвращает массив идентификаторов глиф
        /// </summary>
        public UInt16[] GlyphIdArray
        { get { return (_glyphIdArray); } }

        #endregion

        #region Методы

        /// <summary>
        /// Загрузка подтаблицы из файла шрифта
        /// </summary>
        /// <param name="reader">Ридер данных</param>
        /// <param name="encodingId">Идентификатор кодировки</param>
        public void Load(Reader reader, UInt16 encodingId)
        {
            _encodingId = encodingId;
            reader.Stream.Position += 2;            // format
            _length = reader.ReadUShort();
            reader.Stream.Position += 2;            // language
            _segCountX2 = reader.ReadUShort();
            reader.Stream.Position += 6;            // searchRange, entrySelector, rangeShift

            int segCount = _segCountX2 / 2;
            _endCount = new UInt16[segCount];
            _startCount = new UInt16[segCount];
            _idDelta = new Int16[segCount];
            _idRangeOffs = new UInt16[segCount];

            for (int i = 0; i < segCount; i++)
                _endCount[i] = reader.ReadUShort();
            reader.ReadUShort();                    // reservedPad
            for (int i = 0; i < segCount; i++)
                _startCount[i] = reader.ReadUShort();
            for (int i = 0; i < segCount; i++)
                _idDelta[i] = reader.ReadShort();
            for (int i = 0; i < segCount; i++)
                _idRangeOffs[i] = reader.ReadUShort();

            int gidLength = (_length - (16 + 8 * segCount)) / 2;
            _glyphIdArray = new UInt16[Math.Max(gidLength, 0)];
            for (int i = 0; i < _glyphIdArray.Length; i++)
                _glyphIdArray[i] = reader.ReadUShort();
        }

        #endregion
    }

    /// <summary>
    /// Подтаблица CMAP формата 0 (256 однобайтовых кодов)
    /// </summary>
    internal class CMapFormat0
    {
        #region Поля

        private byte[] _glyphIdArray;                   // Идентификаторы глиф для кодов 0 - 255

        #endregion

        #region Конструктор

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public CMapFormat0()
        {
            _glyphIdArray = new byte[256];
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает идентификаторы глиф для кодов 0 - 255
        /// </summary>
        public byte[] GlyphIdArray
        { get { return (_glyphIdArray); } }

        #endregion

        #region Методы

        /// <summary>
        /// Загрузка подтаблицы из файла шрифта
        /// </summary>
        /// <param name="reader">Ридер данных</param>
        public void Load(Reader reader)
        {
            reader.Stream.Position += 6;            // format, length, language
            reader.ReadBlock(_glyphIdArray, 256);
        }

        #endregion
    }
}
