/*
 * Names-based input that identifies the type, attribute and document by their names instead of by
 * ids.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class AddAttrDeterminationNamesInputDto
    {
        public string TypeName { get; set; }
        public string AttributeName { get; set; }
        public string DocumentName { get; set; }
    }
}
