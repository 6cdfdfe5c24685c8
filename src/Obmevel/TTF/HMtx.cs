using System;

namespace Obmevel.TTF
{
    /// <summary>
    /// Горизонтальная метрика глифы
    /// </summary>
    internal struct HMetric
    {
        public UInt16 AdvanceWidth;                     // Ширина продвижения
    }

    /// <summary>
    /// Класс для загрузки и хранения данных из таблицы шрифта TTF/OTF - HMTX
    /// </summary>
    internal class HMtx
    {
        #region Поля

        private HHea _hHea;                             // Таблица HHEA (количество метрик)
        private MaxP _maxP;                             // Таблица MAXP (количество глиф)
        private HMetric[] _metrics;                     // Метрики глиф (по NumberOfHMetrics)

        #endregion

        #region Конструктор

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public HMtx()
        {
            _metrics = new HMetric[0];
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает или устанавливает таблицу HHEA
        /// </summary>
        public HHea HHea
        {
            get { return (_hHea); }
            set { _hHea = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает таблицу MAXP
        /// </summary>
        public MaxP MaxP
        {
            get { return (_maxP); }
            set { _maxP = value; }
        }

        /// <summary>
        /// Возвращает метрики глиф (индекс - идентификатор глифы)
        /// </summary>
        public HMetric[] Metrics
        { get { return (_metrics); } }

        #endregion

        #region Методы

        /// <summary>
        /// Загрузка метрик из файла шрифта (HHea и MaxP задаются до вызова; левые отступы остальных глиф не нужны)
        /// </summary>
        /// <param name="reader">Ридер данных</param>
        public void Load(Reader reader)
        {
            if ((_hHea == null) || (_maxP == null))
                return;

            int numberOfHMetrics = _hHea.NumberOfHMetrics;
            _metrics = new HMetric[numberOfHMetrics];
            for (int i = 0; i < numberOfHMetrics; i++)
            {
                _metrics[i].AdvanceWidth = reader.ReadUShort();
                reader.ReadShort();                     // Левый отступ
            }
        }

        #endregion
    }
}
