using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Validators;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    /// <summary>
    /// Input for writing one attribute value on a version. The value travels as a string whatever
    /// the attribute's type, and UnitGuid is a string rather than a Guid, so its format is not
    /// checked at binding time.
    /// </summary>
    public class UpAttrValuesByIdsInputDto
    {
        /// <summary>
        /// Идентификатор версии
        /// </summary>
        public int VersionId { get; set; }

        /// <summary>
        /// Имя создаваемого атрибута
        /// для версий
        /// </summary>
        public string AttributeName { get; set; }

        /// <summary>
        /// Значение создаваемого атрибута
        /// для версий
        /// </summary>
        public string AttributeValue { get; set; }
        
        /// <summary>
        /// Guid единицы измерения
        /// </summary>
        public string UnitGuid { get; set; }
    }
}
