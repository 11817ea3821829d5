using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class SetIndependentLinkAttributesInputDto
    {
        /// <summary>
        /// Идентификатор связи для у которой требуется определить видимые атрибуты.
        /// </summary>
        public int LinkId { get; set; }

        /// <summary>
        /// Причина изменения, если нужно изменить статус независимого объекта КД.
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// Список видимых атрибутов.
        /// </summary>
        public List<string>? AttributeNames { get; set; }
    }
}
