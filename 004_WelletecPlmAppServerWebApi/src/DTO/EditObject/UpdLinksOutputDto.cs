/*
 * Result row for one link, with ids read through nullable column bindings and raw error fields
 * hidden from JSON.
 */
using System.Text.Json.Serialization;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class UpdLinksOutputDto
    {
        [Column("_ID_LINK")]
        public int LinkId { get; set; }

        [ColumnNullable("_PARENT_ID")]
        public int? ParentVersionId { get; set; }

        [ColumnNullable("_CHILD_ID")]
        public int? ChildVersionId { get; set; }

        [ColumnNullable("_ID_TYPE_REL")]
        public int? TypesRelationId { get; set; }

        [ColumnNullable("_ID_LINK_TYPE")]
        public int? LinkTypeId { get; set; }

        

        /// <summary>
        /// JsonIgnore on the raw code and details leaves IsSuccess and ErrorMessage as the
        /// serialized error view.
        /// </summary>
        [ColumnNullable("_ERRCODE")]
        [JsonIgnore]
        public int? ErrorCode { get; set; }

        [Column("_ERRMSG")]
        [JsonIgnore]
        public string ErrorDetails { get; set; }
        /// <summary>
        /// A null ErrorCode does not equal 0 under the lifted comparison, so a row with no code
        /// counts as failed.
        /// </summary>
        public bool IsSuccess => ErrorCode == 0;
        /// <summary>
        /// For example, code 12 with blank details yields the prefix with 12 followed by the fixed
        /// placeholder text. A success yields null.
        /// </summary>
        public string ErrorMessage => IsSuccess ? null : $"Ошибка {ErrorCode}: {(string.IsNullOrWhiteSpace(ErrorDetails) ? "Сообщение об ошибке отсутствует" : ErrorDetails)}";

    }
}
