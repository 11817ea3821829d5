/*
 * One rule row with its id and name; SingleVersion and IsOwn are kept as int columns, not bool.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.Common.Mapping;

    public class GetEffRulesOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_SINGLE_VERSION")]
        public int SingleVersion { get; set; }

        [Column("_IS_OWN")]
        public int IsOwn { get; set; }
    }
}
