using System.Text.Json.Serialization;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    /// <summary>
    /// Формат результата в параметризованном режиме.
    /// Код ошибки БД.
    /// 0 - ОК, 1 - PLM-ошибка, близкая к фатальной,
    /// 2 - ошибка соединения с базой данных.
    /// Сообщение об ошибке.
    /// Равно "" при _ERRCODE = 0.
    /// </summary>
    public class DelLinksOutputDto
    {
        /// <summary>
        /// ErrorCode is nullable, and a null _ERRCODE never equals 0, so IsSuccess is false for
        /// that row.
        /// </summary>
        public bool IsSuccess => ErrorCode == 0;

        /// <summary>
        /// Example: code 2 with empty details gives "Ошибка 2: " plus the no-message fallback. Per
        /// the class note, code 2 means a database connection error.
        /// </summary>
        public string? ErrorMessage => IsSuccess
            ? null
            : $"Ошибка {ErrorCode}: " + (string.IsNullOrWhiteSpace(ErrorDetails) ? "Сообщение об ошибке отсутствует" : ErrorDetails);

        /// <summary>
        /// Идентификатор связи
        /// </summary>
        [Column("_ID_LINK")]
        public int LinkId { get; set; }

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
        /// Идентификатор версии родительского объекта.
        /// </summary>
        [ColumnNullable("_PARENT_ID")]
        public int? ParentVersionId { get; set; }

        /// <summary>
        /// Идентификатор версии дочернего объекта.
        /// </summary>
        [ColumnNullable("_CHILD_ID")]
        public int? ChildVersionId { get; set; }

        /// <summary>
        /// Имя типа связи, скопированное из объекта связи.
        /// </summary>
        [Column("_LINK_TYPE")]
        public string LinkTypeName { get; set; }
    }
}
