using System;
using System.CodeDom.Compiler;

namespace Welletec.Plm.AppServer.MainSystem.Changes
{
    /// <summary>
    /// Действие.
    /// </summary>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    public enum ActionType
    {
        /// <summary>
        ///Добавление. 
        /// </summary>
        add,
        /// <summary>
        /// Без изменения.
        /// </summary>
        keep,
        /// <summary>
        /// Удаление.
        /// </summary>
        del
    }
}
