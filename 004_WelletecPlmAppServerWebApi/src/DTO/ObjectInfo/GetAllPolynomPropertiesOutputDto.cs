namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// Свойство Polynom. Список строит подсистема информации об объектах
    /// (GetAllPolynomProperties_WebApi); контроллер отдаёт его как есть, и никто из вызывающих
    /// не читает его членов.
    /// </summary>
    public sealed class GetAllPolynomPropertiesOutputDto
    {
    }
}
