/*
 * Names one type in a rule component's scope by id and name, with an int IsDocument flag.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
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
