/*
 * Row with an id, a name and a class string; the class column is tagged CLASS, without the leading
 * underscore the other tags use.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetInfoAboutVersionsBOOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; }

        [Column("CLASS")]
        public string Class { get; set; }
    }
}
