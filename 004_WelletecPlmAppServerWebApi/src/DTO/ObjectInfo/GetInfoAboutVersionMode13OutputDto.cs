/*
 * Row with a name, a full name and two timestamps, DateModifity and DateOfCreate, whose property
 * names follow their column tags.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetInfoAboutVersionMode13OutputDto
    {
        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_FULLNAME")]
        public string FullName { get; set; }

        [Column("_DATEMODIFITY")]
        public DateTime DateModifity { get; set; }

        [Column("_DATEOFCREATE")]
        public DateTime DateOfCreate { get; set; }
    }
}
