/*
 * Carries an id and a name, each bound through the mapping attribute to a column.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypeAttrDocsOutputDto
    {
        [Welletec.Plm.Common.Mapping.Column("_ID")]
        public int Id { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_NAME")]
        public string Name { get; set; }
    }
}
