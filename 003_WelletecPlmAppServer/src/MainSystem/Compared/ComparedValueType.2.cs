using System;

namespace Welletec.Plm.AppServer.MainSystem.Compared
{
    /// <summary>
    /// Варианты отображений ссылок при сравнении
    /// </summary>
    [Flags]
    public enum ComparedValueType
    {
        /// <summary>
        /// Не выводить не имеющие различий ссылки в непарные группы
        /// </summary>
        cvNone = 0,

        /// <summary>
        /// Выводить попарные ссылки без атрибутов
        /// </summary>
        cvPair = 1,

        /// <summary>
        /// Выводить все ссылки
        /// </summary>
        cvAll = 2
    }
}
