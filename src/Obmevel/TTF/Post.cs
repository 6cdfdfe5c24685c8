using System;

namespace Obmevel.TTF
{
    /// <summary>
    /// Класс для загрузки и хранения данных из таблицы шрифта TTF/OTF - POST (заголовок, без имен глиф)
    /// </summary>
    internal class Post
    {
        #region Поля

        private Int32 _italicAngle;                     // Угол наклона курсива (Fixed 16.16)
        private UInt32 _isFixedPitch;                   // Признак моноширинного шрифта

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает угол наклона курсива (Fixed 16.16)
        /// </summary>
        public Int32 ItalicAngle
        { get { return (_italicAngle); } }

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
            reader.ReadInt();                           // Версия таблицы
            _italicAngle = reader.ReadInt();
            reader.ReadUInt();                          // Положение и толщина линии подчеркивания
            _isFixedPitch = reader.ReadUInt();
        }

        #endregion
    }
}
