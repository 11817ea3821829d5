using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integrator;

/// <summary>
/// IdNature and IdUnit apply to physical quantities. BlobType takes the enum's zero value when it
/// is not set.
/// </summary>
public class GDBM_MPropertyDto
{
    /// <summary>Имя свойства</summary>
    public string Name { get; set; }
    /// <summary>Значение свойства</summary>
    public string? Value { get; set; }
    /// <summary>Id характера значения свойства (для физ.величин)</summary>
    public string? IdNature { get; set; }
    /// <summary>Id единицы измерения свойства (для физ.величин)</summary>
    public string? IdUnit { get; set; }
    /// <summary>Тип Blob</summary>
    public GDBM_BlobTypes BlobType { get; set; }
    /// <summary>Значение свойства типа Blob</summary>
    public string? BlobValue { get; set; }
}
