using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;

/// <summary>
/// Request input without Column attributes. It has the same fields as
/// SetTypicalRoutesGroupAccessLevelDto.
/// </summary>
public sealed class SetTypicalRouteAccessLevelDto
{
    //Ид элемента, которому выставляем уровень доступа к типовому процессу
    public int ElementId { get; set; }

    //Тип элемента, которму выставляем уровень доступа к типовому процессу
    public SetTBPAccessLevelElementTypes ElementType { get; set; }

    //Уровень доступа к типовому процессу, который выставляем элементу
    public TypicalRouteRights AccessLevel { get; set; }
}
