namespace Welletec.Plm.AppServer.Contracts.DTO.EditObject;

/// <summary>
/// Отчёт по одному атрибуту: ErrorCode 0 - атрибут сделан независимым, иначе Error - причина отказа.
/// </summary>
public class SetIndependentAttributesOutputDto
{
    public string Name { get; set; }

    public int ErrorCode { get; set; }

    public string Error { get; set; }
}
