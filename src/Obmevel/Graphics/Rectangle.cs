using System;

namespace Obmevel.Graphics
{
    /// <summary>
    /// Прямоугольник: левый нижний угол, ширина и высота
    /// </summary>
    public struct Rectangle
    {
        #region Поля

        private Int32 _x;                           // Координата X левого нижнего угла
        private Int32 _y;                           // Координата Y левого нижнего угла
        private Int32 _width;                       // Ширина
        private Int32 _height;                      // Высота

        #endregion

        #region Конструктор

        /// <summary>
        /// Конструктор структуры
        /// </summary>
        public Rectangle(int x, int y, int width, int height)
        {
            _x = x;
            _y = y;
            _width = width;
            _height = height;
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает координату X левого нижнего угла
        /// </summary>
        public Int32 X
        { get { return (_x); } }

        /// <summary>
        /// Возвращает координату Y левого нижнего угла
        /// </summary>
        public Int32 Y
        { get { return (_y); } }

        /// <summary>
        /// Возвращает ширину
        /// </summary>
        public Int32 Width
        { get { return (_width); } }

        /// <summary>
        /// Возвращает высоту
        /// </summary>
        public Int32 Height
        { get { return (_height); } }

        #endregion
    }
}
