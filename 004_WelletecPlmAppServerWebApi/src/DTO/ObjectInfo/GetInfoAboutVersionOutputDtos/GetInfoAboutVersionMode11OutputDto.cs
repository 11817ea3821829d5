/*
 * Describes one row of the mode 11 version-info result: a name and full name, two access levels
 * and the _IS_GROUP column, with every number kept as plain int.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos
{
    public class GetInfoAboutVersionMode11OutputDto
    {
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_FULLNAME")]
        public string FullName { get; set; }
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }
        [Column("_MAXACCESSLEVEL")]
        public int MaxAccessLevel { get; set; }
        [Column("_IS_GROUP")]
        public int IsGroup { get; set; }
    }
}
