/*
 * An entry as an id and a name, read from the _ID and _NAME columns.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypeAttrDocsOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; }
    }
}
