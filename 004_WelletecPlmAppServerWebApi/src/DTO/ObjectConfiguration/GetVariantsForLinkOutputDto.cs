using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// One group and variant pair for a link, with the version id. The property VarianId is spelled
    /// as it stands and maps to _ID_VARIANT.
    /// </summary>
    public class GetVariantsForLinkOutputDto
    {
        /// <summary>
        /// <para>ID группы изменений</para>
        /// </summary>
        [Column("_ID_GROUP")]
        public int GroupId { get; set; }

        /// <summary>
        /// <para>Наименование группы изменений</para>
        /// </summary>
        [Column("_NAME_GROUP")]
        public string GroupName { get; set; }

        /// <summary>
        /// <para>ID варианта изменений</para>
        /// </summary>
        [Column("_ID_VARIANT")]
        public int VarianId { get; set; }

        /// <summary>
        /// <para>Наименование варианта изменений</para>
        /// </summary>
        [Column("_NAME_VARIANT")]
        public string VariantName { get; set; }

        /// <summary>
        /// ИД версии
        /// </summary>
        [Column("_ID_VERSION")]
        public int VersionId { get; set; }
    }
}
