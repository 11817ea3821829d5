using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// One access row per role, type, state and attribute. LinkId and ChildId use ColumnNullable
    /// and may be null, while LinkName and ChildName use plain Column. AccessLevel is read as
    /// AccessLevels, not as the AttributeAccessLevels used when attribute access is set.
    /// </summary>
    public class TypeAccessRightsDto
    {
        /// <summary>
        /// Идентификатор роли пользователя.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column("_ROLE_ID")]
        public int RoleId { get; set; }
        /// <summary>
        /// Наименование роли пользователя.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column("_ROLE_NAME")]
        public string RoleName { get; set; }
        /// <summary>
        /// Идентификатор типа объекта.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column("_TYPE_ID")]
        public int TypeId { get; set; }
        /// <summary>
        /// Наименование типа объекта.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column("_TYPE_NAME")]
        public string TypeName { get; set; }
        /// <summary>
        /// Идентификатор состояния объекта.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column("_STATE_ID")]
        public int StateId { get; set; }
        /// <summary>
        /// Наименование состояния объекта.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column("_STATE_NAME")]
        public string StateName { get; set; }
        /// <summary>
        /// Идентификатор атрибута объекта.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column("_ATTR_ID")]
        public int AttributeId { get; set; }
        /// <summary>
        /// Наименование атрибута объекта.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column("_ATTR_NAME")]
        public string AttributeName { get; set; }
        /// <summary>
        /// Read as AttributeTypes, so the column must hold values of that enum.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column("_ATTR_TYPE")]
        public AttributeTypes AttributeType { get; set; }
        /// <summary>
        /// Уровень доступа на атрибут объекта.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column("_ATTR_ACCESS")]
        public AccessLevels AccessLevel { get; set; }
        /// <summary>
        /// Идентификатор связи.
        /// </summary>
        [Welletec.Plm.Common.Mapping.ColumnNullable("_LINK_ID")]
        public int? LinkId { get; set; }
        /// <summary>
        /// Наименование связи.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column("_LINK_NAME")]
        public string LinkName { get; set; }
        /// <summary>
        /// Идентификатор дочернего типа.
        /// </summary>
        [Welletec.Plm.Common.Mapping.ColumnNullable("_CHILD_ID")]
        public int? ChildId { get; set; }
        /// <summary>
        /// Наименование дочернего типа.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column("_CHILD_NAME")]
        public string ChildName { get; set; }
    }
}
