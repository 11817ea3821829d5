/*
 * Holds an attribute's id, name and plain-text value; its properties carry no Column mapping
 * attributes, unlike the DTOs beside it.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// Представляет текстовое значение атрибута
    /// </summary>
    public sealed class AttributeTextPlainValueDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string TextPlainValue { get; set; }
    }
}
