/*
 * Row describing one input template by id, name, description and mask, each property carrying the
 * column name it is tagged with.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.InputTemplates
{
    public class InputTemplatesGetInputTemplatesOutputDto
    {
        [ColumnAttribute("_ID")]
        public int Id { get; set; }

        [ColumnAttribute("_NAME")]
        public string Name { get; set; }

        [ColumnAttribute("_DESCRIPTION")]
        public string Description { get; set; }

        [ColumnAttribute("_MASK")]
        public string Mask { get; set; }
    }
}
