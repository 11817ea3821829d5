/*
 * One type row for an attribute: two ids, name, alias, inherited value, rule text and an
 * obligatory flag.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetAttrTypesOutputDto
    {
        /// <summary>
        /// AttrTypeId from _ID_TYPEATTR and Id from _ID are kept as two separate ints.
        /// </summary>
        [Column("_ID_TYPEATTR")]
        public int AttrTypeId { get; set; }

        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_ALIAS")]
        public string Alias { get; set; }

        [Column("_INHERITED")]
        public int Inherited { get; set; }

        [Column("_RULE")]
        public string Rule { get; set; }

        /// <summary>
        /// Obligatory is a short, though AddTypeAttrInputDto sends it as a bool.
        /// </summary>
        [Column("_OBLIGATORY")]
        public short Obligatory { get; set; }
    }
}
