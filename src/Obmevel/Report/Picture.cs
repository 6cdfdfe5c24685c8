/*
 * Decodes a raster image file into separate RGB and alpha byte arrays when constructed, then
 * writes them into a PDF as image XObject streams. The constructor reads pixels through
 * System.Drawing as 32-bit ARGB, row by row. Width and Height turn the pixel size into points.
 * Write emits the colour stream under the caller's object number and, only if some pixel is not
 * fully opaque, a grayscale soft mask stream that the colour stream references.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

using Obmevel.Pdf;

namespace Obmevel.Report
{
    /// <summary>
    /// Растровое изображение (GIF, PNG, ...), прочитанное через System.Drawing, для записи
    /// в PDF как XObject с маской прозрачности
    /// </summary>
    internal class Picture
    {
        #region Поля

        private readonly byte[] _rgb;           // Цвета пикселей
        private readonly byte[] _alpha;         // Прозрачность (null, если изображение непрозрачно)
        private readonly int _pixelWidth;       // Ширина в пикселях
        private readonly int _pixelHeight;      // Высота в пикселях
        private readonly string _resource;      // Имя ресурса (Im1, ...)

        #endregion

        #region Конструктор

        public Picture(string path, string resource)
        {
            // Пути приходят с обратной косой чертой Windows
            if (!File.Exists(path) && File.Exists(path.Replace('\\', Path.DirectorySeparatorChar)))
                path = path.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(path))
                throw new FileNotFoundException("The image " + path + " was not found.", path);

            _resource = resource;
            using (Bitmap bitmap = new Bitmap(new MemoryStream(File.ReadAllBytes(path))))
            {
                _pixelWidth = bitmap.Width;
                _pixelHeight = bitmap.Height;
                // Locking as Format32bppArgb converts any source format to 4 bytes per pixel, laid
                // out in memory as B, G, R, A.
                BitmapData data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, _pixelWidth, _pixelHeight),
                    ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                byte[] argb = new byte[_pixelWidth * 4];
                _rgb = new byte[_pixelWidth * _pixelHeight * 3];
                byte[] alpha = new byte[_pixelWidth * _pixelHeight];
                bool transparent = false;
                for (int y = 0; y < _pixelHeight; y++)
                {
                    // Each row starts at Scan0 + y * Stride, and only Width * 4 bytes are copied,
                    // so any row padding is skipped.
                    Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), argb, 0, argb.Length);
                    for (int x = 0; x < _pixelWidth; x++)
                    {
                        int i = y * _pixelWidth + x;
                        // Reorders BGRA into RGB: the bytes B, G, R, A at x*4..x*4+3 become R, G,
                        // B.
                        _rgb[i * 3] = argb[x * 4 + 2];
                        _rgb[i * 3 + 1] = argb[x * 4 + 1];
                        _rgb[i * 3 + 2] = argb[x * 4];
                        alpha[i] = argb[x * 4 + 3];
                        transparent |= alpha[i] != 255;
                    }
                }
                bitmap.UnlockBits(data);
                // A fully opaque image keeps no alpha, so Write writes no mask for it.
                _alpha = transparent ? alpha : null;
            }
        }

        #endregion

        #region Свойства

        public string Resource
        { get { return (_resource); } }

        /// <summary>
        /// Ширина в пунктах (96 точек на дюйм)
        /// </summary>
        public float Width
        { get { return (_pixelWidth * 0.75f); } }

        /// <summary>
        /// Высота в пунктах (96 точек на дюйм)
        /// </summary>
        public float Height
        { get { return (_pixelHeight * 0.75f); } }

        #endregion

        #region Методы

        /// <summary>
        /// Записывает изображение в PDF под номером number
        /// </summary>
        public void Write(PdfFile pdf, int number)
        {
            string size = "/Type /XObject /Subtype /Image /Width " + _pixelWidth + " /Height " + _pixelHeight + " /BitsPerComponent 8 ";
            if (_alpha != null)
            {
                // The mask object number is reserved first so that the colour stream's /SMask
                // entry can refer to it, e.g. "/SMask 7 0 R".
                int mask = pdf.Reserve();
                pdf.Stream(number, size + "/ColorSpace /DeviceRGB /SMask " + mask + " 0 R", _rgb);
                pdf.Stream(mask, size + "/ColorSpace /DeviceGray", _alpha);
            }
            else
                pdf.Stream(number, size + "/ColorSpace /DeviceRGB", _rgb);
        }

        #endregion
    }
}
