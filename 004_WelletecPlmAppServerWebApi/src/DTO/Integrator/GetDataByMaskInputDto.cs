namespace Welletec.Plm.AppServer.WebApi.DTO.Integrator;

/// <summary>
/// Класс входной модели ручки по работе с данными интегратора.
/// </summary>
public class GetDataByMaskInputDto
{
    /// <summary>
    /// ID объекта, для которого производится экспорт.
    /// </summary>
    public int IdObject { get; set; }
    
    /// <summary>
    /// Маска экспорта
    /// </summary>
    public byte[] Mask { get; set; }
}
