/*
 * Same id and name columns as GetTypeTypeDocsOutputDto, plus KeyAttributeName bound to the
 * _KEY_ATTR column.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypeTypeDocsOutputDto_V4
    {
        [Welletec.Plm.Common.Mapping.Column("_ID")]
        public int Id { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_NAME")]
        public string Name { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_KEY_ATTR")]
        public string KeyAttributeName { get; set; }
    }
}
