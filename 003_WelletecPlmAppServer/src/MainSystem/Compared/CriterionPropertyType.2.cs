using System.Xml.Serialization;
using System.CodeDom.Compiler;

namespace Welletec.Plm.AppServer.MainSystem.Compared
{
    /// <summary>
    /// Свойство объекта составов, по которому проверяется идентичность сравниваемого объекта и ссылки на эталонном объекте
    /// </summary>
    public enum CriterionPropertyType
    {
        /// <summary>
        /// Тип объекта
        /// </summary>
        cpType,

        /// <summary>
        /// Обозначение объекта
        /// </summary>
        cpProduct,

        /// <summary>
        /// Версия объекта
        /// </summary>
        cpVersion,

        /// <summary>
        /// Идентификатор объекта
        /// </summary>
        cpIdent
    }
}
