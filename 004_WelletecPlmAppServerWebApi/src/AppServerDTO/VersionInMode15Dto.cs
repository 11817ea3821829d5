/*
 * Holds a short version row whose type is a name string rather than an id.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class VersionInMode15Dto
    {
        [Column("_ID_VERSION")]
        public int id { set; get; }
        [Column("_TYPE")]
        public string type { set; get; }
        [Column("_PRODUCT")]
        public string product { set; get; }
        [Column("_VERSION")]
        public string version { set; get; }
        /// <summary>
        /// locked is an int flag, not a bool.
        /// </summary>
        [Column("_LOCKED")]
        public int locked { set; get; }
    }
}
