/*
 * Request body for SetConnectionString; a null or empty ConnectionString fails model validation.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebReports.Dtos;

public sealed class SetConnectionStringInputDto
{
    [Required(AllowEmptyStrings = false, ErrorMessage = "JSON строка или ссылка получения JSON не могут быть пустыми")]
    public string ConnectionString { get; set; }
}
