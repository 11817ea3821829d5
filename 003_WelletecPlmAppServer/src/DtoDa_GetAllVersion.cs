using Welletec.Plm.Common.Mapping;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Pairs a version label with its integer id; both are read through Column.
    /// </summary>
    internal class DtoDA_GetAllVersion
    {
        [Column]
        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        public string _VERSION { get; set; }
        [Column]
        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        public int _ID_VERSION { get; set; }
    }
}
