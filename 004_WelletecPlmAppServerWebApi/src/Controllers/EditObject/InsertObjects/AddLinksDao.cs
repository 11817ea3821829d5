using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.EditObject.InsertObjects
{
    /// <summary>
    /// Result row of the link procedure. Index is the row's position in the array from
    /// PrepareComponentsForAddLinks. ErrorCode 0 marks success, and only then are LinkId and
    /// LinkOrder read.
    /// </summary>
    public class AddLinksDao
    {
        /// <summary>
        /// Идентификатор созданной связи
        /// </summary>
        [Column("_ID_LINK")]
        public int? LinkId { get; set; }

        /// <summary>
        /// Идентификатор версии родителя
        /// </summary>
        [Column("_PARENT_ID")]
        public int ParentId { get; set; }

        /// <summary>
        /// Идентификатор версии потомка
        /// </summary>
        [Column("_CHILD_ID")]
        public int ChildId { get; set; }

        /// <summary>
        /// Идентификатор типа связи
        /// </summary>
        [Column("_ID_TYPE_REL")]
        public int? TypeRelId { get; set; }

        /// <summary>
        /// Идентификатор типа объекта-связи
        /// </summary>
        [Column("_ID_LINK_TYPE")]
        public int? LinkTypeId { get; set; }

        /// <summary>
        /// Название типа объекта-связи
        /// </summary>
        [Column("_LINK_TYPE")]
        public string? LinkType { get; set; }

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
        /// Copied to ObjectForInsert.LinkOrder on success and reported only by ConvertToDtos_V4.
        /// </summary>
        [Column("_LINK_ORDER")]
        public int? LinkOrder { get; set; }
    }
}
