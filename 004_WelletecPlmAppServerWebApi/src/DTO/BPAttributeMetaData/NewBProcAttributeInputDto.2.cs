using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.BPAttributeMetaData;

/// <summary>
/// Creates a business-process attribute. It carries no id; List holds the allowed values in one
/// string, and OnlyListItems is read back as an int.
/// </summary>
public class NewBProcAttributeInputDto
{
    /// <summary>
    ///     Имя атрибута
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    ///     Тип атрибута
    /// </summary>
    public BusinessProcessAttributeTypes AttrType { get; set; }
    
    /// <summary>
    ///     Список возможных значений
    /// </summary>
    public string List { get; set; }

    /// <summary>
    ///     Ограничение выбора списком возможных значений
    /// </summary>
    public bool OnlyListItems { get; set; }
}
