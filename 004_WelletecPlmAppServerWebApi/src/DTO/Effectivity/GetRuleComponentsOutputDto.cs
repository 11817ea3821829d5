/*
 * One component of a rule with id, position, document scope and exact-structure setting, the last
 * two both held as int.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.Common.Mapping;

    public class GetRuleComponentsOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_POSITION")]
        public int Position { get; set; }

        [Column("_TYPE_DOCUMENT_SCOPE")]
        public int TypeDocumentScope { get; set; }

        [Column("_EXACT_STRUCTURE")]
        public int ExactStructure { get; set; }
    }
}
