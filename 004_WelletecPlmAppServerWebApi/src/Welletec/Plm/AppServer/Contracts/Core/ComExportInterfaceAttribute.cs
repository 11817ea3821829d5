using System;

namespace Welletec.Plm.AppServer.Contracts.Core
{
    /// <summary>
    /// Атрибут, определяющий имя COM-интерфейса.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface)]
    public class ComExportInterfaceAttribute: Attribute
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса ComExportInterfaceAttribute.
        /// </summary>
        public ComExportInterfaceAttribute(string InterfaceName)
        {
            // The name is fixed at construction, because the private setter blocks any change
            // later.
            this.InterfaceName = InterfaceName;
        }

        /// <summary>
        /// Получает имя COM-интерфейса. 
        /// </summary>
        public string InterfaceName { get; private set; }
    }
}
