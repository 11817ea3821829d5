using System.Text.Json.Serialization;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

public class UserReplacementForUserOutputDto
{
    /// <summary>
    /// Id объекта "Замещение"
    /// </summary>
    [Column("_ID")]
    public int ReplacementId { get; set; }

    /// <summary>
    /// Отсутствующий пользователь
    /// </summary>
    [Column("_MISSING_USER_NAME")]
    public string MissingUserLogin { get; set; }

    /// <summary>
    /// Альтернативный пользователь
    /// </summary>
    [Column("_ALT_USER_NAME")]
    public string DeputyUserLogin { get; set; }

    /// <summary>
    /// Дата начала замещения
    /// </summary>
    [Column("_DATE_BEGIN")]
    public DateTime BeginDate { get; set; }

    /// <summary>
    /// Stored end date, kept out of JSON. EndDate turns both null and DateTime.FromOADate(0) into
    /// null, so an open-ended replacement never shows a zero date.
    /// </summary>
    [JsonIgnore]
    [Column("_DATE_END")]
    public DateTime? EndDateFromDb { get; set; }

    /// <summary>
    /// Дата окончания замещения. 
    /// null - бессрочное замещение
    /// </summary>
    public DateTime? EndDate => EndDateFromDb is null || EndDateFromDb.Value == DateTime.FromOADate(0)
        ? null
        : EndDateFromDb;
}
