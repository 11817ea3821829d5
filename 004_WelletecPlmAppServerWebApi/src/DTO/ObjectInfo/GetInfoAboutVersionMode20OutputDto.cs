/*
 * Describes one row that joins a change group, a variant within it, a link with its parent, and a
 * version with its type, state, product, lock, access level and label. GroupChangeType and
 * AccessLevel are read as the enums ObjectConfigurationGroupTypes and AccessLevels, while the
 * flags such as Basic and the two in-current-configuration markers stay ints.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetInfoAboutVersionMode20OutputDto
    {
        [Column("_ID_GROUPCHANGE")]
        public int IdGroupChange { get; set; }

        [Column("_GROUPCHANGE_NAME")]
        public string GroupChangeName { get; set; }

        [Column("_GROUPCHANGE_TYPE")]
        public ObjectConfigurationGroupTypes GroupChangeType { get; set; }

        /// <summary>
        /// GroupInCurrentConf, like VariantInCurrentConf and Basic below, is an int rather than a
        /// bool.
        /// </summary>
        [Column("_GROUP_IN_CURRENTCONF")]
        public int GroupInCurrentConf { get; set; }

        [Column("_ID_VARIANT")]
        public int IdVariant { get; set; }

        [Column("_VARIANT_NAME")]
        public string VariantName { get; set; }

        [Column("_BASIC")]
        public int Basic { get; set; }

        [Column("_VARIANT_IN_CURRENTCONF")]
        public int VariantInCurrentConf { get; set; }

        [Column("_ID_LINK")]
        public int IdLink { get; set; }

        [Column("_ID_PARENT")]
        public int IdParent { get; set; }

        [Column("_LINKTYPE")]
        public string LinkType { get; set; }

        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }

        [Column("_ID_TYPE")]
        public int IdType { get; set; }

        [Column("_ID_STATE")]
        public int IdState { get; set; }

        [Column("_PRODUCT")]
        public string Product { get; set; }

        [Column("_VERSION")]
        public string Version { get; set; }

        /// <summary>
        /// IdLock is a plain int here, whereas GetInfoAboutVersionMode15OutputDto keeps its lock id
        /// as int?.
        /// </summary>
        [Column("_ID_LOCK")]
        public int IdLock { get; set; }

        /// <summary>
        /// Unlike the int AccessLevel of the sibling row types, this one is typed as the
        /// AccessLevels enum.
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }

        [Column("_LABEL")]
        public int Label { get; set; }

        [Column("_LABEL_NAME")]
        public string LabelName { get; set; }

    }
}
