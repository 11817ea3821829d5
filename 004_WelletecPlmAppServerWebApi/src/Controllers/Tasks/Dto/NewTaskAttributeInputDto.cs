using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Tasks.Dto;

/// <summary>Входная модель для запроса создания атрибута задачи</summary>
public class NewTaskAttributeInputDto
{
    /// <summary>Имя параметра</summary>
    public string Name { get; set; } = null!;

    /// <summary>Тип параметра</summary>
    public TaskAttributeTypes AttributeType { get; set; }

    /// <summary>Список значений</summary>
    public string ListItems { get; set; } = null!;

    /// <summary>Значения только из списка или вручную</summary>
    public bool OnlyListItems { get; set; }
}
