using Welletec.Plm.Common.Mapping;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class NewObjectsOutputDto
    {
        /// <summary>
        /// ErrorCode is a plain int here, so every row maps to a code, and only 0 means success.
        /// </summary>
        public bool IsSuccess => ErrorCode == 0;

        /// <summary>
        /// Example: code 4 with a blank _ERRMSG yields "Ошибка 4: " followed by the no-message
        /// fallback text.
        /// </summary>
        public string ErrorMessage => IsSuccess
            ? null
            : $"Ошибка {ErrorCode}: " +(string.IsNullOrWhiteSpace(ErrorDetails) ? "Сообщение об ошибке отсутствует" : ErrorDetails);


        /// <summary>
        /// Идентификатор версии новой связи
        /// </summary>
        [Column("_NEW_ID")]
        public int Id { get; set; }

        /// <summary>
        /// Identifier of the object product which has just been created.
        /// </summary>
        [Column("_NEW_PRODUCT")]
        public string Product { get; set; }

        /// <summary>
        /// New object version identifier. 
        /// A value of 0 indicates that the object has been created without a version code.
        /// </summary>
        [Column("_NEW_VERSION")]
        public string VersionNumber { get; set; }

        /// <summary>
        /// Type identifier.
        /// </summary>
        [Column("_TYPE")]
        public string TypeName { get; set; }

        /// <summary>
        /// Error code. 0 implies success, and any other code implies failure. 
        /// </summary>
        [JsonIgnore]
        [Column("_ERRCODE")]
        public int ErrorCode { get; set; }

        /// <summary>
        /// Error message, if any. This column is empty if _ERRCODE is 0.
        /// </summary>
        [JsonIgnore]
        [Column("_ERRMSG")]
        public string ErrorDetails { get; set; }

        /// <summary>
        /// _GUID arrives as a string here, whereas other outputs use Guid-typed ids.
        /// </summary>
        [Column("_GUID")]
        public string Guid { get; set; }
    }
}
