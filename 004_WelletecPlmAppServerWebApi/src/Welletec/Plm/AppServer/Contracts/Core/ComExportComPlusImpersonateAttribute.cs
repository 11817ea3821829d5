using System;

namespace Welletec.Plm.AppServer.Contracts.Core
{
    /// <summary>
    /// Атрибут, определяющий методы, которые будут выполняться в контексте текущего пользователя
    /// Для метода указанный атрибут имеет приоритет над атрибутом ComExportTransactionSupportMemberAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ComExportComPlusImpersonateAttribute: Attribute
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса ComExportComPlusImpersonateAttribute.
        /// </summary>
        public ComExportComPlusImpersonateAttribute(){}
    }
}
