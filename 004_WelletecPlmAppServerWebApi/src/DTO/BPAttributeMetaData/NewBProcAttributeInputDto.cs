using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.BPAttributeMetaData;

/// <summary>
/// Carries no validation attributes. OnlyListItems is a bool here but an int in
/// GetBProcAttributesOutputDto.
/// </summary>
public class NewBProcAttributeInputDto
{
    /// <summary>
    /// Наименование атрибута
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Тип атрибута
    /// </summary>
    public BusinessProcessAttributeTypes AttrType { get; set; }

    /// <summary>
    /// Список выбора
    /// </summary>
    public string List { get; set; }

    /// <summary>
    /// Только из списка
    /// </summary>
    public bool OnlyListItems { get; set; }
}
