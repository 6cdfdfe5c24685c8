using System;

namespace Obmevel.Graphics
{
    /// <summary>
    /// Стиль шрифта
    /// </summary>
    [Flags]
    public enum FontStyle
    {
        /// <summary>Обычный</summary>
        Regular = 0,
        /// <summary>Полужирный</summary>
        Bold = 1,
        /// <summary>Курсив</summary>
        Italic = 2
    }
}
