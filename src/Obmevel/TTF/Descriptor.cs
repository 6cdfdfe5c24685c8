using System;

using Obmevel.Graphics;

namespace Obmevel.TTF
{
    /// <summary>
    /// Класс для работы со словарем дескриптора шрифта
    /// </summary>
    public class Descriptor
    {
        #region Поля

        /// <summary>
        /// Holds the font descriptor values. Font fills the metrics in thousandths of an em, so
        /// 1000 equals the full em.
        /// </summary>
        private string _fontName;               // Имя шрифта
        private Int32 _fontAscent;              // Возвышение выше базовой линии
        private Int32 _fontDescent;             // Спуск относительно базовой линии
        private Int32 _fontCapHeight;           // Высота заглавных букв
        private UInt64 _fontFlags;              // Флаги описания шрифта
        private Rectangle _fontBBox;            // Ограничительный прямоугольник глиф шрифта
        /// <summary>
        /// Font stores the post table angle here after dividing the raw fixed-point value by 65536.
        /// </summary>
        private Single _fontItalicAngle;        // Угол наклона курсива
        private Int32 _fontStemVertical;        // Толщина вертикальных штрихов
        private Int32 _fontStemHorizontal;      // Толщина горизонтальных штрихов

        #endregion

        #region Конструктор

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public Descriptor()
        {
            // These defaults remain when Font finds the font corrupted. A descent of -200 lies
            // below the baseline.
            _fontAscent = 800;
            _fontDescent = -200;
            // The cap height keeps 700 when the OS/2 table reports a cap height of zero or less.
            _fontCapHeight = 700;
            // Font replaces this with its own flags. The 0x20 bit included here is the one Font
            // clears for symbolic fonts.
            _fontFlags = 0x00000028;
            // The arguments are x, y, width and height, so the box spans -50..1000 horizontally
            // and -200..1000 vertically.
            _fontBBox = new Rectangle(-50, -200, 1050, 1200);
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает или устанавливает имя шрифта
        /// </summary>
        public string FontName
        {
            get { return (_fontName); }
            set { _fontName = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает возвышение над базовой линией
        /// </summary>
        public Int32 FontAscent
        {
            get { return (_fontAscent); }
            set { _fontAscent = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает спуск под базовой линией
        /// </summary>
        public Int32 FontDescent
        {
            get { return (_fontDescent); }
            set { _fontDescent = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает высоту заглавных букв
        /// </summary>
        public Int32 FontCapHeight
        {
            get { return (_fontCapHeight); }
            set { _fontCapHeight = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает флаги описания шрифта
        /// </summary>
        [CLSCompliant(false)]
        public UInt64 FontFlags
        {
            get { return (_fontFlags); }
            set { _fontFlags = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает ограничительный прямоугольник глиф шрифта в шрифтовых единицах
        /// </summary>
        public Rectangle FontBBox
        {
            get { return (_fontBBox); }
            set { _fontBBox = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает угол наклона курсива
        /// </summary>
        public Single FontItalicAngle
        {
            get { return (_fontItalicAngle); }
            set { _fontItalicAngle = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает толщину вертикальных штрихов
        /// </summary>
        public Int32 FontStemVertical
        {
            get { return (_fontStemVertical); }
            set { _fontStemVertical = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает толщину горизонтальных штрихов
        /// </summary>
        public Int32 FontStemHorizontal
        {
            get { return (_fontStemHorizontal); }
            set { _fontStemHorizontal = value; }
        }

        #endregion
    }
}
