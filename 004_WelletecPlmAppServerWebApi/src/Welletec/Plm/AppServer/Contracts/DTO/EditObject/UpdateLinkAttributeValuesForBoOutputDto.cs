namespace Welletec.Plm.AppServer.Contracts.DTO.EditObject;

/// <summary>
/// Отчёт по одному значению атрибута связи, которое не удалось записать (Index - его место во входном списке).
/// </summary>
public class UpdateLinkAttributeValuesForBoOutputDto
{
    public int Index { get; set; }

    public int LinkId { get; set; }

    public string Name { get; set; }

    public int ErrorCode { get; set; }

    public string Error { get; set; }
}
