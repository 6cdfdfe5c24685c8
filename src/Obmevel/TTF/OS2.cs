using System;

namespace Obmevel.TTF
{
    /// <summary>
    /// Класс для загрузки и хранения данных из таблицы шрифта TTF/OTF - OS/2
    /// </summary>
    internal class OS2
    {
        #region Поля

        private UInt16 _version;                        // Версия таблицы
        private UInt16 _usWeightClass;                  // Насыщенность шрифта (400 - обычный, 700 - полужирный)
        private UInt16 _fsSelection;                    // Флаги стиля (бит 0 - курсив, бит 5 - полужирный)
        private Int16 _sTypoAscender;                   // Типографское возвышение над базовой линией
        private Int16 _sTypoDescender;                  // Типографский спуск под базовой линией
        private UInt16 _usWinAscent;                    // Возвышение для Windows
        private UInt16 _usWinDescent;                   // Спуск для Windows
        private UInt32[] _ulCodePageRange;              // Поддерживаемые кодовые страницы (версия 1 и выше)
        private Int16 _sCapHeight;                      // Высота заглавных букв (версия 2 и выше)

        #endregion

        #region Конструктор

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public OS2()
        {
            _ulCodePageRange = new UInt32[2];
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает версию таблицы
        /// </summary>
        public UInt16 Version
        { get { return (_version); } }

        /// <summary>
        /// Возвращает насыщенность шрифта
        /// </summary>
        public UInt16 USWeightClass
        { get { return (_usWeightClass); } }

        /// <summary>
        /// Возвращает флаги стиля
        /// </summary>
        public UInt16 FSSelection
        { get { return (_fsSelection); } }

        /// <summary>
        /// Возвращает типографское возвышение над базовой линией
        /// </summary>
        public Int16 STypoAscender
        { get { return (_sTypoAscender); } }

        /// <summary>
        /// Возвращает типографский спуск под базовой линией
        /// </summary>
        public Int16 STypoDescender
        { get { return (_sTypoDescender); } }

        /// <summary>
        /// Возвращает возвышение для Windows
        /// </summary>
        public UInt16 USWinAscent
        { get { return (_usWinAscent); } }

        /// <summary>
        /// Возвращает спуск для Windows
        /// </summary>
        public UInt16 USWinDescent
        { get { return (_usWinDescent); } }

        /// <summary>
        /// Возвращает поддерживаемые кодовые страницы
        /// </summary>
        public UInt32[] ULCodePageRange
        { get { return (_ulCodePageRange); } }

        /// <summary>
        /// Возвращает высоту заглавных букв (0 до версии 2)
        /// </summary>
        public Int16 SCapHeight
        { get { return (_sCapHeight); } }

        #endregion

        #region Методы

        /// <summary>
        /// Загрузка таблицы из файла шрифта (поля, которые не нужны, пропускаются)
        /// </summary>
        /// <param name="reader">Ридер данных</param>
        public void Load(Reader reader)
        {
            _version = reader.ReadUShort();
            reader.Stream.Position += 2;            // xAvgCharWidth
            _usWeightClass = reader.ReadUShort();
            reader.Stream.Position += 56;           // usWidthClass .. achVendID
            _fsSelection = reader.ReadUShort();
            reader.Stream.Position += 4;            // usFirstCharIndex, usLastCharIndex
            _sTypoAscender = reader.ReadShort();
            _sTypoDescender = reader.ReadShort();
            reader.Stream.Position += 2;            // sTypoLineGap
            _usWinAscent = reader.ReadUShort();
            _usWinDescent = reader.ReadUShort();

            if (_version >= 1)
            {
                _ulCodePageRange[0] = reader.ReadUInt();
                _ulCodePageRange[1] = reader.ReadUInt();
            }

            if (_version >= 2)
            {
                reader.Stream.Position += 2;        // sxHeight
                _sCapHeight = reader.ReadShort();
            }
        }

        #endregion
    }
}
