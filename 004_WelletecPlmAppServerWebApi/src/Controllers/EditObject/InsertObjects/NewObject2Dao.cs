using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.EditObject.InsertObjects
{
    /// <summary>
    /// Result row of the creation procedure. Index is the row's position in the array from
    /// PrepareComponentsForNewObject2. When ErrorCode is 0, Guid is parsed into a Guid, NewId
    /// becomes the child id used for the link, and NewProduct replaces the requested name.
    /// </summary>
    public class NewObject2Dao
    {
        /// <summary>
        /// Идентификатор созданного объекта в PDM
        /// </summary>
        [Column("_NEW_ID")]
        public int NewId { get; set; }

        /// <summary>
        /// Имя (идентификатор) созданного объекта в PDM
        /// </summary>
        [Column("_NEW_PRODUCT")]
        public string? NewProduct { get; set; }

        /// <summary>
        /// Номер версии созданного объекта в PDM
        /// </summary>
        [Column("_NEW_VERSION")]
        public string? NewVersion { get; set; }

        /// <summary>
        /// Название типа объекта
        /// </summary>
        [Column("_TYPE")]
        public string Type { get; set; }

        /// <summary>
        /// Индекс записи
        /// </summary>
        [Column("_INDEX")]
        public int Index { get; set; }

        /// <summary>
        /// Код ошибки
        /// </summary>
        [Column("_ERRCODE")]
        public int ErrorCode { get; set; }

        /// <summary>
        /// Сообщение об ошибке
        /// </summary>
        [Column("_ERRMSG")]
        public string? ErrorMessage { get; set; }

        /// <summary>
        /// GUID объекта
        /// </summary>
        [Column("_GUID")]
        public string? Guid { get; set; }
    }
}
