/*
 * Holds one entry as a list of properties that starts empty.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Integrator;

public class GDBM_MEntryDto
{
    /// <summary>Свойства</summary>
    public List<GDBM_MPropertyDto> Properties { get; set; } = new();
}
