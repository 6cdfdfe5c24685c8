using System;
using System.Text;

namespace Obmevel.TTF
{
    /// <summary>
    /// Класс для загрузки и хранения данных из таблицы шрифта TTF/OTF - NAME
    /// </summary>
    internal class Name
    {
        #region Поля

        private string[] _names;                        // Строки имен по идентификатору nameID (6 - имя PostScript)
        private int[] _ranks;                           // Приоритет платформы, из которой взята строка

        #endregion

        #region Конструктор

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public Name()
        {
            _names = new string[256];
            _ranks = new int[256];
            for (int i = 0; i < _names.Length; i++)
                _names[i] = string.Empty;
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает строки имен по идентификатору nameID (пустая строка, если имени нет)
        /// </summary>
        public string[] Names
        { get { return (_names); } }

        #endregion

        #region Методы

        /// <summary>
        /// Загрузка таблицы из файла шрифта
        /// </summary>
        /// <param name="reader">Ридер данных</param>
        public void Load(Reader reader)
        {
            long tableStart = reader.Stream.Position;

            reader.Stream.Position += 2;            // format
            UInt16 count = reader.ReadUShort();
            UInt16 storageOffset = reader.ReadUShort();

            for (int i = 0; i < count; i++)
            {
                UInt16 platformId = reader.ReadUShort();
                UInt16 encodingId = reader.ReadUShort();
                UInt16 languageId = reader.ReadUShort();
                UInt16 nameId = reader.ReadUShort();
                UInt16 length = reader.ReadUShort();
                UInt16 offset = reader.ReadUShort();

                // Windows Unicode (английский) > Windows > Macintosh Roman > Unicode
                int rank = 0;
                if ((platformId == 3) && (languageId == 0x409) && ((encodingId == 0) || (encodingId == 1) || (encodingId == 10)))
                    rank = 4;
                else if (platformId == 3)
                    rank = 3;
                else if ((platformId == 1) && (encodingId == 0) && (languageId == 0))
                    rank = 2;
                else if (platformId == 0)
                    rank = 1;

                if ((nameId >= _names.Length) || (rank <= _ranks[nameId]))
                    continue;

                long position = reader.Stream.Position;
                byte[] buffer = new byte[length];
                reader.Stream.Position = tableStart + storageOffset + offset;
                reader.ReadBlock(buffer, length);
                reader.Stream.Position = position;

                _names[nameId] = (platformId == 1) ? Encoding.ASCII.GetString(buffer) : Encoding.BigEndianUnicode.GetString(buffer);
                _ranks[nameId] = rank;
            }
        }

        #endregion
    }
}
