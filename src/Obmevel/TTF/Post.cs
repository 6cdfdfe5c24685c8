using System;

namespace Obmevel.TTF
{
    /// <summary>
    /// Класс для загрузки и хранения данных из таблицы шрифта TTF/OTF - POST (заголовок, без имен глиф)
    /// </summary>
    internal class Post
    {
        #region Поля

        private Int32 _version;                         // Версия таблицы
        private Int32 _italicAngle;                     // Угол наклона курсива (Fixed 16.16)
        private Int16 _underlinePosition;               // Положение линии подчеркивания
        private Int16 _underlineThickness;              // Толщина линии подчеркивания
        private UInt32 _isFixedPitch;                   // Признак моноширинного шрифта

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает версию таблицы
        /// </summary>
        public Int32 Version
        { get { return (_version); } }

        /// <summary>
        /// Возвращает угол наклона курсива (Fixed 16.16)
        /// </summary>
        public Int32 ItalicAngle
        { get { return (_italicAngle); } }

        /// <summary>
        /// Возвращает положение линии подчеркивания
        /// </summary>
        public Int16 UnderlinePosition
        { get { return (_underlinePosition); } }

        /// <summary>
        /// Возвращает толщину линии подчеркивания
        /// </summary>
        public Int16 UnderlineThickness
        { get { return (_underlineThickness); } }

        /// <summary>
        /// Возвращает признак моноширинного шрифта (не 0)
        /// </summary>
        public UInt32 IsFixedPitch
        { get { return (_isFixedPitch); } }

        #endregion

        #region Методы

        /// <summary>
        /// Загрузка таблицы из файла шрифта
        /// </summary>
        /// <param name="reader">Ридер данных</param>
        public void Load(Reader reader)
        {
            _version = reader.ReadInt();
            _italicAngle = reader.ReadInt();
            _underlinePosition = reader.ReadShort();
            _underlineThickness = reader.ReadShort();
            _isFixedPitch = reader.ReadUInt();
        }

        #endregion
    }
}
