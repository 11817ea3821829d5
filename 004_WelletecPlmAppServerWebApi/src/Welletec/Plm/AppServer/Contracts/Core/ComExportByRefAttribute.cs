using System;

namespace Welletec.Plm.AppServer.Contracts.Core
{
    /// <summary>
    /// Атрибут, определяющий параметр, который будет передаваться по ссылке
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class ComExportByRefAttribute: Attribute
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса ComExportByRefAttribute.
        /// </summary>
        public ComExportByRefAttribute()
        {
        }
    }
}
