namespace Obmevel.Report
{
    /// <summary>
    /// Форматы файлов, в которые публикуется отчет
    /// </summary>
    public enum FileFormat
    {
        /// <summary>
        /// Adobe PDF
        /// </summary>
        PDF
    }
}
