using System;

namespace Obmevel.TTF
{
    /// <summary>
    /// Класс для загрузки и хранения данных из таблицы шрифта TTF/OTF - LOCA
    /// </summary>
    internal class Loca
    {
        #region Поля

        private bool _short;                            // Формат смещений: true - короткий (UInt16 / 2), false - длинный (UInt32)
        private UInt16 _length;                         // Количество смещений
        private UInt32[] _offsets;                      // Смещения глиф от начала таблицы glyf (в байтах)

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает или устанавливает короткий формат смещений
        /// </summary>
        public bool Short
        {
            get { return (_short); }
            set { _short = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает количество смещений
        /// </summary>
        public UInt16 Length
        {
            get { return (_length); }
            set { _length = value; }
        }

        /// <summary>
        /// Возвращает смещения глиф от начала таблицы glyf (в байтах)
        /// </summary>
        public UInt32[] Offsets
        { get { return (_offsets); } }

        #endregion

        #region Методы

        /// <summary>
        /// Загрузка таблицы из файла шрифта (Short и Length задаются до вызова)
        /// </summary>
        /// <param name="reader">Ридер данных</param>
        public void Load(Reader reader)
        {
            _offsets = new UInt32[_length];
            for (int i = 0; i < _length; i++)
            {
                if (_short)
                    _offsets[i] = (UInt32)reader.ReadUShort() * 2;
                else
                    _offsets[i] = reader.ReadUInt();
            }
        }

        #endregion
    }
}
