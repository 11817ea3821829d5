namespace Welletec.Plm.AppServer.WebApi.DTO.Integrator;

/// <summary>
/// Holds one object's ID with its property list, which starts empty rather than null.
/// </summary>
public class GDBM_MObjectDto
{
    /// <summary>ID объекта</summary>
    public int Id { get; set; }
    /// <summary>Свойства</summary>
    public List<GDBM_MPropertyDto> Properties { get; set; } = new();
}
