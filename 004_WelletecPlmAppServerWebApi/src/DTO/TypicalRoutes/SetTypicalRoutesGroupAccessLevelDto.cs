using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;

/// <summary>
/// Same fields as SetTypicalRouteAccessLevelDto, with ElementType also taken from
/// SetTBPAccessLevelElementTypes.
/// </summary>
public sealed class SetTypicalRoutesGroupAccessLevelDto
{
    //Ид элемента, которому выставляем уровень доступа к типовому процессу
    public int ElementId { get; set; }

    //Тип элемента, которму выставляем уровень доступа к типовому процессу
    public SetTBPAccessLevelElementTypes ElementType { get; set; }

    //Уровень доступа к типовому процессу, который выставляем элементу
    public TypicalRouteRights AccessLevel { get; set; }
}
