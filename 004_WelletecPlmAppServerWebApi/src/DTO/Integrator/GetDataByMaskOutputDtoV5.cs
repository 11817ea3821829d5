namespace Welletec.Plm.AppServer.WebApi.DTO.Integrator;

/// <summary>
/// Класс выходной модели ручки по работе с данными интегратора
/// </summary>
public class GetDataByMaskOutputDtoV5
{
    /// <summary>Свойства</summary>
    public List<GDBM_MPropertyDto> Properties { get; set; } = new();
    /// <summary>Объекты</summary>
    public List<GDBM_MObjectDto> Objects { get; set; } = new();
    /// <summary>Связи</summary>
    public List<GDBM_MLinkDto> Links { get; set; } = new();
}
