using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Pdm.Dto
{
    /// <summary>
    /// A row of the unique-name check result, mapped column by column through the Column
    /// attributes.
    /// </summary>
    public class ObsoleteCheckUniqueNameOutputDto
    {
        /// <summary>
        /// идентификатор объекта
        /// </summary>
        [Column("_ID_VERSION")]
        public int Id { get; set; }
        /// <summary>
        /// имя объекта
        /// </summary>
        [Column("_PRODUCT")]
        public string Name { get; set; }
        /// <summary>
        /// версия объекта
        /// </summary>
        [Column("_VERSION")]
        public string Version { get; set; }
        /// <summary>
        /// состояние объекта
        /// </summary>
        [Column("_STATE")]
        public string StateName { get; set; }
        /// <summary>
        /// имя типа объекта
        /// </summary>
        [Column("_TYPE")]
        public string TypeName { get; set; }
        /// <summary>
        /// дата создания объекта
        /// </summary>
        [Column("_DATEOFCREATE")]
        public DateTime DateOfCreate { get; set; }
        /// <summary>
        /// идентификатор записи о взятии объекта в работу
        /// </summary>
        [Column("_LOCKID")]
        public int LockId { get; set; }
        /// <summary>
        /// имя пользователя который взял объект в работу
        /// </summary>
        [Column("_USERNAME")]
        public string UserName { get; set; }
        /// <summary>
        /// права доступа
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }
        /// <summary>
        /// дата сохранения объекта
        /// </summary>
        [Column("_VERSION_DATE_MODIFITY")]
        public DateTime VersionDateModifity { get; set; }
        /// <summary>
        /// id владельца объекта
        /// </summary>
        [Column("_OWNER_ID")]
        public int OwnerId { get; set; }
        /// <summary>
        /// id удаляющего объект пользователя 
        /// </summary>
        [Column("_DELLOCKID")]
        public int DelLockId { get; set; }
    }
}
