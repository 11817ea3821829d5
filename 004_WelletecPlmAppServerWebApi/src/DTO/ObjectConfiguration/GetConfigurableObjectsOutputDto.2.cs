using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// One configurable object. LockId is nullable, so a missing lock maps to null rather than 0.
    /// AccessLevel is mapped straight into the AccessLevels enum. ParentId and Level place the row
    /// within the hierarchy.
    /// </summary>
    public class GetConfigurableObjectsOutputDto
    {
        /// <summary>
        /// id версии файла
        /// </summary>
        [Column("_ID_VERSION")]
        public int VersionId { get; set; }

        /// <summary>
        /// id родителя
        /// </summary>
        [Column("_ID_PARENT")]
        public int ParentId { get; set; }

        /// <summary>
        /// код типа
        /// </summary>
        [Column("_ID_TYPE")]
        public int TypeId { get; set; }

        /// <summary>
        /// обозначение
        /// </summary>
        [Column("_PRODUCT")]
        public string Product { get; set; }

        /// <summary>
        /// номер версии
        /// </summary>
        [Column("_VERSION")]
        public string Version { get; set; }

        /// <summary>
        /// id статуса
        /// </summary>
        [Column("_ID_STATE")]
        public int StateId { get; set; }

        /// <summary>
        /// id блокировки
        /// </summary>
        [Column("_ID_LOCK")]
        public int? LockId { get; set; }

        /// <summary>
        /// _ACCESSLEVEL
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }

        /// <summary>
        /// уровень
        /// </summary>
        [Column("_LEVEL")]
        public int Level { get; set; }
    }
}
