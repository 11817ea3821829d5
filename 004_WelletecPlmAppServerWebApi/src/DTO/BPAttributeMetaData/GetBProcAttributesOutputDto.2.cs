using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.BPAttributeMetaData;

/// <summary>
/// Row shape for business-process attributes, mapped by Column names. OnlyListItems is an int here
/// but a bool on input, so treat nonzero as restricted. AttrType must match
/// BusinessProcessAttributeTypes values.
/// </summary>
public class GetBProcAttributesOutputDto
{
    /// <summary>
    ///     Id атрибута
    /// </summary>
    [Column("_ID")]
    public int Id { get; set; }

    /// <summary>
    ///     Имя атрибута
    /// </summary>
    [Column("_NAME")]
    public string Name { get; set; }

    /// <summary>
    ///     Тип атрибута
    /// </summary>
    [Column("_ATTRTYPE")]
    public BusinessProcessAttributeTypes AttrType { get; set; }
    
    /// <summary>
    ///     Список возможных значений
    /// </summary>
    [Column("_LIST")]
    public string List { get; set; }

    /// <summary>
    ///     Ограничение выбора списком возможных значений
    /// </summary>
    [Column("_ONLYLISTITEMS")]
    public int OnlyListItems { get; set; }
}
