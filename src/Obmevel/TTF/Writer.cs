using System;
using System.IO;

namespace Obmevel.TTF
{
    /// <summary>
    /// Класс для записи данных шрифта TTF/OTF (порядок байтов big-endian) прямо в поток
    /// </summary>
    internal class Writer
    {
        #region Поля

        private Stream _stream;                     // Поток данных

        #endregion

        #region Конструктор

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="stream">Поток данных</param>
        public Writer(Stream stream)
        {
            _stream = stream;
        }

        #endregion

        #region Методы

        /// <summary>
        /// Запись беззнакового 32-битного числа
        /// </summary>
        public void WriteUInt(UInt32 value)
        {
            _stream.WriteByte((byte)(value >> 24));
            _stream.WriteByte((byte)(value >> 16));
            _stream.WriteByte((byte)(value >> 8));
            _stream.WriteByte((byte)value);
        }

        /// <summary>
        /// Запись беззнакового 16-битного числа
        /// </summary>
        public void WriteUShort(UInt16 value)
        {
            _stream.WriteByte((byte)(value >> 8));
            _stream.WriteByte((byte)value);
        }

        /// <summary>
        /// Запись блока данных целиком
        /// </summary>
        /// <param name="buffer">Буфер</param>
        public void WriteBlock(byte[] buffer)
        {
            _stream.Write(buffer, 0, buffer.Length);
        }

        #endregion
    }
}
