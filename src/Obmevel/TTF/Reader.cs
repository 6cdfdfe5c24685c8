using System;
using System.IO;

namespace Obmevel.TTF
{
    /// <summary>
    /// Класс для чтения данных шрифта TTF/OTF (порядок байтов big-endian) прямо из потока
    /// </summary>
    internal class Reader
    {
        #region Поля

        private Stream _stream;                     // Поток данных
        private byte[] _buffer;                     // Буфер для чтения чисел

        #endregion

        #region Конструктор

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="stream">Поток данных</param>
        public Reader(Stream stream)
        {
            _stream = stream;
            _buffer = new byte[4];
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает поток данных
        /// </summary>
        public Stream Stream
        { get { return (_stream); } }

        #endregion

        #region Методы

        /// <summary>
        /// Чтение беззнакового 32-битного числа
        /// </summary>
        public UInt32 ReadUInt()
        {
            ReadBlock(_buffer, 4);
            return ((UInt32)((_buffer[0] << 24) | (_buffer[1] << 16) | (_buffer[2] << 8) | _buffer[3]));
        }

        /// <summary>
        /// Чтение знакового 32-битного числа
        /// </summary>
        public Int32 ReadInt()
        {
            return ((Int32)ReadUInt());
        }

        /// <summary>
        /// Чтение беззнакового 16-битного числа
        /// </summary>
        public UInt16 ReadUShort()
        {
            ReadBlock(_buffer, 2);
            return ((UInt16)((_buffer[0] << 8) | _buffer[1]));
        }

        /// <summary>
        /// Чтение знакового 16-битного числа
        /// </summary>
        public Int16 ReadShort()
        {
            return ((Int16)ReadUShort());
        }

        /// <summary>
        /// Чтение блока данных в начало буфера
        /// </summary>
        /// <param name="buffer">Буфер</param>
        /// <param name="length">Количество байт</param>
        public void ReadBlock(byte[] buffer, int length)
        {
            ReadBlock(buffer, 0, length);
        }

        /// <summary>
        /// Чтение блока данных в буфер с заданного смещения
        /// </summary>
        /// <param name="buffer">Буфер</param>
        /// <param name="offset">Смещение в буфере</param>
        /// <param name="length">Количество байт</param>
        public void ReadBlock(byte[] buffer, int offset, int length)
        {
            while (length > 0)
            {
                int read = _stream.Read(buffer, offset, length);
                if (read <= 0)
                    throw new EndOfStreamException();
                offset += read;
                length -= read;
            }
        }

        #endregion
    }
}
