/*
 * Row of a type-link attribute template listing; Column attributes name underscore-prefixed
 * columns, and _IS_ACTIVE and _INHERITED are both read as ints rather than bools.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.InputTemplates
{
    public class GetTypeLinkAttrTemplatesOutputDto
    {
        [ColumnAttribute("_ID")]
        public int Id { get; set; }

        [ColumnAttribute("_NAME")]
        public string Name { get; set; }

        [ColumnAttribute("_MASK")]
        public string Mask { get; set; }

        [ColumnAttribute("_DESCRIPTION")]
        public string Description { get; set; }

        [ColumnAttribute("_IS_ACTIVE")]
        public int IsActive { get; set; }

        [ColumnAttribute("_INHERITED")]
        public int Inherited { get; set; }
    }
}
