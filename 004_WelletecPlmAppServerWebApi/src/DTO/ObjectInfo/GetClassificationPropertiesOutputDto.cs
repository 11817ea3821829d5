namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// Свойства классификации объекта Polynom по его расположению. Объект строит подсистема
    /// информации об объектах (GetClassificationProperties_WebApi); контроллер отдаёт его как есть,
    /// и никто из вызывающих не читает его членов.
    /// </summary>
    public sealed class GetClassificationPropertiesOutputDto
    {
    }
}
