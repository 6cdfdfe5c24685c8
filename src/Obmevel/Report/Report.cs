using System;
using System.IO;
using System.Xml;

namespace Obmevel.Report
{
    /// <summary>
    /// Отчет: документ разметки (design document), который верстается в страницы и
    /// публикуется в PDF. Формат документа разметки описан в Layout.
    /// </summary>
    public class Report
    {
        #region Поля

        private XmlDocument _design;            // Документ разметки

        #endregion

        #region Методы

        /// <summary>
        /// Загружает документ разметки (корневой элемент report)
        /// </summary>
        /// <param name="fileName">Путь к файлу разметки</param>
        public void Load(string fileName)
        {
            XmlDocument design = new XmlDocument();
            design.PreserveWhitespace = true;
            design.Load(fileName);
            if (design.DocumentElement.Name != "report")
                throw new FormatException("The file " + fileName + " is not a report design document.");
            _design = design;
        }

        /// <summary>
        /// Верстает загруженный документ и записывает его в файл
        /// </summary>
        /// <param name="fileName">Путь к выходному файлу</param>
        /// <param name="format">Формат выходного файла</param>
        /// <exception cref="IOException">Файл занят другим процессом</exception>
        public void Publish(string fileName, FileFormat format)
        {
            if (_design == null)
                throw new InvalidOperationException("No report design document has been loaded.");

            byte[] pdf = new Layout(_design.DocumentElement).Render();
            File.WriteAllBytes(fileName, pdf);
        }

        #endregion
    }
}
