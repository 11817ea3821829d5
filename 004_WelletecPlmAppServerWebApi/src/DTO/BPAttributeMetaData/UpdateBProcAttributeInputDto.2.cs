using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.BPAttributeMetaData;

/// <summary>
/// Updates a business-process attribute selected by Id. Every field is sent, so omitted strings
/// bind as null and omitted flags as false.
/// </summary>
public class UpdateBProcAttributeInputDto
{
    /// <summary>
    ///     Id атрибута
    /// </summary>
    public int Id { get; set; }
    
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
