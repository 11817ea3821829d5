using System;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

/// <summary>
/// Creates a replacement so the deputy can act for the missing user until the end date, if one is
/// given.
/// </summary>
public class CreateUserReplacementInputDto
{
    /// <summary>
    /// Логин пользователя, готового к замене
    /// </summary>
    [Required]
    public string MissingUserLogin { get; set; }

    /// <summary>
    /// Логин пользователя, способного выполнять функции другого
    /// </summary>
    [Required]
    public string DeputyUserLogin { get; set; }

    /// <summary>
    /// Опциональная дата окончания замещения
    /// </summary>
    public DateTime? EndDate { get; set; }

    /// <summary>
    /// Массив идентификаторов заблокированных файлов (объектов на Check out)
    /// </summary>
    public int[] LockIds { get; set; }

    /// <summary>
    /// Массив идентификаторов задач (стоят на кнопке "Задачи")
    /// </summary>
    public int[] TaskIds { get; set; }

    /// <summary>
    /// >Массив идентификаторов операций (этапов, шагов и условий маршрута)
    /// </summary>
    public int[] StageIds { get; set; }

    /// <summary>
    /// Массив идентификаторов бизнес процессов
    /// </summary>
    public int[] RouteIds { get; set; }
}
