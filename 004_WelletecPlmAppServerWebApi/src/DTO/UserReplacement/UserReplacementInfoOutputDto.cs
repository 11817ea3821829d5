using System.Text.Json.Serialization;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

/// <summary>
/// Same date handling as the other replacement rows, but this row has no replacement id.
/// </summary>
public class UserReplacementInfoOutputDto
{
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
    /// Hidden raw value. The zero OLE date and null both come out as a null EndDate, meaning no
    /// end.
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
