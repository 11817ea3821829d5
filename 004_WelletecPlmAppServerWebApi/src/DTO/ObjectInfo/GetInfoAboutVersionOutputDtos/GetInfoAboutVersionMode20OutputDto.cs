/*
 * Two identical row shapes for the mode 20 version-info result. Each row joins a change group (id,
 * name, type and its _GROUP_IN_CURRENTCONF marker), a variant (id, name, _BASIC and
 * _VARIANT_IN_CURRENTCONF markers), a link to a parent, and the linked version with its type,
 * state, product, version string, lock, access level and label.
 * V3_GetInfoAboutVersionMode20OutputDto repeats every column and type of the first class.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos
{
    // Mode = 20
    public class GetInfoAboutVersionMode20OutputDto
    {
        [Column("_ID_GROUPCHANGE")]
        public int IdGroupChange { get; set; }
        [Column("_GROUPCHANGE_NAME")]
        public string GroupChangeName { get; set; }
        /// <summary>
        /// The group type is typed as ObjectConfigurationGroupTypes, while the in-configuration
        /// markers stay int.
        /// </summary>
        [Column("_GROUPCHANGE_TYPE")]
        public ObjectConfigurationGroupTypes GroupChangeType { get; set; }
        [Column("_GROUP_IN_CURRENTCONF")]
        public int GroupInCurrentConf { get; set; }
        [Column("_ID_VARIANT")]
        public int IdVariant { get; set; }
        [Column("_VARIANT_NAME")]
        public string VariantName { get; set; }
        /// <summary>
        /// _BASIC and _VARIANT_IN_CURRENTCONF are read as int, not bool.
        /// </summary>
        [Column("_BASIC")]
        public int Basic { get; set; }
        [Column("_VARIANT_IN_CURRENTCONF")]
        public int VariantInCurrentConf { get; set; }
        /// <summary>
        /// These are the link columns: the link id, its parent id and the link type string.
        /// </summary>
        [Column("_ID_LINK")]
        public int IdLink { get; set; }
        [Column("_ID_PARENT")]
        public int IdParent { get; set; }
        [Column("_LINKTYPE")]
        public string LinkType { get; set; }
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }
        /// <summary>
        /// Type and state come as ids only; unlike the mode 15 result, there are no _TYPE or _STATE
        /// name columns.
        /// </summary>
        [Column("_ID_TYPE")]
        public int IdType { get; set; }
        [Column("_ID_STATE")]
        public int IdState { get; set; }
        [Column("_PRODUCT")]
        public string Product { get; set; }
        [Column("_VERSION")]
        public string Version { get; set; }
        /// <summary>
        /// Declared int here, whereas the mode 15 result declares _ID_LOCK as int?.
        /// </summary>
        [Column("_ID_LOCK")]
        public int IdLock { get; set; }
        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }
        /// <summary>
        /// This is the label id; its display name comes in _LABEL_NAME.
        /// </summary>
        [Column("_LABEL")]
        public int Label { get; set; }
        [Column("_LABEL_NAME")]
        public string LabelName { get; set; }
    }

    /// <summary>
    /// This class has the same twenty columns and types as the class above.
    /// </summary>
    public class V3_GetInfoAboutVersionMode20OutputDto
    {
        [Column("_ID_GROUPCHANGE")]
        public int IdGroupChange { get; set; }
        [Column("_GROUPCHANGE_NAME")]
        public string GroupChangeName { get; set; }
        [Column("_GROUPCHANGE_TYPE")]
        public ObjectConfigurationGroupTypes GroupChangeType { get; set; }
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
        [Column("_ID_LOCK")]
        public int IdLock { get; set; }
        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }
        [Column("_LABEL")]
        public int Label { get; set; }
        [Column("_LABEL_NAME")]
        public string LabelName { get; set; }
    }
}
