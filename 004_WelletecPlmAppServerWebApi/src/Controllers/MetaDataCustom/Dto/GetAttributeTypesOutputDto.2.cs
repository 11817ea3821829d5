namespace Welletec.Plm.AppServer.WebApi.Controllers.MetaDataCustom.Dto;

/// <summary>
/// Тип для атрибута карточки ИД
/// </summary>
public class GetAttributeTypesOutputDto
{
    /// <summary>
    /// Identifier from the fixed list; values are 0 to 7 with 4 absent.
    /// </summary>
    public int Id { get; set; }

    public string Name { get; set; }
}
