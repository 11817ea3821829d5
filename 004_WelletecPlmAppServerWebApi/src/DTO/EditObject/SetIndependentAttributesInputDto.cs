using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class SetIndependentAttributesInputDto
    {
        /// <summary>
        /// Идентификатор версии независимого документа КД, для которой требуется определить видимые атрибуты.
        /// </summary>
        public int VersionId { get; set; }

        /// <summary>
        /// Причина изменения, если нужно изменить статус независимого объекта КД.
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// Список имён видимых атрибутов.
        /// </summary>
        public List<string>? AttributeNames { get; set; }
    }
}
