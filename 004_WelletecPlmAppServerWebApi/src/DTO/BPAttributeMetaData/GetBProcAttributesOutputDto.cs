using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.BPAttributeMetaData;

/// <summary>
/// OnlyListItems is read as an int from _ONLYLISTITEMS, while the input DTOs use a bool for it.
/// </summary>
public class GetBProcAttributesOutputDto
{
    /// <summary>
    /// Идентификатор атрибута
    /// </summary>
    [Column("_ID")]
    public int Id { get; set; }

    /// <summary>
    /// Наименование атрибута
    /// </summary>
    [Column("_NAME")]
    public string Name { get; set; }

    /// <summary>
    /// Тип атрибута
    /// </summary>
    [Column("_ATTRTYPE")]
    public BusinessProcessAttributeTypes AttrType { get; set; }

    /// <summary>
    /// Список выбора
    /// </summary>
    [Column("_LIST")]
    public string List { get; set; }

    /// <summary>
    /// Только из списка
    /// </summary>
    [Column("_ONLYLISTITEMS")]
    public int OnlyListItems { get; set; }
}
