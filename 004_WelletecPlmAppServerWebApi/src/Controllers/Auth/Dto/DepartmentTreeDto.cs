/*
 * Role-tree row whose Column attributes bind it to the _ID and _NAME fields.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Auth.Dto
{
    public class DepartmentTreeDto
    {
        [Column("_ID")]
        public int id { get; set; }
        [Column("_NAME")]
        public string name { get; set; }
    }
}
