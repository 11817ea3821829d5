/*
 * Holds one row of a profile's file list; MapEntity copies each tagged property onto the
 * LayoutFile member with the same column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.DataAccess.DAO
{
    public class LayoutFileDAO
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_KEY")]
        public string Key { get; set; }

        [Column("_SOURCE_FILE_NAME")]
        public string SourceFileName { get; set; }

        [Column("_IS_SYSTEM")]
        public bool IsSystem { get; set; }

        [Column("_IS_ACTIVE")]
        public bool IsActive { get; set; }
    }
}
