using System;
using System.Collections.Generic;

namespace Obmevel.Utils
{
    /// <summary>
    /// Множество элементов без повторов
    /// </summary>
    public class HashSet<T>
    {
        #region Поля

        private Dictionary<T, bool> _items;         // Элементы множества

        #endregion

        #region Конструктор

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="capacity">Начальная емкость</param>
        public HashSet(int capacity)
        {
            _items = new Dictionary<T, bool>(capacity);
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает новый список элементов множества (копию при каждом обращении)
        /// </summary>
        public List<T> Items
        { get { return (new List<T>(_items.Keys)); } }

        #endregion

        #region Методы

        /// <summary>
        /// Проверка наличия элемента в множестве
        /// </summary>
        public bool Contains(T item)
        {
            return (_items.ContainsKey(item));
        }

        /// <summary>
        /// Добавление элемента в множество
        /// </summary>
        public void Add(T item)
        {
            _items[item] = true;
        }

        #endregion
    }
}
