using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Obmevel.Pdf
{
    /// <summary>
    /// Низкоуровневая запись PDF файла: нумерованные объекты, потоки, таблица xref
    /// </summary>
    internal class PdfFile
    {
        #region Поля

        private readonly MemoryStream _out = new MemoryStream();    // Тело файла
        private readonly List<long> _offsets = new List<long>();   // Смещения объектов (номер - 1)

        #endregion

        #region Конструктор

        public PdfFile()
        {
            Write("%PDF-1.4\n%\u00e2\u00e3\u00cf\u00d3\n");
        }

        #endregion

        #region Методы

        /// <summary>
        /// Резервирует номер объекта
        /// </summary>
        public int Reserve()
        {
            _offsets.Add(0);
            return _offsets.Count;
        }

        /// <summary>
        /// Записывает объект-словарь (или любой другой) под номером number
        /// </summary>
        public void Object(int number, string body)
        {
            _offsets[number - 1] = _out.Position;
            Write(number + " 0 obj\n" + body + "\nendobj\n");
        }

        /// <summary>
        /// Записывает поток, сжатый zlib (FlateDecode); entries - дополнительные ключи словаря
        /// </summary>
        public void Stream(int number, string entries, byte[] data)
        {
            byte[] packed = Zlib(data);
            _offsets[number - 1] = _out.Position;
            Write(number + " 0 obj\n<< " + entries + " /Filter /FlateDecode /Length " + packed.Length + " >>\nstream\n");
            _out.Write(packed, 0, packed.Length);
            Write("\nendstream\nendobj\n");
        }

        /// <summary>
        /// Завершает файл (xref и trailer) и возвращает его байты
        /// </summary>
        public byte[] Finish(int root, int info)
        {
            long xref = _out.Position;
            StringBuilder sb = new StringBuilder();
            sb.Append("xref\n0 ").Append(_offsets.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (long offset in _offsets)
                sb.Append(offset.ToString("D10")).Append(" 00000 n \n");
            sb.Append("trailer\n<< /Size ").Append(_offsets.Count + 1).Append(" /Root ").Append(root)
              .Append(" 0 R /Info ").Append(info).Append(" 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            Write(sb.ToString());
            return _out.ToArray();
        }

        private void Write(string s)
        {
            byte[] bytes = Latin1(s);
            _out.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Строка в байты один к одному (все, что пишется в PDF, уже в пределах 0..255)
        /// </summary>
        public static byte[] Latin1(string s)
        {
            byte[] bytes = new byte[s.Length];
            for (int i = 0; i < s.Length; i++)
                bytes[i] = (byte)s[i];
            return bytes;
        }

        /// <summary>
        /// Текстовая строка PDF в UTF-16BE: &lt;FEFF...&gt;
        /// </summary>
        public static string Text(string s)
        {
            StringBuilder sb = new StringBuilder("<FEFF");
            foreach (char ch in s)
                sb.Append(((int)ch).ToString("X4"));
            return sb.Append('>').ToString();
        }

        /// <summary>
        /// Число в записи PDF
        /// </summary>
        public static string Num(float value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Сжатие zlib: заголовок, deflate и Adler-32
        /// </summary>
        public static byte[] Zlib(byte[] data)
        {
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(0x78);
            ms.WriteByte(0x9C);
            using (DeflateStream deflate = new DeflateStream(ms, CompressionMode.Compress, true))
                deflate.Write(data, 0, data.Length);
            uint a = 1, b = 0;
            foreach (byte x in data)
            {
                a = (a + x) % 65521;
                b = (b + a) % 65521;
            }
            uint adler = (b << 16) | a;
            ms.WriteByte((byte)(adler >> 24));
            ms.WriteByte((byte)(adler >> 16));
            ms.WriteByte((byte)(adler >> 8));
            ms.WriteByte((byte)adler);
            return ms.ToArray();
        }

        #endregion
    }
}
