/*
 * Row of an attribute template listing with an id, name, mask, description and an int active flag,
 * each tagged with its underscore-prefixed column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.InputTemplates
{
    public class InputTemplatesGetAttrTemplatesOutputDto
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
    }
}
