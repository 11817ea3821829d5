using Welletec.Plm.Common.Mapping;


namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// Выходные данные метода получения связанных объектов
    /// </summary>
    public class GetAllLinkedObjectsOutputDto
    {
        /// <summary>
        /// Идентификатор объекта в БД
        /// </summary>
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }

        /// <summary>
        /// Идентификатор типа объекта
        /// </summary>
        [Column("_ID_TYPE")]
        public int IdType { get; set; }

        /// <summary>
        /// Идентификатор состояния объекта
        /// </summary>
        [Column("_ID_STATE")]
        public int IdState { get; set; }

        /// <summary>
        /// Имя объекта
        /// </summary>
        [Column("_PRODUCT")]
        public string Product { get; set; }

        /// <summary>
        /// Номер версии объекта
        /// </summary>
        [Column("_VERSION")]
        public string Version { get; set; }

        /// <summary>
        /// IdLock and AccessLevel are raw ints, so AccessLevel is not limited to
        /// SysPrivilegesOnObjVersion values. Used, ParentAccessDenied and ParentLockDenied are ints
        /// too, so values other than 0 and 1 pass through unchanged. The V3 variant adds _GUID, so
        /// keep the shared column names in step.
        /// </summary>
        [Column("_ID_LOCK")]
        public int IdLock { get; set; }

        /// <summary>
        /// <see cref="SysPrivilegesOnObjVersion"/>
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        /// <summary>
        /// Метка объекта
        /// </summary>
        [Column("_LABEL")]
        public int Label { get; set; }

        /// <summary>
        /// Имя метки объекта
        /// </summary>
        [Column("_LABEL_NAME")]
        public string LabelName { get; set; }

        /// <summary>
        /// Количество родителей в списке связанных объектов
        /// </summary>
        [Column("_USED")]
        public int Used { get; set; }

        /// <summary>
        /// <b>1</b> - нет прав доступа на объект-владелец, <b>0</b> - есть права доступа
        /// </summary>
        [Column("_PARENT_ACCESS_DENIED")]
        public int ParentAccessDenied { get; set; }

        /// <summary>
        /// <b>1</b> - объект-владелец заблокирован, <b>0</b> - не заблокирован
        /// </summary>
        [Column("_PARENT_LOCK_DENIED")]
        public int ParentLockDenied { get; set; }
    }
}
