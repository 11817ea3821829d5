/*
 * One attribute row holding the seven columns of GetAttrTypesOutputDto plus System, the
 * attribute's enum type and two copy flags. Obligatory, System and both copy flags are shorts,
 * while Inherited is an int.
 */
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypeAttrsOutputDto
    {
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

        [Column("_OBLIGATORY")]
        public short Obligatory { get; set; }

        [Column("_SYSTEM")]
        public short System { get; set; }

        /// <summary>
        /// Read from _TYPE_ATTR, whereas GetAttrsOutputDto fills its AttributeTypes property from
        /// _ATTRTYPE.
        /// </summary>
        [Column("_TYPE_ATTR")]
        public AttributeTypes AttrType { get; set; }

        [Column("_COPY_ON_CREATE_VERSION")]
        public short CopyOnCreateVersion { get; set; }

        [Column("_COPY_ON_CREATE_COPY")]
        public short CopyOnCreateCopy { get; set; }
    }
}
