using System.Text.Json.Serialization;

using Welletec.Plm.Common.Mapping;
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    /// <summary>
    /// Dao
    /// </summary>
    public class AddLinksOutputDto
    {
        /// <summary>
        /// ErrorCode is nullable. A row whose _ERRCODE is null never equals 0, so it counts as
        /// failed.
        /// </summary>
        public bool IsSuccess => ErrorCode == 0;

        /// <summary>
        /// Example: code 5 with blank details gives "Ошибка 5: " followed by the no-message
        /// fallback. A null code leaves nothing between "Ошибка" and the colon.
        /// </summary>
        public string? ErrorMessage => IsSuccess
            ? null
            : "Ошибка " + ErrorCode + ": " +
                (string.IsNullOrWhiteSpace(ErrorDetails) ? "Сообщение об ошибке отсутствует" : ErrorDetails);

        /// <summary>
        /// Идентификатор связи. Не заполняется в случае IsSuccess == false.
        /// </summary>
        [ColumnNullable("_ID_LINK")]
        public int? LinkId { get; set; }

        /// <summary>
        /// Id исходного объекта
        /// </summary>
        [Column("_PARENT_ID")]
        public int ParentVersionId { get; set; }

        /// <summary>
        /// Id объекта назначения
        /// </summary>
        [Column("_CHILD_ID")]
        public int ChildVersionId { get; set; }

        /// <summary>
        /// Id типа отношения, если задано
        /// </summary>
        [ColumnNullable("_ID_TYPE_REL")]
        public int? TypesRelationId { get; set; }

        /// <summary>
        /// Идентификатор типа связи
        /// </summary>
        [ColumnNullable("_ID_LINK_TYPE")]
        public int? LinkTypeId { get; set; }

        /// <summary>
        /// Тип связи
        /// </summary>
        [Column("_LINK_TYPE")]
        public string LinkTypeName { get; set; }

        /// <summary>
        /// Код ошибки.
        /// Отсутствует в API
        /// </summary>
        [JsonIgnore]
        [ColumnNullable("_ERRCODE")]
        public int? ErrorCode { get; set; }

        /// <summary>
        /// Сообщение об ошибке.
        /// Отсутствует в API
        /// </summary>
        [JsonIgnore]
        [Column("_ERRMSG")]
        public string? ErrorDetails { get; set; }

        /// <summary>
        /// Идентификатор порядка связи в данной сборке (целое положительное число или NULL, если не указывается)
        /// </summary>
        [ColumnNullable("_LINK_ORDER")]
        public int? LinkOrder { get; set; }
    }
}
