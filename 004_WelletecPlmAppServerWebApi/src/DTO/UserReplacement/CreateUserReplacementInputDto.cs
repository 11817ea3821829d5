using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

/// <summary>
/// Required rejects null logins, and empty strings fail too because AllowEmptyStrings defaults to
/// false. A null EndDate means no end, and the id arrays may be null.
/// </summary>
public class CreateUserReplacementInputDto
{
    /// <summary>
    /// Отсутствующий пользователь (логин)
    /// </summary>
    [Required]
    public string MissingUserLogin { get; set; }

    /// <summary>
    /// Алтернативный пользователь (логин)
    /// </summary>
    [Required]
    public string DeputyUserLogin { get; set; }

    /// <summary>
    /// Дата окончания
    /// null - бессрочное замещение
    /// </summary>
    public DateTime? EndDate { get; set; }

    /// <summary>
    /// Массив ID объектов, ответственность за которые необходимо передать
    /// </summary>
    public int[]? LockIds { get; set; }

    /// <summary>
    /// Массив ID заданий, ответственность за которые необходимо передать
    /// </summary>
    public int[]? TaskIds { get; set; }

    /// <summary>
    /// Массив ID этапов, ответственность за которые необходимо передать
    /// </summary>
    public int[]? StageIds { get; set; }

    /// <summary>
    /// Массив ID маршрутов, ответственность за которые необходимо передать
    /// </summary>
    public int[]? RouteIds { get; set; }
}
