using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.InputTemplates
{
    /// <summary>
    /// Row of a type attribute template listing with an id, name, mask and description, plus
    /// _IS_ACTIVE and _INHERITED columns held as int flags rather than bools.
    /// </summary>
    public class InputTemplatesGetTypeAttrTemplatesOutputDto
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
