
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// DTO выходных данных метода для проверки уникальных имен объектов.
    /// </summary>
    public class CheckUniqueNameOutputDto
    {
        /// <summary>
        /// Идентификатор объекта.
        /// </summary>
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }

        /// <summary>
        /// Присвоенное имя объекта.
        /// </summary>
        [Column("_PRODUCT")]
        public string Product { get; set; }

        [Column("_VERSION")]
        public string Version { get; set; }

        /// <summary>
        /// State is text here, not a state id as in the search results.
        /// </summary>
        [Column("_STATE")]
        public string State { get; set; }

        /// <summary>
        /// Plain DateTime, so the type leaves no room for a missing creation date.
        /// </summary>
        [Column("_DATEOFCREATE")]
        public DateTime DateOfCreate { get; set; }

        [Column("_LOCKID")]
        public int LockId { get; set; }

        [Column("_USERNAME")]
        public string UserName { get; set; }

        /// <summary>
        /// Уровень доступа.
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        /// <summary>
        /// DelLockId comes from a separate column from LockId; both stay raw ints.
        /// </summary>
        [Column("_DELLOCKID")]
        public int DelLockId { get; set; }
    }
}
