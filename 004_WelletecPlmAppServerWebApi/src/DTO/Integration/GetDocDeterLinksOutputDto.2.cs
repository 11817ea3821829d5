/*
 * Output row for a document's link determinations, given both by id and by parent, child and link
 * names.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class GetDocDeterLinksOutputDto
    {
        [Column("_ID_TYPELINK")]
        public int RelationLinkTypesId { get; set; }
        [Column("_PARENT")]
        public string ParentTypeName { get; set; }
        [Column("_CHILD")]
        public string ChildTypeName { get; set; }
        [Column("_LINK")]
        public string LinkName { get; set; }
        /// <summary>
        /// KeyAttribute has no counterpart in either link determination input.
        /// </summary>
        [Column("_KEY_ATTR")]
        public string KeyAttribute { get; set; }
    }
}
