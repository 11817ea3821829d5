/*
 * Describes one fixed context of a version: its id and name, an int published flag with the
 * publication date, the owner's name and full name, the rule id and the end version id, each
 * tagged with a column name.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class GetVersionFixedContextsOutputDto
    {
        [Column("_CONTEXT_ID")]
        public int ContextId { get; set; }
        [Column("_CONTEXT_NAME")]
        public string ContextName { get; set; }
        [Column("_IS_PUBLISHED")]
        public int IsPublished { get; set; }
        /// <summary>
        /// Not nullable, so when it is not set it stays at DateTime's default, MinValue.
        /// </summary>
        [Column("_PUBLICATION_DATE")]
        public DateTime PublicationDate { get; set; }
        [Column("_OWNER_NAME")]
        public string OwnerName { get; set; }
        [Column("_OWNER_FULLNAME")]
        public string OwnerFullName { get; set; }
        [Column("_EFFRULE_ID")]
        public int EffRuleId { get; set; }
        [Column("_END_VERSION_ID")]
        public int EndVersionId { get; set; }
    }
}
