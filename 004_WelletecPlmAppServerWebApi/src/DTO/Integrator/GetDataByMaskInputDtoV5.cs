namespace Welletec.Plm.AppServer.WebApi.DTO.Integrator;

/// <summary>
/// Класс входной модели ручки по работе с данными интегратора
/// </summary>
public class GetDataByMaskInputDtoV5
{
    /// <summary>Свойства</summary>
    public GDBM_MPropertyDto[] Properties { get; set; }
    /// <summary>Объекты</summary>
    public GDBM_MObjectDto[] Objects { get; set; }
    /// <summary>Связи</summary>
    public GDBM_MLinkDto[] Links { get; set; }
}
