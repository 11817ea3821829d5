using Welletec.Plm.AppServer.WebApi.DTO.EditObject;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.EditObject.AddLinkEntries
{
    /// <summary>
    /// Класс, представляющий данные для запроса к БД по добавлению вхождений связей между объектами.
    /// </summary>
    public class AddLinkEntriesDao
    {
        /// <summary>
        /// Индекс создаваемой записи.
        /// </summary>
        [Column("_INDEX")]
        public int Index { get; set; }

        /// <summary>
        /// Database.
        /// Идентификатор связи между объектами.
        /// </summary>
        [Column("_ID_LINK")]
        public int LinkId { get; set; }

        /// <summary>
        /// Database.
        /// Идентификатор созданного вхождения связи между объектами.
        /// </summary>
        [Column("_ID_LINKENTRY")]
        public int? LinkEntryId { get; set; }

        /// <summary>
        /// Database.
        /// Код ошибки обработки записи.
        /// </summary>
        [Column("_ERRCODE")]
        public int? ErrorCode { get; set; }

        /// <summary>
        /// Database.
        /// Сообщение об ошибке обработки записи.
        /// </summary>
        [Column("_ERRMSG")]
        public string? ErrorMessage { get; set; }

        /// <summary>
        /// Глобальный идентификатор созданного вхождения связей объектов.
        /// </summary>
        [Column("_LINKENTRY_GUID")]
        public Guid? LinkEntryGuid { get; set; }

        /// <summary>
        /// Глобальный идентификатор семейства созданного вхождения связей объектов.
        /// </summary>
        [Column("_FAMILY_KEY")]
        public Guid? FamilyKey { get; set; }

        /// <summary>
        /// Конвертировать модель данных в DTO.
        /// </summary>
        /// <returns>Экземпляр DTO добавления вхождений связей между объектами.</returns>
        public AddLinkEntriesOutputDto ConvertToDto()
        {
            // Only ErrorCode decides success. A message without a code is dropped, and a code
            // without a message gets a placeholder text. LinkEntryId, LinkEntryGuid and FamilyKey
            // are copied as they are, even on failure, so they may be null.
            return new AddLinkEntriesOutputDto
            {
                IsSuccess = ErrorCode is null,
                ErrorMessage = ErrorCode is null ? null : $"Ошибка {ErrorCode}: " + (string.IsNullOrWhiteSpace(ErrorMessage) ? "Сообщение об ошибке отсутствует" : ErrorMessage),
                LinkId = LinkId,
                LinkEntryId = LinkEntryId,
                LinkEntryGuid = LinkEntryGuid,
                FamilyKey = FamilyKey
            };
        }
    }
}
