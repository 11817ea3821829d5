/*
 * One type in a rule component's scope: type id, type name and an int IsDocument flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.Common.Mapping;

    public class GetRuleComponentScopeOutputDto
    {
        [Column("_TYPE_ID")]
        public int TypeId { get; set; }

        [Column("_TYPE_NAME")]
        public string TypeName { get; set; }

        [Column("_IS_DOCUMENT")]
        public int IsDocument { get; set; }
    }
}
