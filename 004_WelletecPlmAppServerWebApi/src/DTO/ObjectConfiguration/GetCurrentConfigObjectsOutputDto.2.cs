using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// One object of the current configuration. LockId is nullable for objects that have no lock.
    /// AccessLevel is read into the AccessLevels enum, not an int.
    /// </summary>
    public class GetCurrentConfigObjectsOutputDto
    {
        /// <summary>
        /// id версии файла
        /// </summary>
        [Column("_ID_VERSION")]
        public int VersionId { get; set; }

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
    }
}
