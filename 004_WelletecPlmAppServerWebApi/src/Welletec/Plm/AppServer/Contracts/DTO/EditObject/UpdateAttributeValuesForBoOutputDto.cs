namespace Welletec.Plm.AppServer.Contracts.DTO.EditObject;

/// <summary>
/// Отчёт по одному значению атрибута версии, которое не удалось записать (Index - его место во входном списке).
/// </summary>
public class UpdateAttributeValuesForBoOutputDto
{
    public int Index { get; set; }

    public int VersionId { get; set; }

    public string Name { get; set; }

    public int ErrorCode { get; set; }

    public string Error { get; set; }
}
