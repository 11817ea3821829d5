/*
 * Reads an entry deletion error row by column name and converts it to the API error shape.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public sealed class DeleteLinkEntryErrorDao
    {
        [Column("_ID_LINKENTRY")]
        public int LinkEntryId { get; set; }

        [Column("_ERROR_CODE")]
        public int ErrorCode { get; set; }

        [Column("_ERROR_MESSAGE")]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// The numeric code is folded into the message text, so code 2 with message "x" yields
        /// "Ошибка 2: x".
        /// </summary>
        public DeleteLinkEntryErrorDto ConvertToDto()
            => new()
               {
                   LinkEntryId = LinkEntryId,
                   ErrorMessage = $"Ошибка {ErrorCode}: {ErrorMessage}"
               };
    }
}
