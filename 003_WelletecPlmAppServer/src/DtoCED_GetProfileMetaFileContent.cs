using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// The content of a meta file of a profile.
    /// </summary>
    internal class DtoCED_GetProfileMetaFileContent
    {
        [ColumnNullable] public byte[] _CONTENT { get; set; }
    }
}
