/*
 * One structure of a version with its type, state, base-structure flag and access level as ints.
 * The properties are spelled Structured while every column says STRUCTURE, so search by the column
 * string when tracing a value.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.Common.Mapping;

    public class GetVersionStructuresOutputDto
    {
        [Column("_STRUCTURE_ID")]
        public int StructuredId { get; set; }

        [Column("_STRUCTURE_TYPE_ID")]
        public int StructuredTypeId { get; set; }

        [Column("_STRUCTURE_TYPE_NAME")]
        public string StructuredTypeName { get; set; }

        [Column("_STRUCTURE_STATE_ID")]
        public int StructuredStateId { get; set; }

        [Column("_IS_BASE_STRUCTURE")]
        public int IsBaseStructured { get; set; }

        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }
    }
}
