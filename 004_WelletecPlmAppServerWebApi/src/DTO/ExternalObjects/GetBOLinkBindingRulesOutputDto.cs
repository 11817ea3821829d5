/*
 * Holds one row of BO link binding rules: the child type and the link (each by id and name), a
 * quantity flag and the rule text, each tied to a result column by Column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects
{
    public class GetBOLinkBindingRulesOutputDto
    {
        [Column("_TYPE_AND_TYPE_ID")]
        public int TypeAndTypeId { get; set; }
        [Column("_CHILD_ID")]
        public int ChildId { get; set; }
        [Column("_CHILD_NAME")]
        public string ChildName { get; set; }
        [Column("_LINK_ID")]
        public int LinkId { get; set; }
        [Column("_LINK_NAME")]
        public string LinkName { get; set; }
        [Column("_IS_QUANTITY")]
        public bool IsQuantity { get; set; }
        /// <summary>
        /// Unlike GetBOLinkAndQuantityBindingRulesOutputDto, the rule text here is read from
        /// _BINDING_RULE, and no quantity rule, property name or Order is carried.
        /// </summary>
        [Column("_BINDING_RULE")]
        public string BindingRule { get; set; }
    }
}
