/*
 * Describes one link between a parent object and a child object by their IDs, with its own
 * properties, quantity bounds and nested entries.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Integrator;

/// <summary>
/// Min and max quantity both start at 1 and the lists start empty, so a link built without them
/// holds quantity 1 to 1.
/// </summary>
public class GDBM_MLinkDto
{
    /// <summary>ID родителя</summary>
    public int Parent { get; set; }
    /// <summary>ID дочернего объекта</summary>
    public int Child { get; set; }
    /// <summary>Свойства</summary>
    public List<GDBM_MPropertyDto> Properties { get; set; } = new();
    /// <summary>Минимальное количество</summary>
    public double MinQuantity { get; set; } = 1;
    /// <summary>Максимальное количество</summary>
    public double MaxQuantity { get; set; } = 1;
    /// <summary>Исполнения</summary>
    public List<GDBM_MEntryDto> Entries { get; set; } = new();
}
