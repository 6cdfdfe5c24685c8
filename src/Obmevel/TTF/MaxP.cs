using System;

namespace Obmevel.TTF
{
    /// <summary>
    /// Класс для загрузки и хранения данных из таблицы шрифта TTF/OTF - MAXP
    /// </summary>
    internal class MaxP
    {
        #region Поля

        private Int32 _version;                         // Версия таблицы (0x00005000 или 0x00010000)
        private UInt16 _numGlyphs;                      // Количество глиф в шрифте

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает версию таблицы
        /// </summary>
        public Int32 Version
        { get { return (_version); } }

        /// <summary>
        /// Возвращает количество глиф в шрифте
        /// </summary>
        public UInt16 NumGlyphs
        { get { return (_numGlyphs); } }

        #endregion

        #region Методы

        /// <summary>
        /// Загрузка таблицы из файла шрифта (остальные поля версии 1.0 не нужны)
        /// </summary>
        /// <param name="reader">Ридер данных</param>
        public void Load(Reader reader)
        {
            _version = reader.ReadInt();
            _numGlyphs = reader.ReadUShort();
        }

        #endregion
    }
}
