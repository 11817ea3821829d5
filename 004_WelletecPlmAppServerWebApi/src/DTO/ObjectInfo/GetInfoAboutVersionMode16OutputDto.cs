/*
 * Row with a name and a class, the class given both as an int ClassId and as a string Class, each
 * tagged with its column name.
 */
using Welletec.Plm.Common.Mapping;
using System.Diagnostics.Contracts;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetInfoAboutVersionMode16OutputDto
    {
        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_CLASS_ID")]
        public int ClassId { get; set; }

        [Column("_CLASS")]
        public string Class { get; set; }
    }
}
