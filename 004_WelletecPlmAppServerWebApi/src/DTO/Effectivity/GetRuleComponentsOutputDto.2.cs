/*
 * Describes one rule component by id, position, type document scope and exact structure setting,
 * the last two as ints, each tagged with a column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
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
