using System;

namespace Welletec.Plm.AppServer.Contracts.Core
{
    /// <summary>
    /// Атрибут, определяющий метод, для которого не нужно возвращать код ошибки
    /// в выходной параметр pErrorCode.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ComExportNoErrorAttribute: Attribute
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса ComExportNoErrorAttribute.
        /// </summary>
        public ComExportNoErrorAttribute(){}
    }
}
