using System;

namespace Obmevel.TTF
{
    /// <summary>
    /// Класс для загрузки и хранения данных из каталогов таблиц шрифта TTF/OTF
    /// </summary>
    internal class Directory
    {
        #region Поля

        /// <summary>
        /// This is one 16-byte table record. Load reads tag, checksum, offset and length in exactly
        /// this on-disk order.
        /// </summary>
        private UInt32 _tag;                        // Метка таблицы шрифта
        private UInt32 _checksum;                   // Контрольная сумма таблицы шрифта
        /// <summary>
        /// The offset counts from the start of the whole file, which for a collection is the
        /// collection start.
        /// </summary>
        private UInt32 _offset;                     // Смещение таблицы от начала шрифта
        /// <summary>
        /// The length is unpadded. Writers round it up to a multiple of 4 only when laying out the
        /// data.
        /// </summary>
        private UInt32 _length;                     // Длина таблицы

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает метку таблицы
        /// </summary>
        public UInt32 Tag
        { get { return (_tag); } }

        /// <summary>
        /// Возвращает контрольную сумму таблицы
        /// </summary>
        public UInt32 Checksum
        { get { return (_checksum); } }

        /// <summary>
        /// Возвращает смещение таблицы
        /// </summary>
        public UInt32 Offset
        { get { return (_offset); } }

        /// <summary>
        /// Возвращает длину таблицы
        /// </summary>
        public UInt32 Length
        { get { return (_length); } }
        
        #endregion

        #region Методы

        /// <summary>
        /// Загрузка таблицы из файла шрифта
        /// </summary>
        /// <param name="reader">Ридер данных</param>
        public void Load(Reader reader)
        {
            _tag = reader.ReadUInt();
            _checksum = reader.ReadUInt();
            _offset = reader.ReadUInt();
            _length = reader.ReadUInt();
        }

        #endregion
    }

    /// <summary>
    /// Класс коллекции таблиц шрифта
    /// </summary>
    internal class DirectoryCollection : System.Collections.Generic.Dictionary<UInt32, Directory>
    {}
}
