namespace Welletec.Plm.AppServer.WebApi.Controllers.DigitalSignature.Dto
{
  /// <summary>
  /// Класс входных данных для получения информации о подписях
  /// </summary>
  public class GetInfoAboutSignForObjectsInputDto
  {
    /// <summary>
    /// Идентификаторы объектов
    /// </summary>
    public int[] IdsVersion { get; set; }
  }
}
