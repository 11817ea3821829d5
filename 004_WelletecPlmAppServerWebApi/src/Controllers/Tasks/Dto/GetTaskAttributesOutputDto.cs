using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Tasks.Dto;

/// <summary>Выходная модель для запроса получения атрибутов задачи</summary>
public class GetTaskAttributesOutputDto
{
    /// <summary>ID атрибута</summary>
    [Column("_ID")]
    public int AttributeId { get; set; }

    /// <summary>Имя параметра</summary>
    [Column("_NAME")]
    public string AttributeName { get; set; } = null!;

    /// <summary>Тип параметра</summary>
    [Column("_ATTRTYPE")]
    public TaskAttributeTypes AttributeType { get; set; }

    /// <summary>Список значений</summary>
    [Column("_LIST")]
    public string TxtList { get; set; } = null!;

    /// <summary>Значения только из списка или вручную</summary>
    [Column("_ONLYLISTITEMS")]
    public int OnlyListItems { get; set; }
}
