using System;

namespace Welletec.Plm.AppServer.Contracts.Core
{
    /// <summary>
    /// Атрибут, определяющий метод, который нельзя экспортировать в откомпилированную dll.
    /// Служит для методов, которые для реализации требуют использование объектов, попытка экспорта которых
    /// приводит к ошибке формирования прокси-класса
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public class ComExportIgnoreAttribute: Attribute
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса ComExportIgnoreAttribute.
        /// </summary>
        public ComExportIgnoreAttribute(){}
    }
}
