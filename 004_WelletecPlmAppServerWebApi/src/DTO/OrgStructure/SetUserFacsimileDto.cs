using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Dto представляющий данные для установки факсимиле пользователя
/// </summary>
public sealed class SetUserFacsimileDto
{
    /// <summary>
    /// Файл с факсимиле
    /// </summary>
    public IFormFile NewFacsimile { get; set; }
}
